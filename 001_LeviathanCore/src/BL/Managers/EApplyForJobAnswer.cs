/*
 * Two outcomes for a job application, with explicit values: Success zero and Failed one.
 */
namespace Leviathan.Core.BL.Managers
{
    public enum EApplyForJobAnswer
    {
        Success = 0,
        Failed = 1,
    }
}
