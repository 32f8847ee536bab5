/*
 * Job holds one assignment read from JSON and turns its raw fields into display text. Attributes
 * rename some JSON keys and leave out others. Most helpers branch on ELocale: UK and NY read
 * Status, City and the JT_ job-type codes, while US reads AssignmentStatus, ShopTypeIconName and
 * numeric job types. JobDate is parsed with the yyyy-MM-dd pattern, and each caller's format is
 * first converted by LeviathanManager. Opening hours go through IsOpenForDay and
 * ConvertLocationTimeToHTML to become <br>-separated HTML, and money goes through
 * LeviathanManager.FormatNumberAsMoney. Two address getters write an empty string back into a null
 * address line.
 */
using System;
using System.Collections.Generic;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using Newtonsoft.Json;

namespace Leviathan.Core.BL
{
	public class Job
	{
		#region Properties
		public string JobId { get; set; }

		public string JobType { get; set; }

		/// <summary>
		/// UTC
		/// </summary>
		public string StartDate { get; set; }

		/// <summary>
		/// UTC
		/// </summary>
		public string EndDate { get; set; }

		public string Description { get; set; }

		public string Status { get; set; }

		public string LocationName { get; set; }

		/// <summary>
		/// Distance and Fee are nullable, so a value missing from the JSON stays null rather than
		/// becoming 0.
		/// </summary>
		public Double? Distance { get; set; }

		public bool HasFeeChanged { get; set; }

		#region Some adresses
		/// <summary>
		/// Bound to the JSON keys Address1 and Address2 instead of the property names.
		/// </summary>
		[JsonProperty("Address1")]
		public string AddressLine1 { get; set; }

		[JsonProperty("Address2")]
		public string AddressLine2 { get; set; }

		public string AddressLine3 { get; set; }

		public string AddressLine4 { get; set; }
		#endregion

		[JsonProperty("shopTypeIconName")]
		public string ShopTypeIconName { get; set; }

		/// <summary>
		/// Left out of JSON in both directions, so these coordinates exist only when code sets
		/// them.
		/// </summary>
		[JsonIgnore]
		public string JobListLat { get; set; }

		[JsonIgnore]
		public string JobListLong { get; set; }

		[JsonProperty("fee")]
		public Double? Fee { get; set; }

		/// <summary>
		/// Need for google url for routing
		/// </summary>
		public string City { get; set; }

		public string Zip { get; set; }

		public string State { get; set; }

		public string Country { get; set; }

		public string Phone { get; set; }

		public string Fax { get; set; }

		public Double Proximity { get; set; }

		public List<LocationTime> LocationTimes { get; set; }

		/// <summary>
		/// The three reimbursement values arrive as strings, not numbers. The getters below parse
		/// them with the invariant culture, so "12.50" reads as 12.5 whatever the device culture.
		/// </summary>
		[JsonProperty("reimb")]
		public string ShopperReimbursement { get; set; }

		[JsonProperty("reimb2")]
		public string ShopperReimbursement2 { get; set; }

		[JsonProperty("reimb3")]
		public string ShopperReimbursement3 { get; set; }

		[JsonProperty("customMessage")]
		public string CustomMessage { get; set; }

		[JsonProperty("flag_type")]
		public string FlagType { get; set; }

		public string Airport { get; set; }

		public string Airside { get; set; }

		public string CompanyName { get; set; }

		public string Interests { get; set; }

		public List<string> Features { get; set; }

		public string SubStatus { get; set; }

		public string JobNotes { get; set; }

		public Double? Longitude { get; set; }

		public Double? Latitude { get; set; }

		/// <summary>
		/// y-m-d(j_date)
		/// </summary>
		public string JobDate { get; set; }

		public int RequiredCertificationTestId { get; set; }

		public string ProjectName { get; set; }

		public string CalculatedDistance { get; set; }

		public string HumanReadableShopTime { get; set; }

		public string AssignmentStatus { get; set; }

		/// <summary>
		/// Bool because NA if CPI is not required (LoadAssignments: cpi_signed)
		/// </summary>
		public bool CpiSigned { get; set; }

		/// <summary>
		/// Y or N or NA
		/// </summary>
		public string HasReceipt { get; set; }

		public string Receipt1 { get; set; }

		public string Receipt2 { get; set; }

		public string Receipt3 { get; set; }

		public Boolean CanMobilePreLoad { get; set; }

		public Boolean allowWebFCFollowup { get; set; }

		public string BriefScenario { get; set; }

		public string DetailedGuidelines { get; set; }

		/// <summary>
		/// Only returned on JobDetail page
		/// </summary>
		[JsonProperty("videoUrls")]
		public List<string> VideoUrls { get; set; }

		/// <summary>
		/// Return always same as StartDate
		/// </summary>
		public DateTime FirstDate { get; set; }
		
		/// <summary>
		/// Return always same as EndDate
		/// </summary>
		public DateTime LastDate { get; set; }

		public bool GeoFencing { get; set; }
		
		public Double? AuditScore { get; set; }

		/// <summary>
		/// Returns an url for WebView
		/// </summary>
		public string AuditReportUrl { get; set; }
		
		public string ProductTrackingUrl { get; set; }

		/// <summary>
		/// Returns an url for DetailedGuidelines
		/// </summary>
		public string WebScriptUrl { get; set; }

		/// <summary>
		/// Tells that CSP can cancel this visit
		/// </summary>
		public bool CanCancel { get; set; }

		/// <summary>
		/// Tells that CSP can reschedule this visit
		/// </summary>
		public bool CanReschedule { get; set; }
		
		public string SiteId { get; set; }

		public String ActualShopDate { get; set; }

		public List<string> Guests { get; set; }

		public string ProfileName { get; set; }

		public string LocationDescription { get; set; }

		public bool MakeAnOffer { get; set; }

		public bool HasSubmittedOffer { get; set; }

		public Double? OfferAmount { get; set; }

		public bool OfferDeclined { get; set; }
		#endregion

		/// <summary>
		/// UK and NY read the Status field; every other locale reads AssignmentStatus.
		/// </summary>
		public string GetStatus(ELocale locale)
		{
			if (locale == ELocale.UK || locale == ELocale.NY)
				return Status;
			return AssignmentStatus;
		}

		/// <summary>
		/// Formats FirstDate and LastDate with the same converted pattern and the invariant
		/// culture, then joins them with " - ". Month names therefore stay in English whatever the
		/// device culture.
		/// </summary>
		public string GetFormattedFirstLastDate(string format)
		{
			format = LeviathanManager.GetLeviathanDateFormatByNormalFormat(format);
			var first = FirstDate.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
			var last = LastDate.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
			return first + " - " + last;
		}

		/// <summary>
		/// Re-parses JobDate as yyyy-MM-dd and re-formats it. Any failure, including a null
		/// JobDate, returns the raw string instead, or an empty string when JobDate is null, so the
		/// result is never null.
		/// </summary>
		public String GetJobDate(String format)
		{
			format = LeviathanManager.GetLeviathanDateFormatByNormalFormat(format);

			String date = null;
			try
			{
				var converted = DateTime.ParseExact(JobDate, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
				date = converted.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				date = JobDate == null ? "" : JobDate;
			}

			return date;
		}

		/// <summary>
		/// Picks one day of LocationTimes to show as HTML. It takes the day matching JobDate's
		/// weekday, or else the first entry. If that day has no opening times, it takes the first
		/// entry that has some. US, and a null or empty list, return an empty string.
		/// </summary>
		public String GetJobTimeSummary(ELocale eLocale)
		{
			if (eLocale == ELocale.US)
			{
				return "";
			}

			if (LocationTimes == null || LocationTimes.Count == 0)
			{
				return "";
			}

			DateTime now;
			try
			{
				now = DateTime.ParseExact(JobDate, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				// An unparsable or null JobDate falls back to the current local date, so the
				// summary shows today's hours.
				now = DateTime.Now;
			}

			String relatedDay = now.DayOfWeek.ToString();
			// DayOfWeek.ToString() gives English names such as Monday, and the comparison ignores
			// case, so a Weekday of "monday" matches.
			var locationTime = LocationTimes.Find(x => x.Weekday.ToLowerInvariant() == relatedDay.ToLowerInvariant());

			if (locationTime == null)
				locationTime = LocationTimes[0];

			// When the chosen day is closed, the first open day in list order replaces it. If no
			// day is open, the closed day is still rendered, which gives only its bold weekday
			// name.
			if (!IsOpenForDay(locationTime))
			{
				foreach (LocationTime time in LocationTimes)
				{
					if (IsOpenForDay(time))
					{
						locationTime = time;
						break;
					}
				}
			}

			return ConvertLocationTimeToHTML(locationTime);
		}

		/// <summary>
		/// Renders each open day in list order as an HTML block with &lt;br&gt; between blocks;
		/// closed days are skipped.
		/// </summary>
		public String GetAllJobTimes(ELocale eLocale)
		{
			if (eLocale == ELocale.US)
			{
				return "";
			}

			String summary = "";

			if (LocationTimes == null || LocationTimes.Count == 0)
			{
				return "";
			}

			String sep = "<br>";

			for (int i = 0; i < LocationTimes.Count; i++)
			{
				var time = LocationTimes[i];

				if (!IsOpenForDay(time))
					continue;

				summary += ConvertLocationTimeToHTML(time);

				if (i < LocationTimes.Count - 1)
					summary += sep;
			}
			return summary;
		}

		/// <summary>
		/// A day counts as open when TimeIn1 or TimeIn2 is non-null. An empty string still counts
		/// as open, and the TimeOut fields are not checked.
		/// </summary>
		public Boolean IsOpenForDay(LocationTime locationTime)
		{
			if (locationTime.TimeIn1 == null && locationTime.TimeIn2 == null)
				return false;
			return true;
		}

		/// <summary>
		/// Builds a bold, capitalized weekday followed by up to two &lt;br&gt;-separated time
		/// ranges. Each range is added only when both its in and out times have text. For example,
		/// Weekday "monday", TimeIn1 "09:00", TimeOut1 "17:00" and a null second pair give
		/// &lt;b&gt;Monday&lt;/b&gt;&lt;br&gt;09:00 - 17:00.
		/// </summary>
		public string ConvertLocationTimeToHTML(LocationTime locationTime)
		{
			String str = "";

			String sep = "<br>";

			str += "<b>" + FirstLetterToUpper(locationTime.Weekday) + "</b>";

			if (!String.IsNullOrEmpty(locationTime.TimeIn1) && !String.IsNullOrEmpty(locationTime.TimeOut1))
			{
				str += sep;
				str += string.Format("{0} - {1}", (locationTime.TimeIn1), (locationTime.TimeOut1));
			}

			if (!String.IsNullOrEmpty(locationTime.TimeIn2) && !String.IsNullOrEmpty(locationTime.TimeOut2))
			{
				str += sep;
				str += string.Format("{0} - {1}", (locationTime.TimeIn2), (locationTime.TimeOut2));
			}

			return str;
		}

		/// <summary>
		/// Null stays null. Strings of two or more characters get only their first character
		/// upper-cased. A one-character or empty string goes through ToUpper whole, so "" stays "".
		/// Both paths use the current culture.
		/// </summary>
		public string FirstLetterToUpper(string str)
		{
			if (str == null)
			{
				return null;
			}

			if (str.Length > 1)
			{
				return Char.ToUpper(str[0]) + str.Substring(1);
			}

			return str.ToUpper();
		}

		/// <summary>
		/// US uses the ShopTypeIconName sent with the job. Other locales map the JT_ code to an
		/// image file name, and any other code or a null JobType falls to AutoService.png.
		/// </summary>
		public String GetIconName(ELocale eLocale)
		{
			if (eLocale == ELocale.US)
			{
				return ShopTypeIconName;
			}

			switch (JobType)
			{
				case "JT_REST":
					return "Restaurant.png";
				case "JT_PUB":
					return "Pub.png";
				case "JT_NIGHT":
					return "Night_Club.png";
				case "JT_GAMING":
					return "Gaming.png";
				case "JT_FOOD":
					return "FastFood.png";
				case "JT_HEALTH":
					return "Health.png";
				case "JT_TRAVEL":
					return "Travel.png";
				case "JT_AIRPORTS":
					return "Airport.png";
				case "JT_RETAIL":
					return "Retail.png";
				case "JT_HOTEL":
					return "Hotel.png";
				case "JT_PHONE":
					return "TelephoneShop.png";
				case "JT_AUDITS":
					return "AuditPicturesRequired.png";
				case "JT_SURVEY":
					return "Survey.png";
				case "JT_MISC":
					return "Misc.png";
				case "JT_PHARMACY":
					return "Pharmacy.png";
				case "JT_THEATRE":
					return "MovieTheatre.png";
				default:
					return "AutoService.png";
			}
		}

		/// <summary>
		/// Get icon character from Fonts
		/// </summary>
		public String GetIconGlyph(ELocale eLocale)
		{
			// Branches like GetIconName but returns a single icon-font character. US and any
			// unmatched JobType return the same default glyph.
			if (eLocale == ELocale.US)
			{
				return "\uE903";
			}

			switch (JobType)
			{
				case "JT_REST":
					return "\uE919";
				case "JT_PUB":
					return "\uE918";
				case "JT_NIGHT":
					return "\uE915";
				case "JT_GAMING":
					return "\uE90D";
				case "JT_FOOD":
					return "\uE90A";
				case "JT_HEALTH":
					return "\uE910";
				case "JT_TRAVEL":
					return "\uE91D";
				case "JT_AIRPORTS":
					return "\uE900";
				case "JT_RETAIL":
					return "\uE91A";
				case "JT_HOTEL":
					return "\uE912";
				case "JT_PHONE":
					return "\uE91C";
				case "JT_AUDITS":
					return "\uE902";
				case "JT_SURVEY":
					return "\uE91B";
				case "JT_MISC":
					return "\uE914";
				case "JT_PHARMACY":
					return "\uE916";
				case "JT_THEATRE":
					return "\uE92D";
				default:
					return "\uE903";
			}
		}


		/// <summary>
		/// Returns a text for placing the main list item header
		/// </summary>
		public String GetListHeaderText(ELocale eLocale)
		{
			// US shows the job type description as the header; other locales show LocationName,
			// with null turned into an empty string.
			if (eLocale == ELocale.US)
			{
				return GetJobTypeDescription(eLocale);
			}
			else
			{
				if (LocationName != null)
				{
					return LocationName;
				}
				else
				{
					return "";
				}
			}
		}

		/// <summary>
		/// Returns a text for placing the main list item header
		/// </summary>
		public String GetActiveJobListHeaderText(ELocale eLocale)
		{
			// Splits the same way as GetListHeaderText, except that US shows ProjectName. Null
			// becomes an empty string in both branches.
			if (eLocale == ELocale.US)
			{
				if (ProjectName != null)
				{
					return ProjectName;
				}
				else 
				{
					return "";
				}
			}
			else
			{
				if (LocationName != null)
				{
					return LocationName;
				}
				else
				{
					return "";
				}
			}
		}

		public string GetListAddressText1(ELocale eLocale)
		{
			// UK and NY show AddressLine2 when it has text, otherwise AddressLine1, and pass it
			// through LeviathanManager.FormatAddressTexts.
			if (eLocale == ELocale.UK || eLocale == ELocale.NY)
			{
				return LeviathanManager.FormatAddressTexts(string.IsNullOrEmpty(AddressLine2) ? AddressLine1 : AddressLine2);
			}
			else
			{
				// This branch writes the empty string back into AddressLine1, so the call changes
				// the job itself.
				if (AddressLine1 == null)
				{
					AddressLine1 = "";
				}

				return AddressLine1;
			}
		}

		public string GetListAddressText2(ELocale eLocale)
		{
			// UK and NY use the formatted City as the second line. Other locales use AddressLine2,
			// which is also set to an empty string here when it is null.
			if (eLocale == ELocale.UK || eLocale == ELocale.NY)
			{
				return LeviathanManager.FormatAddressTexts(City);
			}
			else
			{
				if (AddressLine2 == null)
				{
					AddressLine2 = "";
				}

				return AddressLine2;
			}
		}

		public String GetJobTypeDescription(ELocale eLocale)
		{
			// A null JobType gives Unknown for every locale.
			if (JobType == null)
			{
				return "Unknown";
			}

			//as JobType in US proejct is numeric, use switch-case format exception or something like this
			if (eLocale == ELocale.US)
			{
				int id;
				String desc = "Unknown";

				// US job types are numeric strings. "17" gives Restaurant, an unlisted number such
				// as "99" gives Unknown, and a non-numeric value such as "abc" is returned
				// unchanged.
				bool res = int.TryParse(JobType, out id);
				if (res)
				{
					switch (id)
					{
						case 2:
							desc = "Audit - Pictures Required";
							break;
						case 3:
							desc = "Audit - No Pictures Required";
							break;
						case 4:
							desc = "Auto Service";
							break;
						case 5:
							desc = "Banking";
							break;
						case 6:
							desc = "Banking - Telephone Shop";
							break;
						case 7:
							desc = "Child Care";
							break;
						case 8:
							desc = "Coffee";
							break;
						case 9:
							desc = "Convenience Store";
							break;
						case 10:
							desc = "Fast Casual";
							break;
						case 11:
							desc = "Fast Food";
							break;
						case 12:
							desc = "Florist";
							break;
						case 13:
							desc = "Frozen Dessert/Beverage";
							break;
						case 14:
							desc = "Gas Station";
							break;
						case 15:
							desc = "Grocery";
							break;
						case 16:
							desc = "Home Improvement";
							break;
						case 17:
							desc = "Restaurant";
							break;
						case 18:
							desc = "Retail";
							break;
						case 19:
							desc = "Service";
							break;
						case 20:
							desc = "Wireless Retail";
							break;
						case 41:
							desc = "Airport";
							break;
						case 42:
							desc = "Pharmacy";
							break;
						case 43:
							desc = "Entertainment";
							break;
						case 44:
							desc = "Telephone Shop";
							break;
						case 45:
							desc = "Income Tax Service";
							break;
						case 46:
							desc = "Pizza";
							break;
						default:
							desc = "Unknown";
							break;
					}
				}
				else
				{
					return JobType;
				}

				return desc;
			}
			else
			{
				// Other locales use the JT_ codes. Unmatched codes give Unknown, whereas the US
				// branch echoes non-numeric input.
				switch (JobType)
				{
					case "JT_REST":
						return "Restaurant";
					case "JT_PUB":
						return "Pub";
					case "JT_NIGHT":
						return "Nightclub";
					case "JT_GAMING":
						return "Gaming";
					case "JT_FOOD":
						return "Food on the Go";
					case "JT_HEALTH":
						return "Health Club";
					case "JT_TRAVEL":
						return "Travel";
					case "JT_AIRPORTS":
						return "Airports";
					case "JT_RETAIL":
						return "Retail";
					case "JT_HOTEL":
						return "Hotel";
					case "JT_PHONE":
						return "Telephone";
					case "JT_AUDITS":
						return "Audits";
					case "JT_SURVEY":
						return "Survey";
					case "JT_MISC":
						return "Misc";
					case "JT_PHARMACY":
						return "Pharmacy";
					case "JT_THEATRE":
						return "New York Theatres";
					default:
						return "Unknown";
				}
			}
		}

		/// <summary>
		/// Joins the non-empty address parts with newLine, which defaults to &lt;br&gt; for HTML
		/// use.
		/// </summary>
		public String GetFullAddress(ELocale eLocale, String newLine = "<br>")
		{
			var str = "";

			// Appends AddressLine1, AddressLine2 and City, each followed by newLine, then Zip with
			// no trailing separator. For example, Line1, City and Zip give Line1<br>City<br>Zip.
			if (eLocale == ELocale.UK || eLocale == ELocale.NY)
			{
				if (!String.IsNullOrEmpty(AddressLine1))
				{
					str += AddressLine1 + newLine;
				}

				if (!String.IsNullOrEmpty(AddressLine2))
				{
					str += AddressLine2 + newLine;
				}

				if (!String.IsNullOrEmpty(City))
				{
					str += City + newLine;
				}

				if (!String.IsNullOrEmpty(Zip))
				{
					str += Zip;
				}
			}
			else
			{
				if (!String.IsNullOrEmpty(AddressLine1))
				{
					str += AddressLine1 + newLine;
				}

				if (!String.IsNullOrEmpty(AddressLine2))
				{
					str += AddressLine2;
				}
				else
				{
					// With no AddressLine2, the built string is replaced by AddressLine1 itself,
					// so no trailing newLine remains; a null AddressLine1 makes the result null.
					str = AddressLine1;
				}
			}
			return str;
		}

		/// <returns>fails when reimbursement equals NA or something like this</returns>
		public bool GetReimbursementAsDouble(out double value)
		{
			// value is reset to 0 first, so it is 0 on every false return, including a null
			// reimbursement.
			value = 0.0;

			if (ShopperReimbursement == null)
				return false;

			double val = 0.0;
			// Uses the invariant culture, like the parsing in GetReimbursementText.
			if (Double.TryParse(ShopperReimbursement, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out val))
			{
				value = val;
				return true;
			}

			return false;
		}

		public String GetFeeText(ELocale locale)
		{
			// A null Fee gives an empty string; any value, including 0, is formatted as money for
			// the locale.
			if (!Fee.HasValue)
			{
				return "";
			}

			return LeviathanManager.FormatNumberAsMoney(Fee.GetValueOrDefault(), locale);
		}

		public String GetReimbursementText(ELocale locale, Boolean details)
		{
			if (ShopperReimbursement == null)
			{
				return "";
			}

			double temp;
			// Parses with NumberStyles.Any and the invariant culture; a numeric value is then
			// formatted as money for the locale.
			bool res = double.TryParse(ShopperReimbursement, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out temp);

			if (res)
			{
				return LeviathanManager.FormatNumberAsMoney(temp, locale);
			}
			else
			{
				// Text that is not a number, such as NA, is hidden for UK and NY. Other locales
				// show it verbatim only when details is true, so a US detail view shows NA and the
				// list shows nothing.
				if (locale == ELocale.UK || locale == ELocale.NY)
				{
					return "";
				}
				else
				{
					if (details)
						return ShopperReimbursement;
					else
						return "";
				}
			}
		}


		/// <summary>
		/// To display in YourAssignmentListPage 
		/// </summary>
		/// <returns>(cost + cost2 + cost3) parsed and formatted as money</returns>
		public String GetAssignmentListReimbursementText()
		{
			// Returns empty only when all three reimbursement strings are null; otherwise each one
			// is parsed on its own.
			if (ShopperReimbursement == null && ShopperReimbursement2 == null && ShopperReimbursement3 == null)
			{
				return "";
			}

			double result = 0.0;
			double val1 = 0.0, val2 = 0.0, val3 = 0.0;
			// A failed parse, including a null or NA value, leaves that term at 0, so "10.50", "5"
			// and null sum to 15.5.
			double.TryParse(ShopperReimbursement, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out val1);
			double.TryParse(ShopperReimbursement2, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out val2);
			double.TryParse(ShopperReimbursement3, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out val3);
			result = val1 + val2 + val3;

			// The total is always formatted with the US locale, whatever the job's own locale.
			return LeviathanManager.FormatNumberAsMoney(result, ELocale.US);
		}
	}
}
