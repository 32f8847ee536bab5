/*
 * Carries the IDs of the answers chosen in a certification test.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Leviathan.Core.BL.Models.Requests
{
    public class CertificationTestRequest
    {
        [JsonProperty("answerIds")]
        public List<int> AnswerIds { get; set; }
    }
}
