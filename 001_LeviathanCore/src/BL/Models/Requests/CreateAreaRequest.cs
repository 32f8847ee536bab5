/*
 * Describes a new area for the server; every field, the distance and coordinates included, goes
 * out as a JSON string.
 */
using Newtonsoft.Json;

namespace Leviathan.Core.BL.Models.Requests
{
    public class CreateAreaRequest
    {
        [JsonProperty("postcode")]
        public string Postcode { get; set; }
        [JsonProperty("locationName")]
        public string LocationName { get; set; }
        /// <summary>
        /// A string like the rest, so it is sent quoted, not as a JSON number.
        /// </summary>
        [JsonProperty("maxDistance")]
        public string MaxDistance { get; set; }
        [JsonProperty("countryId")]
        public string CountryId { get; set; }
        [JsonProperty("lat")]
        public string Lat { get; set; }
        [JsonProperty("lon")]
        public string Lon { get; set; }
        [JsonProperty("town")]
        public string Town { get; set; }
    }
}
