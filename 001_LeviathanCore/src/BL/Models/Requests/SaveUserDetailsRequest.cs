/*
 * Holds the profile fields a save sends, and fills them from a loaded UserDetails so that a save
 * starts from the current values. Only the fields set here reach the server.
 */
using Newtonsoft.Json;

namespace Leviathan.Core.BL.Models.Requests
{
    /// <summary>
    /// The editable part of the profile, under the same JSON names as UserDetails.
    /// </summary>
    public class SaveUserDetailsRequest
    {
        [JsonProperty("Address1")]
        public string Address1 { get; set; }
        [JsonProperty("Address2")]
        public string Address2 { get; set; }
        /// <summary>
        /// The property is Town, but it goes out under the JSON name City.
        /// </summary>
        [JsonProperty("City")]
        public string Town { get; set; }
        [JsonProperty("State")]
        public string State { get; set; }
        [JsonProperty("Zip")]
        public string Zip { get; set; }
        [JsonProperty("PrimaryPhone")]
        public string PrimaryPhone { get; set; }
        [JsonProperty("Email")]
        public string Email { get; set; }
        [JsonProperty("Email2")]
        public string Email2 { get; set; }
        /// <summary>
        /// Nullable, so a country or flag that was never set is written as null rather than 0.
        /// </summary>
        [JsonProperty("CountryId")]
        public int? CountryId { get; set; }
        [JsonProperty("NoEmail")]
        public int? NoEmail { get; set; }

        /// <summary>
        /// Overwrites all ten fields from details, so a null details throws NullReferenceException.
        /// PrimaryPhone takes details.PrimaryPhone1, the one phone copied.
        /// </summary>
        public void PopulateFromUserDetails(UserDetails details)
        {
            Address1 = details.Address1;
            Address2 = details.Address2;
            Town = details.Town;
            State = details.State;
            Zip = details.Zip;
            PrimaryPhone = details.PrimaryPhone1;
            Email = details.Email;
            Email2 = details.Email2;
            CountryId = details.CountryId;
            NoEmail = details.NoEmail;
        }
    }
}
