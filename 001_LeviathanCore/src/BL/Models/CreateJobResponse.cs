/*
 * Reads the created job id as a string from the JSON key createdJobId.
 */
using Newtonsoft.Json;

namespace Leviathan.Core.BL.Models
{
	public class CreateJobResponse
    {
		[JsonProperty("createdJobId")]
        public string CreatedJobID { get; set; }

	}
}
