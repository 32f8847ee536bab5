/*
 * Country id and name read from the lowercase JSON keys id and name.
 */
using Newtonsoft.Json;

namespace Leviathan.Core.BL.Models
{
	public class UserCountry
	{
		[JsonProperty("id")]
		public int Id { get; set; }
		[JsonProperty("name")]
		public string Name { get; set; }
	}
}
