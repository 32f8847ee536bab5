/*
 * The contract for every call the app makes to the back end: login, sign-up, assessments, jobs and
 * their reports, images, audits, areas, the user profile and notification settings. Almost every
 * method is asynchronous and takes a locale string. Calls made inside a session also take a
 * securityKey, while Login, SignUp, ForgotPassword, PostAssesmentValidate, GetAssesmentQuestions
 * and the country and county lookups do not. Results arrive as typed models, bools or raw
 * HttpStatusCode values that callers must read themselves. Methods that return a plain Task yield
 * no result, so a failure can reach the caller only as a faulted task.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using FormUrlEncodedContent = System.Net.Http.FormUrlEncodedContent;
using Humanizer.Configuration;
using Leviathan.Core.BL;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using Leviathan.Core.BL.Models.Requests;

namespace Leviathan.Core.SL
{
    public interface IServerConnection
    {
        /// <summary>
        /// Supplies mock response text and an image stream; the format mockResponses must follow is
        /// set by the implementing class.
        /// </summary>
        void SetMockResponses(string mockResponses, Stream mockImageStream);
        /// <summary>
        /// Takes credentials plus a device type and ID but no securityKey, so it can run before a
        /// session exists.
        /// </summary>
        Task<LoginResult> Login(string username, string password, string deviceType, string deviceId, string locale);

        Task<SignupResponse> SignUp(string locale, SignUpRequest request);

        /// <summary>
        /// Returns only a status code; the request carries the answers that
        /// RegisterManager.OnRadioButtonChanged collected.
        /// </summary>
        Task<HttpStatusCode> PostAssesmentValidate(string locale, AssessmentValidateRequest request);

        Task<HttpStatusCode> ForgotPassword(string locale, ForgotPasswordRequest request);
       
        Task<bool> GetSecurityKeyValidity(string securityKey, string locale);

        /// <summary>
        /// All filters are optional and default to null; the coordinates are strings while miles is
        /// a nullable int.
        /// </summary>
        Task<Jobs> GetJobs(string securityKey, string shopperId, string locale, List<string> AreaIDs = null,string latitude = null, string longitude = null, int? miles = null);

        Task<CertificationTest> GetCertificationQuestions(string securityKey, string testID, string locale);

        /// <summary>
        /// saveOnly chooses between two modes of the same call, like the optional saveOnly on
        /// SubmitReport, which defaults to false.
        /// </summary>
        Task<HttpStatusCode> SubmitCertification(string securityKey, string testID, string locale, CertificationTestRequest request, bool saveOnly);

        Task<Jobs> GetActiveJobs(string securityKey, string shopperId, string locale); 

        Task<Jobs> GetAuditJobs(string securityKey, string locale);

        Task<List<ContactInfo>> GetSubjects(string securityKey, string locale);

        Task<bool> SubmitSupport(string securityKey, string userID, string locale, SendFeedbackRequest request);

        Task<CompanyLocationList> GetAuditLocations(string securityKey, string locale);

        Task<List<Guest>> GetAuditGuests(string securityKey, string locale);

        Task<AuditProfileList> GetAuditProfiles(string securityKey, string locale);

        Task<AuditProfile> GetAuditProfile(string securityKey, string profileHisId, string schemeID, string locale);

        Task<AuditWaveList> GetAuditWaves(string securityKey, string locale, string schemeID);

        Task<List<Area>> GetAreas(string securityKey, string userID, string locale);

        Task<AddAreaResponse> AddArea(string securityKey, string userID, string locale, CreateAreaRequest request);

        Task<bool> ReleaseActiveJob(string securityKey, string userID, string jobID, string locale, JobCancellationRequest request);

        Task<bool> DeleteArea(string securityKey, string userID, string areaID, string locale);

        /// <summary>
        /// The optional coordinates are strings defaulting to null, as in GetJobs.
        /// </summary>
        Task<JobDetails> GetJobDetails(string securityKey, string userID, string jobID, string locale, string latitude = null, string longitude = null);

        Task<JobDetails> GetActiveJobDetails(string securityKey, string userID, string jobID, string locale);

        Task<AssignmentDetails> GetAssignmentDetails(string securityKey, string jobID, string locale);

        Task<UsRescheduleDates> GetRescheduleDates(string securityKey, string userID, string jobID, string locale);

        Task<GenericResponse> PostRescheduleDates(string securityKey, string userID, string jobID, string locale, IRescheduleRequest request);

        Task<CancelReasons> GetCancelReasons(string securityKey, string userID, string jobID, string locale);

        Task<GenericResponse> PostCancelReasons(string securityKey, string userID, string jobID, string locale, UsCancelRequest request);

        /// <summary>
        /// distance is a nullable int here and in SaveUSReportAnswers, so null is a valid value.
        /// </summary>
        Task<USSection> GetUSReport(string securityKey, string userID, string jobID, string sectionID, int? distance, string locale);

        Task<USCpi> GetCPIInformation(string securityKey, string jobID, string locale);

        Task<bool> SignCPIInformation(string securityKey, string jobID, string locale, SubmitCpiRequest request);

        /// <summary>
        /// Returns a plain Task, as do the delete, link and unlink calls, so nothing but an
        /// exception reports an outcome.
        /// </summary>
        Task UploadReceiptImage(string securityKey, string jobID, string locale, UsImageUploadRequest request, string receiptNumber);
  
        Task DeleteUSImage(string securityKey, string jobID, string locale, string imageID);

        Task DeleteReceiptImage(string securityKey, string jobID, string locale, string receiptNumber);

        Task<UsReportSummary> GetSummary(string securityKey, string jobID, string userID, string locale);

        /// <summary>
        /// Sends one section's answers with its sectionID, the optional distance and a moveBack
        /// flag.
        /// </summary>
        Task<USSubmitSectionResponse> SaveUSReportAnswers(string securityKey, string userID, string jobID, string locale, int? distance, List<USAnswer> answers, string sectionID, bool moveBack);

        Task<UsSubmitReportResponse> SubmitUSReportForReview(string securityKey, string userID, string jobID, string locale);

        Task<UsAssignmentAnswers> GetUSReportSavedAnswers(string securityKey, string userID, string jobID, string locale);

        Task<ReportDetails> GetReportDetails(string securityKey, string jobID, string locale);

        /// <summary>
        /// The request is an untyped dictionary, so its keys and value types are not checked at
        /// compile time.
        /// </summary>
        Task<bool> SubmitJobExpenses(string securityKey, string jobID, string locale, Dictionary<string, object> request);

        Task<CreateJobResponse> SubmitCreateJob(string securityKey, string locale, AuditJobRequest request);

        Task <SubmitReportResponse> SubmitReport(string securityKey, string jobID, string locale, AnswersRequest request, bool saveOnly = false);

        Task<HttpStatusCode> SubmitJobAccreditation(string securityKey, string jobID, string locale, AccreditationRequest request);

        Task<bool> CloseJob(string securityKey, string jobID, string locale);

        Task<bool> PostImage(string securityKey, string jobID, string locale, ImageUploadRequests request);

        /// <summary>
        /// Unlike most members, jobId and imageId come before securityKey, so positional arguments
        /// must follow this order.
        /// </summary>
        Task DeleteImage(string jobId, string imageId, string securityKey, string locale);
    
        /// <summary>
        /// One method serves both actions, and isRequest selects which one is made.
        /// </summary>
        Task<HttpStatusCode> ApplyOrRequestJob(string securityKey, string jobID, string locale, bool isRequest, ApplyForJobRequest request);

        Task<FailReasons> GetFailReasons(string securityKey, string jobID, string locale);

        Task<HttpStatusCode> ConfirmVisit(string securityKey, string jobID, string locale, VisitDateRequest request);

        Task<List<USImageComponent>> GetUSQuestionsToLink(string securityKey, string jobID, string locale);

        Task<UserDetails> GetUserProfile(string securityKey, string userID, string locale);

        /// <summary>
        /// These two lookups need no securityKey; counties are fetched per countryID string.
        /// </summary>
        Task<List<UserCountry>> GetUkCountries(string locale);

        Task<List<UserState>> GetUkCounties(string countryID, string locale);

        Task<SignupResponse> SaveUserProfile(string securityKey, string userID, string locale, SaveUserDetailsRequest request);

        Task<bool> GetUSRequiresImages(string securityKey, string jobID, string locale);

        Task<List<USUploadedImage>> GetUsUploadedImages(string securityKey, string jobID, string locale);

        /// <summary>
        /// type is a string and attempt an int; the returned AssessmentQuestions is what
        /// CheckIfAllQuestionsAreAnswered reads.
        /// </summary>
        Task<AssessmentQuestions> GetAssesmentQuestions(string type, int attempt, string locale);

        /// <summary>
        /// Synchronous and returns a URL string rather than data, as GetUSAssignmentPDFUrl does.
        /// </summary>
        string GetUSImageURL(string securityKey, string imageID, string locale);

        string GetUSAssignmentPDFUrl(string securityKey, string userID, string jobID, string locale);

        Task LinkImage(string securityKey, string locale, USLinkImageRequest request);

        Task UnLinkImage(string securityKey, string locale, USLinkImageRequest request);

        Task<HttpStatusCode> UploadUSImage(string securityKey, string jobID, string locale, UsImageUploadRequest request);

        Task<JobExpenses> GetJobExpenses(string securityKey, string jobID, string locale);

        /// <summary>
        /// shopperID and the choice come before securityKey here, another exception to the usual
        /// parameter order.
        /// </summary>
        Task<bool> SetNotificationSettings(string shopperID, bool choice, string securityKey, string locale);

        Task<NotificationResponse> GetNotificationSettings(string shopperId, string securityKey, string locale);

        /// <summary>
        /// Returns a raw status code, leaving the caller to interpret the offer's outcome.
        /// </summary>
        Task<HttpStatusCode> MakeAnOffer(string securityKey, string shopperId, string jobId, string locale, USMakeAnOfferRequest request);
    } 
}
