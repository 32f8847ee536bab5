/*
 * Two report outcomes with explicit values: Success zero and TryAgain one.
 */
namespace Leviathan.Core.BL.Managers
{
    public enum EReportAnswer
    {
        Success = 0,
        TryAgain = 1,
    }
}
