using System.Collections.Generic;
using Newtonsoft.Json;

namespace Leviathan.Core.BL.Models.Requests
{
    /// <summary>
    /// The picked assessment answers, sent with the user and the profile they belong to.
    /// </summary>
    public class AssessmentValidateRequest
    {
        [JsonProperty("userId")]
        public string UserID { get; set; }
        [JsonProperty("profileHisId")]
        public string ProfileHisID { get; set; }
        [JsonProperty("answers")]
        public List<AssessmentUserAnswer> Answers { get; set; } = new List<AssessmentUserAnswer>();

        public void PopulateAnswersWithIDs(string userID, string profileHisID)
        {
            UserID = userID;
            ProfileHisID = profileHisID;
        }
    }
}
