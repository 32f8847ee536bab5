/*
 * Json.NET request body for applying to a job; miles, lat and lng are nullable, so a request may
 * carry no distance or position.
 */
using Newtonsoft.Json;

namespace Leviathan.Core.BL
{
	public class ApplyForJobRequest
	{
		[JsonProperty("date")]
		public string Date { get; set; }

		[JsonProperty("miles")]
		public int? Miles { get; set; }

		[JsonProperty("lat")]
		public double? Latitude { get; set; }

		[JsonProperty("lng")]
		public double? Longitude { get; set; }
	}
}
