/*
 * Holds available dates as a list of strings, with no parsing.
 */
using System;
using System.Collections.Generic;

namespace Leviathan.Core.BL {
	public class ReportDetails {
		public List<String> AvailableDates { get; set; }
	}
}
