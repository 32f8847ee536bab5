namespace Leviathan.Core.BL.Models.Requests
{
    /// <summary>
    /// The body of a new audit job; no caller fills it yet, so it has no members.
    /// </summary>
    public class AuditJobRequest
    {
    }
}
