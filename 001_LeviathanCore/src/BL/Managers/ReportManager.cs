using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Leviathan.Core.BL.Managers
{
	public static class ReportManager
	{
		// Returns the saved answers from the data
		public static AnswersRequest GetSavedAnswersFromData(Dictionary<string, CategoryObject> mainData)
		{
			AnswersRequest answerData = new AnswersRequest ();
			answerData.Answers = new List<AnswerRequest> ();


			//iterate through categories
			foreach (KeyValuePair<string, CategoryObject> categoryPair in mainData) {

				//iterate through questions
				foreach (KeyValuePair<string, QuestionObject> questionPair in categoryPair.Value.Questions) {

					if (questionPair.Value.Type != "Grid") { // it's a regular question
						
						foreach (KeyValuePair<string, AnswerObject> answerPair in questionPair.Value.Answers)
						{
							// Answers for one regular question are grouped by
							// ProfileDetailHistoryId, so several selected choices end up in one
							// AnswerRequest with several AnswerBankHisId entries.
							AnswerRequest currentAnswer = answerData.Answers.Find (x => x.ProfileDetailHistoryId == answerPair.Value.ProfileDetailHistoryId);

							// if they have this answer selected, it needs to be saved
							if (answerPair.Value.Selected) {
								if (currentAnswer == null) {  //this is the first answer selected for this question

									AnswerRequest newAnswer = new AnswerRequest ();
									newAnswer.AnswerBankHisId = new List<int> ();
									newAnswer.AnswerBankHisId.Add (answerPair.Value.AnswerBankHisId);
									newAnswer.Comments = answerPair.Value.Comments == null ? "" : answerPair.Value.Comments;
									newAnswer.ProfileDetailHistoryId = answerPair.Value.ProfileDetailHistoryId;
									newAnswer.QcatHisId = answerPair.Value.QcathisId;

									if (newAnswer.Comments.Length >= answerPair.Value.MinValidation) {
										newAnswer.Validated = true;
									} else {
										newAnswer.Validated = false;
									}

									answerData.Answers.Add (newAnswer);
								} else { // modify the answer to add the additional answerbank history id
									// Validation can only be lowered here, never raised: once any
									// selected choice of the question fails its MinValidation, the
									// grouped answer stays unvalidated. The stored Comments are
									// those of the first selected choice, checked against each
									// later choice's MinValidation.
									if (currentAnswer.Comments.Length < answerPair.Value.MinValidation) { //if the comment is not long enough, set to not valid... otherwise leave it
										currentAnswer.Validated = false;
									}
									currentAnswer.AnswerBankHisId.Add (answerPair.Value.AnswerBankHisId);
								}
							}

						}

					}
					else { // it is a grid question!
						   //iterate thru sub questions of the grid
						foreach (KeyValuePair<string, GridQuestionObject> subQuestionPair in questionPair.Value.GridQuestions) {
							//iterate thru answer choices of each sub question
							foreach (KeyValuePair<string, GridAnswerObject> answerPair in subQuestionPair.Value.Answers) {
								// if the answer is selected, save data to the results
								if (answerPair.Value.Selected) {
									// Grid answers are never grouped; each selected cell gets its
									// own AnswerRequest, told apart later by RadioGridHisId.
									AnswerRequest newAnswer = new AnswerRequest ();
									newAnswer.AnswerBankHisId = new List<int> ();
									newAnswer.AnswerBankHisId.Add (answerPair.Value.AnswerBankHisId);
									newAnswer.Comments = answerPair.Value.Comments == null ? "" : answerPair.Value.Comments;
									newAnswer.ProfileDetailHistoryId = answerPair.Value.ProfileDetailHistoryId;
									newAnswer.RadioGridHisId = answerPair.Value.RadioGridHisId;
									newAnswer.QcatHisId = answerPair.Value.QcathisId;

									if (newAnswer.Comments.Length >= answerPair.Value.MinValidation) {
										newAnswer.Validated = true;
									} else {
										newAnswer.Validated = false;
									}
									answerData.Answers.Add (newAnswer);
								}

							}
						}
							
					}

				}
			}

			return answerData;
		}



		/// <summary>
		/// Returns false and sets parsed to 0001-01-01 when any part is empty, not an integer, or
		/// forms an invalid date such as day 31 in month 2 or year 0.
		/// </summary>
		public static bool TryInputToDate(string dayText, string monthText, string yearText, out DateTime parsed)
		{
			int day;
			int month;
			int year;
			if (!string.IsNullOrEmpty (dayText) && !string.IsNullOrEmpty (monthText) && !string.IsNullOrEmpty (yearText) &&
				int.TryParse (dayText, out day) && int.TryParse (monthText, out month) && int.TryParse (yearText, out year))
			{
				try
				{
					parsed = new DateTime (year, month, day);
					return true;
				}
				catch (Exception)
				{
				}
			}

			parsed = new DateTime (1,1,1);
			return false;
		}

		public static bool TryTimeToInput(string input, bool format24, out string hour, out string minute, out string amPm)
		{
			// Strips everything except digits, '.' and '-', so "10 AM" becomes "10" before
			// parsing.
			Regex rgx = new Regex ("[^\\d.-]");
			amPm = "";
			// Input must contain exactly one ':'; "10:30:00" or "1030" return false with "00" for
			// hour and minute.
			string[] parts = input.Split(new[] { ':' });
			if (parts.Count() != 2) {
				hour = "00";
				minute = "00";
				return false;
			}
			string hourRawText = rgx.Replace (parts [0], "");
			// An hour part that keeps no digits or is something like "1.5" after stripping returns
			// false with "00" for hour and minute.
			int hourRaw;
			if (!int.TryParse (hourRawText, out hourRaw)) {
				hour = "00";
				minute = "00";
				return false;
			}
			if (format24) {
				if (hourRawText.Length <= 3) {
					hour = hourRaw.ToString ();
				} else {
					hour = "00";
				}
			} else {
				if (hourRawText.Length <= 3) {
					// 24-hour to 12-hour: 0 becomes 12 AM, 12 stays 12 PM, 13 becomes 1 PM. Hours
					// above 23 are not rejected, so 25 gives 13 PM.
					if (hourRaw >= 12) {
						hour = hourRaw == 12 ? "12" : (hourRaw - 12).ToString ();
						amPm = "PM";
					} else {
						hour = hourRaw == 0 ? "12" : hourRaw.ToString ();
						amPm = "AM";
					}
				} else {
					hour = "00";
					amPm = "AM";
				}
			}

			string minuteRawText = rgx.Replace (parts [1], "");
			int minuteRaw = 0;
			int.TryParse (minuteRawText, out minuteRaw);
			// Minutes of 60 or more are clamped to 59; unparsable minutes stay 0. Negative values
			// pass through unchanged.
			if (minuteRaw >= 60) {
				minuteRaw = 59;
			}
			minute = minuteRaw.ToString ();
			return true;
		}

		public static bool TryInputToTime(string hourText, string minuteText, string amPm, bool format24, out string parsed)
		{
			if (!string.IsNullOrEmpty (hourText) && !string.IsNullOrEmpty (minuteText)) {
				// int.Parse throws on a non-numeric hour. Any amPm other than "AM", including an
				// empty one, is passed as not AM.
				int hour = LeviathanManager.ToHourWithLocale (int.Parse (hourText), format24, amPm == "AM");
				// minuteText is appended unchanged, so "5" gives "14:5" with no zero padding.
				parsed = hour + ":" + minuteText;
				return true;
			}
			else {
				parsed = "";
				return false;
			}
		}

		/// <summary>
		/// Reports where the first invalid question lies: indices in the shown-question map and the
		/// related objects.
		/// </summary>
		public class InvalidQuestionData 
		{
			public enum InvalidationReason
			{
				Unanswered,
				Unvalidated
			};
			public InvalidationReason Reason { get; set; }
			public int CategoryIndex { get; set; }
			public int QuestionIndex { get; set; }
			public CategoryObject CategoryData { get; set; }
			public QuestionObject QuestionData { get; set; }

		}


		//Returns if there are any unanswered or unvalidated questions. If so, it also returns the first problematic question via an out variable
		public static bool CheckForUnansweredOrUnvalidatedQuestions(Dictionary<string, List<string>> dataIDs, AnswersRequest previousAnswers, Dictionary<string, CategoryObject> mainData, out InvalidQuestionData invalidData)
		{
			Dictionary<string, List<string>> shownCatQuestionsPairs = dataIDs;
			List<AnswerRequest> answers = previousAnswers.Answers;
			Dictionary<string, CategoryObject> categories = mainData;


			invalidData = null;

			// iterate thru the questions we want to validate
			for (int i = 0; i < shownCatQuestionsPairs.Keys.ToList().Count; i++) {
				string categoryKey = shownCatQuestionsPairs.Keys.ToList()[i];

				// for each question
				for (int j = 0; j < shownCatQuestionsPairs [categoryKey].Count; j++) {
					string questionKey = shownCatQuestionsPairs [categoryKey] [j];

					QuestionObject currentQuestion = categories [categoryKey].Questions [questionKey.ToString ()];

					// A non-empty Error takes priority over answer checks and is always reported
					// as Unvalidated.
					if (!string.IsNullOrEmpty (currentQuestion.Error)) { //if this question is marked as having an error, return true for error
						CategoryObject currentCategory = categories [categoryKey];
						QuestionObject currentQuestionData = currentCategory.Questions [questionKey.ToString ()];
						invalidData = new InvalidQuestionData {
							Reason = InvalidQuestionData.InvalidationReason.Unvalidated,
							CategoryData = currentCategory,
							CategoryIndex = i,
							QuestionData = currentQuestionData,
							QuestionIndex = j
						};
						return true;
					} else if (currentQuestion.Type == "Grid") { //special approach for grid questions
						if (currentQuestion.GridQuestions != null) { //if and only if it's not null (theoretically it's impossible)
							foreach (KeyValuePair<string, GridQuestionObject> subQuestionPair in currentQuestion.GridQuestions) {
								// Each grid sub question must have its own answer matched by
								// RadioGridHisId; the first missing or unvalidated one ends the
								// search.
								AnswerRequest thisAnswer = answers.Find(x => x.RadioGridHisId == subQuestionPair.Value.RadioGridHisId);
								if (thisAnswer == null) {
									CategoryObject currentCategory = categories [categoryKey];
									QuestionObject currentQuestionData = currentCategory.Questions [questionKey.ToString ()];
									invalidData = new InvalidQuestionData {
										Reason = InvalidQuestionData.InvalidationReason.Unanswered,
										CategoryData = currentCategory,
										CategoryIndex = i,
										QuestionData = currentQuestionData,
										QuestionIndex = j
									};
									return true;
								} else if (!thisAnswer.Validated) {
									CategoryObject currentCategory = categories [categoryKey];
									QuestionObject currentQuestionData = currentCategory.Questions [questionKey.ToString ()];
									invalidData = new InvalidQuestionData {
										Reason = InvalidQuestionData.InvalidationReason.Unvalidated,
										CategoryData = currentCategory,
										CategoryIndex = i,
										QuestionData = currentQuestionData,
										QuestionIndex = j
									};
									return true;
								}
							}
						}

					} else { // if it's not a grid
						// Regular questions are matched by comparing ProfileDetailHistoryId as a
						// string against the question key, so the shown-question keys must be
						// those ids in text form.
						AnswerRequest currentAnswer = answers.Find (x => x.ProfileDetailHistoryId.ToString () == questionKey);
						if (currentAnswer == null) { //if there is no answer for this particular question, return true for unanswered
							CategoryObject currentCategory = categories [categoryKey];
							QuestionObject currentQuestionData = currentCategory.Questions [questionKey.ToString ()];
							invalidData = new InvalidQuestionData {
								Reason = InvalidQuestionData.InvalidationReason.Unanswered,
								CategoryData = currentCategory,
								CategoryIndex = i,
								QuestionData = currentQuestionData,
								QuestionIndex = j
							};
							return true;
						}
						else if (!currentAnswer.Validated) { //if the answer for this question is not valid, return true for unvalidated
							CategoryObject currentCategory = categories [categoryKey];
							QuestionObject currentQuestionData = currentCategory.Questions [questionKey.ToString ()];
							invalidData = new InvalidQuestionData {
								Reason = InvalidQuestionData.InvalidationReason.Unvalidated,
								CategoryData = currentCategory,
								CategoryIndex = i,
								QuestionData = currentQuestionData,
								QuestionIndex = j
							};
							return true;
						}

					}

				}
			}
			invalidData = null;
			return false;
		}

		/// <summary>
		/// Counts each shown question at most once: a grid with several bad sub questions adds 1
		/// because of the break.
		/// </summary>
		public static int GetUnansweredQuestionAmount(Dictionary<string, List<string>> dataIDs, AnswersRequest previousAnswers, Dictionary<string, CategoryObject> mainData)
		{
			int counter = 0;
			Dictionary<string, CategoryObject> categories = mainData;
			Dictionary<string, List<string>> shownCatQuestionsPairs = dataIDs;
			List<AnswerRequest> answers = previousAnswers.Answers;
			for (int i = 0; i < shownCatQuestionsPairs.Keys.ToList().Count; i++) {
				string categoryKey = shownCatQuestionsPairs.Keys.ToList()[i];

				// for each question
				for (int j = 0; j < shownCatQuestionsPairs [categoryKey].Count; j++) {
					string questionKey = shownCatQuestionsPairs [categoryKey] [j];
					QuestionObject currentQuestion = categories [categoryKey].Questions [questionKey.ToString ()];

					if (!string.IsNullOrEmpty (currentQuestion.Error)) { //if this question is marked as having an error, count it
						counter++;
					} else if (currentQuestion.Type == "Grid") { //special approach for grid questions
						if (currentQuestion.GridQuestions != null) { //if and only if it's not null (theoretically it's impossible)
							foreach (KeyValuePair<string, GridQuestionObject> subQuestionPair in currentQuestion.GridQuestions) {
								AnswerRequest thisAnswer = answers.Find(x => x.RadioGridHisId == subQuestionPair.Value.RadioGridHisId);
								if (thisAnswer == null) {
									counter++;
									break;
								} else if (!thisAnswer.Validated) {
									counter++;
									break;
								}
							}
						}

					} else {
						AnswerRequest currentAnswer = answers.Find (x => x.ProfileDetailHistoryId.ToString () == questionKey);
						if (currentAnswer == null) { //if there is no answer for this particular question, count it
							counter++;
						}
						else if (!currentAnswer.Validated) { //if the answer for this question is not valid, count it
							counter++;
						}
					}
				}
			}

			return counter;

		}

		// creates answers for any hidden questions that do not already have answers (required for category logic)
		public static AnswersRequest CreateRandomAnswersForHiddenQuestions(Dictionary<string, List<string>> dataIDs, AnswersRequest answers, Dictionary<string, CategoryObject> fullQuestionData)
		{
			// Walks every question in fullQuestionData, not only the hidden ones, so any shown but
			// unanswered question also receives the default answer. dataIDs is not read.
			foreach (KeyValuePair<string, CategoryObject> categoryPair in fullQuestionData) {
				foreach (KeyValuePair<string, QuestionObject> questionPair in categoryPair.Value.Questions) {

					QuestionObject currentQuestion = questionPair.Value;

					// A grid question counts as answered when any answer carries its
					// ProfileDetailHistoryId, so a grid with only some sub questions answered gets
					// no defaults at all.
					if (!answers.Answers.Any (x => x.ProfileDetailHistoryId == currentQuestion.ProfileDetailHistoryId))
					{ //question is not answered

						if (currentQuestion.Type == "Grid") {
							//iterate thru sub questions of the grid
							foreach (KeyValuePair<string, GridQuestionObject> subQuestionPair in currentQuestion.GridQuestions) {

								// KeyValuePair is a struct, so FirstOrDefault returns a pair with
								// a null Key when nothing matches; the Key check below depends on
								// that. First() then throws if the sub question has no answers.
								KeyValuePair<string, GridAnswerObject> answerPair = subQuestionPair.Value.Answers.FirstOrDefault (x => x.Value.NA);
								if (answerPair.Key == null) { //no NA choice found, so take the first one instead
									answerPair = subQuestionPair.Value.Answers.First ();
								}

								GridAnswerObject thisGridAnswer = answerPair.Value;

								AnswerRequest thisAnswer = new AnswerRequest();
								thisAnswer.AnswerBankHisId = new List<int> ();
								thisAnswer.AnswerBankHisId.Add (thisGridAnswer.AnswerBankHisId);
								thisAnswer.RadioGridHisId = subQuestionPair.Value.RadioGridHisId;
								thisAnswer.Comments = "Due to previous responses, this question did not need to be answered.";
								thisAnswer.ProfileDetailHistoryId = currentQuestion.ProfileDetailHistoryId;
								thisAnswer.QcatHisId = thisGridAnswer.QcathisId;
								answers.Answers.Add (thisAnswer);
							}
						}
						else {
							// Same NA-first rule as for grid sub questions; First() throws on a
							// question with no answer choices.
							KeyValuePair<string, AnswerObject> answerPair = currentQuestion.Answers.FirstOrDefault (x => x.Value.NA);
							if (answerPair.Key == null) { //no NA choice found, so take the first one instead
								answerPair = currentQuestion.Answers.First ();
							}
							AnswerObject thisNormalAnswer = answerPair.Value;
							AnswerRequest thisAnswer = new AnswerRequest();
							thisAnswer.AnswerBankHisId = new List<int> ();
							thisAnswer.AnswerBankHisId.Add (thisNormalAnswer.AnswerBankHisId);
							thisAnswer.Comments = "Due to previous responses, this question did not need to be answered.";
							thisAnswer.ProfileDetailHistoryId = currentQuestion.ProfileDetailHistoryId;
							thisAnswer.QcatHisId = thisNormalAnswer.QcathisId;
							answers.Answers.Add (thisAnswer);
						}
					}

				}
			}

			return answers;
		}


		// figures out if all shown questions of a category are answered and validated
		public static bool IsCategoryCompleted(List<string> shownQuestionsOnCategory, CategoryObject categoryData, AnswersRequest previousAnswers)
		{
			// Unlike the checks across categories, a question's Error is not consulted here; only
			// answers and their Validated flag matter.
			List<AnswerRequest> answers = previousAnswers.Answers;
			// for each question
			for (int j = 0; j < shownQuestionsOnCategory.Count; j++) {
				string questionKey = shownQuestionsOnCategory[j];

				QuestionObject currentQuestion = categoryData.Questions [questionKey.ToString ()];
				if (currentQuestion.Type == "Grid") { //special approach for grid questions
					if (currentQuestion.GridQuestions != null) { //if and only if it's not null (theoretically it's impossible)
						foreach (KeyValuePair<string, GridQuestionObject> subQuestionPair in currentQuestion.GridQuestions) {
							AnswerRequest thisAnswer = answers.Find(x => x.RadioGridHisId == subQuestionPair.Value.RadioGridHisId);
							if (thisAnswer == null) {
								return false;
							} else if (!thisAnswer.Validated) {
								return false;
							}
						}
					}

				} else { // if it's not a grid
					AnswerRequest currentAnswer = answers.Find (x => x.ProfileDetailHistoryId.ToString () == questionKey);
					if (currentAnswer == null) { //if there is no answer for this particular question, return false for validated
						return false;
					}
					else if (!currentAnswer.Validated) { //if the answer for this question is not valid, return false for validated
						return false;
					}
				}
			}
			return true;
		}




		// Hides questions that have already been answered by going thru all of the questions,
		//detecting hide queries for answered questions, and relaying this to the evaluation functions
		// The passed objects are all read/write
		public static void HideAlreadyAnsweredQuestions(Dictionary<string, List<string>> dataIDs, AnswersRequest previousAnswers, Dictionary<string, CategoryObject> mainData)
		{
			Dictionary<string, CategoryObject> categories = mainData;
			Dictionary<string, List<string>> shownCatQuestionsPairs = dataIDs;
			List<AnswerRequest> answers = previousAnswers.Answers;
			// iterate thru the shown questions
			for (int i = 0; i < shownCatQuestionsPairs.Keys.ToList().Count; i++) {
				string categoryKey = shownCatQuestionsPairs.Keys.ToList()[i];

				// for each question
				for (int j = 0; j < shownCatQuestionsPairs [categoryKey].Count; j++) {
					string questionKey = shownCatQuestionsPairs [categoryKey] [j];

					QuestionObject currentQuestion = categories [categoryKey].Questions [questionKey.ToString ()];
					if (currentQuestion.Type == "Grid") {
						if (currentQuestion.GridQuestions != null) { //if and only if it's not null (theoretically it's impossible)
							foreach (KeyValuePair<string, GridQuestionObject> subQuestionPair in currentQuestion.GridQuestions) {
								AnswerRequest thisAnswer = answers.Find(x => x.RadioGridHisId == subQuestionPair.Value.RadioGridHisId);
								if (thisAnswer != null) { //if this question was already answered
									// The ids are copied first because RunShowHideQuery can remove
									// answers from the list while it is being walked.
									List<int> answerBankHisIDs = new List<int>();
									if (thisAnswer.AnswerBankHisId != null)
										answerBankHisIDs.AddRange (thisAnswer.AnswerBankHisId);
									foreach (int answerBankHisID in answerBankHisIDs) {
										GridAnswerObject pickedAnswer = null;
										// Answer choices are keyed by AnswerBankHisId as a string;
										// ids with no matching choice are skipped.
										if (subQuestionPair.Value.Answers.TryGetValue (answerBankHisID.ToString (), out pickedAnswer)) {
											RunShowHideQuery (pickedAnswer, mainData, dataIDs, previousAnswers);
										} 
									}
								}
							}
						}
					} else { // for non grid answers
						AnswerRequest thisAnswer = answers.Find (x => x.ProfileDetailHistoryId.ToString () == questionKey);
						if (thisAnswer != null) { //if this question was already answered
							List<int> answerBankHisIDs = new List<int>();
							if (thisAnswer.AnswerBankHisId != null)
								answerBankHisIDs.AddRange (thisAnswer.AnswerBankHisId);
							foreach (int answerBankHisID in answerBankHisIDs) {
								AnswerObject pickedAnswer = null;
								if (currentQuestion.Answers.TryGetValue (answerBankHisID.ToString (), out pickedAnswer)) {
									RunShowHideQuery (pickedAnswer, mainData, dataIDs, previousAnswers);
								} 
							}
						}
					}
				}
			}
		}

		// the input objects are all read and write
		//Runs all hide/show query on a given answer in the mainData
		public static bool RunShowHideQuery(AnswerObject answerObject, Dictionary<string, CategoryObject> mainData, Dictionary<string, List<string>> dataIDs, AnswersRequest answers)
		{
			// Uses non-short-circuit |, so every step runs for this answer and the result tells
			// whether any step made a change.
			return ShowCategories (answerObject.ShowCats, mainData, dataIDs) | HideCategories (answerObject.HideCats, mainData, dataIDs, answers) | ShowQuestions (answerObject.ShowQuests, mainData, dataIDs) | HideQuestions (answerObject.HideQuests, mainData, dataIDs, answers);
		}

		// the input objects are all read and write
		//Runs all hide/show query on a given grid answer in your mainData
		public static bool RunShowHideQuery(GridAnswerObject answerObject, Dictionary<string, CategoryObject> mainData, Dictionary<string, List<string>> dataIDs, AnswersRequest answers)
		{
			// Same order as the AnswerObject overload: every step runs for this grid answer.
			return ShowCategories (answerObject.ShowCats, mainData, dataIDs) | HideCategories (answerObject.HideCats, mainData, dataIDs, answers) | ShowQuestions (answerObject.ShowQuests, mainData, dataIDs) | HideQuestions (answerObject.HideQuests, mainData, dataIDs, answers);
		}			

		// the input objects are all read and write
		//determines if any categories should be shown and acts upon it
		public static bool ShowCategories(List<string> categoryIDs, Dictionary<string, CategoryObject> mainData, Dictionary<string, List<string>> dataIDs)
		{
			if (categoryIDs == null)
				return false;

			bool showedCategories = false;
			for (int i = 0; i < categoryIDs.Count; i++) {
				string currentID = categoryIDs [i];

				if (!string.IsNullOrEmpty (currentID)) {
					// A category is shown only if it exists in mainData and is not already shown;
					// it is shown with all of its questions, in mainData's key order.
					if (mainData.Keys.ToList ().Contains (currentID)) {
						// Adding a key that already exists would throw, which this check prevents.
						if (!dataIDs.Keys.ToList ().Contains (currentID)) {
							dataIDs.Add (currentID, mainData [currentID].Questions.Keys.ToList ());
							showedCategories = true;
						}
					}
				}
			}
			return showedCategories;

		}

		// the input objects are all read and write
		//determines if any categories should be hidden and acts upon it
		public static bool HideCategories(List<string> categoryIDs, Dictionary<string, CategoryObject> mainData, Dictionary<string, List<string>> dataIDs, AnswersRequest answers)
		{
			if (categoryIDs == null)
				return false;

			bool hideCategories = false;
			for (int i = 0; i < categoryIDs.Count; i++) {
				string currentID = categoryIDs [i];

				if (!string.IsNullOrEmpty (currentID)) {
					// Removing a shown category drops its whole question list.
					if (dataIDs.Keys.ToList ().Contains (currentID)) {
						dataIDs.Remove (currentID);
						hideCategories = true;
					}
					// Answers are removed by QcatHisId even when the category was not currently
					// shown, so stale answers for that category never survive a hide request.
					answers.Answers.RemoveAll (x => x.QcatHisId.ToString () == currentID); //this makes it so answers to hidden questions aren't sent with the data POST
				}
			}
			return hideCategories;
		}

		// the input objects are all read and write
		//determines if any questions should be shown and acts upon it
		public static bool ShowQuestions(List<string> questionIDs, Dictionary<string, CategoryObject> mainData, Dictionary<string, List<string>> dataIDs)
		{
			if (questionIDs == null)
				return false;

			bool showedQuestions = false;
			for (int i = 0; i < questionIDs.Count; i++) {
				string currentID = questionIDs [i];

				if (!string.IsNullOrEmpty (currentID)) {
					// when finding our questions, we need to search through each entire category for our view
					foreach (KeyValuePair<string, CategoryObject> categoryPair in mainData) {

						//if our question id can be found in this category, that means it belongs to this category
						if (categoryPair.Value.Questions.Keys.ToList ().Contains (currentID)) {
							//before we begin editting, we need to make sure our category is showing
							if (dataIDs.Keys.ToList ().Contains (categoryPair.Key)) {
								//check to see if the question is already being shown
								if (!dataIDs [categoryPair.Key].Contains (currentID)) {
									//this means that we have found our category and it's visible, now we add our question to the list
									dataIDs [categoryPair.Key].Add (currentID);
									// A question is added only when its category is already shown;
									// questions of hidden categories are ignored.
									showedQuestions = true;
								}
							}
						}
					}
				}
			}
			//order the lists
			if (showedQuestions) {
				// Newly added ids go to the end of the list, so each list is re-sorted to restore
				// QuestionNumber order.
				SortListByQuestionNumbers (mainData, dataIDs);
			}

			return showedQuestions;
		}

		// the input objects are all read and write
		//determines if any question should be hidden and acts upon it
		public static bool HideQuestions(List<string> questionIDs, Dictionary<string, CategoryObject> mainData, Dictionary<string, List<string>> dataIDs, AnswersRequest answers)
		{
			if (questionIDs == null)
				return false;

			bool hideQuestions = false;
			for (int i = 0; i < questionIDs.Count; i++) {
				string currentID = questionIDs [i];

				if (!string.IsNullOrEmpty (currentID)) {

					//only question parameter is the list of questions themselves, to edit those indicies
					foreach (KeyValuePair<string, List<string>> shownQuestions in dataIDs) {
						//check to see if our question is actually shown
						if (shownQuestions.Value.Contains (currentID)) {
							//if we have found this question in our table, remove it
							shownQuestions.Value.Remove (currentID);
							hideQuestions = true;
						}
					}
					// Answers are removed by ProfileDetailHistoryId whether or not the question
					// was found among the shown ones.
					answers.Answers.RemoveAll (x => x.ProfileDetailHistoryId.ToString () == currentID); //this makes it so answers to hidden questions aren't sent with the data POST
				}
			}

			return hideQuestions;
		}


		/// <summary>
		/// Sorts every shown list by QuestionNumber ascending. Each id must exist in its category's
		/// Questions, or the lookup throws.
		/// </summary>
		public static void SortListByQuestionNumbers(Dictionary<string, CategoryObject> mainData, Dictionary<string, List<string>> dataIDs)
		{
			foreach (KeyValuePair<string, List<string>> kvPair in dataIDs) {
				kvPair.Value.Sort ((string x, string y) => {
					//get the questions using the KEYS
					QuestionObject xq = mainData [kvPair.Key].Questions [x];
					QuestionObject yq = mainData [kvPair.Key].Questions [y];

					//compare the question numbers to determine how they are sorted
					return xq.QuestionNumber - yq.QuestionNumber;

				});
			}
		}

	}
}
