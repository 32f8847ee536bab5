using Newtonsoft.Json;

namespace Leviathan.Core.BL.Models.Requests
{
    /// <summary>
    /// An image for a US assignment; Json.NET sends the bytes as base64.
    /// </summary>
    public class UsImageUploadRequest
    {
        [JsonProperty("imageBytes")]
        public byte[] ImageBytes { get; set; }
        [JsonProperty("imageName")]
        public string ImageName { get; set; }
    }
}
