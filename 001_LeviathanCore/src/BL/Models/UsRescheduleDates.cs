/*
 * Holds a reschedule reply with its allowed shop date ranges. GetDates fills each range's display
 * strings in place and returns that same list.
 */
using System.Collections.Generic;
using System.Globalization;
using Leviathan.Core.BL.Managers;
using Newtonsoft.Json;

namespace Leviathan.Core.BL.Models
{
    public class UsRescheduleDates
    {
        public string shopDateStart { get; set; }
        public string shopDateEnd { get; set; }
        public string shopperCanReschedule { get; set; }
        public int? rescheduleLimit { get; set; }
        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("shopDates")]
        public List<DateRange> ShopDates { get; set; } // All DateRanges

        /// <summary>
        /// First converts format through LeviathanManager, then writes FormattedDate for each
        /// range, adding the end date only for the US locale. FormattedTime is set only when both
        /// times are non-empty; otherwise it keeps its earlier value.
        /// </summary>
        public List<DateRange> GetDates(ELocale locale, string format)
        {
            // An absent list becomes an empty one, so neither the loop nor callers see null.
            if (ShopDates == null)
            {
                ShopDates = new List<DateRange>();
            }

            format = LeviathanManager.GetLeviathanDateFormatByNormalFormat(format);
            foreach (var range in ShopDates)
            {
                // Invariant culture keeps the output independent of device language; for US the
                // result reads "start - end".
                var formattedDate = range.Date.ToString(format, CultureInfo.InvariantCulture);

                if (locale == ELocale.US)
                {
                    formattedDate += " - " +
                                      range.EndDate.ToString(format, CultureInfo.InvariantCulture);
                }

                // Built before the check but stored only when both ends exist, so a half-empty
                // span such as "9:00 - " is never shown.
                var timeSpan = range.BeginTime + " - " + range.EndTime;
                var formattedDateString = formattedDate;

                if (!string.IsNullOrEmpty(range.BeginTime) && !string.IsNullOrEmpty(range.EndTime))
                {
                    range.FormattedTime = timeSpan;
                }

                range.FormattedDate = formattedDateString;

            }
            return ShopDates;
        }
    }
}
