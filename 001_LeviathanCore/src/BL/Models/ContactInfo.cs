/*
 * Contact entry bound to the lowercase JSON keys id, name and description.
 */
using Newtonsoft.Json;

namespace Leviathan.Core.BL.Models
{
	public class ContactInfo
	{
		[JsonProperty("id")]
		public long Id { get; set; }

		[JsonProperty("name")]
		public string Name { get; set; }

		[JsonProperty("description")]
		public string Description { get; set; }
	}
}
