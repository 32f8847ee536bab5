/*
 * Models the server's replies to submitting a questionnaire section or a whole report.
 * USSubmitSectionResponse says whether a section passed validation, which section comes next, and
 * gives per-question error details through USQuestionDetails. UsSubmitReportResponse reports the
 * final submission outcome, and SubmitReportResponse lists ReportValidationMessage items.
 * Attributes use the full Newtonsoft.Json namespace because no using directive brings it in.
 */
using System.Collections.Generic;

namespace Leviathan.Core.BL.Models
{
    public class SubmitReportResponse
    {
       
        /// <summary>
        /// Has no attribute, so it binds to a key named Messages, matched without regard to case.
        /// </summary>
        public IList<ReportValidationMessage> Messages { get; set; } 
    }

    public class ReportValidationMessage
    {
        [Newtonsoft.Json.JsonProperty("qcathisid")]
        public int QcathisId { get; set; }

        [Newtonsoft.Json.JsonProperty("questionID")]
        public int QuestionId { get; set; }

        /// <summary>
        /// Like Messages, Text binds by its own property name.
        /// </summary>
        public string Text { get; set; }
    }

    public class UsSubmitReportResponse
    {
        [Newtonsoft.Json.JsonProperty("success")]
        public bool Success { get; set; }

        [Newtonsoft.Json.JsonProperty("spellCheckComplete")]
        public bool SpellCheckComplete { get; set; }

        [Newtonsoft.Json.JsonProperty("stillIncomplete")]
        public bool StillIncomplete { get; set; }

        [Newtonsoft.Json.JsonProperty("confirmationNumber")]
        public string ConfirmationNumber { get; set; }

        [Newtonsoft.Json.JsonProperty("newStatus")]
        public string NewStatus { get; set; }
    }

    public class USSubmitSectionResponse
    {
        [Newtonsoft.Json.JsonProperty("sectionId")]
        public long SectionId { get; set; }

        [Newtonsoft.Json.JsonProperty("valid")]
        public bool Valid { get; set; }

        /// <summary>
        /// Section to show after this submit. It is a long here, while USSection uses int ids.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("newSectionId")]
        public long NewSectionId { get; set; }

        [Newtonsoft.Json.JsonProperty("questionnaireComplete")]
        public bool QuestionnaireComplete { get; set; }

        [Newtonsoft.Json.JsonProperty("questions")]
        public List<USQuestionDetails> Questions { get; set; }

        [Newtonsoft.Json.JsonProperty("message")]
        public string Message { get; set; }
    }

    public class USQuestionDetails
    {
        [Newtonsoft.Json.JsonProperty("questionId")]
        public long QuestionId { get; set; }

        [Newtonsoft.Json.JsonProperty("unanswered")]
        public bool Unanswered { get; set; }

        [Newtonsoft.Json.JsonProperty("invalidExplanationRequired")]
        public bool InvalidExplanationRequired { get; set; }

        [Newtonsoft.Json.JsonProperty("invalidMinLength")]
        public bool InvalidMinLength { get; set; }

        [Newtonsoft.Json.JsonProperty("hasSectionValidationMessage")]
        public bool HasSectionValidationMessage { get; set; }

        /// <summary>
        /// Error strings for the question's components; null when the key is absent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("componentErrors")]
        public List<string> ComponentErrors { get; set; }
    }
}
