/*
 * Holds the answer state for one section of questions, and converts between stored answer strings
 * and the separate fields a form shows. The constructor and ChangeData both run Initialize. It
 * rebuilds the list of non-hidden question IDs, then replays each stored answer through the same
 * select, input and comment handlers the form calls, so Answers matches the section's saved
 * values. Index-based lookups go through VisibleQuestionIDs, which reflects IsHidden as of the
 * last refresh. Each static TryInputTo method builds a stored string, and its matching method
 * splits that string back into parts.
 */
using System;
using System.Collections.Generic;
using Leviathan.Core.BL.Models;
using System.Linq;
using Humanizer;

namespace Leviathan.Core.BL.Managers
{
	public class USReportManager
	{
		/// <summary>
		/// Every question lookup searches this section's Questions.
		/// </summary>
		public USSection reportData;
		/// <summary>
		/// ComponentSelected reuses an existing entry, so it adds at most one entry per
		/// ComponentId.
		/// </summary>
		public List<USAnswer> Answers;
		/// <summary>
		/// Holds the IDs of non-hidden questions in section order; GetQuestionDataByIndex and
		/// HasUnansweredQuestion treat positions in this list as question indexes.
		/// </summary>
		public List<int> VisibleQuestionIDs;

		public USReportManager(USSection reportData)
		{
			this.reportData = reportData;
			Initialize();
		}

		public void Initialize()
		{
			// Answers is reset before the replay, so answers from earlier section data do not
			// carry over.
			Answers = new List<USAnswer>();
			RefreshVisibleQuestionIDs();
			foreach (var questionData in reportData.Questions)
			{
				if (!questionData.IsHidden)
				{
					foreach (var component in questionData.Components)
					{
						if (component.AnswerValue != null)
						{
							// Radio and CheckBox components are replayed only when Selected; any
							// other component type is replayed whenever its AnswerValue is
							// non-null.
							if (component.ComponentType == "Radio" || component.ComponentType == "CheckBox")
							{
								if (component.Selected)
								{
									// The order matters: ComponentSelected creates or blanks the
									// entry, and the input and comment handlers only update an
									// existing entry, so calling them first would change nothing.
									ComponentSelected(component);
									ComponentInputChanged(component, component.AnswerValue);
									ComponentCommentChanged(component, component.ExplanationValue);
								}
							}
							else
							{
								ComponentSelected(component);
								ComponentInputChanged(component, component.AnswerValue);
								ComponentCommentChanged(component, component.ExplanationValue);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Discards all current answers and rebuilds them from the new section.
		/// </summary>
		public void ChangeData(USSection newData)
		{
			reportData = newData;
			Initialize();
		}

		public void RefreshVisibleQuestionIDs()
		{
			VisibleQuestionIDs = new List<int>();
			foreach (var question in reportData.Questions)
			{
				if (!question.IsHidden)
				{
					VisibleQuestionIDs.Add(question.QuestionId);
				}
			}
		}

		public int GetVisibleQuestionCount()
		{
			return VisibleQuestionIDs.Count;
		}

		public USQuestion GetQuestionDataByIndex(int questionIndex)
		{
			// questionIndex is a position among visible questions, not an ID; an index outside the
			// list throws ArgumentOutOfRangeException, and Find returns null when no question has
			// the ID.
			var selectedQuestionID = VisibleQuestionIDs[questionIndex];
			return reportData.Questions.Find(x => x.QuestionId == selectedQuestionID);
		}

		public USQuestion GetQuestionDataByID(long questionID)
		{
			return reportData.Questions.Find(x => x.QuestionId == questionID);
		}

		public void ComponentSelected(USComponent componentData)
		{
			// Selecting a component that already has an entry clears its value and explanation
			// instead of adding a duplicate.
			var previousAnswer = Answers.Find(x => x.ComponentId == componentData.ComponentId);
			if (previousAnswer == null)
			{
				Answers.Add(GetEmptyAnswerObject(componentData));
				return;
			}
			previousAnswer.Explanation = "";
			previousAnswer.Value = "";
		}

		public void ComponentDeSelected(USComponent componentData)
		{
			Answers.RemoveAll(x => x.ComponentId == componentData.ComponentId);
		}

		public void ComponentInputChanged(USComponent componentData, string input)
		{
			var previousAnswer = Answers.Find(x => x.ComponentId == componentData.ComponentId);
			// If the component has no entry, the change is dropped, so the component must be
			// selected first.
			if (previousAnswer != null)
			{
				previousAnswer.Value = input;
			}
		}

		public void ComponentCommentChanged(USComponent componentData, string comment)
		{
			var previousAnswer = Answers.Find(x => x.ComponentId == componentData.ComponentId);
			if (previousAnswer != null)
			{
				previousAnswer.Explanation = comment;
			}
		}

		/// <summary>
		/// Maps each question that has any error flag to its invalid types. Only an
		/// InvalidMinLength component error and Unanswered are translated, so a question flagged
		/// only for other reasons maps to an empty list. Dictionary.Add throws if the response
		/// lists the same question twice.
		/// </summary>
		public Dictionary<int, List<USInvalidType>> GetErrorQuestionIDs(USSubmitSectionResponse submitResponse)
		{
			var errorQuestionIDs = new Dictionary<int, List<USInvalidType>>();
			foreach (var questionData in submitResponse.Questions)
			{
				if (questionData.ComponentErrors.Count > 0 || questionData.HasSectionValidationMessage || questionData.InvalidExplanationRequired || questionData.InvalidMinLength || questionData.Unanswered)
				{
					var invalidTypes = new List<USInvalidType>();
					// Both sides are lowercased, so the match ignores case.
					if (questionData.ComponentErrors.Any(x => string.Equals(x.ToLowerInvariant(), "InvalidMinLength".ToLowerInvariant())))
					{
						invalidTypes.Add(USInvalidType.InvalidMinLength);
					}
					if (questionData.Unanswered)
					{
						invalidTypes.Add(USInvalidType.Unanswered);
					}
					errorQuestionIDs.Add((int)questionData.QuestionId, invalidTypes);
				}
			}
			return errorQuestionIDs;
		}

		public USAnswer GetPreviousAnswer(USComponent componentData)
		{
			var foundAnswer = Answers.Find(x => x.ComponentId == componentData.ComponentId);

			return foundAnswer;
		}

		public USAnswer GetPreviousAnswer(int componentID)
		{
			var foundAnswer = Answers.Find(x => x.ComponentId == componentID);

			return foundAnswer;
		}

		/// <summary>
		/// Returns the text before the first '[', so "Color [Red,Blue]" gives "Color ". Text
		/// without '[' makes IndexOf return -1, and Substring then throws.
		/// </summary>
		public static string GetDropDownHint(string componentText)
		{
			return componentText.Substring(0, componentText.IndexOf("["));
		}

		public static List<string> GetDropDownChoices(string componentText)
		{
			// Takes the text between the first '[' and the next ']', then splits it on commas:
			// "Color [Red,Blue]" gives "Red" and "Blue". Spaces around the commas are kept.
			var sInfo = componentText.Substring(componentText.IndexOf("[") + 1);
			sInfo = sInfo.Substring(0, sInfo.IndexOf("]"));
			return sInfo.Split(',').ToList();
		}

		/// <summary>
		/// The DateTime constructor does the range check and throws for dates such as day 31 of
		/// month 2; the catch turns that into false. The result is month/day/year with no zero
		/// padding, so day 5, month 3, year 2020 gives "3/5/2020".
		/// </summary>
		public static bool TryInputToDate(string dayText, string monthText, string yearText, out string parsed)
		{
			int day, month, year;

			if (!string.IsNullOrEmpty(dayText) && !string.IsNullOrEmpty(monthText) && !string.IsNullOrEmpty(yearText)
				&& int.TryParse(dayText, out day) && int.TryParse(monthText, out month) && int.TryParse(yearText, out year))
			{
				try
				{
					var temp = new DateTime(year, month, day);
					parsed = month + "/" + day + "/" + year;
					return true;
				}
				catch (Exception)
				{
				}
			}
			parsed = "";
			return false;
		}

		public static bool TryDateToInput(string date, out string day, out string month, out string year)
		{
			day = "";
			month = "";
			year = "";

			if (string.IsNullOrEmpty(date))
			{
				return false;
			}

			// Parts are read in month/day/year order, the inverse of TryInputToDate; "03/05/2020"
			// gives day "5" and month "3", because the int round trip drops leading zeros.
			var dateComps = date.Split('/');
			if (dateComps.Length == 3)
			{
				var monthString = dateComps[0];
				var dayString = dateComps[1];
				var yearString = dateComps[2];

				int dayInt, monthInt, yearInt;
				if (int.TryParse(dayString, out dayInt) && int.TryParse(monthString, out monthInt) && int.TryParse(yearString, out yearInt))
				{
					try
					{
						var temp = new DateTime(yearInt, monthInt, dayInt);

						day = dayInt.ToString();
						month = monthInt.ToString();
						year = yearInt.ToString();
						return true;
					}
					catch (Exception)
					{
					}
				}
			}
			return false;
		}

		public static bool TryInputToMinSec(string minuteText, string secondText, out string parsed)
		{
			int minute, second;

			if (!string.IsNullOrEmpty(minuteText) && !string.IsNullOrEmpty(secondText) && int.TryParse(minuteText, out minute) && int.TryParse(secondText, out second))
			{
				// 2 minutes 5 seconds gives "125"; there is no range check, so seconds above 59 or
				// negative values are accepted.
				var totalSeconds = minute * 60 + second;
				parsed = totalSeconds.ToString();
				return true;
			}
			parsed = "";
			return false;
		}

		public static bool TryMinSecToInput(string input, out string minute, out string second)
		{
			minute = "";
			second = "";
			if (string.IsNullOrEmpty(input))
			{
				return false;
			}

			int totalSeconds;
			if (int.TryParse(input, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out totalSeconds))
			{
				// "125" splits into "2" minutes and "5" seconds.
				var minutes = totalSeconds / 60;
				var seconds = totalSeconds % 60;

				minute = minutes.ToString();
				second = seconds.ToString();
				return true;
			}
			return false;
		}

		public static bool TryInputToHeight(int feetValue, int inchValue, out string parsed)
		{
			// Always succeeds: 5 ft 7 in gives "67".
			var totalInches = feetValue * 12 + inchValue;
			parsed = totalInches.ToString();
			return true;
		}

		public static bool TryHeightToInput(string input, out int feetValue, out int inchValue)
		{
			int totalInches;
			if (int.TryParse(input, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out totalInches))
			{
				// "67" gives 5 ft 7 in; on a parse failure both outputs are -1.
				feetValue = totalInches / 12;
				inchValue = totalInches % 12;
				return true;
			}

			feetValue = -1;
			inchValue = -1;
			return false;
		}

		public static bool TryInputToHourMin(string hourText, string minuteText, out string parsed)
		{
			int hour, minute;

			if (!string.IsNullOrEmpty(hourText) && !string.IsNullOrEmpty(minuteText) && int.TryParse(hourText, out hour) && int.TryParse(minuteText, out minute))
			{
				// 1 hour 30 minutes gives "90".
				var totalMinutes = hour * 60 + minute;
				parsed = totalMinutes.ToString();
				return true;
			}
			parsed = "";
			return false;
		}

		public static bool TryHourMinToInput(string input, out string hour, out string minute)
		{
			hour = "";
			minute = "";
			if (string.IsNullOrEmpty(input))
			{
				return false;
			}

			int totalMinutes;
			if (int.TryParse(input, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out totalMinutes))
			{
				var hours = totalMinutes / 60;
				var minutes = totalMinutes % 60;

				hour = hours.ToString();
				minute = minutes.ToString();
				return true;
			}
			return false;
		}

		public static bool TryInputToTime(string hourText, string minuteText, string amPm, out string parsed)
		{
			int hour, minute;

			if (!string.IsNullOrEmpty(hourText) && !string.IsNullOrEmpty(minuteText) && int.TryParse(hourText, out hour) && int.TryParse(minuteText, out minute))
			{
				// The modulo turns 12 into 0, so 12 AM becomes hour 0 and 12 PM becomes hour 12
				// after the PM shift. A negative hour stays negative and fails the range check.
				hour = hour % 12;

				if ((hour < 12) && (minute < 60) && (hour >= 0) && (minute >= 0))
				{
					if (amPm == "PM")
					{
						hour += 12;
					}
					// The hour is written without padding and the minute as two digits: 2:05 PM
					// gives "1405", and 12:30 AM gives "030".
					parsed = hour.ToString() + minute.ToString("00");
					return true;
				}
			}
			parsed = "";
			return false;
		}

		public static bool TryTimeToInput(string input, out string hour, out string minute, out string amPm)
		{
			hour = "";
			minute = "";
			amPm = "AM";
			if (string.IsNullOrEmpty(input))
			{
				return false;
			}

			// The last two characters of the input collect in hourString and the leading ones in
			// minuteString. The parse below then reads minuteString into hourInt and hourString
			// into minuteInt, so the leading digits are the hour: "1405" gives hour 14 and minute
			// 5.
			var chars = input.ToCharArray();
			chars = chars.Reverse().ToArray();
			string minuteString = "";
			string hourString = "";
			for (int q = 0; q < chars.Length; q++)
			{
				if (q < 2)
				{
					hourString = chars[q].ToString() + hourString;
				}
				else
				{
					minuteString = chars[q].ToString() + minuteString;
				}
			}
			// An input of one or two digits has no leading part and is read as hour 0, so "45"
			// becomes 12:45 AM.
			if (string.IsNullOrEmpty(minuteString))
			{
				minuteString = "0";
			}

			int hourInt, minuteInt;
			if (int.TryParse(minuteString, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out hourInt) && int.TryParse(hourString, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out minuteInt)
				&& (hourInt < 24) && (minuteInt < 60) && (hourInt >= 0) && (minuteInt >= 0))
			{
				// Hours 0 and 12 are both shown as "12".
				if (hourInt % 12 == 0)
				{
					hour = "12";
				}
				else
				{
					hour = (hourInt % 12).ToString();
				}
				minute = minuteInt.ToString("00");
				// Hours 12 to 23 give PM, hours 0 to 11 give AM.
				amPm = (hourInt / 12) > 0 ? "PM" : "AM";
				return true;
			}
			return false;
		}

		public static bool TryInputToPreciseTime(string hourText, string minuteText, string secondText, string amPm, out string parsed)
		{
			int hour, minute, second;

			if (!string.IsNullOrEmpty(hourText) && !string.IsNullOrEmpty(minuteText) && !string.IsNullOrEmpty(secondText) && int.TryParse(hourText, out hour) && int.TryParse(minuteText, out minute) && int.TryParse(secondText, out second)
				&& (hour < 13) && (minute < 60) && (second < 60) && (hour > 0) && (minute >= 0) && (second >= 0))
			{
				// Edge cases: 12 AM -> 0, 12 PM -> 12
				if (hour == 12)
				{
					if (amPm == "AM")
					{
						hour = 0;
					}
				}
				else if (amPm == "PM")
				{
					hour += 12;
				}

				// 2:05:09 PM becomes 14*3600 + 5*60 + 9 = "50709".
				var totalSeconds = hour * 60 * 60 + minute * 60 + second;

				parsed = totalSeconds.ToString();
				return true;
			}
			parsed = "";
			return false;
		}

		public static bool TryPreciseTimeToInput(string input, out string hour, out string minute, out string second, out string amPm)
		{
			hour = "";
			minute = "";
			second = "";
			amPm = "AM";
			if (string.IsNullOrEmpty(input))
			{
				return false;
			}

			int totalSeconds;
			if (int.TryParse(input, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out totalSeconds))
			{
				// "50709" gives 845 total minutes and 9 seconds left, then 5 minutes left and 14
				// hours, which show as 2:5:9 PM. Minutes are not zero-padded here.
				var totalMinutes = totalSeconds / 60;
				var secondsLeft = totalSeconds % 60;
				var minutesLeft = totalMinutes % 60;

				var hours = totalMinutes / 60;
				// Up to 24 whole hours is accepted; 24 shows as 12 PM.
				if ((hours < 25) && (secondsLeft < 60) && (minutesLeft < 60))
				{

					amPm = hours >= 12 ? "PM" : "AM";

					hour = (hours % 12) != 0 ? (hours % 12).ToString() : "12";
					minute = minutesLeft.ToString();
					second = secondsLeft.ToString();
					return true;
				}
			}
			return false;
		}

		private USAnswer GetEmptyAnswerObject(USComponent componentData)
		{
			// QuestionId is copied onto the answer so HasUnansweredQuestion can match answers to
			// questions.
			return new USAnswer()
			{
				ComponentId = componentData.ComponentId,
				Explanation = "",
				Value = "",
				QuestionId = componentData.QuestionId
			};
		}

		/// <summary>
		/// Returns the position, in VisibleQuestionIDs, of the first visible question that has no
		/// Answers entry, or -1 when every visible question has one. An entry counts even when its
		/// value is empty, as ComponentSelected leaves it.
		/// </summary>
		public bool HasUnansweredQuestion(out int questionIndex)
		{
			for (int index = 0; index < VisibleQuestionIDs.Count; index++)
			{
				questionIndex = index;
				var questionID = VisibleQuestionIDs[index];
				var question = GetQuestionDataByID(questionID);
				// Any one component entry for the question counts as an answer.
				var foundAnswer = Answers.Find(x => x.QuestionId == questionID);
				if (foundAnswer == null)
				{
					return true;
				}
			}
			questionIndex = -1;
			return false;
		}
	}
}
