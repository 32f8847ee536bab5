/*
 * Success flag plus a message read from the JSON "message" key; Success keeps its member name.
 */
using Newtonsoft.Json;

namespace Leviathan.Core.BL
{
	public class GenericResponse
	{
		public bool Success { get; set; }

		[JsonProperty("message")]
		public string Message { get; set; }
	}
}
