/*
 * Sends the CPI as an HTML string, together with the shopper's name.
 */
using Newtonsoft.Json;

namespace Leviathan.Core.BL.Models.Requests
{
    public class SubmitCpiRequest
    {
        [JsonProperty("shopperName")]
        public string ShopperName { get; set; }
        [JsonProperty("cpiHtml")]
        public string CpiHtml { get; set; }
    }
}
