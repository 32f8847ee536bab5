/*
 * Assignment status flags and date strings as received from JSON, with a helper that reformats
 * those dates for display.
 */
using System;
using Newtonsoft.Json;
using Leviathan.Core.BL.Managers;
using System.Globalization;

namespace Leviathan.Core.BL.Models
{
	public class AssignmentDetails
    {

		[JsonProperty("isReadyToSubmit")]
		public bool IsReadyToSubmit { get; set; }

		[JsonProperty("hasStartedAssignment")]
		public bool HasStartedAssignment { get; set; }

		[JsonProperty("hasSignedCPI")]
		public bool HasSignedCPI { get; set; }

		[JsonProperty("hasLinkinedAllQuestions")]
		public bool HasLinkedAllQuestions { get; set; }

		[JsonProperty("hasLinkedAllReceipts")]
		public bool HasLinkedAllReceipts { get; set; }

		[JsonProperty("hasCompletedAllSections")]
		public bool HasCompletedAllSections { get; set; }

		[JsonProperty("actualShopDate")]
		public string ActualShopDate { get; set; }

		[JsonProperty("willDoDate")]
		public string WillDoDate { get; set; }

		/// <summary>
		/// Maps format through LeviathanManager, which is called outside the try so its errors
		/// propagate, then parses date strictly as yyyy-MM-dd and rewrites it with the invariant
		/// culture, so the device culture does not change the output. A parse or format failure
		/// returns the input unchanged, or an empty string when the input is null.
		/// </summary>
		public string GetFormattedDate(string date, string format)
		{
			format = LeviathanManager.GetLeviathanDateFormatByNormalFormat(format);
			try
			{
				var parsedDate = DateTime.ParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture);
				return parsedDate.ToString(format, CultureInfo.InvariantCulture);
			}
			catch
			{
				return date ?? "";
			}
		}
    }
}
