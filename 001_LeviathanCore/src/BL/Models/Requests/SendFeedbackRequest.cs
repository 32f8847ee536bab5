/*
 * Sends a feedback message with its reason as a numeric code.
 */
using Newtonsoft.Json;

namespace Leviathan.Core.BL.Models.Requests
{
    public class SendFeedbackRequest
    {
        [JsonProperty("message")]
        public string Message { get; set; }
        [JsonProperty("reason")]
        public long Reason { get; set; }
    }
}
