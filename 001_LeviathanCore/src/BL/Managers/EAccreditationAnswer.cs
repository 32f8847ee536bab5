/*
 * Three outcomes for an accreditation attempt: Success zero, TryAgain one, Failed two.
 */
namespace Leviathan.Core.BL.Managers
{
    public enum EAccreditationAnswer
    {
        Success = 0,
        TryAgain,
        Failed
    }
}
