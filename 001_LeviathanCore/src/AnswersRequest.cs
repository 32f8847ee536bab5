/*
 * Wraps AnswerRequest items in a JSON object with a single list field.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Leviathan.Core
{
    public class AnswersRequest
    {
        [JsonProperty("answers")]
        public List<AnswerRequest> Answers { get; set; }
    }
}
