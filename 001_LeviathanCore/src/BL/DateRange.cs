/*
 * One date range: its source string, start and end dates, and begin and end times. FormattedDate
 * and FormattedTime are filled in by JobDetails.GetAvailableDates.
 */
using System;

namespace Leviathan.Core.BL
{
	public class DateRange
	{
		public int Id { get; set; }
		public string OriginalString { get; set; }
		public DateTime Date { get; set; }
		public DateTime EndDate { get; set; }

		public string BeginTime { get; set; }
		public string EndTime { get; set; }

		public string FormattedDate { get; set; }
		public string FormattedTime { get; set; }
	}
}
