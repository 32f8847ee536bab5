/*
 * Login body sent to the server: username and password plus device type and id, under camel-case
 * keys.
 */
using Newtonsoft.Json;

namespace Leviathan.Core.BL.Models
{
    public class LoginRequest
    {
        [JsonProperty("username")]
        public string Username { get; set; }
        [JsonProperty("password")]
        public string Password { get; set; }

        [JsonProperty("deviceType")]
        public string DeviceType { get; set; }
        [JsonProperty("deviceId")]
        public string DeviceId { get; set; }
    }
}
