/*
 * Profile of a user as sent by the server, mapped property by property to JSON keys. Every numeric
 * and boolean property is nullable, so an absent or null key stays null instead of reading as 0 or
 * false. Date-like values are held as strings rather than DateTime. Several properties have names
 * that differ from their keys, so match server output by the key, not by the property.
 */
namespace Leviathan.Core.BL.Models
{
    public class UserDetails
    {
        /// <summary>
        /// JsonPropertyAttribute is the same attribute as JsonProperty written in full; this key is
        /// the camel-case userID.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("userID")]
        public int? UserID { get; set; }

        /// <summary>
        /// Newtonsoft ignores case when reading, so key UserName still fills Username, but
        /// serializing writes UserName.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("UserName")]
        public string Username { get; set; }

        [Newtonsoft.Json.JsonProperty("UserType")]
        public int? UserType { get; set; }

        [Newtonsoft.Json.JsonProperty("REUserDept")]
        public int? REUserDept { get; set; }

        /// <summary>
        /// Deleted arrives as a nullable int, not a bool, so compare it as a number.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deleted")]
        public int? Deleted { get; set; }

        [Newtonsoft.Json.JsonProperty("FirstName")]
        public string FirstName { get; set; }

        [Newtonsoft.Json.JsonProperty("MI")]
        public string Mi { get; set; }

        [Newtonsoft.Json.JsonProperty("LastName")]
        public string LastName { get; set; }

        /// <summary>
        /// Fullname is a separate key; it is read alongside FirstName and LastName but never built
        /// from them here.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Fullname")]
        public string FullName { get; set; }

        [Newtonsoft.Json.JsonProperty("Address1")]
        public string Address1 { get; set; }

        [Newtonsoft.Json.JsonProperty("Address2")]
        public string Address2 { get; set; }

        /// <summary>
        /// The City key fills Town; if either name changes, the binding fails without error and
        /// Town just stays null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("City")]
        public string Town { get; set; }

        [Newtonsoft.Json.JsonProperty("State")]
        public string State { get; set; }

        [Newtonsoft.Json.JsonProperty("Zip")]
        public string Zip { get; set; }

        /// <summary>
        /// Key PrimaryPhone fills PrimaryPhone1, while PrimaryPhone2 keeps its own name. Each of
        /// the primary, secondary and third slots has two strings and a nullable int type.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("PrimaryPhone")]
        public string PrimaryPhone1 { get; set; }

        [Newtonsoft.Json.JsonProperty("PrimaryPhone2")]
        public string PrimaryPhone2 { get; set; }

        [Newtonsoft.Json.JsonProperty("PrimaryPhoneType")]
        public int? PrimaryPhoneType { get; set; }

        [Newtonsoft.Json.JsonProperty("SecondaryPhone")]
        public string SecondaryPhone { get; set; }

        [Newtonsoft.Json.JsonProperty("SecondaryPhone2")]
        public string SecondaryPhone2 { get; set; }

        [Newtonsoft.Json.JsonProperty("SecondaryPhoneType")]
        public int? SecondaryPhoneType { get; set; }

        [Newtonsoft.Json.JsonProperty("ThirdPhone")]
        public string ThirdPhone { get; set; }

        [Newtonsoft.Json.JsonProperty("ThirdPhone2")]
        public string ThirdPhone2 { get; set; }

        [Newtonsoft.Json.JsonProperty("ThirdPhoneType")]
        public int? ThirdPhoneType { get; set; }

        [Newtonsoft.Json.JsonProperty("Email")]
        public string Email { get; set; }

        [Newtonsoft.Json.JsonProperty("Email2")]
        public string Email2 { get; set; }

        [Newtonsoft.Json.JsonProperty("Fax")]
        public string Fax { get; set; }

        [Newtonsoft.Json.JsonProperty("subCountryId")]
        public int? SubCountryId { get; set; }

        [Newtonsoft.Json.JsonProperty("CountryId")]
        public int? CountryId { get; set; }

        [Newtonsoft.Json.JsonProperty("NoEmail")]
        public int? NoEmail { get; set; }

        [Newtonsoft.Json.JsonProperty("howhear")]
        public int? Howhear { get; set; }

        [Newtonsoft.Json.JsonProperty("referer")]
        public int? Referer { get; set; }

        [Newtonsoft.Json.JsonProperty("moc")]
        public int? Moc { get; set; }

        [Newtonsoft.Json.JsonProperty("trainingStatus")]
        public int? TrainingStatus { get; set; }

        [Newtonsoft.Json.JsonProperty("newLatLngLocations")]
        public int? NewLatLngLocations { get; set; }

        [Newtonsoft.Json.JsonProperty("shpType")]
        public int? ShpType { get; set; }

        /// <summary>
        /// Held as a string rather than a DateTime, as are Password_expire, TS_UserCreated and
        /// Birthdate, so callers do any date parsing themselves.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("LastLogin")]
        public string LastLogin { get; set; }

        [Newtonsoft.Json.JsonProperty("defaultLang")]
        public string DefaultLang { get; set; }

        [Newtonsoft.Json.JsonProperty("roleID")]
        public int? RoleID { get; set; }

        [Newtonsoft.Json.JsonProperty("password_expire")]
        public string Password_expire { get; set; }

        [Newtonsoft.Json.JsonProperty("currency")]
        public int? Currency { get; set; }

        [Newtonsoft.Json.JsonProperty("age")]
        public int? Age { get; set; }

        [Newtonsoft.Json.JsonProperty("score")]
        public int? Score { get; set; }

        [Newtonsoft.Json.JsonProperty("demog_grp")]
        public int? Demog_grp { get; set; }

        [Newtonsoft.Json.JsonProperty("num_jobs")]
        public int? Num_jobs { get; set; }

        [Newtonsoft.Json.JsonProperty("avg_grade")]
        public int? Avg_grade { get; set; }

        [Newtonsoft.Json.JsonProperty("TS_UserCreated")]
        public string TS_UserCreated { get; set; }

        [Newtonsoft.Json.JsonProperty("Sex")]
        public int? Sex { get; set; }

        [Newtonsoft.Json.JsonProperty("Race")]
        public int? Race { get; set; }
        [Newtonsoft.Json.JsonProperty("Birthdate")]
        public string Birthdate { get; set; }

        [Newtonsoft.Json.JsonProperty("MaritalStatus")]
        public int? MaritalStatus { get; set; }

        [Newtonsoft.Json.JsonProperty("SignupStatus")]
        public int? SignupStatus { get; set; }

        [Newtonsoft.Json.JsonProperty("accordions")]
        public int? Accordions { get; set; }

        /// <summary>
        /// The property is lowercase interests, unlike its neighbours, and code must use that exact
        /// casing.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("interests")]
        public int? interests { get; set; }

        [Newtonsoft.Json.JsonProperty("lngSpoken")]
        public int? LngSpoken { get; set; }

        [Newtonsoft.Json.JsonProperty("lngBanned")]
        public int? LngBanned { get; set; }

        [Newtonsoft.Json.JsonProperty("timezone")]
        public int? Timezone { get; set; }

        [Newtonsoft.Json.JsonProperty("compId")]
        public int? CompId { get; set; }

        [Newtonsoft.Json.JsonProperty("langId")]
        public int? LangId { get; set; }

        /// <summary>
        /// Zoom distance arrives as a string, not a number, so callers must parse it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("map_zoom_dist")]
        public string MapZoomDist { get; set; }

        /// <summary>
        /// LockTodayDate is a bool? while RequireLocationPresence is an int?, so each is tested in
        /// its own way.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("LockTodayDate")]
        public bool? LockTodayDate { get; set; }

        [Newtonsoft.Json.JsonProperty("RequireLocationPresence")]
        public int? RequireLocationPresence { get; set; }

        /// <summary>
        /// Nullable bools such as this one and TemperatureInF let a missing or null key be told
        /// apart from false.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("canViewRecent")]
        public bool? CanViewRecent { get; set; }

        [Newtonsoft.Json.JsonProperty("temperatureInF")]
        public bool? TemperatureInF { get; set; }

	    /// <summary>
	    /// Date format string as sent, with no check of its pattern here.
	    /// </summary>
	    [Newtonsoft.Json.JsonProperty("dateFormat")]
        public string DateFormat { get; set; }
    }
}
