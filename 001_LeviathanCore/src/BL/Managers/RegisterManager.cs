/*
 * Static helpers for sign-up and assessment screens. Two page validators check a SignUpRequest one
 * field at a time, stop at the first problem and return a StringManager message through an out
 * parameter. Every empty-field check goes through CheckForValidity, so fields that are not strings
 * are first turned into an empty or non-empty string. OnRadioButtonChanged replaces a stored
 * answer instead of adding a second one, and GetIfAnswerSelected and
 * CheckIfAllQuestionsAreAnswered read those answers back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Leviathan.Core.BL.Models;
using Leviathan.Core.BL.Models.Requests;

namespace Leviathan.Core.BL.Managers
{
    public class RegisterManager
    {
        /// <summary>
        /// Only the first key of data.Categories, in Keys enumeration order, is checked, and
        /// questions in other categories are ignored. A question counts as answered when any of its
        /// answer keys equals an AnswerID in the request. If Categories is empty, the index throws.
        /// </summary>
        public static bool CheckIfAllQuestionsAreAnswered(AssessmentQuestions data, AssessmentValidateRequest request)
        {
            string firstCategory = data.Categories.Keys.ToList()[0];
            foreach (KeyValuePair<string, AssessmentQuestion> question in data.Categories[firstCategory].Questions)
            {
                bool answered = question.Value.Answers.Any(answer => request.Answers.Any(x => x.AnswerID == answer.Key));
                if (!answered)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stops at the first failing field, so message names only that field; on success message
        /// holds the empty string from the last CheckForValidity call.
        /// </summary>
        public static bool CheckFirstPageValidity(SignUpRequest request, bool shouldCheckCounty, out string message)
        {
            if (!CheckForValidity(request.FirstName, StringManager.RegisterFirstNameTitle, out message))
            {
                return false;
            }
            if (!CheckForValidity(request.LastName, StringManager.RegisterLastNameTitle, out message))
            {
                return false;
            }
            if (!CheckForValidity(request.EMail, StringManager.RegisterEmailTitle, out message))
            {
                return false;
            }
            var emailRegex = new Regex("^[\\w!#$%&'*+\\-/=?\\^_`{|}~]+(\\.[\\w!#$%&'*+\\-/=?\\^_`{|}~]+)*@((([\\-\\w]+\\.)+[a-zA-Z]{2,4})|(([0-9]{1,3}\\.){3}[0-9]{1,3}))$");
            if (!emailRegex.Match(request.EMail).Success)
            {
                message = StringManager.RegisterInvalidEmailWarning;
                return false;
            }
            if (!CheckForValidity(request.PostCode, StringManager.RegisterPostCodeTitle, out message))
            {
                return false;
            }
            if (!CheckForValidity(request.Address1, StringManager.RegisterAddressTitle, out message))
            {
                return false;
            }
            if (!CheckForValidity(request.City, StringManager.RegisterTownTitle, out message))
            {
                return false;
            }
            // A negative CountryID becomes an empty string so the missing-field message is reused;
            // zero and above count as chosen.
            if (!CheckForValidity(request.CountryID < 0 ? "" : "true", StringManager.RegisterCountryTitle, out message))
            {
                return false;
            }
            if (shouldCheckCounty && !CheckForValidity(request.State, StringManager.RegisterCountyTitle, out message))
            {
                return false;
            }
            return true;
        }

        public static bool CheckSecondPageValidity(SignUpRequest request, out string message)
        {
            if (!CheckForValidity(request.PrimaryPhone, StringManager.RegisterPhoneTitle, out message))
            {
                return false;
            }
            // PrimaryPhone already passed the empty check, so reading Length is safe here; six
            // characters fail and seven pass.
            if (request.PrimaryPhone.Length < 7)
            {
                message = StringManager.RegisterPhoneShortWarning;
                return false;
            }
            if (!CheckForValidity(request.Gender == Gender.None ? "" : "1", StringManager.RegisterGenderTitle, out message))
            {
                return false;
            }
            if (request.DateOfBirth.Year < 1900)
            {
                message = StringManager.RegisterInvalidDateWarning;
                return false;
            }
            // Age is the year difference, less one if this year's birthday is still ahead: someone
            // born in June, checked in March with years 18 apart, has a birth date after today
            // minus 18 years, so age drops to 17 and fails.
            DateTime today = DateTime.Today;
            int age = today.Year - request.DateOfBirth.Year;
            if (request.DateOfBirth > today.AddYears(-age))
            {
                age--;
            }
            if (age < 18)
            {
                message = StringManager.RegisterAge18Warning;
                return false;
            }
            if (!CheckForValidity(request.MaxDistance <= 0 ? "" : "1", StringManager.RegisterDistanceValidityTitle, out message))
            {
                return false;
            }
            if (!CheckForValidity(request.Password, StringManager.RegisterPasswordValidityTitle, out message))
            {
                return false;
            }
            if (request.Password.Length < 8)
            {
                message = StringManager.RegisterPasswordShortWarning;
                return false;
            }
            if (!request.AggreementAccepted)
            {
                message = StringManager.RegisterTermsWarning;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only null or empty input fails, so whitespace passes; message is reset to empty first,
        /// which gives callers an empty string on success.
        /// </summary>
        public static bool CheckForValidity(string input, string name, out string message)
        {
            message = "";
            if (string.IsNullOrEmpty(input))
            {
                message = StringManager.Name_Empty(name);
                return false;
            }
            return true;
        }

        public static bool GetIfAnswerSelected(AssessmentValidateRequest request, string answerID)
        {
            return request.Answers.Any(x => x.AnswerID == answerID);
        }

        public static void OnRadioButtonChanged(AssessmentValidateRequest request, AssessmentAnswer answerObject)
        {
            OnRadioButtonChanged(request, answerObject.QuestionID.ToString(), answerObject.AnswerID.ToString());
        }

        /// <summary>
        /// Updates the stored entry for the question in place instead of adding another one, so
        /// each question keeps a single selected answer, as a radio group does.
        /// </summary>
        public static void OnRadioButtonChanged(AssessmentValidateRequest request, string questionID, string newSelectedAnswerID)
        {
            AssessmentUserAnswer existing = request.Answers.Find(x => x.QuestionID == questionID);
            if (existing != null)
            {
                existing.AnswerID = newSelectedAnswerID;
                return;
            }
            request.Answers.Add(new AssessmentUserAnswer { AnswerID = newSelectedAnswerID, QuestionID = questionID });
        }
    }
}
