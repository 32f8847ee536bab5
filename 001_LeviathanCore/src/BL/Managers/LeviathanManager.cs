/*
 * Wraps one server connection in static calls that the app uses to reach the backend. Most calls
 * turn an ELocale into the lowercase locale string the connection expects, forward their
 * arguments, and return the result or map the HTTP status to an app enum. Some calls also reshape
 * the result before returning it: job lists get a formatted distance from the user, job details
 * get a zero fee when none is set, and expense descriptions are filled in. The rest of the class
 * builds cache file names, formats addresses, money, dates and hours, checks audit job dates, and
 * filters lists on a background task. The search helpers share one static cancellation source that
 * each location search cancels and replaces, and every matching step stops early while the source
 * it reads is cancelled.
 */
using System;
using System.IO;
using Leviathan.Core.SL;
using Leviathan.Core.BL.Models;
using Leviathan.Core.BL.Models.Requests;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Threading;
using System.Linq;
using System.Globalization;

namespace Leviathan.Core.BL.Managers
{
	/// <summary>
	/// Declared static so that all of its state (the connection, the regex, the search token) is
	/// shared by the whole process; being a static non-generic class also lets it hold the int
	/// extension methods at the end.
	/// </summary>
	public static class LeviathanManager
	{
        /// <summary>
        /// Set once by the static constructor; the private setter means only this class can replace
        /// it, and every API method below reads it at call time.
        /// </summary>
        public static IServerConnection ServerConnection { get; private set; }
		/// <summary>
		/// Matches any character that is not an ASCII letter, digit, space or hyphen;
		/// CheckPartsForMatch deletes such characters so punctuation in a name does not block a
		/// search hit. Being a public non-readonly field, any code can swap it.
		/// </summary>
		public static Regex NoAlphaNumericRegex;

        /// <summary>
        /// Key strings, each distinct, grouped by region (US, UK, client, NY, Dalviren) and by
        /// session data such as security key, user ID and auditor flags. They are static but not
        /// readonly, so whatever value is current when a reader runs is the one used.
        /// </summary>
        public static string USERNAME_US_KEY = "Leviathan_Username_Us";
        public static string USERNAME_UK_KEY = "Leviathan_Username_Uk";
        public static string USERNAME_CLIENT_KEY = "Leviathan_Username_Client";
        public static string PASSWORD_CLIENT_KEY = "Leviathan_Password_Client";
        public static string REMEMBER_PASSWORD_CLIENT_KEY = "Leviathan_Remember_Password_Client";
        public static string USERNAME_NY_KEY = "Leviathan_Username_Ny";
        public static string PASSWORD_NY_KEY = "Leviathan_Password_Ny";
        public static string REMEMBER_PASSWORD_NY_KEY = "Leviathan_Remember_Password_Ny";
        public static string USERNAME_DALVIREN_KEY = "Leviathan_Username_Dalviren";
        public static string PASSWORD_DALVIREN_KEY = "Leviathan_Password_Dalviren";
        public static string SECURITY_KEY = "Leviathan_SecurityKey";
        public static string USERID_KEY = "Leviathan_UserID";
        public static string ISAUDITOR_KEY = "Leviathan_IsAuditor";
        public static string AUDITOR_ZOOM_MILES_KEY = "Leviathan_ZoomMiles";
        public static string DEVICE_NOTIFICATON_ID_KEY = "Leviathan_Notification_Id";
        public static string IS_OFFLINE_LOGIN_KEY = "Leviathan_IsOffline";
        public static string AUDIT_ID_KEY = "Leviathan_Audit_ID";
        public static string GUEST_LIMIT_KEY = "Leviathan_Guest_Limit";
        public static string US_EXPENSES_WARNING_KEY = "Leviathan_Us_Expenses_Warning";

        /// <summary>
        /// Page addresses for the UK terms and privacy screens, held as mutable static strings like
        /// the keys above.
        /// </summary>
        public static string TermsURL_UK = "https://uk.shopper-portal.example/terms-and-conditions";
        public static string PrivacyPolicyURL_UK = "https://uk.shopper-portal.example/privacy-policy";

        /// <summary>
        /// Shared by all three filter methods through the helpers; only FilterLocationsWithSearch
        /// cancels and replaces it, and the helpers read whichever source is stored at the moment
        /// they check.
        /// </summary>
        private static CancellationTokenSource token;

        /// <summary>
        /// Runs once before the first use of any member, setting the regex before the connection.
        /// If the connection constructor throws, the type fails to initialise and every later
        /// access to the class throws too.
        /// </summary>
        static LeviathanManager()
        {
			NoAlphaNumericRegex = new Regex("[^a-zA-Z0-9 -]");

            ServerConnection = new ServerConnection();
		}

        /// <summary>
        /// Hands mock response text and an image stream to the current connection; what the
        /// connection does with them depends on its own implementation.
        /// </summary>
        public static void SetMockResponses(string mockResponses, Stream mockImageStream)
        {
            ServerConnection.SetMockResponses(mockResponses, mockImageStream);
        }

        /// <summary>
        /// Reads the static stream straight from MockServerConnection rather than through
        /// ServerConnection, so it returns that value whichever connection is in use.
        /// </summary>
        public static Stream GetMockImageStream()
        {
            return MockServerConnection.MockImageStream;
        }

        /// <summary>
        /// Cache names are plain concatenation of the ID and a suffix, e.g. user "42" gives
        /// "42_locations"; string concatenation treats a null ID as empty, so null gives just
        /// "_locations".
        /// </summary>
        public static string GetCachedProfilesFileName(string userID)
        {
            return userID + "_locations";
        }

        public static string GetCachedGuestsFileName(string userID)
        {
            return userID + "_guests";
        }

        public static string GetCachedLocationsFileName(string userID)
        {
            return userID + "_profiles";
        }

        public static string GetAuditJobsFileName(string userID)
        {
            return userID + "_auditJobs";
        }

        public static string GetAuditSettingsFileName(string userId)
        {
            return userId + "_auditSettings";
        }

        /// <summary>
        /// Job-scoped names join IDs with underscores, e.g. user "7" and job "15" give
        /// "7_15_profile". Names stay distinct only while IDs hold no underscore: user "1_2" with
        /// job "3" and user "1" with job "2_3" both give "1_2_3_profile".
        /// </summary>
        public static string GetJobProfileFileName(string userID, string jobID)
        {
            return userID + "_" + jobID + "_profile";
        }

        public static string GetSavedReportAnswersFileName(string userID, string jobID)
        {
            return userID + "_" + jobID + "_reportAnswers";
        }

        public static string GetFileExpenseAnswersFileName(string userID, string jobID)
        {
            return userID + "_" + jobID + "_filedExpenses";
        }

        /// <summary>
        /// Adds the image ID as a third part, e.g. "7_15_3_imageData" for user 7, job 15, image 3.
        /// </summary>
        public static string GetSaveImageFileName(string userID, string jobID, string imageID)
        {
            return userID + "_" + jobID + "_" + imageID + "_imageData";
        }

        /// <summary>
        /// Same parts as GetSaveImageFileName with a "report_" prefix, so a report image and a
        /// plain image with the same three IDs get different names.
        /// </summary>
        public static string GetSaveImageFileNameForReport(string userID, string jobID, string imageID)
        {
            return "report_" + userID + "_" + jobID + "_" + imageID + "_imageData";
        }

        #region Localization

        /// <summary>
        /// UK and NY show "Job"; every other locale shows "Shop".
        /// </summary>
        public static string GetLocalizedJobName(ELocale locale)
        {
            return locale == ELocale.UK || locale == ELocale.NY ? "Job" : "Shop";
        }

        /// <summary>
        /// UK and NY show "Job"; every other locale shows "Assignment".
        /// </summary>
        public static string GetLocalizedActiveJobName(ELocale locale)
        {
            return locale == ELocale.UK || locale == ELocale.NY ? "Job" : "Assignment";
        }

        #endregion

        #region Api Result Methods

        /// <summary>
        /// The locale string is the enum name in lower case, e.g. ELocale.UK becomes "uk". Every
        /// API method below builds it the same way before calling the connection.
        /// </summary>
        public static async Task<LoginResult> Login(string username, string password, string deviceType, string deviceId, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.Login(username, password, deviceType, deviceId, locale);
        }

        public static async Task<SignupResponse> SignUp(ELocale eLocale, SignUpRequest request)
        {
            var locale = eLocale.ToString().ToLower();
            return await ServerConnection.SignUp(locale, request);
        }

        /// <summary>
        /// Only 200 OK counts as success; any other status, server errors included, is reported as
        /// a wrong email. Exceptions thrown by the connection reach the caller unchanged.
        /// </summary>
        public static async Task<EForgetPasswordAnswer> ForgotPassword(ELocale eLocale, ForgotPasswordRequest request)
        {
            var locale = eLocale.ToString().ToLower();
            var result = await ServerConnection.ForgotPassword(locale, request);
            if (result == HttpStatusCode.OK)
                return EForgetPasswordAnswer.Success;

            return EForgetPasswordAnswer.WrongEmail;
        }

        /// <summary>
        /// Fetches the job list, with two paths chosen by locale, and then adds a distance to each
        /// job.
        /// </summary>
        public static async Task<Jobs> GetListData(string securityKey, string shopperID, ELocale eLocale, double? userLat, double? userLong, int? miles, List<string> AreaIDs = null, string latitude = null, string longitude = null)
        {
            var locale = eLocale.ToString().ToLower();

            Jobs response = null;

            // UK and NY pass the caller's latitude and longitude strings through and send no mile
            // radius. Other locales ignore those strings, build them from userLat and userLong,
            // and send the radius.
            if (eLocale == ELocale.UK ||
                eLocale == ELocale.NY)
            {
                response = await ServerConnection.GetJobs(securityKey, shopperID, locale, AreaIDs, latitude, longitude, null);
            }
            else
            {
                // Overwrites the optional string arguments; ToString uses the current culture, so
                // the decimal separator follows the device settings.
                latitude = !userLat.HasValue ? null : userLat.Value.ToString();
                longitude = !userLat.HasValue ? null : userLong.Value.ToString();
                response = await ServerConnection.GetJobs(securityKey, shopperID, locale, AreaIDs, latitude, longitude, miles);

                // Stamps each job with the coordinates the list was fetched for. This assumes the
                // connection returned a non-null JobList.
                foreach (var job in response.JobList)
                {
                    job.JobListLat = latitude;
                    job.JobListLong = longitude;
                }
            }

            // Runs for both paths and fills CalculatedDistance in place on the same job objects
            // that are returned.
            CalculateDistances(userLat, userLong, response.JobList, eLocale);

            return response;
        }

        /// <summary>
        /// Maps the assessment type to the string the server expects; a value not listed in the
        /// switch leaves s_Type null, and null is sent as is.
        /// </summary>
        public static async Task<AssessmentQuestions> GetAssesmentQuestions(EAssesmentType type, bool firstAttempt, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            string s_Type = null;

            switch (type)
            {
                case EAssesmentType.Spelling:
                    s_Type = "spelling";
                    break;

                case EAssesmentType.Grammar:
                    s_Type = "grammar";
                    break;

                case EAssesmentType.Comprehension:
                    s_Type = "comprehension";
                    break;
            }

            // The attempt number is 1 for a first attempt and 2 for any other.
            return await ServerConnection.GetAssesmentQuestions(s_Type, firstAttempt ? 1 : 2, locale);
        }

        /// <summary>
        /// 200 OK means the answers passed; any other status gives TryAgain on a first attempt and
        /// Banned on a later one.
        /// </summary>
        public static async Task<EAssesmentAnswer> PostAssesmentAnswers(bool firstAttempt, ELocale eLocale, AssessmentValidateRequest answers)
        {
            var locale = eLocale.ToString().ToLower();

            var result = await ServerConnection.PostAssesmentValidate(locale, answers);

            if (result == HttpStatusCode.OK)
                return EAssesmentAnswer.Success;

            return firstAttempt ? EAssesmentAnswer.TryAgain : EAssesmentAnswer.Banned;
        }

        /// <summary>
        /// Writes a display distance into each job in place. If either user coordinate is missing
        /// it returns at once and leaves every job's CalculatedDistance as it was.
        /// </summary>
        public static void CalculateDistances(double? userLat, double? userLong, List<Job> jobs, ELocale locale)
        {
            if (!userLat.HasValue || !userLong.HasValue)
                return;

            // The same unit code and "mi" label are used whatever locale is passed in.
            var measurement = 'M';
            var measurementString = "mi";

            foreach (var job in jobs)
            {
                // A job missing either coordinate gets a null distance, so no value from an
                // earlier run stays on it.
                if (job.Latitude == null || job.Longitude == null)
                {
                    job.CalculatedDistance = null;
                    continue;
                }

                var distanceToStore = DistanceManager.GetDistance(userLat.GetValueOrDefault(), userLong.GetValueOrDefault(), job.Latitude.GetValueOrDefault(), job.Longitude.GetValueOrDefault(), measurement);

                // F1 rounds to one decimal place using the current culture, e.g. 3.456 becomes
                // "3.5 mi".
                job.CalculatedDistance = string.Format("{0:F1} {1}", distanceToStore, measurementString);
            }
        }

        /// <summary>
        /// Same flow as GetListData without the locale branch: fetch the active jobs, then fill in
        /// their distances.
        /// </summary>
        public static async Task<Jobs> GetActiveJobs(string securityKey, string userID, ELocale eLocale, double? userLat, double? userLong)
        {
            var locale = eLocale.ToString().ToLower();

            var response = await ServerConnection.GetActiveJobs(securityKey, userID, locale);

            CalculateDistances(userLat, userLong, response.JobList, eLocale);

            return response;
        }

        public static async Task<UserDetails> GetUserProfile(string securityKey, string userID, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.GetUserProfile(securityKey, userID, locale);
        }

        public static async Task<List<UserCountry>> GetUkCountries(ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.GetUkCountries(locale);
        }

        public static async Task<List<UserState>> GetUkCounties(string countryID, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.GetUkCounties(countryID, locale);
        }

        public static async Task<SignupResponse> SaveUserProfile(string securityKey, string userID, ELocale eLocale, SaveUserDetailsRequest request)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.SaveUserProfile(securityKey, userID, locale, request);
        }

        #region Audit

        /// <summary>
        /// Returns only the JobList of the response, so a null response throws here rather than in
        /// the caller.
        /// </summary>
        public static async Task<List<Job>> GetAuditJobs(string securityKey, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return (await ServerConnection.GetAuditJobs(securityKey, locale)).JobList;
        }

        #endregion

        #region Accreditation

        public static async Task<CertificationTest> GetCertificationQuestions(string securityKey, string testID, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.GetCertificationQuestions(securityKey, testID, locale);
        }

        /// <summary>
        /// 200 OK maps to Success, 400 to TryAgain and 405 to Failed; any other status throws a
        /// plain Exception. saveOnly is passed through to the connection.
        /// </summary>
        public static async Task<EAccreditationAnswer> SubmitCertificationQuestions(string securityKey, string testID, ELocale eLocale, CertificationTestRequest request, bool saveOnly)
        {
            var locale = eLocale.ToString().ToLower();

            var result = await ServerConnection.SubmitCertification(securityKey, testID, locale, request, saveOnly);

            switch (result)
            {
                case HttpStatusCode.OK:
                    return EAccreditationAnswer.Success;

                case HttpStatusCode.BadRequest:
                    return EAccreditationAnswer.TryAgain;

                case HttpStatusCode.MethodNotAllowed:
                    return EAccreditationAnswer.Failed;

                default:
                    throw new Exception("Unexpected Status Code");
            }
        }

        #endregion

        public static async Task<List<ContactInfo>> GetSubjects(string securityKey, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.GetSubjects(securityKey, locale);
        }

        public static async Task<USCpi> GetCPIInformation(string securityKey, string jobID, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.GetCPIInformation(securityKey, jobID, locale);
        }

        public static async Task<bool> SignCPIInformation(string securityKey, string jobID, ELocale eLocale, SubmitCpiRequest request)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.SignCPIInformation(securityKey, jobID, locale, request);
        }

        /// <summary>
        /// Returns no value; success is judged only by the absence of an exception from the
        /// connection.
        /// </summary>
        public static async Task UploadReceiptImage(string securityKey, string jobID, ELocale eLocale, UsImageUploadRequest request, string receiptNumber)
        {
            var locale = eLocale.ToString().ToLower();

            await ServerConnection.UploadReceiptImage(securityKey, jobID, locale, request, receiptNumber);
        }

        public static async Task DeleteUSImage(string securityKey, string jobID, ELocale eLocale, string imageID)
        {
            var locale = eLocale.ToString().ToLower();

            await ServerConnection.DeleteUSImage(securityKey, jobID, locale, imageID);
        }

        public static async Task DeleteReceiptImage(string securityKey, string jobID, ELocale eLocale, string receiptNumber)
        {
            var locale = eLocale.ToString().ToLower();

            await ServerConnection.DeleteReceiptImage(securityKey, jobID, locale, receiptNumber);
        }

        public static async Task<List<USImageComponent>> GetUSQuestionsToLink(string securityKey, string jobID, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.GetUSQuestionsToLink(securityKey, jobID, locale);
        }

        public static async Task<bool> GetUSRequiresImages(string securityKey, string jobID, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.GetUSRequiresImages(securityKey, jobID, locale);
        }

        public static async Task<List<USUploadedImage>> GetUsUploadedImages(string securityKey, string jobID, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.GetUsUploadedImages(securityKey, jobID, locale);
        }

        /// <summary>
        /// Returns the connection's URL string directly, with no await.
        /// </summary>
        public static string GetUSImageURL(string securityKey, string imageID, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return ServerConnection.GetUSImageURL(securityKey, imageID, locale);
        }

        public static string GetUSAssignmentPDFUrl(string securityKey, string userID, string jobID, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return ServerConnection.GetUSAssignmentPDFUrl(securityKey, userID, jobID, locale);
        }

        public static async Task LinkImage(string securityKey, ELocale eLocale, USLinkImageRequest request)
        {
            var locale = eLocale.ToString().ToLower();

            await ServerConnection.LinkImage(securityKey, locale, request);
        }

        public static async Task UnLinkImage(string securityKey, ELocale eLocale, USLinkImageRequest request)
        {
            var locale = eLocale.ToString().ToLower();

            await ServerConnection.UnLinkImage(securityKey, locale, request);
        }

        public static async Task<HttpStatusCode> UploadUSImage(string securityKey, string jobID, ELocale eLocale, UsImageUploadRequest request)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.UploadUSImage(securityKey, jobID, locale, request);
        }

        /// <summary>
        /// Returns just the Locations list from the response; GetAuditProfiles and GetAuditWaves
        /// below unwrap their responses the same way.
        /// </summary>
        public static async Task<List<CompanyLocation>> GetAuditLocations(string securityKey, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return (await ServerConnection.GetAuditLocations(securityKey, locale)).Locations;
        }

        public static async Task<List<Guest>> GetAuditGuests(string securityKey, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.GetAuditGuests(securityKey, locale);
        }

        public static async Task<List<AuditProfile>> GetAuditProfiles(string securityKey, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return (await ServerConnection.GetAuditProfiles(securityKey, locale)).Profiles;
        }

        public static async Task<AuditProfile> GetAuditProfile(string securityKey, string profileHisID, string schemeID, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.GetAuditProfile(securityKey, profileHisID, schemeID, locale);
        }

        public static async Task<List<AuditWaveGroup>> GetAuditWaves(string securityKey, ELocale eLocale, string schemeID)
        {
            var locale = eLocale.ToString().ToLower();

            return (await ServerConnection.GetAuditWaves(securityKey, locale, schemeID)).WaveGroups;
        }

        public static async Task<List<Area>> GetAreas(string securityKey, string userID, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.GetAreas(securityKey, userID, locale);
        }

        public static async Task<bool> ReleaseActiveJob(string securityKey, string userID, string jobID, ELocale eLocale, JobCancellationRequest request)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.ReleaseActiveJob(securityKey, userID, jobID, locale, request);
        }

        public static async Task<bool> DeleteArea(string securityKey, string userID, string areaID, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.DeleteArea(securityKey, userID, areaID, locale);
        }

        public static async Task<AddAreaResponse> AddArea(string securityKey, string userID, ELocale eLocale, CreateAreaRequest request)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.AddArea(securityKey, userID, locale, request);
        }

        /// <summary>
        /// Sets a missing fee to 0 so callers can read Fee.Value without a null check. This assumes
        /// JobInfo is present in the result.
        /// </summary>
        public static async Task<JobDetails> GetJobDetails(string securityKey, string shopperID, string jobID, ELocale eLocale, string latitude = null, string longitude = null)
        {
            var locale = eLocale.ToString().ToLower();

            var result = await ServerConnection.GetJobDetails(securityKey, shopperID, jobID, locale, latitude, longitude);

            if (!(result.JobInfo.Fee.HasValue))
                result.JobInfo.Fee = 0;

            return result;
        }

        /// <summary>
        /// Same fee default as GetJobDetails, applied to the active-job endpoint.
        /// </summary>
        public static async Task<JobDetails> GetActiveJobDetails(string securityKey, string shopperID, string jobID, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            var result = await ServerConnection.GetActiveJobDetails(securityKey, shopperID, jobID, locale);

            if (!(result.JobInfo.Fee.HasValue))
                result.JobInfo.Fee = 0;

            return result;
        }

        #region US

        /// <summary>
        /// Takes no locale argument and always sends the US locale.
        /// </summary>
        public static async Task<AssignmentDetails> GetAssignmentDetails(string securityKey, string jobID)
        {
            var locale = ELocale.US.ToString().ToLower();

            return await ServerConnection.GetAssignmentDetails(securityKey, jobID, locale);
        }

        public static async Task<UsRescheduleDates> GetRescheduleDates(string securityKey, string userID, string jobID, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.GetRescheduleDates(securityKey, userID, jobID, locale);
        }

        public static async Task<GenericResponse> PostRescheduleDates(string securityKey, string userID, string jobID, ELocale eLocale, IRescheduleRequest request)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.PostRescheduleDates(securityKey, userID, jobID, locale, request);
        }

        public static async Task<CancelReasons> GetCancelReasons(string securityKey, string userID, string jobID, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.GetCancelReasons(securityKey, userID, jobID, locale);
        }

        public static async Task<GenericResponse> PostCancelReasons(string securityKey, string userID, string jobID, ELocale eLocale, UsCancelRequest request)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.PostCancelReasons(securityKey, userID, jobID, locale, request);
        }

        /// <summary>
        /// Scales the optional distance before requesting a report section; the loop over questions
        /// leaves the response unchanged.
        /// </summary>
        public static async Task<USSection> GetUSReport(string securityKey, string shopperID, string jobID, string sectionID, double? distance, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            int? distanceInt = null;
            if (distance.HasValue)
            {
                // Multiplies by 1000 and then truncates toward zero through the int cast, e.g.
                // 1.2345 becomes 1234.5 and then 1234; a null distance stays null.
                var distanceInM = distance * 1000;
                distanceInt = (int?)distanceInM;
            }

            var response = await ServerConnection.GetUSReport(securityKey, shopperID, jobID, sectionID, distanceInt, locale);

            foreach (var question in response.Questions)
            {
                if (!string.IsNullOrEmpty(question.ShopperAlert))
                {
                    var shopperAlert_Info = question.ShopperAlert;
                }
            }

            return response;
        }

        /// <summary>
        /// The connection takes the job ID before the shopper ID, the reverse of this method's
        /// parameter order.
        /// </summary>
        public static async Task<UsReportSummary> GetSummary(string securityKey, string shopperID, string jobID, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.GetSummary(securityKey, jobID, shopperID, locale);
        }

        public static async Task<UsAssignmentAnswers> GetUSReportSavedAnswers(string securityKey, string shopperID, string jobID, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.GetUSReportSavedAnswers(securityKey, shopperID, jobID, locale);
        }

        /// <summary>
        /// Scales the distance the same way as GetUSReport, e.g. 0.8 becomes 800. moveBack defaults
        /// to false and is passed through with the section ID.
        /// </summary>
        public static async Task<USSubmitSectionResponse> SaveUSReport(string securityKey, string userID, string jobID, double? distance, ELocale eLocale, List<USAnswer> request, string sectionID, bool moveBack = false)
        {
            var locale = eLocale.ToString().ToLower();

            int? distanceInt = null;
            if (distance.HasValue)
            {
                var distanceInM = distance * 1000;
                distanceInt = (int?)distanceInM;
            }

            return await ServerConnection.SaveUSReportAnswers(securityKey, userID, jobID, locale, distanceInt, request, sectionID, moveBack);
        }

        public static async Task<UsSubmitReportResponse> SubmitUSReportForReview(string securityKey, string userID, string jobID, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.SubmitUSReportForReview(securityKey, userID, jobID, locale);
        }

        public static async Task<List<FailReason>> GetFailReasons(string securityKey, string jobID, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return (await ServerConnection.GetFailReasons(securityKey, jobID, locale)).Data;
        }

        /// <summary>
        /// The connection takes a list wrapper, so the single request is wrapped as a one-item
        /// list.
        /// </summary>
        public static async Task<bool> PostImage(string securityKey, string jobID, ELocale eLocale, ImageUploadRequest request)
        {
            var locale = eLocale.ToString().ToLower();

            var imageReq = new ImageUploadRequests();
            imageReq.Images = new List<ImageUploadRequest>();
            imageReq.Images.Add(request);

            return await ServerConnection.PostImage(securityKey, jobID, locale, imageReq);
        }

        /// <summary>
        /// The connection takes the job and image IDs before the security key, unlike most calls
        /// here.
        /// </summary>
        public static async Task DeleteImage(string jobId, string imageId, string securityKey, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            await ServerConnection.DeleteImage(jobId, imageId, securityKey, locale);
        }

        public static async Task<bool> CloseJob(string securityKey, string jobID, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.CloseJob(securityKey, jobID, locale);
        }

        /// <summary>
        /// Returns true only for 200 OK; every other status gives false instead of throwing.
        /// </summary>
        public static async Task<bool> PostConfirmVisit(string securityKey, string jobID, ELocale eLocale, VisitDateRequest request)
        {
            var locale = eLocale.ToString().ToLower();

            var result = await ServerConnection.ConfirmVisit(securityKey, jobID, locale, request);
            if (result == HttpStatusCode.OK)
                return true;
            return false;
        }

        /// <summary>
        /// Fills in descriptions before returning only the Data part; this assumes Data and its
        /// Expenses dictionary are non-null.
        /// </summary>
        public static async Task<JobExpensesData> GetJobExpenses(string securityKey, string jobID, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            var result = await ServerConnection.GetJobExpenses(securityKey, jobID, locale);

            HandleDescriptionForExpenseData(result.Data.Expenses);

            return result.Data;
        }

        /// <summary>
        /// Mutates each ExpenseData in place. An empty description becomes the key with its first
        /// letter in upper case, and optional entries get " (Optional)" appended. For example, key
        /// "parking" with Required false and no description becomes "Parking (Optional)". A second
        /// call on the same data appends the suffix again.
        /// </summary>
        public static void HandleDescriptionForExpenseData(Dictionary<string, ExpenseData> expenseData)
        {
            foreach (var pair in expenseData)
            {
                if (string.IsNullOrEmpty(pair.Value.Description))
                {
                    var key = pair.Key;
                    var letters = key.ToCharArray();

                    // Only the first character is upper-cased and the rest of the key is kept as
                    // it is, e.g. "taxiFare" becomes "TaxiFare"; an empty key would throw at
                    // letters[0].
                    pair.Value.Description = letters[0].ToString().ToUpper()
                                           + key.Substring(1);
                }

                if (!pair.Value.Required)
                    pair.Value.Description += " (Optional)";
            }
        }

        public static async Task<ReportDetails> GetReportDetails(string securityKey, string jobID, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.GetReportDetails(securityKey, jobID, locale);
        }

        public static async Task<SubmitReportResponse> SubmitReport(string securityKey, string jobID, ELocale eLocale, AnswersRequest request, bool saveOnly = false)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.SubmitReport(securityKey, jobID, locale, request, saveOnly);
        }

        public static async Task<bool> SubmitContact(string securityKey, string userID, ELocale eLocale, SendFeedbackRequest request)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.SubmitSupport(securityKey, userID, locale, request);
        }

        public static async Task<bool> SubmitJobExpenses(string securityKey, string jobID, ELocale eLocale, JobExpenseRequest request)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.SubmitJobExpenses(securityKey, jobID, locale, request.answers);
        }

        public static async Task<CreateJobResponse> SubmitCreateJob(string securityKey, ELocale eLocale, AuditJobRequest request)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.SubmitCreateJob(securityKey, locale, request);
        }

        /// <summary>
        /// Same status mapping as SubmitCertificationQuestions: 200 gives Success, 400 TryAgain,
        /// 405 Failed, and anything else throws.
        /// </summary>
        public static async Task<EAccreditationAnswer> SubmitJobAccreditation(string securityKey, string jobID, ELocale eLocale, AccreditationRequest request)
        {
            var locale = eLocale.ToString().ToLower();

            var result = await ServerConnection.SubmitJobAccreditation(securityKey, jobID, locale, request);

            switch (result)
            {
                case HttpStatusCode.OK:
                    return EAccreditationAnswer.Success;

                case HttpStatusCode.BadRequest:
                    return EAccreditationAnswer.TryAgain;

                case HttpStatusCode.MethodNotAllowed:
                    return EAccreditationAnswer.Failed;

                default:
                    throw new Exception("Unexpected Status Code");
            }
        }

        /// <summary>
        /// isRequest is passed to the connection. 200 gives Success, 400 gives Failed, and any
        /// other status throws.
        /// </summary>
        public static async Task<EApplyForJobAnswer> ApplyOrRequestJob(string securityKey, string jobID, ELocale eLocale, bool isRequest, ApplyForJobRequest request)
        {
            var locale = eLocale.ToString().ToLower();

            var result = await ServerConnection.ApplyOrRequestJob(securityKey, jobID, locale, isRequest, request);

            switch (result)
            {
                case HttpStatusCode.OK:
                    return EApplyForJobAnswer.Success;

                case HttpStatusCode.BadRequest:
                    return EApplyForJobAnswer.Failed;

                default:
                    throw new Exception("Unexpected Status Code");
            }
        }

        /// <summary>
        /// Only 200 OK is accepted; every other status throws, so callers must catch to handle a
        /// refused offer.
        /// </summary>
        public static async Task<EMakeAnOfferResult> MakeAnOffer(string securityKey, string shopperId, string jobID, ELocale eLocale, USMakeAnOfferRequest request)
        {
            var locale = eLocale.ToString().ToLower();

            var result = await ServerConnection.MakeAnOffer(securityKey, shopperId, jobID, locale, request);

            if (result == HttpStatusCode.OK)
                return EMakeAnOfferResult.Success;

            throw new Exception("Unexpected Status Code");
        }

        #endregion

        /// <summary>
        /// The shopper ID comes before the security key here and in SetNotificationSettings.
        /// </summary>
        public static async Task<NotificationResponse> GetNotificationSettings(string shopperID, string securityKey, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.GetNotificationSettings(shopperID, securityKey, locale);
        }

        public static async Task<bool> GetSecurityKeyValidity(string securityKey, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.GetSecurityKeyValidity(securityKey, locale);
        }

        public static async Task<bool> SetNotificationSettings(string shopperID, bool choice, string securityKey, ELocale eLocale)
        {
            var locale = eLocale.ToString().ToLower();

            return await ServerConnection.SetNotificationSettings(shopperID, choice, securityKey, locale);
        }

        #endregion

        #region Text Formatting

        /// <summary>
        /// Joins the lines with ", " and skips empty or null second and third lines, e.g. ("1 High
        /// St", "", "Leeds") gives "1 High St, Leeds". The first line is always kept, so (null,
        /// "A", null) gives ", A".
        /// </summary>
        public static string CombineAddressTexts(string line1, string line2, string line3)
        {
            var line = line1;
            if (!string.IsNullOrEmpty(line2))
                line += ", " + line2;
            if (!string.IsNullOrEmpty(line3))
                line += ", " + line3;
            return line;
        }

        /// <summary>
        /// Title-cases text word by word, with a space as the only word break. A letter after a
        /// space is upper-cased and every other character after the first is lower-cased, e.g.
        /// "mAIN street" gives "Main Street" and "o'neil-road" gives "O'neil-road". Null or empty
        /// input returns "".
        /// </summary>
        public static string FormatAddressTexts(string text)
        {
            if (string.IsNullOrEmpty(text))
                return "";

            var chars = text.ToCharArray();

            if (chars.Length >= 1 &&
                char.IsLower(chars[0]))
                chars[0] = char.ToUpper(chars[0]);

            for (int i = 1; i < chars.Length; i++)
            {
                if (chars[i - 1] == ' ')
                {
                    if (char.IsLower(chars[i]))
                        chars[i] = char.ToUpper(chars[i]);
                }
                else
                {
                    chars[i] = char.ToLower(chars[i]);
                }
            }

            return new string(chars);
        }

        #endregion

        #region Search

        /// <summary>
        /// Each call cancels the previous source and stores a new one before starting. If the task
        /// is cancelled before it runs, the await throws TaskCanceledException and an empty list is
        /// returned.
        /// </summary>
        public static async Task<List<CompanyLocation>> FilterLocationsWithSearch(string input, List<CompanyLocation> currentList)
        {
            if (token != null)
            {
                token.Cancel();
            }
            token = new CancellationTokenSource();

            try
            {
                var filteredList = await Task.Factory.StartNew(() =>
                {
                    // Null input throws inside the task; only TaskCanceledException is caught
                    // below, so that error reaches the caller.
                    input = input.ToLowerInvariant();

                    var resultList = currentList.Where(p =>
                    {
                        // The ID is appended so a search can match it, e.g. name "Central Store"
                        // with ID 12 gives the parts "central store 12", "store 12" and "12".
                        var parts = GetSubstringsFromStringForSearch(p.Name.ToLowerInvariant() + " " + p.Id.ToString());
                        return CheckPartsForMatch(parts, input);
                    }).ToList();

                    return resultList;
                }, token.Token);
                return filteredList;
            }
            catch (TaskCanceledException)
            {
                return new List<CompanyLocation>();
            }
        }

        /// <summary>
        /// No token is passed to StartNew, so this task is never cancelled before it starts. The
        /// helpers still check the shared source, though, and while it is cancelled an item's match
        /// check returns false and the item is left out.
        /// </summary>
        public static async Task<List<Guest>> FilterGuestsWithSearch(string input, List<Guest> currentList)
        {
            var filteredList = await Task.Factory.StartNew(() =>
            {
                input = input.ToLowerInvariant();

                var resultList = currentList.Where(p =>
                {
                    var parts = GetSubstringsFromStringForSearch(p.Name.ToLowerInvariant());
                    return CheckPartsForMatch(parts, input);
                }).ToList();

                return resultList;
            });
            return filteredList;

        }

        /// <summary>
        /// Same matching as the guest filter, applied to plain strings; a null element would throw
        /// inside the task.
        /// </summary>
        public static async Task<List<string>> FilterAutocompleteList(string input, List<string> currentList)
        {
            var filteredList = await Task.Factory.StartNew(() =>
            {
                input = input.ToLowerInvariant();

                var resultList = currentList.Where(p =>
                {
                    var parts = GetSubstringsFromStringForSearch(p.ToLowerInvariant());
                    return CheckPartsForMatch(parts, input);
                }).ToList();

                return resultList;
            });
            return filteredList;
        }

        /// <summary>
        /// Returns the whole string plus each suffix that starts after a space, e.g. "a big shop"
        /// gives "a big shop", "big shop" and "shop". A double space yields a suffix that starts
        /// with a space: "a  b" gives "a  b", " b" and "b".
        /// </summary>
        private static List<string> GetSubstringsFromStringForSearch(string originalString)
        {
            var parts = new List<string>();
            parts.Add(originalString);

            while (originalString.Contains(" "))
            {
                // When the shared source is cancelled, the suffixes collected so far are returned.
                if (token != null && token.IsCancellationRequested)
                    break;

                var index = originalString.IndexOf(' ') + 1;
                // Stops when the space is the last character, e.g. "shop " has index 5 equal to
                // its length, so only "shop " is returned.
                if (originalString.Length <= index)
                    break;
                originalString = originalString.Substring(originalString.IndexOf(' ') + 1);
                parts.Add(originalString);
            }

            return parts;
        }

        /// <summary>
        /// An item matches if any part contains the input either as is or with the regex's
        /// characters removed. For example, the part "o'neils" becomes "oneils", which contains
        /// "oneil". The input itself is not stripped.
        /// </summary>
        private static bool CheckPartsForMatch(List<string> parts, string input)
        {
            bool found = false;
            foreach (string sstr in parts)
            {
                // When the source is cancelled the loop stops and false is returned, so a
                // cancelled check reads as no match.
                if (token != null && token.IsCancellationRequested)
                    break;

                if (NoAlphaNumericRegex.Replace(sstr, "").Contains(input) ||
                    sstr.Contains(input))
                {
                    found = true;
                    break;
                }
            }
            return found;
        }

        #endregion

        #region US Specific

        /// <summary>
        /// Clones the current culture's number format so the global culture is not changed. Pattern
        /// 0 puts the symbol before the number and shows negatives in brackets. Under an en-US
        /// culture, 1234.5 gives "$1,234.50" and -5 gives "($5.00)". The symbol is "£" for UK and
        /// "$" otherwise, while separators and decimal digits come from the current culture.
        /// </summary>
        public static string FormatNumberAsMoney(double number, ELocale eLocale)
        {
            var original = (NumberFormatInfo)System.Globalization.CultureInfo.CurrentCulture.NumberFormat.Clone();

            original.CurrencySymbol = eLocale == ELocale.UK ? "£" : "$";
            original.CurrencyPositivePattern = 0;
            original.CurrencyNegativePattern = 0;

            var result = string.Format(original, "{0:c}", number);

            return result;
        }

        /// <summary>
        /// Records the order in which day, month and year letters first appear, ignoring case, and
        /// rebuilds the format from "dd", "MMM" and "yyyy" joined by spaces. For example,
        /// "yyyy-MM-dd" gives "yyyy MMM dd". Any 'd', 'm' or 'y' counts, so minutes written as "mm"
        /// are read as the month.
        /// </summary>
        public static string GetLeviathanDateFormatByNormalFormat(string format)
        {
            var formatArray = new List<int>(0);

            foreach (var chr in format)
            {
                if (chr == 'd' || chr == 'D')
                {
                    if (!formatArray.Contains(0))
                        formatArray.Add(0);
                    continue;
                }
                if (chr == 'm' || chr == 'M')
                {
                    if (!formatArray.Contains(1))
                        formatArray.Add(1);
                    continue;
                }
                if (chr == 'y' || chr == 'Y')
                {
                    if (!formatArray.Contains(2))
                        formatArray.Add(2);
                    continue;
                }
            }

            // Unless all three parts were found, it falls back to month, day, year, e.g. "d/M"
            // gives "MMM dd yyyy".
            if (formatArray.Count != 3)
            {
                formatArray.Clear();

                formatArray.Add(1);
                formatArray.Add(0);
                formatArray.Add(2);
            }

            var finalFormat = "";

            for (var i = 0; i < 3; i++)
            {
                if (formatArray[i] == 0)
                    finalFormat += "dd";
                if (formatArray[i] == 1)
                    finalFormat += "MMM";
                if (formatArray[i] == 2)
                    finalFormat += "yyyy";

                if (i != 2)
                    finalFormat += " ";
            }

            return finalFormat;
        }

        /// <summary>
        /// Accepts a job date from backDays before today's midnight up to forwardDays after it,
        /// with both ends inclusive. A null profile or a null or zero value gives 99 days on that
        /// side. For example, Back 7 and Forward 30 allow 7 days back to 30 days ahead. The forward
        /// limit is also midnight, so a time later on the last day is rejected. On failure, message
        /// names the side that was exceeded and its day count.
        /// </summary>
        public static bool ValidateAuditJobDate(DateTimeOffset jobDate, ProfileDates profileDates, out string message)
        {
            message = "";

            // Replaces only the local parameter; the caller's reference stays null.
            if (profileDates == null)
                profileDates = new ProfileDates { Forward = 99, Back = 99 };

            // BACK
            int backDays = 99;
            if (profileDates.Back != null && profileDates.Back != 0)
                backDays = profileDates.Back.Value;
            var backLimitDate = DateTime.Today.AddDays(-backDays);

            // FORWARD
            int forwardDays = 99;
            if (profileDates.Forward != null && profileDates.Forward != 0)
                forwardDays = profileDates.Forward.Value;
            var frwLimitDate = DateTime.Today.AddDays(forwardDays);

            // The local-time DateTime limits are converted to DateTimeOffset with the local
            // offset, so a jobDate in another offset is compared by its absolute instant.
            if (jobDate >= backLimitDate &&
                jobDate <= frwLimitDate)
                return true;

            // A date before the back limit gets the back-limit text; any other failure must be
            // past the forward limit.
            if (jobDate < backLimitDate)
                message = StringManager.AuditJobDateBackLimitError(backDays);
            else
                message = StringManager.AuditJobDateForwardLimitError(forwardDays);

            return false;
        }

        /// <summary>
        /// Converts a 12-hour clock value to 24-hour form: 12 AM gives 0, 3 AM gives 3, 12 PM gives
        /// 12 and 3 PM gives 15. There is no range check, so 13 PM gives 25. When is24Hour is true
        /// the hour is returned unchanged.
        /// </summary>
        public static int ToHourWithLocale(this int hour, bool is24Hour, bool isAm)
        {
            if (is24Hour)
                return hour;

            if (!isAm)
            {
                if (hour == 12)
                    return 12;
                return hour + 12;
            }
            else
            {
                if (hour == 12)
                    return 0;
                return hour;
            }
        }

        /// <summary>
        /// Converts a 24-hour value to 12-hour form: 0 gives 12, 12 gives 12 and 13 gives 1. The
        /// AM/PM half is not returned, so callers must work it out from the original hour.
        /// </summary>
        public static int From24HourWithLocale(this int hour, bool is24Hour)
        {
            if (is24Hour)
                return hour;
            return hour % 12 == 0 ? 12 : hour % 12;
        }


        #endregion
    }
}
