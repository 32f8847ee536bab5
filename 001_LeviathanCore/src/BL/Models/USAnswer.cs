/*
 * Answer item serialized under camelCase JSON keys for a component id, value and explanation.
 */
using Newtonsoft.Json;
namespace Leviathan.Core.BL.Models
{
    public class USAnswer
    {
        [JsonProperty("componentId")]
        public int ComponentId { get; set; }
        [JsonProperty("value")]
        public string Value { get; set; }
        [JsonProperty("explanation")]
        public string Explanation { get; set; }
        /// <summary>
        /// Getter-only and always true, so every serialized answer carries include as true.
        /// </summary>
        [JsonProperty("include")]
        public bool Include { get { return true; } }

        /// <summary>
        /// Kept out of the JSON.
        /// </summary>
        [JsonIgnore]
        public int QuestionId { get; set; }
    }
}
