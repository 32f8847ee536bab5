/*
 * Holds a server reply: a "message" text plus a Success flag bound by name.
 */
using Newtonsoft.Json;

namespace Leviathan.Core.BL.Models
{
    public class AddAreaResponse
    {
        [JsonProperty("message")]
        public string Message { get; set; }
        public bool Success { get; set; }
    }
}
