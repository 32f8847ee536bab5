/*
 * JobDetails wraps one Job with the data loaded for its detail view: available date ranges, a
 * notes link, accreditation questions, report data, and the US-only certification and purchase
 * fees. GetAvailableDates fills in FormattedDate and FormattedTime on each DateRange and returns
 * the same list. GetAvailableVisitDates calls it with the UK layout and keeps only ranges that
 * have already begun.
 */
using System;
using System.Collections.Generic;
using Leviathan.Core.BL.Managers;
using Newtonsoft.Json;
using Leviathan.Core.BL.Models;

namespace Leviathan.Core.BL
{
	public class JobDetails
	{
		public Job JobInfo { get; set; }

		public List<DateRange> AvailableDates { get; set; }

		public string NotesUrl { get; set; }

		public List<UkAccreditationQuestion> Questions { get; set; }

		public ReportData Report { get; set; }

		/// <summary>
		/// For the US version only
		/// </summary>
		public CertificationTest Certification { get; set; }

		/// <summary>
		/// For US version only
		/// </summary>
		public List<UsModalPurchaseFee> PurchaseFees { get; set; }

		/// <summary>
		/// Returns the available dates and formatted date string by the given format.
		/// </summary>
		public List<DateRange> GetAvailableDates(ELocale locale, String format)
		{
			// The format is converted once and reused for every range. Ranges are changed in
			// place, so a later call overwrites earlier formatting.
			format = LeviathanManager.GetLeviathanDateFormatByNormalFormat(format);

			foreach (DateRange dateRange in AvailableDates)
			{
				var formatted = dateRange.Date.ToString(format, System.Globalization.CultureInfo.InvariantCulture);

				// US ranges that span more than one calendar day show both ends as "start - end";
				// same-day ranges, and all other locales, show only the start.
				if (locale == ELocale.US && (dateRange.EndDate.DayOfYear != dateRange.Date.DayOfYear
					|| dateRange.EndDate.Year != dateRange.Date.Year))
				{
					formatted += " - " + dateRange.EndDate.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
				}

				var timeFormatted = (dateRange.BeginTime + " - " + dateRange.EndTime);

				var dateFormatted = formatted;

				// FormattedTime is set only when both times have text; otherwise it keeps any
				// earlier value.
				if (!String.IsNullOrEmpty(dateRange.BeginTime) && !String.IsNullOrEmpty(dateRange.EndTime))
				{
					dateRange.FormattedTime = timeFormatted;
				}

				dateRange.FormattedDate = dateFormatted;
			}
			return AvailableDates;
		}

		public List<DateRange> GetAvailableVisitDates(String format)
		{
			// Null or empty AvailableDates return null rather than an empty list.
			if (AvailableDates == null)
				return null;

			if (AvailableDates.Count == 0)
				return null;

			//First get available dates formatted with the UK template
			var availableDates = GetAvailableDates(ELocale.UK, format);
			var visitDates = new List<DateRange>();

			for (int i = 0; i < availableDates.Count; i++)
			{
				var availableDate = availableDates[i];
				// Keeps ranges whose full start DateTime, time of day included, is at or before
				// the current local time.
				if (availableDate.Date <= DateTime.Now)
					visitDates.Add(availableDate);
			}

			return visitDates;
		}
	}
}
