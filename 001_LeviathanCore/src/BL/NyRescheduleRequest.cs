/*
 * A reschedule request sent with the lowercase date and reason keys; both values are plain
 * strings.
 */
using System;
using Newtonsoft.Json;
using Leviathan.Core.BL.Managers;

namespace Leviathan.Core.BL
{
	public class NyRescheduleRequest : IRescheduleRequest
	{
		[JsonProperty("date")]
		public String Date { get; set; }

		[JsonProperty("reason")]
		public String Reason { get; set; }
	}
}
