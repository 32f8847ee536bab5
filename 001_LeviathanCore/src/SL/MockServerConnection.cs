/*
 * Stands in for the real server connection by answering each call from a list of canned JSON
 * responses, with no network access. SetMockResponses loads that list, and it has to run before
 * any method that looks a response up. Most getters build a key from a base name, an optional
 * state suffix and the locale, then deserialize the matching entry into their return type; the
 * other methods return fixed values. Submit-style calls set private flags, and later getters read
 * those flags to pick a different key. The order of calls on one instance therefore decides which
 * canned response comes back: for example, ApplyOrRequestJob before GetJobs switches
 * "getJobsNotAppliedUk" to "getJobsAppliedUk".
 */
using Leviathan.Core.BL;
using Leviathan.Core.BL.Models;
using Leviathan.Core.BL.Models.Requests;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Net;
using System.IO;

namespace Leviathan.Core.SL
{
    /// <summary>
    /// All scenario state lives in the instance fields, so a new instance starts from the
    /// not-applied, not-started, non-audit responses.
    /// </summary>
    public class MockServerConnection:IServerConnection
    {
        /// <summary>
        /// Parsed from the JSON given to SetMockResponses and null until then, so a lookup made
        /// before that call makes First throw ArgumentNullException.
        /// </summary>
        private List<MockResponseObject> MockResponses;

        /// <summary>
        /// Static, so every instance shares it and a SetMockResponses call on any instance replaces
        /// it.
        /// </summary>
        public static Stream MockImageStream;

        /// <summary>
        /// Set by AddArea and cleared by DeleteArea; GetAreas picks the Added or NotAdded list from
        /// it.
        /// </summary>
        private bool AreaAdded;

        /// <summary>
        /// Set by ApplyOrRequestJob and MakeAnOffer, and cleared by ReleaseActiveJob and
        /// PostCancelReasons; GetJobs and GetActiveJobs switch between their applied and
        /// not-applied keys on it.
        /// </summary>
        private bool AppliedToJob;

        /// <summary>
        /// Set by SubmitCreateJob and not cleared anywhere in this class; it selects the Uploaded
        /// audit jobs list and is the result of CloseJob.
        /// </summary>
        private bool AuditJobUploaded;

        /// <summary>
        /// Set by Login for the temperature test user and not cleared in this class, so it still
        /// holds for later logins on the same instance; it selects the TemperatureTest variants of
        /// the login, audit location, guest, profiles and profile keys.
        /// </summary>
        private bool IsTemperatureTest;
        private string TemperatureTestUsername;

        /// <summary>
        /// Set by Login for any name in AuditTestUsernames and, like IsTemperatureTest, never
        /// cleared here; it drives the client login keys and GetReportDetails.
        /// </summary>
        private bool IsAudit;
        private List<string> AuditTestUsernames;

        /// <summary>
        /// Progress flags for the US assignment flow: GetUSReport sets AssignmentStarted,
        /// SubmitCertification sets CertificationPassed, SignCPIInformation sets CpiSigned,
        /// SubmitJobAccreditation sets AccredidationPassed and UploadReceiptImage sets
        /// ReceiptImageUploaded. Of these, only ReceiptImageUploaded is ever cleared, by
        /// DeleteReceiptImage.
        /// </summary>
        private bool AssignmentStarted;
        private bool CertificationPassed;
        private bool CpiSigned;
        private bool AccredidationPassed;
        private bool ReceiptImageUploaded;

        /// <summary>
        /// The temperature user also appears in the audit list, so logging in as that user sets
        /// both IsAudit and IsTemperatureTest.
        /// </summary>
        public MockServerConnection()
        {
            TemperatureTestUsername = "temperature.tester@example.com";
            AuditTestUsernames = new List<string>
            {
                "audit.tester",
                "temperature.tester@example.com"
            };
        }

        /// <summary>
        /// Expects a JSON array of objects, each with an EndpointKey and a Response string, and
        /// replaces any list loaded before.
        /// </summary>
        public void SetMockResponses(string mockResponses, Stream mockImageStream)
        {
            MockResponses = JsonConvert.DeserializeObject<List<MockResponseObject>>(mockResponses);
            MockImageStream = mockImageStream;
        }

        /// <summary>
        /// Finds the first entry whose EndpointKey equals the key exactly (ordinal, case-sensitive)
        /// and deserializes its Response into T on a separate task. Each call parses the string
        /// anew, so a caller gets a fresh object it may change without touching the stored
        /// response. A key with no entry makes First throw InvalidOperationException, which
        /// surfaces through the awaited task. If two entries share a key, the one earlier in the
        /// JSON wins.
        /// </summary>
        private async Task<T> GetMockResponse<T>(string endpointKey)
        {
            return await Task.Factory.StartNew(() =>
            {
                var response = JsonConvert.DeserializeObject<T>(MockResponses
                    .First(x => x.EndpointKey == endpointKey).Response);

                return response;
            });
        }

        /// <summary>
        /// Password and device fields are ignored; only username and locale choose the response.
        /// The flags are set before the locale switch, so they stay set even for a locale with no
        /// key. Trace for "uk": "audit.tester" gives "loginClient", the temperature user gives
        /// "loginClientTemperatureTest", and any other name gives "loginUk" unless an earlier login
        /// on this instance already set IsAudit. For "us" the key is always "loginUs".
        /// </summary>
        public async Task<Leviathan.Core.BL.LoginResult> Login(string username, string password, string deviceType, string deviceId, string locale)
        {
            if (AuditTestUsernames.Contains(username))
            {
                IsAudit = true;
            }

            if (username == TemperatureTestUsername)
            {
                IsTemperatureTest = true;
            }

            string endpointKey = "";

            switch (locale)
            {
                case "uk":
                    if(IsAudit)
                    {
                        if(IsTemperatureTest)
                        {
                            endpointKey = "loginClientTemperatureTest";
                        }
                        else
                        {
                            endpointKey = "loginClient";
                        }                       
                    }
                    else
                    {
                        endpointKey = "loginUk";
                    }
                    break;
                case "us":
                    endpointKey = "loginUs";
                    break;
            }

            return await GetMockResponse<LoginResult>(endpointKey);
        }

        /// <summary>
        /// Only "uk" is mapped, and the request contents are not read.
        /// </summary>
        public async Task<Leviathan.Core.BL.Models.SignupResponse> SignUp(string locale, Leviathan.Core.BL.Models.Requests.SignUpRequest request)
        {
            string endpointKey = "";
            switch (locale)
            {
                case "uk":
                    endpointKey = "signUpUk";
                    break;
            }

            var response = await GetMockResponse<Leviathan.Core.BL.Models.SignupResponse>(endpointKey);
            // Success is forced to true on this freshly deserialized copy, whatever the stored
            // JSON holds.
            response.Success = true;
            return response;
        }

        /// <summary>
        /// Waits half a second, then reports OK regardless of the request.
        /// </summary>
        public async Task<HttpStatusCode> PostAssesmentValidate(string locale, AssessmentValidateRequest request)
        {
            await Task.Delay(500);
            return await Task.FromResult(HttpStatusCode.OK);
        }

        /// <summary>
        /// Any locale other than "us", including null, counts as a valid key, and "us" always
        /// counts as invalid; the key itself is never checked.
        /// </summary>
        public async Task<bool> GetSecurityKeyValidity(string securityKey, string locale)
        {
            return await Task.FromResult(locale != "us");
        }

        /// <summary>
        /// Area, position and distance filters are ignored; only the locale and AppliedToJob choose
        /// the key. For example, "us" after ApplyOrRequestJob gives "getJobsAppliedUs".
        /// </summary>
        public async Task<Jobs> GetJobs(string securityKey, string shopperId, string locale, List<string> AreaIDs = null, string latitude = null, string longitude = null, int? miles = null)
        {
            string endpointKey = "";

            switch (locale)
            {
                case "uk":
                    if (AppliedToJob)
                    {
                        endpointKey = "getJobsAppliedUk";
                    }
                    else
                    {
                        endpointKey = "getJobsNotAppliedUk";
                    }
                    break;
                case "us":
                    if (AppliedToJob)
                    {
                        endpointKey = "getJobsAppliedUs";
                    }
                    else
                    {
                        endpointKey = "getJobsNotAppliedUs";
                    }
                    break;
            }

            return await GetMockResponse<Jobs>(endpointKey);
        }

        /// <summary>
        /// Only "us" is mapped, and the test ID plays no part in choosing the response.
        /// </summary>
        public async Task<CertificationTest> GetCertificationQuestions(string securityKey, string testID, string locale)
        {
            string endpointKey = "";
            switch (locale)
            {
                case "us":
                    endpointKey = "getCertificationUs";
                    break;
            }

            return await GetMockResponse<CertificationTest>(endpointKey);
        }

        /// <summary>
        /// Marks the certification as passed even when saveOnly is true; GetJobDetails needs both
        /// this and SubmitJobAccreditation to return the certified key.
        /// </summary>
        public async Task<HttpStatusCode> SubmitCertification(string securityKey, string testID, string locale, CertificationTestRequest request, bool saveOnly)
        {
            CertificationPassed = true;
            return await Task.FromResult(HttpStatusCode.OK);
        }

        /// <summary>
        /// For "us" the key moves through three stages: not applied, applied, then started once
        /// GetUSReport has run. "uk" has only the applied and not-applied stages and ignores
        /// AssignmentStarted.
        /// </summary>
        public async Task<Jobs> GetActiveJobs(string securityKey, string shopperId, string locale)
        {
            string endpointKey = "";

            switch (locale)
            {
                case "uk":
                    if (AppliedToJob)
                    {
                        endpointKey = "getActiveJobsAppliedUk";
                    }
                    else
                    {
                        endpointKey = "getActiveJobsNotAppliedUk";
                    }
                    break;
                case "us":
                    if (AppliedToJob)
                    {
                        if (AssignmentStarted)
                        {
                            endpointKey = "getActiveJobsStartedUs";
                        }
                        else
                        {
                            endpointKey = "getActiveJobsAppliedUs";
                        }
                    }
                    else
                    {
                        endpointKey = "getActiveJobsNotAppliedUs";
                    }
                    break;
            }

            return await GetMockResponse<Jobs>(endpointKey);
        }

        /// <summary>
        /// The key is "getAuditJobs", then NotUploaded or Uploaded, then "Uk". For example, after
        /// SubmitCreateJob the key is "getAuditJobsUploadedUk".
        /// </summary>
        public async Task<Jobs> GetAuditJobs(string securityKey, string locale)
        {
            string endpointKey = "";
            string locString = "NotUploaded";

            switch (locale)
            {
                case "uk":
                    if(AuditJobUploaded)
                    {
                        locString = "Uploaded";
                    }
                    endpointKey = "getAuditJobs" + locString + "Uk";
                    break;
            }

            return await GetMockResponse<Jobs>(endpointKey);
        }

        /// <summary>
        /// Only "uk" is mapped.
        /// </summary>
        public async Task<List<ContactInfo>> GetSubjects(string securityKey, string locale)
        {
            string endpointKey = "";
            switch (locale)
            {
                case "uk":
                    endpointKey = "getSubjectsUk";
                    break;
            }

            return await GetMockResponse<List<ContactInfo>>(endpointKey);
        }

        /// <summary>
        /// Accepts any feedback and reports success without a lookup.
        /// </summary>
        public async Task<bool> SubmitSupport(string securityKey, string userID, string locale, SendFeedbackRequest request)
        {
            return await Task.FromResult(true);
        }

        /// <summary>
        /// After a temperature-user login the uk key takes a TemperatureTest suffix, giving
        /// "getAuditLocationsUkTemperatureTest"; otherwise it is "getAuditLocationsUk".
        /// </summary>
        public async Task<CompanyLocationList> GetAuditLocations(string securityKey, string locale)
        {
            string endpointKey = "";
            // Assigned only inside the uk case, which is also the only place it is read.
            string locationString;
            switch(locale)
            {
                case "uk":
                    if (IsTemperatureTest)
                    {
                        locationString = "UkTemperatureTest";
                    }
                    else
                    {
                        locationString = "Uk";
                    }
                    
                    endpointKey = "getAuditLocations" + locationString;
                    break;
            }
            return await GetMockResponse<CompanyLocationList>(endpointKey);
        }

        /// <summary>
        /// Builds its key the same way as GetAuditLocations, for example
        /// "getAuditGuestsUkTemperatureTest" after a temperature-user login.
        /// </summary>
        public async Task<List<Guest>> GetAuditGuests(string securityKey, string locale)
        {
            string endpointKey = "";
            string locationString;
            switch(locale)
            {
                case "uk":
                    if (IsTemperatureTest)
                    {
                        locationString = "UkTemperatureTest";
                    }
                    else
                    {
                        locationString = "Uk";
                    }

                    endpointKey = "getAuditGuests" + locationString;
                    break;
            }
            return await GetMockResponse<List<Guest>>(endpointKey);
        }

        /// <summary>
        /// Same suffix rule as the other audit getters, giving "getAuditProfilesUk" or
        /// "getAuditProfilesUkTemperatureTest".
        /// </summary>
        public async Task<AuditProfileList> GetAuditProfiles(string securityKey, string locale)
        {
            string endpointKey = "";
            string locationKey;
            switch (locale)
            {
                case "uk":
                    if (IsTemperatureTest)
                    {
                        locationKey = "UkTemperatureTest";
                    }
                    else
                    {
                        locationKey = "Uk";
                    }

                    endpointKey = "getAuditProfiles" + locationKey;
                    break;
            }
            return await GetMockResponse<AuditProfileList>(endpointKey);
        }

        /// <summary>
        /// The suffix is chosen before the locale switch. For "uk" this gives "getAreasNotAddedUk"
        /// until AddArea runs, then "getAreasAddedUk" until DeleteArea runs.
        /// </summary>
        public async Task<List<Area>> GetAreas(string securityKey, string userID, string locale)
        {
            string endpointKey = "";
            string areaString = "NotAdded";

            if (AreaAdded)
            {
                areaString = "Added";
            }

            switch (locale)
            {
                case "uk":
                    endpointKey = "getAreas" + areaString + "Uk";
                    break;
            }

            return await GetMockResponse<List<Area>>(endpointKey);
        }

        /// <summary>
        /// Records that an area exists without a lookup; the request contents are ignored.
        /// </summary>
        public async Task<AddAreaResponse> AddArea(string securityKey, string userID, string locale, CreateAreaRequest request)
        {
            AreaAdded = true;
            return await Task.FromResult(new AddAreaResponse
            {
                Success = true
            });
        }

        /// <summary>
        /// For "us" the key follows the accreditation and certification flags. Neither flag gives
        /// "getJobDetailsUs", accreditation alone gives "getJobDetailsAppliedUs", and both give
        /// "getJobDetailsCertifiedUs". Because accreditation is checked first, certification alone
        /// still gives "getJobDetailsUs". "uk" always uses one fixed key.
        /// </summary>
        public async Task<JobDetails> GetJobDetails(string securityKey, string userID, string jobID, string locale, string latitude = null, string longitude = null)
        {
            string endpointKey = "";

            switch(locale)
            {
                case "uk":
                    endpointKey = "getJobDetailsUk";
                    break;
                case "us":

                    if (AccredidationPassed)
                    {
                        if (CertificationPassed)
                        {
                            endpointKey = "getJobDetailsCertifiedUs";
                        }
                        else
                        {
                            endpointKey = "getJobDetailsAppliedUs";
                        }
                    }
                    else
                    {
                        endpointKey = "getJobDetailsUs";
                    }

                    break;
            }

            return await GetMockResponse<JobDetails>(endpointKey);
        }


        /// <summary>
        /// Only the uk non-started response exists, and the job ID is not used.
        /// </summary>
        public async Task<JobDetails> GetActiveJobDetails(string securityKey, string userID, string jobID, string locale)
        {
            string endpointKey = "";

            switch (locale)
            {
                case "uk":
                    endpointKey = "getActiveJobDetailsNonStartedUk";
                    break;
            }

            return await GetMockResponse<JobDetails>(endpointKey);
        }

        /// <summary>
        /// For "us" each stage needs the one before it: not started, started (after GetUSReport),
        /// CPI signed (after SignCPIInformation), then receipt uploaded (after UploadReceiptImage).
        /// A signed CPI or an uploaded receipt without a started assignment still gives the
        /// non-started key.
        /// </summary>
        public async Task<AssignmentDetails> GetAssignmentDetails(string securityKey, string jobID, string locale)
        {
            string endpointKey = "";

            switch (locale)
            {
                case "us":
                    if(AssignmentStarted)
                    {
                        if(CpiSigned)
                        {
                            if(ReceiptImageUploaded)
                            {
                                endpointKey = "getAssignmentDetailsReceiptUploadedUs";
                            }
                            else
                            {
                                endpointKey = "getAssignmentDetailsCpiSignedUs";
                            }
                        }
                        else
                        {
                            endpointKey = "getAssignmentDetailsStartedUs";
                        }
                    }
                    else
                    {
                        endpointKey = "getAssignmentDetailsNonStartedUs";
                    }
                    
                    break;
            }

            return await GetMockResponse<AssignmentDetails>(endpointKey);
        }

        public async Task<USSection> GetUSReport(string securityKey, string userID, string jobID, string sectionID, int? distance, string locale)
        {
            string endpointKey = "";

            switch (locale)
            {
                case "us":
                    // The section ID is spliced into the key, so section "2" needs an entry named
                    // "getSection2Us".
                    endpointKey = "getSection" + sectionID + "Us";
                    break;
            }

            // Set after the key is built and before the lookup, for any locale, so the assignment
            // counts as started even when no entry matches the section.
            AssignmentStarted = true;

            return await GetMockResponse<USSection>(endpointKey);
        }

        /// <summary>
        /// Only "us" is mapped.
        /// </summary>
        public async Task<USCpi> GetCPIInformation(string securityKey, string jobID, string locale)
        {
            string endpointKey = "";

            switch (locale)
            {
                case "us":
                    endpointKey = "getCpiInformationUs";
                    break;
            }

            return await GetMockResponse<USCpi>(endpointKey);
        }

        public async Task<bool> SignCPIInformation(string securityKey, string jobID, string locale, SubmitCpiRequest request)
        {
            // Moves GetAssignmentDetails to the CPI-signed key, but only once the assignment has
            // started.
            CpiSigned = true;
            return await Task.FromResult(true);
        }

        /// <summary>
        /// Nothing is uploaded; the flag is set synchronously, before the returned task completes.
        /// </summary>
        public async Task UploadReceiptImage(string securityKey, string jobID, string locale, UsImageUploadRequest request, string receiptNumber)
        {
            ReceiptImageUploaded = true;
        }

        /// <summary>
        /// Every section save returns the same "submitSectionUs" response; the answers, section,
        /// distance and moveBack are ignored.
        /// </summary>
        public async Task<USSubmitSectionResponse> SaveUSReportAnswers(string securityKey, string userID, string jobID, string locale, int? distance, List<USAnswer> answers, string sectionID, bool moveBack)
        {
            string endpointKey = "";

            switch (locale)
            {
                case "us":
                    endpointKey = "submitSectionUs";
                    break;
            }

            return await GetMockResponse<USSubmitSectionResponse>(endpointKey);
        }

        public async Task<CreateJobResponse> SubmitCreateJob(string securityKey, string locale, AuditJobRequest request)
        {
            // Set before the lookup, so it stays set even when the locale has no key and the
            // lookup throws.
            AuditJobUploaded = true;

            string endpointKey = "";

            switch (locale)
            {
                case "uk":
                    endpointKey = "submitCreateJobUk";
                    break;
            }
            return await GetMockResponse<CreateJobResponse>(endpointKey);
        }

        public async Task<HttpStatusCode> SubmitJobAccreditation(string securityKey, string jobID, string locale, AccreditationRequest request)
        {
            // Needed, together with SubmitCertification, for the certified job details key.
            AccredidationPassed = true;
            return await Task.FromResult(HttpStatusCode.OK);
        }

        public async Task<bool> CloseJob(string securityKey, string jobID, string locale)
        {
            // Reports true only after SubmitCreateJob has run on this instance.
            return await Task.FromResult(AuditJobUploaded);
        }

        public async Task<HttpStatusCode> ApplyOrRequestJob(string securityKey, string jobID, string locale, bool isRequest, ApplyForJobRequest request)
        {
            // Applying and requesting are treated alike, since isRequest is not read; both move
            // the job lists to their applied keys.
            AppliedToJob = true;
            return await Task.FromResult(HttpStatusCode.OK);
        }

        /// <summary>
        /// Only "uk" is mapped.
        /// </summary>
        public async Task<FailReasons> GetFailReasons(string securityKey, string jobID, string locale)
        {
            string endpointKey = "";

            switch (locale)
            {
                case "uk":
                    endpointKey = "getFailReasonsUk";
                    break;
            }

            return await GetMockResponse<FailReasons>(endpointKey);
        }

        /// <summary>
        /// Only "uk" is mapped, and the user ID is ignored.
        /// </summary>
        public async Task<UserDetails> GetUserProfile(string securityKey, string userID, string locale)
        {
            string endpointKey = "";

            switch (locale)
            {
                case "uk":
                    endpointKey = "getUserProfileUk";
                    break;
            }

            return await GetMockResponse<UserDetails>(endpointKey);
        }

        public async Task<List<UserCountry>> GetUkCountries(string locale)
        {
            string endpointKey = "";

            switch (locale)
            {
                case "uk":
                    endpointKey = "getUkCountriesUk";
                    break;
            }

            return await GetMockResponse<List<UserCountry>>(endpointKey);
        }

        /// <summary>
        /// The country ID is ignored, so every country gets the same counties list.
        /// </summary>
        public async Task<List<UserState>> GetUkCounties(string countryID, string locale)
        {
            string endpointKey = "";

            switch (locale)
            {
                case "uk":
                    endpointKey = "getUkCountiesUk";
                    break;
            }

            return await GetMockResponse<List<UserState>>(endpointKey);
        }

        /// <summary>
        /// Returns a new success response without a lookup, whatever the request holds.
        /// </summary>
        public async Task<SignupResponse> SaveUserProfile(string securityKey, string userID, string locale, SaveUserDetailsRequest request)
        {
            return await Task.FromResult(new SignupResponse
            {
                Success = true
            });
        }

        /// <summary>
        /// Always reports that no images are required.
        /// </summary>
        public async Task<bool> GetUSRequiresImages(string securityKey, string jobID, string locale)
        {
            return await Task.FromResult(false);
        }

        public async Task<AssessmentQuestions> GetAssesmentQuestions(string type, int attempt, string locale)
        {
            string endpointKey = "";

            switch (locale)
            {
                case "uk":
                    // Type and attempt form the key. For example, type "Foo" with attempt 2 gives
                    // "getFoo2Uk".
                    endpointKey = string.Format("get{0}{1}Uk", type, attempt);
                    break;
            }
            return await Task.FromResult(await GetMockResponse<AssessmentQuestions>(endpointKey));
        }

        public string GetUSAssignmentPDFUrl(string securityKey, string userID, string jobID, string locale)
        {
            return "";
        }

        /// <summary>
        /// Echoes the requested choice back as the result.
        /// </summary>
        public async Task<bool> SetNotificationSettings(string shopperID, bool choice,string securityKey, string locale)
        {
            return await Task.FromResult(choice);
        }

        /// <summary>
        /// Fixed reply with CouldConnect true and Response false, whatever shopper is asked about.
        /// </summary>
        public async Task<NotificationResponse> GetNotificationSettings(string shopperId, string securityKey, string locale)
        {
            return await Task.FromResult(new NotificationResponse
            {
                CouldConnect = true,
                Response = false
            });
        }

        /// <summary>
        /// The endpoint key of the members below: the name, then the region as the keys above
        /// spell it ("Uk", "Us", "Ny"); an unhandled region gives the empty key.
        /// </summary>
        private static string EndpointKey(string name, string locale)
        {
            // The switches above map one or two regions per method, while this helper maps all
            // three for every caller, so "ny" works only with the members below.
            switch (locale)
            {
                case "uk":
                    return name + "Uk";
                case "us":
                    return name + "Us";
                case "ny":
                    return name + "Ny";
            }
            return "";
        }

        public async Task<HttpStatusCode> ForgotPassword(string locale, ForgotPasswordRequest request)
        {
            return await Task.FromResult(HttpStatusCode.OK);
        }

        public async Task<AuditProfile> GetAuditProfile(string securityKey, string profileHisId, string schemeID, string locale)
        {
            // Temperature-test logins read the TemperatureTest variant, for example
            // "getAuditProfileTemperatureTestUk"; the profile and scheme IDs are ignored.
            return await GetMockResponse<AuditProfile>(EndpointKey(IsTemperatureTest ? "getAuditProfileTemperatureTest" : "getAuditProfile", locale));
        }

        public async Task<AuditWaveList> GetAuditWaves(string securityKey, string locale, string schemeID)
        {
            // The scheme ID is ignored, so every scheme gets the same waves.
            return await GetMockResponse<AuditWaveList>(EndpointKey("getAuditWaves", locale));
        }

        public async Task<bool> ReleaseActiveJob(string securityKey, string userID, string jobID, string locale, JobCancellationRequest request)
        {
            // Releasing moves the job back to the not-applied lists, the same reset that
            // PostCancelReasons performs.
            AppliedToJob = false;
            return await Task.FromResult(true);
        }

        public async Task<bool> DeleteArea(string securityKey, string userID, string areaID, string locale)
        {
            // Clears the single area flag whatever area ID is passed, so the next GetAreas returns
            // the NotAdded list.
            AreaAdded = false;
            return await Task.FromResult(true);
        }

        public async Task<UsRescheduleDates> GetRescheduleDates(string securityKey, string userID, string jobID, string locale)
        {
            // The key is "getRescheduleDates" plus the region, for example "getRescheduleDatesUs".
            return await GetMockResponse<UsRescheduleDates>(EndpointKey("getRescheduleDates", locale));
        }

        public async Task<GenericResponse> PostRescheduleDates(string securityKey, string userID, string jobID, string locale, IRescheduleRequest request)
        {
            // Accepts any reschedule request and reports success without a lookup.
            return await Task.FromResult(new GenericResponse { Success = true });
        }

        public async Task<CancelReasons> GetCancelReasons(string securityKey, string userID, string jobID, string locale)
        {
            return await GetMockResponse<CancelReasons>(EndpointKey("getCancelReasons", locale));
        }

        public async Task<GenericResponse> PostCancelReasons(string securityKey, string userID, string jobID, string locale, UsCancelRequest request)
        {
            // A cancellation resets AppliedToJob, so GetJobs and GetActiveJobs return to their
            // not-applied keys.
            AppliedToJob = false;
            return await Task.FromResult(new GenericResponse { Success = true });
        }

        public async Task DeleteUSImage(string securityKey, string jobID, string locale, string imageID)
        {
            // Completes at once without any other effect.
            await Task.CompletedTask;
        }

        public async Task DeleteReceiptImage(string securityKey, string jobID, string locale, string receiptNumber)
        {
            // Moves GetAssignmentDetails back to the CPI-signed key whatever receipt number is
            // passed.
            ReceiptImageUploaded = false;
            await Task.CompletedTask;
        }

        public async Task<UsReportSummary> GetSummary(string securityKey, string jobID, string userID, string locale)
        {
            // One summary per region, whatever the job.
            return await GetMockResponse<UsReportSummary>(EndpointKey("getSummary", locale));
        }

        public async Task<UsSubmitReportResponse> SubmitUSReportForReview(string securityKey, string userID, string jobID, string locale)
        {
            return await GetMockResponse<UsSubmitReportResponse>(EndpointKey("submitReportForReview", locale));
        }

        public async Task<UsAssignmentAnswers> GetUSReportSavedAnswers(string securityKey, string userID, string jobID, string locale)
        {
            // Once GetUSReport has run, "us" reads "getSavedAnswersStartedUs" instead of
            // "getSavedAnswersUs".
            return await GetMockResponse<UsAssignmentAnswers>(EndpointKey(AssignmentStarted ? "getSavedAnswersStarted" : "getSavedAnswers", locale));
        }

        public async Task<ReportDetails> GetReportDetails(string securityKey, string jobID, string locale)
        {
            // Audit logins read the Audit variant, for example "getReportDetailsAuditUk".
            return await GetMockResponse<ReportDetails>(EndpointKey(IsAudit ? "getReportDetailsAudit" : "getReportDetails", locale));
        }

        public async Task<bool> SubmitJobExpenses(string securityKey, string jobID, string locale, Dictionary<string, object> request)
        {
            // Accepts any expenses and reports success.
            return await Task.FromResult(true);
        }

        public async Task<SubmitReportResponse> SubmitReport(string securityKey, string jobID, string locale, AnswersRequest request, bool saveOnly = false)
        {
            // saveOnly chooses the save response over the submit response, for example
            // "saveReportUk" instead of "submitReportUk".
            return await GetMockResponse<SubmitReportResponse>(EndpointKey(saveOnly ? "saveReport" : "submitReport", locale));
        }

        public async Task<bool> PostImage(string securityKey, string jobID, string locale, ImageUploadRequests request)
        {
            // Accepts any images and reports success.
            return await Task.FromResult(true);
        }

        public async Task DeleteImage(string jobId, string imageId, string securityKey, string locale)
        {
            // Completes at once without any other effect.
            await Task.CompletedTask;
        }

        public async Task<HttpStatusCode> ConfirmVisit(string securityKey, string jobID, string locale, VisitDateRequest request)
        {
            // Confirms any visit date with OK.
            return await Task.FromResult(HttpStatusCode.OK);
        }

        public async Task<List<USImageComponent>> GetUSQuestionsToLink(string securityKey, string jobID, string locale)
        {
            // One list per region, whatever the job.
            return await GetMockResponse<List<USImageComponent>>(EndpointKey("getQuestionsToLink", locale));
        }

        public async Task<List<USUploadedImage>> GetUsUploadedImages(string securityKey, string jobID, string locale)
        {
            return await GetMockResponse<List<USUploadedImage>>(EndpointKey("getUploadedImages", locale));
        }

        public string GetUSImageURL(string securityKey, string imageID, string locale)
        {
            return "";
        }

        public async Task LinkImage(string securityKey, string locale, USLinkImageRequest request)
        {
            // Linking and unlinking complete at once and change no state.
            await Task.CompletedTask;
        }

        public async Task UnLinkImage(string securityKey, string locale, USLinkImageRequest request)
        {
            await Task.CompletedTask;
        }

        public async Task<HttpStatusCode> UploadUSImage(string securityKey, string jobID, string locale, UsImageUploadRequest request)
        {
            // Reports OK without storing the image, so GetUsUploadedImages is unaffected.
            return await Task.FromResult(HttpStatusCode.OK);
        }

        public async Task<JobExpenses> GetJobExpenses(string securityKey, string jobID, string locale)
        {
            // The key is "getJobExpenses" plus the region.
            return await GetMockResponse<JobExpenses>(EndpointKey("getJobExpenses", locale));
        }

        public async Task<HttpStatusCode> MakeAnOffer(string securityKey, string shopperId, string jobId, string locale, USMakeAnOfferRequest request)
        {
            // An offer counts as applying, with the same effect on the job lists as
            // ApplyOrRequestJob.
            AppliedToJob = true;
            return await Task.FromResult(HttpStatusCode.OK);
        }
    }
}
