/*
 * Cancel body pairing a contact-result reason id with a note, under those JSON keys.
 */
using Newtonsoft.Json;

namespace Leviathan.Core.BL.Models.Requests
{
    public class UsCancelRequest
    {
        [JsonProperty("contactResultReasonId")]
        public int ReasonID { get; set; }
        [JsonProperty("note")]
        public string Notes { get; set; }
    }
}
