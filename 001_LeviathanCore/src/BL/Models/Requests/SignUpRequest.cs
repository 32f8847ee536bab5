/*
 * Collects every sign-up field in one JSON body. Property initializers give the defaults, so a
 * field the form has not reached yet still holds its default.
 */
using System;
using Newtonsoft.Json;

namespace Leviathan.Core.BL.Models.Requests
{
    /// <summary>
    /// Sign-up form filled page by page; a CountryID of -1 and Gender None mean nothing was chosen.
    /// </summary>
    public class SignUpRequest
    {
        [JsonProperty("firstName")]
        public string FirstName { get; set; }
        [JsonProperty("lastName")]
        public string LastName { get; set; }
        [JsonProperty("email")]
        public string EMail { get; set; }
        [JsonProperty("postCode")]
        public string PostCode { get; set; }
        [JsonProperty("address1")]
        public string Address1 { get; set; }
        [JsonProperty("address2")]
        public string Address2 { get; set; }
        [JsonProperty("city")]
        public string City { get; set; }
        [JsonProperty("state")]
        public string State { get; set; }
        [JsonProperty("primaryPhone")]
        public string PrimaryPhone { get; set; }
        [JsonProperty("password")]
        public string Password { get; set; }
        /// <summary>
        /// The initializer runs before Json.NET sets any properties, so a body that omits countryId
        /// deserializes to -1.
        /// </summary>
        [JsonProperty("countryId")]
        public int CountryID { get; set; } = -1;
        /// <summary>
        /// No initializer, so an unset distance is 0 and goes out as 0.
        /// </summary>
        [JsonProperty("maxDistance")]
        public int MaxDistance { get; set; }
        /// <summary>
        /// Like CountryID, this stays None after deserializing a body that has no gender.
        /// </summary>
        [JsonProperty("gender")]
        public Gender Gender { get; set; } = Gender.None;
        /// <summary>
        /// A non-nullable DateTime: when unset it is DateTime.MinValue and is serialized as that
        /// value.
        /// </summary>
        [JsonProperty("dateOfBirth")]
        public DateTime DateOfBirth { get; set; }
        [JsonProperty("agreementAccepted")]
        public bool AggreementAccepted { get; set; }
    }
}
