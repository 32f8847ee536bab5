/*
 * Sends the e-mail address of the account whose password was forgotten.
 */
using Newtonsoft.Json;

namespace Leviathan.Core.BL.Models.Requests
{
    public class ForgotPasswordRequest
    {
        [JsonProperty("email")]
        public string EMail { get; set; }
    }
}
