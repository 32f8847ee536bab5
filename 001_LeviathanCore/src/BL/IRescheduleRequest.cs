namespace Leviathan.Core.BL
{
    /// <summary>
    /// A reschedule body: UsRescheduleRequest or NyRescheduleRequest.
    /// </summary>
    public interface IRescheduleRequest
    {
    }
}
