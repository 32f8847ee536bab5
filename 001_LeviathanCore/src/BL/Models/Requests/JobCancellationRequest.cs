/*
 * Body for cancelling a job: a cancellation reason id plus a free-text reason.
 */
using Newtonsoft.Json;

namespace Leviathan.Core.BL.Models.Requests {
    public class JobCancellationRequest {

        [JsonProperty("cancellationreasonid")]
        public int CancellationReasonId { get; set; }

        [JsonProperty("reason")]
        public string Reason { get; set; }

    }
}
