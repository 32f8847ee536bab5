/*
 * Describes a questionnaire reporting section as read from JSON. USSectionParent wraps one
 * USSection under "reportingSection". That section carries its own id, the ids of its neighbours
 * and a list of USQuestion entries. Each question owns USComponent inputs, which may offer
 * DropDownOption choices, and USImageComponent adds image-upload fields to a component. Properties
 * with JsonProperty use camel-case keys, while the four trailing USQuestion properties have none
 * and bind by their own names.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Leviathan.Core.BL.Models
{
    public class USSectionParent
    {
        [JsonProperty("reportingSection")]
        public USSection ReportingSection { get; set; }
    }



    public class USSection
    {
        [JsonProperty("sectionId")]
        public int SectionId { get; set; }
       
        /// <summary>
        /// Id of the next section. As a plain int it reads as 0 when the key is absent, and the
        /// same holds for PreviousSectionId.
        /// </summary>
        [JsonProperty("nextSectionId")]
        public int NextSectionId { get; set; }

        [JsonProperty("previousSectionId")]
        public int PreviousSectionId { get; set; }

        [JsonProperty("localizationId")]
        public int LocalizationId { get; set; }

        [JsonProperty("hasImages")]
        public bool HasImages { get; set; }

        [JsonProperty("headerText")]
        public string HeaderText { get; set; }

        [JsonProperty("questions")]
        public List<USQuestion> Questions { get; set; }

    }

     /// <summary>
     /// One question in a section. Unanswered, InvalidRequired and InvalidMinLength come from JSON,
     /// while the unattributed properties below are separate values that share no key with them.
     /// </summary>
     public class USQuestion
    {
        [JsonProperty("questionId")]
        public int QuestionId { get; set; }

        [JsonProperty("localizationId")]
        public int LocalizationId { get; set; }

        [JsonProperty("isHidden")]
        public bool IsHidden { get; set; }

        [JsonProperty("required")]
        public bool Required { get; set; }

        [JsonProperty("displayText")]
        public string DisplayText { get; set; }

        [JsonProperty("questionText")]
        public string QuestionText { get; set; }

        [JsonProperty("imagePrompt")]
        public string ImagePrompt { get; set; }

        [JsonProperty("imageFileName")]
        public string ImageFileName { get; set; }

        [JsonProperty("reporterInstructions")]
        public string ReporterInstructions { get; set; }

        [JsonProperty("shopperAlert")]
        public string ShopperAlert { get; set; }

        [JsonProperty("shopperInstructions")]
        public string ShopperInstructions { get; set; }

        [JsonProperty("unanswered")]
        public bool Unanswered { get; set; }

        [JsonProperty("invalidRequired")]
        public bool InvalidRequired { get; set; }

        [JsonProperty("invalidMinLength")]
        public bool InvalidMinLength { get; set; }

        /// <summary>
        /// Answer inputs of the question; this stays null when the key is absent, so check it
        /// before iterating.
        /// </summary>
        [JsonProperty("components")] public List<USComponent> Components { get; set; } 

        /// <summary>
        /// With no attribute, these map to keys spelled like the property names, matched
        /// case-insensitively when reading. They do not map to the camel-case flags above.
        /// </summary>
        public bool IsInvalid { get; set; }
        public bool IsUnanswered { get; set; }
        public bool IsInvalidMinLength { get; set; }
        public string ImageUrl { get; set; }
     
    }

     
    /// <summary>
    /// One input of a question, linked back by QuestionId. Its answer can be held as text in
    /// AnswerValue, as separate feet and inch integers, as a Selected flag, or through the Selected
    /// flag of a dropdown option.
    /// </summary>
    public class USComponent
    {
        [JsonProperty("componentId")]
        public int ComponentId { get; set; }

        [JsonProperty("questionId")]
        public int QuestionId { get; set; }

        [JsonProperty("localizationId")]
        public int LocalizationId { get; set; }

        [JsonProperty("dbColumnName")]
        public string DbColumnName { get; set; }

        [JsonProperty("componentType")]
        public string ComponentType { get; set; }

        [JsonProperty("defaultComponentText")]
        public string DefaultComponentText { get; set; }

        [JsonProperty("componentText")]
        public string ComponentText { get; set; }

        /// <summary>
        /// Length limits sent with the component; like the other int fields, they read as 0 when
        /// the key is absent.
        /// </summary>
        [JsonProperty("minLength")]
        public int MinLength { get; set; }

        [JsonProperty("maxLength")]
        public int MaxLength { get; set; }

        [JsonProperty("explanationPrompt")]
        public string ExplanationPrompt { get; set; }

        [JsonProperty("explanationValue")]
        public string ExplanationValue { get; set; }

        [JsonProperty("reportingMeasurementUnits")]
        public string ReportingMeasurementUnits { get; set; }

        /// <summary>
        /// A measurement answer split into whole feet and inches, for example 5 and 11, kept apart
        /// from the string AnswerValue.
        /// </summary>
        [JsonProperty("feetAnswerValue")]
        public int FeetAnswerValue { get; set; }

        [JsonProperty("inchAnswerValue")]
        public int InchAnswerValue { get; set; }

        [JsonProperty("answerValue")]
        public string AnswerValue { get; set; }
        
        [JsonProperty("selected")]
        public bool Selected { get; set; }

        [JsonProperty("dropdownOptions")]
        public List<DropDownOption> DropDownOptions { get; set; } 
    }

    /// <summary>
    /// Adds image-upload fields to a component. Its displayText and imageFileName keys reuse names
    /// that also appear on USQuestion.
    /// </summary>
    public class USImageComponent : USComponent
    {
        [JsonProperty("imageUploadPrompt")]
        public string ImageUploadPrompt { get; set; }

        [JsonProperty("displayNumber")]
        public string DisplayNumber { get; set; }

        [JsonProperty("displayText")]
        public string DisplayText { get; set; }

        /// <summary>
        /// The upload, assignment and questionnaire ids are long here, matching the long ids in
        /// USUploadedImage rather than the int ids used elsewhere in this file.
        /// </summary>
        [JsonProperty("assignmentImageUploadId")]
        public long AssignmentImageUploadId { get; set; }

        [JsonProperty("assignmentId")]
        public long AssignmentId { get; set; }

        [JsonProperty("imageFileName")]
        public string ImageFileName { get; set; }

        [JsonProperty("shopperDescription")]
        public string ShopperDescription { get; set; }

        [JsonProperty("isVisible")]
        public bool IsVisible { get; set; }

        [JsonProperty("questionnaireId")]
        public long QuestionnaireId { get; set; }
    }

    /// <summary>
    /// One choice of a dropdown component: a localized label, a default label, and whether this is
    /// the chosen option.
    /// </summary>
    public class DropDownOption
    {
        [JsonProperty("localizedText")]
        public string LocalizedText { get; set; }

        [JsonProperty("defaultText")]
        public string DefaultText { get; set; }

        [JsonProperty("selected")]
        public bool Selected { get; set; }

    }
}
