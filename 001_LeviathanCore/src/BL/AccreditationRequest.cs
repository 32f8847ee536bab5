/*
 * Json.NET request body holding accreditation answers as an "answers" map of string keys to
 * integers.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Leviathan.Core.BL
{
    public class AccreditationRequest
    {
        [JsonProperty("answers")]
        public Dictionary<string, int> Answers { get; set; }
    }
}
