using Newtonsoft.Json;

namespace Leviathan.Core.BL.Models.Requests
{
    /// <summary>
    /// The answer the user picked for one assessment question.
    /// </summary>
    public class AssessmentUserAnswer
    {
        [JsonProperty("questionId")]
        public string QuestionID { get; set; }
        [JsonProperty("answerId")]
        public string AnswerID { get; set; }
    }
}
