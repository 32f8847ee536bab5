namespace Leviathan.Core.BL.Models.Requests
{
    /// <summary>
    /// The body of a new audit job: the job made on the device (CreatedAuditJob) with its own members.
    /// </summary>
    public class AuditJobRequest
    {
    }
}
