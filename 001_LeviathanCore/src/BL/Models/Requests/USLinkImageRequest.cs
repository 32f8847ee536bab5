/*
 * Links an uploaded image to an assignment by its upload ID. DbColumnName names the column the
 * image goes under.
 */
using Newtonsoft.Json;

namespace Leviathan.Core.BL.Models.Requests
{
    public class USLinkImageRequest
    {
        [JsonProperty("assignmentId")]
        public long AssignmentId { get; set; }
        [JsonProperty("assignmentImageUploadId")]
        public long AssignmentImageUploadId { get; set; }
        [JsonProperty("dbColumnName")]
        public string DbColumnName { get; set; }
    }
}
