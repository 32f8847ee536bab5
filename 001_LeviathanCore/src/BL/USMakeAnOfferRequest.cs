/*
 * Offer request that sends the date as an integer and the amount as a double.
 */
using Newtonsoft.Json;
namespace Leviathan.Core.BL
{
    public class USMakeAnOfferRequest
    {
        [JsonProperty("date")]
        public int Date { get; set; }
        [JsonProperty("offerAmount")]
        public double OfferAmount { get; set; }
    }
}
