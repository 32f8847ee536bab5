using System;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Leviathan.Core.BL.Models
{
    /// <summary>
    /// Represents the wrapper for the respective assessment questions
    /// </summary>
    public class AssessmentQuestions
    {
        /// <summary>
        /// Categorized list of questions
        /// </summary>
        [JsonProperty("categories")]
        public Dictionary<string,AssessmentCategory> Categories { get; set; }

        /// <summary>
        /// No attribute, so it binds by the property name, as ProfileID below does.
        /// </summary>
        public string ComprehensionStoryText { get; set; }

        public int ProfileID { get; set; }

        /// <summary>
        /// Id of this profile.
        /// </summary>
        [JsonProperty("profilehisid")]
        public int ProfileHisID { get; set; }

        /// <summary>
        /// Description of the profile.
        /// </summary>
        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Grammar text of the assessment, sent alongside the questions.
        /// </summary>
        [JsonProperty("grammarText")]
        public string GrammarText { get; set; }
    }

    /// <summary>
    /// Represents the "best fit" question category that the report
    /// will be falling under
    /// </summary>
    public class AssessmentCategory
    {
        /// <summary>
        /// Id of the question category, mostly used for Report-posting purposes
        /// </summary>
        [JsonProperty("qcathisid")]
        public int CategoryID { get; set; }
        /// <summary>
        /// Display name of the category.
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }
        /// <summary>
        /// Questions keyed by string, so their order follows the JSON object and not
        /// QuestionNumber.
        /// </summary>
        [JsonProperty("questions")]
        public Dictionary<string,AssessmentQuestion> Questions { get; set; }
    }

    /// <summary>
    /// Represents the specific question that the report will make an assessment on
    /// </summary>
    public class AssessmentQuestion
    {
        /// <summary>
        /// Id of this shopper profile question.
        /// </summary>
        [JsonProperty("profiledetailhistoryid")]
        public int QuestionID { get; set; }

        /// <summary>
        /// Number of question this currently is.
        /// </summary>
        [JsonProperty("questionnumber")]
        public int QuestionNumber { get; set; }

        /// <summary>
        /// Question text shown to the shopper.
        /// </summary>
        [JsonProperty("question")]
        public string Question { get; set; }

        /// <summary>
        /// The key "shopperhint" maps to Hint.
        /// </summary>
        [JsonProperty("shopperhint")]
        public string Hint { get; set; }

        /// <summary>
        /// Type of the shopper profile question. 
        /// "yes/no" or "multiple"
        /// </summary>
        [JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// Answers keyed by string, in JSON object order.
        /// </summary>
        [JsonProperty("answers")]
        public Dictionary<string,AssessmentAnswer> Answers { get; set; }
    }

    /// <summary>
    /// Represents the best fit answer that was selected by the mystery shopper,
    /// wrapped in a question assessment object
    /// </summary>
    public class AssessmentAnswer
    {
        /// <summary>
        /// Id of this answer in the answer bank.
        /// </summary>
        [JsonProperty("answerbankhisid")]
        public int AnswerID { get; set; }

        /// <summary>
        /// ID of question this answer is associated with.
        /// </summary>
        [JsonProperty("profiledetailhistoryid")]
        public int QuestionID { get; set; }

        /// <summary>
        /// ID of the question category this answer is associated with.
        /// </summary>
        [JsonProperty("qcathisid")]
        public int CategoryID { get; set; }

        /// <summary>
        /// The answer related to the associated assessment.
        /// </summary>
        [JsonProperty("response")]
        public string Answer { get; set; }

        /// <summary>
        /// Marks the answer the shopper picked.
        /// </summary>
        [JsonProperty("selected")]
        public bool Selected { get; set; }
    }
}
