/*
 * Three assessment outcomes numbered implicitly from zero: Success, TryAgain, then Banned.
 */
namespace Leviathan.Core.BL.Managers
{
    public enum EAssesmentAnswer
    {
        Success = 0,
        TryAgain,
        Banned
    }
}
