/*
 * A reschedule request that serializes only dateRangeId; SelectedDate is left out of JSON.
 */
using System;
using Newtonsoft.Json;

namespace Leviathan.Core.BL
{
	public class UsRescheduleRequest : IRescheduleRequest
	{
		[JsonProperty("dateRangeId")]
		public int dateRangeId { get; set; }

		[JsonIgnore]
		public String SelectedDate { get; set; }
	}
}
