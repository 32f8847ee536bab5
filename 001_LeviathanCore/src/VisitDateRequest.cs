/*
 * Carries a visit's result as JSON; dates and coordinates are strings, so this class neither
 * parses nor checks them.
 */
using Newtonsoft.Json;

namespace Leviathan.Core
{
    public class VisitDateRequest
    {
        [JsonProperty("success")]
        public bool Success { get; set; }

        /// <summary>
        /// A plain int with no enum or range check, so any value serializes as given.
        /// </summary>
        [JsonProperty("reason")]
        public int Reason { get; set; }

        [JsonProperty("revisit")]
        public bool Revisit { get; set; }

        [JsonProperty("revisitdate")]
        public string RevisitDate { get; set; }

        [JsonProperty("desc")]
        public string Description { get; set; }

        [JsonProperty("visitedon")]
        public string Visitedon { get; set; }

        [JsonProperty("comments")]
        public string Comments { get; set; }

        [JsonProperty("latitude")]
        public string Latitude { get; set; }

        [JsonProperty("longitude")]
        public string Longitude { get; set; }
    }
}
