/*
 * A total count and a list of FailReason entries, each with an ID, name and description.
 * CancelReasons uses the same FailReason type.
 */
using System;
using System.Collections.Generic;

namespace Leviathan.Core.BL
{
	public class FailReasons
	{
		public int Total { get; set; }

		public List<FailReason> Data { get; set; }
	}

	public class FailReason
	{
		public int ID { get; set; }

		public String Name { get; set; }

		public String Description { get; set; }
	}
}
