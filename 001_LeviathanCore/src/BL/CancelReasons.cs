/*
 * A payload with a message, read from the lowercase message key, and a list of FailReason entries.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Leviathan.Core.BL
{
	public class CancelReasons
	{
		[JsonProperty("message")]
		public String Message { get; set; }
		
		public List<FailReason> Reasons { get; set; }
	}
}
