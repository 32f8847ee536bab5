/*
 * One answer as JSON, with wire names set by the JsonProperty attributes; AnswersRequest wraps a
 * list of them.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Leviathan.Core
{
    public class AnswerRequest
    {
        [JsonProperty("answerbankhisid")]
        public List<int> AnswerBankHisId { get; set; }

        [JsonProperty("profiledetailhistoryid")]
        public int ProfileDetailHistoryId { get; set; }

        [JsonProperty("qcathisid")]
        public int QcatHisId { get; set; }

        [JsonProperty("comments")]
        public string Comments { get; set; }

        [JsonProperty("radiogridhisid")]
        public int? RadioGridHisId { get; set; }

        /// <summary>
        /// Carries no JsonProperty, so Json.NET uses the property name itself.
        /// </summary>
        public bool Validated { get; set; }
    }
}
