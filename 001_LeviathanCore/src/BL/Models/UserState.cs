/*
 * A state record with its id, its name and the id of its country, read from camel-case keys.
 */
namespace Leviathan.Core.BL.Models
{
    public class UserState
    {
        public UserState()
        {
        }

        [Newtonsoft.Json.JsonProperty("id")]
        public int Id { get; set; }

        [Newtonsoft.Json.JsonProperty("name")]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("countryId")]
        public int CountryId { get; set; }
    }
}
