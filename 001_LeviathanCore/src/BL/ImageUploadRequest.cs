/*
 * Json.NET batch of image uploads under "images", where each item sends its id, comments and data
 * under short keys.
 */
using Leviathan.Core.BL.Models;
using Newtonsoft.Json;

namespace Leviathan.Core.BL
{
	public class ImageUploadRequests
	{
		[JsonProperty("images")]
		public System.Collections.Generic.List<ImageUploadRequest> Images { get; set; }

	}
    public class ImageUploadRequest
    {
        [JsonProperty("img_id")]
        public string ImageId { get; set; }

		[JsonProperty("comments")]
		public string Comments { get; set; }

		[JsonProperty("data")]
		public string ImageData { get; set; }

        /// <summary>
        /// VideoData, VideoFilePath and FileName have no attribute, so Json.NET writes them under
        /// their member names, the byte array as base64.
        /// </summary>
        public byte[] VideoData { get; set; }

        public string VideoFilePath { get; set; }
		public string FileName { get; set; }

		[JsonProperty("profiledethisid")]
		public string ProfiledethisId { get; set; }

		/// <summary>
		/// Ignored by Json.NET, so it never appears in the payload.
		/// </summary>
		[JsonIgnore]
		public bool Uploaded { get; set; }
    }
}
