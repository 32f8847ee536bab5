/*
 * Sends the app's requests to a remote HTTP service and turns the replies into model objects or
 * exceptions. Most public methods join a path, the securityKey and the locale onto the static
 * BASE_URL. They then send the request through one of the private GET, POST or DELETE helpers and
 * branch on the response status. A 200 body is deserialised with Json.NET, send failures usually
 * become ConnectionException, and 401 usually becomes AuthorizationException. The private helpers
 * each build a new HttpClient on ModernHttpClient's NativeMessageHandler and stamp the platform
 * and version headers, so CURRENT_PLATFORM must be set before the first call. The only shared
 * state is the set of static URL, version and platform fields.
 */
using ModernHttpClient;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Leviathan.Core.BL;
using System.Net;
using System.Linq;
using System.IO;
using Leviathan.Core.BL.Models;
using Leviathan.Core.BL.Models.Requests;
using System.Collections.Generic;

namespace Leviathan.Core.SL
{
    /// <summary>
    /// The class has no instance fields. Everything a call needs comes from its arguments and the
    /// static fields, so two instances behave the same, and a change to a static field is seen by
    /// all of them.
    /// </summary>
    public class ServerConnection : IServerConnection
    {
        /// <summary>
        /// Static fields are read once, when the type is first touched, so the configuration must
        /// be in place before any member of this class is used.
        /// </summary>
        public static string BASE_URL = AppConfiguration.Get.Base_Api_Url;
        /// <summary>
        /// The three URLs below are joined from this value when the type is set up. Assigning a new
        /// DALVIREN_BASE_URL later does not change them.
        /// </summary>
        public static string DALVIREN_BASE_URL = AppConfiguration.Get.DalvirenBaseUrl;

        /// <summary>
        /// Built by plain concatenation, which adds no slash. A base that ends in "/" gives
        /// "&lt;base&gt;MobileLogin.aspx", while a base without the slash runs the two parts
        /// together.
        /// </summary>
        public static string DALVIREN_LOGIN_URL = DALVIREN_BASE_URL + "MobileLogin.aspx";
        /// <summary>
        /// Shares the base with the mobile login URL and differs only in the page name, so both
        /// move together if the base changes at startup.
        /// </summary>
        public static string DALVIREN_DESKTOP_LOGIN_URL = DALVIREN_BASE_URL + "Login.aspx";

        /// <summary>
        /// Joined onto the same base as the two login URLs, so the trailing-slash rule of
        /// DALVIREN_BASE_URL applies here as well.
        /// </summary>
        public static string DALVIREN_HOMEPAGE_URL = DALVIREN_BASE_URL + "SecuredZone/Mobile/HomePage.aspx";

        /// <summary>
        /// Sent on every request in the X-App-Version header, so the service sees this exact string
        /// as the client version.
        /// </summary>
        public const string VERSION_NAME = "1.4.13";
        /// <summary>
        /// Header name that the four request helpers use for CURRENT_PLATFORM.
        /// SetNotificationSettings builds its own request and does not send it.
        /// </summary>
        public const string HEADER_PLATFORM_TAG = "X-Platform";
        /// <summary>
        /// Header name under which VERSION_NAME is sent by the same four helpers.
        /// </summary>
        public const string HEADER_VERSION_NAME_TAG = "X-App-Version";

        /// <summary>
        /// HEADER_PLATFORM_ANDROID and the three constants after it are the values meant for
        /// CURRENT_PLATFORM. The class never compares against them, so any string placed in
        /// CURRENT_PLATFORM is sent as it is.
        /// </summary>
        public const string HEADER_PLATFORM_ANDROID = "ANDROID";
        public const string HEADER_PLATFORM_IOS = "IOS";
        public const string HEADER_PLATFORM_WINDOWS_PHONE = "WINDOWSPHONE";
        public const string HEADER_PLATFORM_WINDOWS_TABLET = "WINDOWSTABLET";

        /// <summary>
        /// The platform code must assign one of the HEADER_PLATFORM_* values here before the first
        /// request, because every helper below copies it into the X-Platform header.
        /// </summary>
        public static string CURRENT_PLATFORM;

        /// <summary>
        /// This always throws, so this connection has no mock mode.
        /// </summary>
        public void SetMockResponses(string mockResponses, Stream mockImageStream)
        {
            // Neither argument is read, so passing null or real data makes no difference. Any
            // caller that depends on mock injection must use a different IServerConnection
            // implementation.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sends a DELETE with the platform, version and no-cache headers. A JSON body is attached
        /// only when deleteRequest is non-null, so null gives a DELETE with no body.
        /// </summary>
        private async Task<HttpResponseMessage> DeleteRequestAsync(string url, string deleteRequest = null)
        {
            // A new client is made for each call and disposed when the block ends. SendAsync's
            // default completion option buffers the whole body first, so callers can still read
            // the returned response's content after the client is gone.
            using (var client = new HttpClient(new NativeMessageHandler()))
            {
                // The url is used exactly as the caller built it. No query values are escaped
                // here.
                var request = new HttpRequestMessage(HttpMethod.Delete, url);
                request.Headers.Add(HEADER_PLATFORM_TAG, ServerConnection.CURRENT_PLATFORM);
                request.Headers.Add(HEADER_VERSION_NAME_TAG, ServerConnection.VERSION_NAME);
                request.Headers.Add("Cache-Control", "no-cache");
                request.Headers.Add("Pragma", "no-cache");
                if (deleteRequest != null)
                {
                    // StringContent with an encoding sets Content-Type to "application/json;
                    // charset=utf-8". Without this branch the request has no content and no
                    // Content-Type.
                    request.Content = new StringContent(deleteRequest, Encoding.UTF8, "application/json");
                }
                // Awaited inside the using block so that the client stays alive until the response
                // has arrived. Returning the task without awaiting would dispose the client while
                // the request is still in flight.
                return await client.SendAsync(request);
            }
        }

        /// <summary>
        /// Every GET in this class goes through here so that the platform, version and no-cache
        /// headers are always sent.
        /// </summary>
        private async Task<HttpResponseMessage> GetRequestAsync(string url)
        {
            // Same lifetime pattern as DeleteRequestAsync: one client per request, disposed after
            // the buffered response has come back.
            using (var client = new HttpClient(new NativeMessageHandler()))
            {
                // A GET gets no content, so no Content-Type header is sent.
                var request = new HttpRequestMessage(HttpMethod.Get, url);
                request.Headers.Add(HEADER_PLATFORM_TAG, ServerConnection.CURRENT_PLATFORM);
                request.Headers.Add(HEADER_VERSION_NAME_TAG, ServerConnection.VERSION_NAME);
                // The no-cache pair matters most for GETs, since the same job or profile URL is
                // fetched repeatedly and must reflect changes made by earlier POSTs and DELETEs.
                request.Headers.Add("Cache-Control", "no-cache");
                request.Headers.Add("Pragma", "no-cache");
                // The await keeps the client undisposed until the reply is complete. Exceptions
                // from the send, such as a timeout or no network, propagate to the public caller's
                // catch.
                return await client.SendAsync(request);
            }
        }

        /// <summary>
        /// Every POST here sends its body as UTF-8 "application/json", whatever the string holds,
        /// including "" and "{}".
        /// </summary>
        private async Task<HttpResponseMessage> PostRequestAsync(string url, string postRequest)
        {
            // POST counterpart of the two helpers above, with the same per-call client and the
            // same four headers.
            using (var client = new HttpClient(new NativeMessageHandler()))
            {
                var request = new HttpRequestMessage(HttpMethod.Post, url);
                request.Headers.Add(HEADER_PLATFORM_TAG, ServerConnection.CURRENT_PLATFORM);
                request.Headers.Add(HEADER_VERSION_NAME_TAG, ServerConnection.VERSION_NAME);
                request.Headers.Add("Cache-Control", "no-cache");
                request.Headers.Add("Pragma", "no-cache");
                // A null postRequest makes the StringContent constructor throw
                // ArgumentNullException before anything is sent. The public callers' catch blocks
                // turn that into ConnectionException.
                request.Content = new StringContent(postRequest, Encoding.UTF8, "application/json");
                // The content is disposed together with the request only by the caller. Here both
                // go out of scope once the reply arrives.
                return await client.SendAsync(request);
            }
        }

        /// <summary>
        /// Blocking version of PostRequestAsync. Reading Result waits for the send
        /// to finish, and any failure comes out wrapped in an AggregateException rather than as the
        /// inner exception.
        /// </summary>
        private HttpResponseMessage PostRequest(string url, string postRequest)
        {
            // The client is created and disposed exactly as in the async helper, but the calling
            // thread blocks until the reply arrives.
            using (var client = new HttpClient(new NativeMessageHandler()))
            {
                var request = new HttpRequestMessage(HttpMethod.Post, url);
                request.Headers.Add(HEADER_PLATFORM_TAG, ServerConnection.CURRENT_PLATFORM);
                request.Headers.Add(HEADER_VERSION_NAME_TAG, ServerConnection.VERSION_NAME);
                request.Headers.Add("Cache-Control", "no-cache");
                request.Headers.Add("Pragma", "no-cache");
                request.Content = new StringContent(postRequest, Encoding.UTF8, "application/json");
                // SendAsync only starts the request and hands back a task. The blocking wait
                // happens when Result is read on the next line.
                Task<HttpResponseMessage> response = client.SendAsync(request);
                // The client is disposed when the using block ends, so the response must be
                // complete before this returns. Reading Result guarantees that.
                return response.Result;
            }
        }

        /// <summary>
        /// Login the user with the username and password provided
        /// </summary>
        public async Task<LoginResult> Login(string username, string password, string deviceType, string deviceId, string locale)
        {
            // Only "uk", "us" and "ny" are accepted. Any other value throws before any network
            // call.
            if (locale != "uk" && locale != "us" && locale != "ny")
            {
                // Thrown before the try block, so it reaches the caller as a plain Exception with
                // this message, not as ConnectionException.
                throw new Exception("Wrong locale option");
            }

            // The locale is the only query parameter, because the credentials travel in the JSON
            // body.
            string url = BASE_URL + "Login?locale=" + locale;

            // The request itself goes through PostRequestAsync, which makes its own client with
            // the standard headers. The client made in this block is not the one used to send.
            using (var httpClient = new HttpClient())
            {
                // Only these four values go in the JSON body. Any other property that LoginRequest
                // has is serialised with its default value.
                LoginRequest request = new LoginRequest();
                request.Username = username;
                request.Password = password;
                request.DeviceType = deviceType;
                request.DeviceId = deviceId;
                HttpResponseMessage response;
                try
                {
                    var serializedRequest = JsonConvert.SerializeObject(request);
                    // Any failure during serialisation or sending is turned into a
                    // ConnectionException below.
                    response = await PostRequestAsync(url, serializedRequest);
                }
                catch (Exception e)
                {
                    // The caught exception is not attached, so the caller sees a
                    // ConnectionException with no inner exception. This covers both a failed
                    // serialisation and a failed send.
                    throw new ConnectionException();
                }
                // 401 and 404 are both reported as bad credentials, so callers cannot tell an
                // unknown user from a wrong password.
                if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.NotFound)
                {
                    // Raised before the body is read, so any message the service puts in a 401 or
                    // 404 body is not shown to the caller.
                    throw new AuthorizationException();
                }
                // Every other non-200 status, including 201, throws a plain Exception that carries
                // the status.
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    // StatusCode is an enum, so its name is concatenated. For example, a 500 reply
                    // gives the message "Login Failed: InternalServerError".
                    throw new Exception("Login Failed: " + response.StatusCode);
                }

                // Reads the body asynchronously. An empty or "null"
                // body deserialises to null, and that null is returned to the caller.
                LoginResult result = JsonConvert.DeserializeObject<LoginResult>(await response.Content.ReadAsStringAsync());
                return result;   
            }
        }

        /// <summary>
        /// Sign up
        /// </summary>
        public async Task<SignupResponse> SignUp(string locale, SignUpRequest request)
        {
            // No locale check is made here, so any value is passed to the service unchanged.
            string url = BASE_URL + "register?locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    // SignUpRequest is written with Json.NET's default settings. A null request
                    // serialises to the text "null" and is still sent.
                    var serializeRequest = JsonConvert.SerializeObject(request);
                    response = await this.PostRequestAsync(url, serializeRequest);
                }
                catch
                {
                    // A bare catch, so every exception type from serialising or sending becomes
                    // ConnectionException and its details are not passed on.
                    throw new ConnectionException();
                }

                // Read once before branching, because both the success and the error branch parse
                // the same text.
                string responseString = await response.Content.ReadAsStringAsync();
                // When DeserializeObject throws, the assignment below does not happen. Inside each
                // catch, reponse therefore still holds this fresh instance rather than null.
                var reponse = new SignupResponse();
                // The service may answer a new registration with either 200 or 201, and both count
                // as success.
                if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Created) //200 or 201  is OK
                {

                    try
                    {
                        // The body may be empty or not in the expected shape. A parse failure is
                        // swallowed so that a successful registration is still reported as a
                        // success.
                        reponse = JsonConvert.DeserializeObject<SignupResponse>(responseString);
                    }
                    catch (Exception)
                    {
                        // Messages is cleared explicitly, so after a parse failure the caller sees
                        // no messages, whatever SignupResponse's constructor may have put there.
                        if (reponse == null)
                        {
                            reponse = new SignupResponse();
                        }
                        reponse.Messages = null;
                    }
                    // Deserialising an empty body gives null, so a fresh object is needed before
                    // Success can be set.
                    if (reponse == null)
                    {
                        // Covers the case where parsing succeeded but returned null, which is what
                        // an empty or "null" body gives.
                        reponse = new SignupResponse();
                    }
                    // Set after parsing, so a Success value inside the body never takes effect.
                    // For example, a 201 whose body says "Success": false still comes back with
                    // Success=true.
                    reponse.Success = true;
                }
                else
                {
                    // Error bodies are parsed the same way, so that the service's validation
                    // messages can reach the user. Success is forced to false afterwards.
                    try
                    {
                        // Any non-success status reaches this branch, including 401 and 500, so
                        // SignUp never throws for a status code. It only throws
                        // ConnectionException from the send.
                        reponse = JsonConvert.DeserializeObject<SignupResponse>(responseString);
                    }
                    catch (Exception)
                    {
                        if (reponse == null)
                        {
                            reponse = new SignupResponse();
                        }
                        // Same reasoning as the success branch: a body that cannot be parsed
                        // leaves the caller with Success=false and no messages.
                        reponse.Messages = null;
                    }
                    if (reponse == null)
                    {
                        reponse = new SignupResponse();
                    }
                    // Overrides whatever the body said. A 400 body containing "Success": true
                    // still yields Success=false.
                    reponse.Success = false;
                    
                }

                return reponse;
            }
        }

        /// <summary>
        /// Returns 200 for a passed validation and 400 for a rejected one, both as values. Every
        /// other status, including 401, throws a plain Exception with no message.
        /// </summary>
        public async Task<HttpStatusCode> PostAssesmentValidate(string locale, AssessmentValidateRequest request)
        {
            // No locale check is made here, so an unsupported locale reaches the service and is
            // answered there.
            string url = BASE_URL + "user/assessment/validate?locale=" + locale;
            HttpResponseMessage response;
            try
            {
                var serializeRequest = JsonConvert.SerializeObject(request);

                // Sent through the shared POST helper, so the platform and version headers are
                // included.
                response = await this.PostRequestAsync(url, serializeRequest);
            }
            catch
            {
                // A bare catch, so a failed serialisation and a failed send look the same to the
                // caller.
                throw new ConnectionException();
            }

            // The body is read but not used. Only the status code is returned.
            string responseString = await response.Content.ReadAsStringAsync();

            // Only these two statuses count as an answer from the validation itself. For example,
            // a 200 gives HttpStatusCode.OK back to the caller, and a 500 goes to the else branch.
            if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.BadRequest)
            {
                return response.StatusCode;
            }
            else
            {
                // The exception has no message and does not include the status, unlike most
                // methods in this class, so a caller cannot recover which status caused it.
                throw new Exception();
            }
        }

        /// <returns>Returns either HttpStatusCode.OK or HttpStatusCode.NotFound</returns>
        public async Task<HttpStatusCode> ForgotPassword(string locale, ForgotPasswordRequest request) //ForgotPasswordRequest
        {
            // No locale check is made here, and no securityKey is sent, so the call can be made
            // before the user has signed in.
            string url = BASE_URL + "forgotPassword?locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    // A null request serialises to the JSON text "null" and is still posted.
                    var serializeRequest = JsonConvert.SerializeObject(request);
                    response = await this.PostRequestAsync(url, serializeRequest);
                }
                catch
                {
                    throw new ConnectionException();
                }

                string responseString = await response.Content.ReadAsStringAsync();
                // The status the service sends is passed through unchanged, whatever it is,
                // including 401 and 500. Only a failed serialisation or send throws, as
                // ConnectionException.
                return response.StatusCode;                  
            }
        }

        /// <summary>
        /// Verify the security key
        /// </summary>
        public async Task<bool> GetSecurityKeyValidity(string securityKey, string locale)
        {
            // Unlike most methods, an unknown locale gives false instead of throwing. Callers
            // therefore treat a bad locale the same way as an invalid key.
            if (locale != "uk" && locale != "us" && locale != "ny")
            {
                return false;
            }

            // The key travels in the query string, and this class does not escape it. A key
            // containing '&' or '#' would change the URL.
            string url = BASE_URL + "validate-token?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    // Sent as a GET with the standard headers. The key is checked by the service,
                    // not locally.
                    response = await GetRequestAsync(url);
                }
                catch (Exception e)
                {
                    // A send failure also gives false, so a caller cannot tell "offline" from "key
                    // no longer valid" using this method alone.
                    return false;
                }

                // Only 200 means valid. 401, 404, 500 and every other status give false through
                // the final return.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return true;
                }

                return false;
            }   
        }

        /// <summary>
        /// Get all the visible jobs for the specified user
        /// </summary>
        public async Task<Jobs> GetJobs(string securityKey, string shopperId, string locale, List<string> AreaIDs = null, string latitude = null, string longitude = null, int? miles = null)
        {
            // Thrown before any URL is built, so it is a plain Exception and not
            // ConnectionException.
            if (locale != "uk" && locale != "us" && locale != "ny")
            {
                throw new Exception("Wrong locale option");
            }

            // For example, shopper "42" and locale "uk" give
            // ".../jobs/42?securityKey=K&locale=uk", and then "&areas=7" for AreaIDs ["7","9"].
            string url = BASE_URL + "jobs/" + shopperId + "?securityKey=" + securityKey + "&locale=" + locale;
            // Areas take precedence over coordinates. When at least one area ID is given, latitude
            // and longitude are not sent even if both are set.
            if (AreaIDs != null && AreaIDs.Count > 0)
            {
                // First() cannot throw here, because the count was checked on the line above. Only
                // the first ID is ever sent.
                url += "&areas=" + AreaIDs.First();
            }
            else
            {
                // Coordinates are sent only when both are given. One without the other is dropped
                // without notice.
                if (latitude != null && longitude != null)
                {
                    // Latitude and longitude are strings, so they are appended exactly as the
                    // caller formatted them, with no parsing or escaping.
                    url += "&lat=" + latitude + "&long=" + longitude;
                }
            }
            // The radius is added whether or not a location or area was sent. For example, 25
            // appends "&miles=25".
            if (miles != null)
            {
                // miles is an int?, so string concatenation writes its value. A null miles adds
                // nothing, while 0 adds "&miles=0".
                url += "&miles=" + miles;
            }

            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    // The finished URL goes out as one GET. For example, shopper "42", locale
                    // "uk", no areas, latitude "51.5", longitude "-0.1" and miles 10 give
                    // "jobs/42?securityKey=K&locale=uk&lat=51.5&long=-0.1&miles=10".
                    response = await GetRequestAsync(url);
                }
                catch (Exception e)
                {
                    // The original exception is not kept, so the caller only learns that the
                    // request could not be completed.
                    throw new ConnectionException();
                }

                // Only 200 is parsed. Other success codes such as 204 fall through to the generic
                // exception below.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // An empty or "null" body gives a null Jobs, and that null is returned.
                    Jobs jobs = JsonConvert.DeserializeObject<Jobs>(await response.Content.ReadAsStringAsync());
                    return jobs;
                }
                // 401 is singled out so callers can react to an expired securityKey, for example
                // by returning to login.
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                // For example, a 404 gives the message "Response: NotFound".
                throw new Exception("Response: " + response.StatusCode);
            }       
        }

        /// <summary>
        /// No locale check is made here. The certification test is fetched and submitted on the
        /// same path, with GET and POST respectively.
        /// </summary>
        public async Task<BL.Models.CertificationTest> GetCertificationQuestions(string securityKey, string testID, string locale)
        {
            // For example, test "T1" gives "jobs/certification/T1?securityKey=K&locale=uk".
            // SubmitCertification builds the same URL and POSTs to it.
            string url = BASE_URL + "jobs/certification/" + testID + "?securityKey=" + securityKey + "&locale=" + locale;

            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    response = await GetRequestAsync(url);
                }
                catch (Exception e)
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // Only a 200 body is parsed. An empty body gives a null test, which is
                    // returned as it is.
                    BL.Models.CertificationTest test = JsonConvert.DeserializeObject<BL.Models.CertificationTest>(await response.Content.ReadAsStringAsync());
                    return test;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }
        }

        /// <summary>
        /// saveOnly=true asks the service to store the answers without final submission. 200, 400
        /// and 405 are returned as values for the caller to interpret, and anything else throws.
        /// </summary>
        public async Task<System.Net.HttpStatusCode> SubmitCertification(string securityKey, string testID, string locale, CertificationTestRequest request, bool saveOnly)
        {
            // Built the same way as in GetCertificationQuestions, so both methods address the same
            // test resource.
            string url = BASE_URL + "jobs/certification/" + testID + "?securityKey=" + securityKey + "&locale=" + locale;
            if (saveOnly)
            {
                // The parameter is spelled "saveOnly" here but "saveonly" in SubmitReport. The two
                // must match what each endpoint expects.
                url += "&saveOnly=true";
            }

            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    var serializeRequest = JsonConvert.SerializeObject(request);
                    // The answers go in the JSON body. saveOnly only changes the query string, not
                    // the body.
                    response = await this.PostRequestAsync(url, serializeRequest);
                }
                catch
                {
                    throw new ConnectionException();
                }

                string responseString = await response.Content.ReadAsStringAsync();
                // These three statuses are handed back rather than thrown, so the caller can
                // branch on them. For example, a 405 comes back as
                // HttpStatusCode.MethodNotAllowed.
                if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.BadRequest || response.StatusCode == HttpStatusCode.MethodNotAllowed)
                {
                    return response.StatusCode;
                }
                else
                {
                    // Checked only after the three returned statuses, so a 401 still becomes
                    // AuthorizationException.
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new AuthorizationException();
                    }
                    throw new Exception("Response: " + response.StatusCode);
                }
            }
        }

        /// <summary>
        /// Get all active jobs for the specified user
        /// </summary>
        public async Task<Jobs> GetActiveJobs(string securityKey, string shopperId, string locale)
        {
            // For example, shopper "42" gives "jobs/active/42?securityKey=K&locale=uk". No locale
            // check is made, so "us" and others reach the service.
            string url = BASE_URL + "jobs/active/" + shopperId + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    response = await GetRequestAsync(url);
                }
                catch (Exception e)
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // The result type is the same Jobs model that GetJobs returns, so callers can
                    // display both lists the same way.
                    Jobs jobs = JsonConvert.DeserializeObject<Jobs>(await response.Content.ReadAsStringAsync());
                    return jobs;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }
        }

        /// <summary>
        /// Audit features exist only for "uk" and "ny". "us" throws here before any request.
        /// </summary>
        public async Task<Jobs> GetAuditJobs(string securityKey, string locale)
        {
            // "us" fails here with a plain Exception, before any request is made.
            if (locale != "uk" && locale != "ny")
            {
                throw new Exception("Only available for UK & NY");
            }
            // This is the same "audit/jobs" path that SubmitCreateJob POSTs to. Here it is read
            // with a GET.
            string url = BASE_URL + "audit/jobs?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    response = await GetRequestAsync(url);
                }
                catch (Exception e)
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // An empty or "null" body gives a null Jobs, and that null is returned as it
                    // is.
                    Jobs jobs = JsonConvert.DeserializeObject<Jobs>(await response.Content.ReadAsStringAsync());
                    return jobs;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }
        }

        /// <summary>
        /// Returns the contact subjects for "uk" and "ny" only. The list is used with
        /// SubmitSupport.
        /// </summary>
        public async Task<List<ContactInfo>> GetSubjects(string securityKey, string locale)
        {
            // The subject list is limited to "uk" and "ny". Calling it with "us" throws before the
            // network is used.
            if (locale != "uk" && locale != "ny")
            {
                throw new Exception("Only available for UK & NY");
            }
            // No user segment appears in this path, unlike SubmitSupport's "contact/{userID}", so
            // the list is the same for every user with the same key and locale.
            string url = BASE_URL + "contact?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    response = await GetRequestAsync(url);
                }
                catch (Exception e)
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // The body is expected to be a JSON array. A 200 body shaped as an object
                    // makes DeserializeObject throw, and that exception is not wrapped.
                    List<ContactInfo> subjects = JsonConvert.DeserializeObject<List<ContactInfo>>(await response.Content.ReadAsStringAsync());
                    return subjects;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }
        }

        /// <summary>
        /// Sends the feedback to contact/{userID}. Returns true only for 200, and every other
        /// status either throws AuthorizationException (401) or a plain Exception.
        /// </summary>
        public async Task<bool> SubmitSupport(string securityKey, string userID, string locale, SendFeedbackRequest request)
        {
            // Accepts "us" as well, although GetSubjects, which supplies the subjects, rejects
            // "us".
            if (locale != "uk" && locale != "us" && locale != "ny")
            {
                throw new Exception("Wrong locale option");
            }

            // For example, user "42" and locale "uk" give "contact/42?securityKey=K&locale=uk".
            string url = BASE_URL + "contact/" + userID + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    var serializeRequest = JsonConvert.SerializeObject(request);
                    // The feedback is sent as the JSON body through the shared POST helper.
                    response = await this.PostRequestAsync(url, serializeRequest);
                }
                catch (Exception e)
                {
                    throw new ConnectionException();
                }

                string responseString = await response.Content.ReadAsStringAsync();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // No body is parsed on success, so any reference or message the service
                    // returns is not passed on.
                    return true;
                }
                else
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new AuthorizationException();
                    }
                    throw new Exception("Response: " + response.StatusCode);
                }
            }
        }

        /// <summary>
        /// Get all the available audit locations for current user
        /// </summary>
        public async Task<CompanyLocationList> GetAuditLocations(string securityKey, string locale)
        {
            // Limited to "uk" and "ny", in the same way as the other audit reads.
            if (locale != "uk" && locale != "ny")
            {
                throw new Exception("Only available for UK & NY");
            }
            // The path has no user segment, so the service picks the user from the securityKey
            // alone.
            string url = BASE_URL + "audit/locations?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    response = await GetRequestAsync(url);
                }
                catch (Exception e)
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // An empty or "null" body gives a null list, which is returned without a
                    // check.
                    CompanyLocationList locations = JsonConvert.DeserializeObject<CompanyLocationList>(await response.Content.ReadAsStringAsync());
                    return locations;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }
        }

        /// <summary>
        /// Get all the available audit guests for current user
        /// </summary>
        public async Task<List<Guest>> GetAuditGuests(string securityKey, string locale)
        {
            // Same locale rule as the other audit calls.
            if (locale != "uk" && locale != "ny")
            {
                throw new Exception("Only available for UK & NY");
            }
            // Path without a user segment, so the service identifies the user by the securityKey.
            string url = BASE_URL + "audit/guests?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    response = await GetRequestAsync(url);
                }
                catch (Exception e)
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // Expects a JSON array. An empty array gives an empty list, not null.
                    List<Guest> guests = JsonConvert.DeserializeObject<List<Guest>>(await response.Content.ReadAsStringAsync());
                    return guests;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }
        }

        /// <summary>
        /// Get all guest profiles for current audit job
        /// </summary>
        public async Task<AuditProfileList> GetAuditProfiles(string securityKey, string locale)
        {
            // Same locale rule as the other audit calls.
            if (locale != "uk" && locale != "ny")
            {
                throw new Exception("Only available for UK & NY");
            }
            // Reads all profiles at once. GetAuditProfile fetches a single one by its IDs.
            string url = BASE_URL + "audit/profiles?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    response = await GetRequestAsync(url);
                }
                catch (Exception e)
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // An empty or "null" body gives null, and that null is returned.
                    AuditProfileList profiles = JsonConvert.DeserializeObject<AuditProfileList>(await response.Content.ReadAsStringAsync());
                    return profiles;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }
        }

        /// <summary>
        /// Get specific guest profile
        /// </summary>
        public async Task<AuditProfile> GetAuditProfile(string securityKey, string profileHisId, string schemeID, string locale)
        {
            // Same locale rule as the other audit calls.
            if (locale != "uk" && locale != "ny")
            {
                throw new Exception("Only available for UK & NY");
            }
            // Both IDs go in the query, not the path. For example, profileHisId "7" and schemeID
            // "3" give "audit/profile?securityKey=K&profileHisId=7&schemeId=3&locale=uk".
            string url = BASE_URL + "audit/profile?securityKey=" + securityKey + "&profileHisId=" + profileHisId + "&schemeId=" + schemeID + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    response = await GetRequestAsync(url);
                }
                catch (Exception e)
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // Parsed only on 200. Other statuses never return a partial profile.
                    AuditProfile profile = JsonConvert.DeserializeObject<AuditProfile>(await response.Content.ReadAsStringAsync());
                    return profile;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }
        }

        /// <summary>
        /// Reads the waves of one scheme with a GET to "audit/waves/{schemeID}", for "uk" and "ny"
        /// only. The scheme comes last in the parameter list but first in the path, so scheme "3"
        /// gives "audit/waves/3?securityKey=K&amp;locale=uk". 200 is parsed into an AuditWaveList,
        /// 401 throws AuthorizationException, send failures throw ConnectionException, and any
        /// other status throws a plain Exception.
        /// </summary>
        public async Task<BL.Models.AuditWaveList> GetAuditWaves(string securityKey, string locale, string schemeID)
        {
            if (locale != "uk" && locale != "ny")
            {
                throw new Exception("Only available for UK & NY");
            }
            string url = BASE_URL + "audit/waves/" + schemeID + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    response = await GetRequestAsync(url);
                }
                catch (Exception e)
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    AuditWaveList waveList = JsonConvert.DeserializeObject<AuditWaveList>(await response.Content.ReadAsStringAsync());
                    return waveList;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }
        }

        /// <summary>
        /// Get all the areas for the specified user
        /// </summary>
        public async Task<List<Area>> GetAreas(string securityKey, string userID, string locale)
        {
            // All three locales are accepted here, unlike the audit calls.
            if (locale != "uk" && locale != "us" && locale != "ny")
            {
                throw new Exception("Wrong locale option");
            }
            // For example, user "42" gives "jobs/areas/42?securityKey=K&locale=uk". Areas are read
            // under "jobs/", but added and deleted under "user/areas/".
            string url = BASE_URL + "jobs/areas/" + userID + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    response = await GetRequestAsync(url);
                }
                catch (Exception e)
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // The list is returned as parsed. An empty JSON array gives an empty list, and
                    // an empty body gives null.
                    List<Area> jobs = JsonConvert.DeserializeObject<List<Area>>(await response.Content.ReadAsStringAsync());
                    return jobs;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }
        }

        /// <summary>
        /// Add Area
        /// </summary>
        public async Task<AddAreaResponse> AddArea(string securityKey, string userID, string locale, CreateAreaRequest request) //CreateAreaRequest 
        {
            // No locale check is made here. DeleteArea uses the same "user/areas/{userID}" prefix
            // with "/{areaID}" added.
            string url = BASE_URL + "user/areas/" + userID + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    var serializeRequest = JsonConvert.SerializeObject(request);
                    // The new area is sent as the JSON body of a POST.
                    response = await PostRequestAsync(url, serializeRequest);
                }
                catch (Exception e)
                {
                    throw new ConnectionException();
                }

                string responseString = await response.Content.ReadAsStringAsync();
                // On success this default instance is returned with only Success set. The success
                // body is not parsed, so any new area ID it holds is not passed on.
                var reponse = new AddAreaResponse();
                if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Created) // 200 or 201 is okay
                {
                    // Both 200 and 201 mean that the area was created.
                    reponse.Success = true;
                    return reponse;
                }
                
                // Only 400 is parsed as a validation answer. Any other error status either throws
                // AuthorizationException or a plain Exception.
                if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    // If the error body cannot be parsed, Message stays null and the caller gets
                    // only Success=false.
                    try
                    {
                        reponse = JsonConvert.DeserializeObject<AddAreaResponse>(responseString);
                    }
                    catch (Exception)
                    {
                        // Only reached when parsing throws. The assignment did not happen, so
                        // reponse is still the default instance and the caller gets only
                        // Success=false.
                        reponse.Message = null;
                    }
                    // Set after parsing, so a Success value in the error body is overridden.
                    reponse.Success = false;
                    return reponse;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                // For example, a 500 gives "Response: InternalServerError".
                throw new Exception("Response: " + response.StatusCode);

            }
        }

        /// <summary>
        /// Cancel an active job
        /// </summary>
        public async Task<bool> ReleaseActiveJob(string securityKey, string userID, string jobID, string locale, BL.Models.Requests.JobCancellationRequest request)
        {
            // "us" is rejected here with the same message as an unknown locale.
            if (locale != "uk" && locale != "ny")
            {
                throw new Exception("Wrong locale option");
            }
            // The same path as GetActiveJobDetails. The HTTP verb chooses the action: DELETE here
            // releases the job, while GET there reads it.
            string url = BASE_URL + "jobs/active/" + userID + "/" + jobID + "?securityKey=" + securityKey + "&locale=" + locale;
            HttpResponseMessage response;
            try
            {
                // A null request sends a DELETE with no body. Otherwise the cancellation details
                // go in the DELETE body.
                if (request != null)
                {
                    var serializeRequest = JsonConvert.SerializeObject(request);
                    // The details travel in the body of a DELETE, which DeleteRequestAsync
                    // attaches as JSON.
                    response = await DeleteRequestAsync(url, serializeRequest);
                }
                else
                {
                    response = await DeleteRequestAsync(url, null);
                }
                
            }
            catch (Exception e)
            {
                // Covers both serialisation and send failures, because both sit inside the try.
                throw new ConnectionException();
            }
            // Only 200 counts as released. Other success codes such as 204 return false through
            // the final line.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                return true;
            }
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                throw new AuthorizationException();
            }
            // Any status other than 200 or 401 gives false rather than an exception.
            return false;
        }

        /// <summary>
        /// Delete an area
        /// </summary>
        public async Task<bool> DeleteArea(string securityKey, string userID, string areaID, string locale)
        {
            // All three locales are accepted, unlike ReleaseActiveJob.
            if (locale != "uk" && locale != "us" && locale != "ny")
            {
                throw new Exception("Wrong locale option");
            }
            // For example, user "42" and area "7" give "user/areas/42/7?securityKey=K&locale=uk".
            string url = BASE_URL + "user/areas/" + userID + "/" + areaID + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    // No body is sent, so the area is identified by the URL alone.
                    response = await DeleteRequestAsync(url, null);
                }
                catch (Exception e)
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return true;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                // Any status other than 200 or 401 gives false, so a 404 for an area that is
                // already gone also reads as a failure.
                return false;
            }
        }

        /// <summary>
        /// Get details of a job
        /// </summary>
        public async Task<JobDetails> GetJobDetails(string securityKey, string userID, string jobID, string locale, string latitude = null, string longitude = null)
        {
            // Thrown before the URL is built, as a plain Exception.
            if (locale != "uk" && locale != "us" && locale != "ny")
            {
                throw new Exception("Wrong locale option");
            }
            // For example, user "42" and job "9" give "jobs/42/9?securityKey=K&locale=uk".
            string url = BASE_URL + "jobs/" + userID + "/" + jobID + "?securityKey=" + securityKey + "&locale=" + locale;
            // As in GetJobs, the coordinates are sent only as a pair. One without the other is
            // left out.
            if (latitude != null && longitude != null)
            {
                url += "&lat=" + latitude + "&long=" + longitude;
            }
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    response = await GetRequestAsync(url);
                }
                catch
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // Parsed only on 200. An empty body gives a null JobDetails.
                    JobDetails jobDetails = JsonConvert.DeserializeObject<JobDetails>(await response.Content.ReadAsStringAsync());
                    return jobDetails;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }
        }

        /// <summary>
        /// Get details of an active job
        /// </summary>
        public async Task<JobDetails> GetActiveJobDetails(string securityKey, string userID, string jobID, string locale)
        {
            // No locale check is made here. The same URL with DELETE is what ReleaseActiveJob
            // sends.
            string url = BASE_URL + "jobs/active/" + userID + "/" + jobID + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    response = await GetRequestAsync(url);
                }
                catch
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // Same model as GetJobDetails, so the caller can show available and active
                    // jobs with one view.
                    JobDetails jobDetails = JsonConvert.DeserializeObject<JobDetails>(await response.Content.ReadAsStringAsync());
                    return jobDetails;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }
        }

        /// <summary>
        /// The job ID comes straight after "active/" here, with no user segment, unlike
        /// GetActiveJobDetails.
        /// </summary>
        public async Task<AssignmentDetails> GetAssignmentDetails(string securityKey, string jobID, string locale)
        {
            // For example, job "9" gives "jobs/active/9/details?securityKey=K&locale=uk".
            string url = BASE_URL + "jobs/active/" + jobID + "/details?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    response = await GetRequestAsync(url);
                }
                catch
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // Parsed only on 200. 401 and other statuses never return a partial object.
                    AssignmentDetails jobDetails = JsonConvert.DeserializeObject<AssignmentDetails>(await response.Content.ReadAsStringAsync());
                    return jobDetails;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }
        }

        /// <summary>
        /// Get details of reschedule dates for an active job
        /// </summary>
        public async Task<UsRescheduleDates> GetRescheduleDates(string securityKey, string userID, string jobID, string locale)
        {
            // No locale check is made here. PostRescheduleDates posts to the sibling path
            // ".../reschedule".
            string url = BASE_URL + "jobs/active/" + userID + "/" + jobID + "/rescheduledates?securityKey=" + securityKey + "&locale=" + locale;
            HttpResponseMessage response;
            try
            {
                response = await GetRequestAsync(url);
            }
            catch
            {
                throw new ConnectionException();
            }

            // A 400 body is parsed into the same UsRescheduleDates type as a 200 body, so the
            // caller can tell them apart only by the model's contents.
            if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.BadRequest)
            {
                UsRescheduleDates jobDetails = JsonConvert.DeserializeObject<UsRescheduleDates>(await response.Content.ReadAsStringAsync());
                return jobDetails;
            }
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                throw new AuthorizationException();
            }
            throw new Exception("Response: " + response.StatusCode);
        }

        /// <summary>
        /// Post Reschedule Job
        /// </summary>
        public async Task<GenericResponse> PostRescheduleDates(string securityKey, string userID, string jobID, string locale, IRescheduleRequest request)
        {
            // For example, user "42" and job "9" give
            // "jobs/active/42/9/reschedule?securityKey=K&locale=uk".
            string url = BASE_URL + "jobs/active/" + userID + "/" + jobID + "/reschedule?securityKey=" + securityKey + "&locale=" + locale;
            HttpResponseMessage response;
            try
            {
                // request is typed as an interface, but Json.NET serialises the runtime object, so
                // the properties of the concrete class are the ones written.
                var serializeRequest = JsonConvert.SerializeObject(request);
                response = await PostRequestAsync(url, serializeRequest);
            }
            catch (Exception e)
            {
                throw new ConnectionException();
            }

            string responseString = await response.Content.ReadAsStringAsync();
            // Returned with only Success set when the status is 200. The success body is not
            // parsed.
            GenericResponse reponse = new GenericResponse();
            if (response.StatusCode == HttpStatusCode.OK)
            {
                reponse.Success = true;
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    // A 400 with an empty body deserialises to null, so the next line depends on
                    // the service always sending a body with a 400.
                    reponse = JsonConvert.DeserializeObject<GenericResponse>(responseString);
                    reponse.Success = false;
                }
                else
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new AuthorizationException();
                    }
                    // For example, a 404 gives "Response: NotFound".
                    throw new Exception("Response: " + response.StatusCode);
                }
            }
            return reponse;
        }

        /// <summary>
        /// Get cancellation reasons for an active job
        /// </summary>
        public async Task<CancelReasons> GetCancelReasons(string securityKey, string userID, string jobID, string locale)
        {
            // No locale check is made here. PostCancelReasons posts the chosen reason to the
            // sibling path ".../cancel".
            string url = BASE_URL + "jobs/active/" + userID + "/" + jobID + "/cancelreasons?securityKey=" + securityKey + "&locale=" + locale;
            HttpResponseMessage response;
            try
            {
                response = await GetRequestAsync(url);
            }
            catch
            {
                throw new ConnectionException();
            }

            // This instance is returned on 200 with Reasons filled. On 400 it is replaced by the
            // parsed body.
            CancelReasons cancelReasons = new CancelReasons();
            string responseString = await response.Content.ReadAsStringAsync();


            if (response.StatusCode == HttpStatusCode.OK)
            {
                // A 200 body is a bare JSON array of reasons, while a 400 body is a whole
                // CancelReasons object. The two shapes are parsed differently for that reason.
                cancelReasons.Reasons = JsonConvert.DeserializeObject<List<FailReason>>(responseString);
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    cancelReasons = JsonConvert.DeserializeObject<CancelReasons>(responseString);
                    // On 400 the reasons are replaced with an empty list, so callers can iterate
                    // without a null check and read the service's message from the rest of the
                    // object.
                    cancelReasons.Reasons = new List<FailReason>();
                }
                else
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new AuthorizationException();
                    }
                    throw new Exception("Response: " + response.StatusCode);
                }
            }


            return cancelReasons;
        }

        /// <summary>
        /// Post cancellation Job
        /// </summary>
        public async Task<GenericResponse> PostCancelReasons(string securityKey, string userID, string jobID, string locale, UsCancelRequest request)
        {
            // For example, user "42" and job "9" give
            // "jobs/active/42/9/cancel?securityKey=K&locale=uk".
            string url = BASE_URL + "jobs/active/" + userID + "/" + jobID + "/cancel?securityKey=" + securityKey + "&locale=" + locale;
            HttpResponseMessage response;
            try
            {
                var serializeRequest = JsonConvert.SerializeObject(request);
                response = await PostRequestAsync(url, serializeRequest);
            }
            catch (Exception e)
            {
                throw new ConnectionException();
            }

            string responseString = await response.Content.ReadAsStringAsync();
            // On 200 only Success is set. The success body is not parsed.
            GenericResponse reponse = new GenericResponse();
            if (response.StatusCode == HttpStatusCode.OK)
            {
                reponse.Success = true;
            }
            else
            {
                if (response.StatusCode == HttpStatusCode.BadRequest)
                {
                    // As in PostRescheduleDates, the 400 body is parsed into a GenericResponse so
                    // the service's message reaches the caller, and Success is then forced to
                    // false.
                    reponse = JsonConvert.DeserializeObject<GenericResponse>(responseString);
                    reponse.Success = false;
                }
                else
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new AuthorizationException();
                    }
                    throw new Exception("Response: " + response.StatusCode);
                }
            }
            return reponse;
        }

        /// <summary>
        /// Get details of a US job section
        /// </summary>
        public async Task<BL.Models.USSection> GetUSReport(string securityKey, string userID, string jobID, string sectionID, int? distance, string locale)
        {
            // For example, user "42", job "9" and section "3" give
            // "jobs/active/us/42/9/3?securityKey=K&locale=uk". SaveUSReportAnswers POSTs to the
            // same path.
            string url = BASE_URL + "jobs/active/us/" + userID + "/" + jobID + "/" + sectionID + "?securityKey=" + securityKey + "&locale=" + locale;
            if (distance != null)
            {
                // String.Format writes the int? value, so distance 10 adds "&distance=10". A null
                // distance adds nothing.
                url += String.Format("&distance={0}", distance);
            }
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    response = await GetRequestAsync(url);
                }
                catch
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // Parsed only on 200. An empty body gives a null section.
                    BL.Models.USSection jobDetails = JsonConvert.DeserializeObject<BL.Models.USSection>(await response.Content.ReadAsStringAsync());
                    return jobDetails;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }
        }

        /// <summary>
        /// Reads the CPI information of a job with a GET to "jobs/cpi/{jobID}", the same path
        /// SignCPIInformation POSTs to. No locale check is made. 200 is parsed into a USCpi, 401
        /// throws AuthorizationException, send failures throw ConnectionException, and anything
        /// else throws a plain Exception.
        /// </summary>
        public async Task<BL.Models.USCpi> GetCPIInformation(string securityKey, string jobID, string locale)
        {
            string url = BASE_URL + "jobs/cpi/" + jobID + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    response = await GetRequestAsync(url);
                }
                catch
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    BL.Models.USCpi cpiInformation = JsonConvert.DeserializeObject<BL.Models.USCpi>(await response.Content.ReadAsStringAsync());
                    return cpiInformation;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }
        }

        /// <summary>
        /// true means 200 and false means 400. 401 throws AuthorizationException, and any other
        /// status throws.
        /// </summary>
        public async Task<bool> SignCPIInformation(string securityKey, string jobID, string locale, SubmitCpiRequest request)
        {
            // The same URL as GetCPIInformation. The verb and the JSON body turn the read into a
            // signature.
            string url = BASE_URL + "jobs/cpi/" + jobID + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    var serializeRequest = JsonConvert.SerializeObject(request);
                    // The signature data is posted as JSON through the shared helper.
                    response = await this.PostRequestAsync(url, serializeRequest);
                }
                catch (Exception e)
                {
                    throw new ConnectionException();
                }

                string responseString = await response.Content.ReadAsStringAsync();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return true;
                }
                else
                {
                    if (response.StatusCode == HttpStatusCode.BadRequest)
                    {
                        return false;
                    }
                    else
                    {
                        if (response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            throw new AuthorizationException();
                        }
                        throw new Exception("Response: " + response.StatusCode);
                    }
                }
            }
        }

        /// <summary>
        /// 400 returns in the same way as 200, so the caller cannot tell from this method that a
        /// receipt upload was rejected.
        /// </summary>
        public async Task UploadReceiptImage(string securityKey, string jobID, string locale, UsImageUploadRequest request, string receiptNumber)
        {
            // For example, job "9" and receipt "2" give
            // "jobs/receipts/upload/9/2?securityKey=K&locale=uk". DeleteReceiptImage uses
            // ".../delete/9/2".
            string url = BASE_URL + "jobs/receipts/upload/" + jobID + "/" + receiptNumber + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    // Uses the same UsImageUploadRequest type as UploadUSImage. Only the URL
                    // differs.
                    var serializeRequest = JsonConvert.SerializeObject(request);
                    response = await this.PostRequestAsync(url, serializeRequest);
                }
                catch (Exception e)
                {
                    throw new ConnectionException();
                }

                string responseString = await response.Content.ReadAsStringAsync();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return;
                }
                else
                {
                    if (response.StatusCode == HttpStatusCode.BadRequest)
                    {
                        return;
                    }
                    else
                    {
                        if (response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            throw new AuthorizationException();
                        }
                        throw new Exception("Response: " + response.StatusCode);
                    }
                }
            }
        }

        /// <summary>
        /// Deletion goes through a POST with an empty JSON object to a ".../delete/{imageID}" path,
        /// not through an HTTP DELETE.
        /// </summary>
        public async Task DeleteUSImage(string securityKey, string jobID, string locale, string imageID)
        {
            // For example, job "9" and image "5" give
            // "jobs/images/us/9/delete/5?securityKey=K&locale=uk".
            string url = BASE_URL + "jobs/images/us/" + jobID + "/delete/" + imageID + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    // The service expects a JSON body on this POST, so an empty object is sent.
                    string serializeRequest = "{}";
                    response = await this.PostRequestAsync(url, serializeRequest);
                }
                catch (Exception e)
                {
                    throw new ConnectionException();
                }

                string responseString = await response.Content.ReadAsStringAsync();
                // Only 200 returns quietly here. Unlike the receipt calls, a 400 throws.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return;
                }
                else
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new AuthorizationException();
                    }
                    throw new Exception("Response: " + response.StatusCode);
                }
            }
        }

        /// <summary>
        /// Like UploadReceiptImage, a 400 is treated as done, with no error.
        /// </summary>
        public async Task DeleteReceiptImage(string securityKey, string jobID, string locale, string receiptNumber)
        {
            // For example, job "9" and receipt "2" give
            // "jobs/receipts/delete/9/2?securityKey=K&locale=uk".
            string url = BASE_URL + "jobs/receipts/delete/" + jobID + "/" + receiptNumber + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    // The empty JSON object gives the POST a body. All the information is in the
                    // URL.
                    string serializeRequest = "{}";
                    response = await this.PostRequestAsync(url, serializeRequest);
                }
                catch (Exception e)
                {
                    throw new ConnectionException();
                }

                string responseString = await response.Content.ReadAsStringAsync();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return;
                }
                else
                {
                    if (response.StatusCode == HttpStatusCode.BadRequest)
                    {
                        return;
                    }
                    else
                    {
                        if (response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            throw new AuthorizationException();
                        }
                        throw new Exception("Response: " + response.StatusCode);
                    }
                }
            }
        }

        /// <summary>
        /// Get summary for a US job report
        /// </summary>
        public async Task<UsReportSummary> GetSummary(string securityKey, string jobID, string userID, string locale)
        {
            // jobID comes before userID in the parameter list, but the path puts the user first.
            // For example, job "9" and user "42" give "jobs/active/us/summary/42/9".
            string url = BASE_URL + "jobs/active/us/summary/" + userID + "/" + jobID + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    response = await GetRequestAsync(url);
                }
                catch
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // Parsed only on 200. An empty body gives a null summary.
                    UsReportSummary summary = JsonConvert.DeserializeObject<UsReportSummary>(await response.Content.ReadAsStringAsync());
                    return summary;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }
        }

        /// <summary>
        /// Send US report section answers
        /// </summary>
        public async Task<USSubmitSectionResponse> SaveUSReportAnswers(string securityKey, string userID, string jobID, string locale, int? distance, List<BL.Models.USAnswer> answers, string sectionID, bool moveBack)
        {
            if (locale != "uk" && locale != "us" && locale != "ny")
            {
                throw new Exception("Wrong locale option");
            }
            // The same path as GetUSReport. The section is read with GET and saved with POST.
            string url = BASE_URL + "jobs/active/us/" + userID + "/" + jobID + "/" + sectionID + "?securityKey=" + securityKey + "&locale=" + locale;

            if (distance != null)
            {
                // Written the same way as in GetUSReport, so the saved answers and the read
                // section use the same distance format.
                url += String.Format("&distance={0}", distance);
            }

            if (moveBack)
            {
                // Added after distance. For example, distance 5 with moveBack gives
                // "...&locale=uk&distance=5&moveBack=true".
                url += "&moveBack=true";
            }
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    // A null answers list serialises to the JSON text "null", which is sent as the
                    // body.
                    var request = JsonConvert.SerializeObject(answers);
                    // The answers list is the whole body, as a JSON array, not wrapped in an
                    // object.
                    response = await this.PostRequestAsync(url, request);
                }
                catch (Exception e)
                {
                    throw new ConnectionException();
                }

                string responseString = await response.Content.ReadAsStringAsync();

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // The body is read a second time here. This works because SendAsync buffers
                    // the response content by default.
                    USSubmitSectionResponse sectionResponse = JsonConvert.DeserializeObject<USSubmitSectionResponse>(await response.Content.ReadAsStringAsync());
                    return sectionResponse;
                }
                else
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new AuthorizationException();
                    }
                    throw new Exception("Response: " + response.StatusCode);
                }
            }
        }

        /// <summary>
        /// Submit US report for review
        /// </summary>
        public async Task<UsSubmitReportResponse> SubmitUSReportForReview(string securityKey, string userID, string jobID, string locale)
        {
            if (locale != "uk" && locale != "us" && locale != "ny")
            {
                throw new Exception("Wrong locale option");
            }
            // For example, user "42" and job "9" give
            // "jobs/active/us/submit/42/9?securityKey=K&locale=uk".
            string url = BASE_URL + "jobs/active/us/submit/" + userID + "/" + jobID + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    // The body is an empty JSON object, because the URL already names the report
                    // to submit.
                    string request = "{}";
                    response = await this.PostRequestAsync(url, request);
                }
                catch (Exception e)
                {
                    throw new ConnectionException();
                }

                string responseString = await response.Content.ReadAsStringAsync();

                // A 400 body is parsed into the same UsSubmitReportResponse as a 200 body, so the
                // caller reads any rejection from the returned object.
                if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.BadRequest)
                {
                    UsSubmitReportResponse usSubmitResponse = JsonConvert.DeserializeObject<UsSubmitReportResponse>(await response.Content.ReadAsStringAsync());
                    return usSubmitResponse;
                }
                else
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new AuthorizationException();
                    }
                    throw new Exception("Response: " + response.StatusCode);
                }
            }
        }

        /// <summary>
        /// Get saved US report answes
        /// </summary>
        public async Task<UsAssignmentAnswers> GetUSReportSavedAnswers(string securityKey, string userID, string jobID, string locale)
        {
            // No locale check is made here. For example, user "42" and job "9" give
            // "jobs/active/us/answers/42/9".
            string url = BASE_URL + "jobs/active/us/answers/" + userID + "/" + jobID  + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    response = await GetRequestAsync(url);
                }
                catch
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // Parsed only on 200. An empty body gives null.
                    UsAssignmentAnswers usSavedAnswers = JsonConvert.DeserializeObject<UsAssignmentAnswers>(await response.Content.ReadAsStringAsync());
                    return usSavedAnswers;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }
        }

        /// <summary>
        /// Get audit report details
        /// </summary>
        public async Task<ReportDetails> GetReportDetails(string securityKey, string jobID, string locale)
        {
            // Limited to "uk" and "ny", although SubmitReport, which posts to the same path, also
            // accepts "us".
            if (locale != "uk" && locale != "ny")
            {
                throw new Exception("Only available for UK & NY");
            }
            // The same "jobs/report/{jobID}" path that SubmitReport POSTs to.
            string url = BASE_URL + "jobs/report/" + jobID + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    response = await GetRequestAsync(url);
                }
                catch
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    ReportDetails report = JsonConvert.DeserializeObject<ReportDetails>(await response.Content.ReadAsStringAsync());
                    return report;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }
        }

        /// <summary>
        /// Submit job expenses
        /// </summary>
        public async Task<bool> SubmitJobExpenses(string securityKey, string jobID, string locale, Dictionary<string, object> request)
        {

            if (locale != "uk" && locale != "us" && locale != "ny")
            {
                throw new Exception("Wrong locale option");
            }
            // The same path that GetJobExpenses reads with GET.
            string url = BASE_URL + "jobs/expenses/" + jobID + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    // The dictionary is written as one JSON object whose keys become property
                    // names. For example, {"mileage": 12} is sent as {"mileage":12}.
                    var serializeRequest = JsonConvert.SerializeObject(request);
                    response = await PostRequestAsync(url, serializeRequest);
                }
                catch (Exception e)
                {
                    throw new ConnectionException();
                }

                string responseString = await response.Content.ReadAsStringAsync();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // No body is parsed on success. Only the status decides the result.
                    return true;
                }
                else
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new AuthorizationException();
                    }
                    throw new Exception("Response: " + response.StatusCode);
                }
            }
        }


        /// <summary>
        /// Submit an audit job
        /// </summary>
        public async Task<CreateJobResponse> SubmitCreateJob(string securityKey, string locale, AuditJobRequest request)
        {
            // "us" is accepted here, although GetAuditJobs, which reads the same path, rejects it.
            if (locale != "uk" && locale != "us" && locale != "ny")
            {
                throw new Exception("Wrong locale option");
            }
            string url = BASE_URL + "audit/jobs?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                // Initialised to "" so that the catch block can still include it when
                // serialisation fails before the assignment.
                string jsonRequest = "";
                HttpResponseMessage response;
                try
                {
                    jsonRequest = JsonConvert.SerializeObject(request);
                    response = await PostRequestAsync(url, jsonRequest);
                }
                catch (Exception e)
                {
                    // Unlike the other methods, a send failure here becomes a plain Exception that
                    // carries e.ToString(), its message and the request JSON, not
                    // ConnectionException.
                    throw new Exception(e.ToString() + " Message: " + e.Message + " request: " + jsonRequest);
                }

                string responseString = await response.Content.ReadAsStringAsync();
                // Both 200 and 201 mean that the job was created, and both bodies are parsed into
                // CreateJobResponse.
                if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Created)
                {
                    CreateJobResponse jobResponse = JsonConvert.DeserializeObject<CreateJobResponse>(responseString);
                    return jobResponse;
                }
                else
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new AuthorizationException();
                    }
                    // The error text carries the response body and the full request JSON, so the
                    // caller sees exactly what was sent.
                    throw new Exception("Response: " + response.StatusCode + " Text: " + responseString + " Request: " + jsonRequest);
                }
            }
        }

        /// <summary>
        /// Submit an audit report
        /// </summary>
        public async Task<SubmitReportResponse> SubmitReport(string securityKey, string jobID,  string locale, AnswersRequest request, bool saveOnly = false)
        {
            if (locale != "uk" && locale != "us" && locale != "ny")
            {
                throw new Exception("Wrong locale option");
            }
            // The same path that GetReportDetails reads.
            string url = BASE_URL + "jobs/report/" + jobID + "?securityKey=" + securityKey + "&locale=" + locale;
            // "saveonly" asks the service to store the report without submitting it.
            if (saveOnly)
            {
                url += "&saveonly=true";
            }
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {

                    var serializeRequest = JsonConvert.SerializeObject(request);
                    // The answers go in the body. Only the save-only flag is in the query.
                    response = await PostRequestAsync(url, serializeRequest);
                }
                catch (Exception e)
                {
                    throw new ConnectionException();
                }

                string responseString = await response.Content.ReadAsStringAsync();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // Parsed only on 200. Any other status either throws AuthorizationException or
                    // a plain Exception with the status name.
                    SubmitReportResponse reportResponse = JsonConvert.DeserializeObject<SubmitReportResponse>(responseString);
                    return reportResponse;
                }
                else
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new AuthorizationException();
                    }
                    throw new Exception("Response: " + response.StatusCode);
                }
            }
        }

        /// <summary>
        /// Submit accreditation for an audit job after decline
        /// </summary>
        public async Task<HttpStatusCode> SubmitJobAccreditation(string securityKey, string jobID, string locale, AccreditationRequest request)
        {
            if (locale != "uk" && locale != "us" && locale != "ny")
            {
                throw new Exception("Wrong locale option");
            }
            // For example, job "9" gives "jobs/accreditation/9?securityKey=K&locale=uk".
            string url = BASE_URL + "jobs/accreditation/" + jobID + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    var serializeRequest = JsonConvert.SerializeObject(request);
                    response = await PostRequestAsync(url, serializeRequest);
                }
                catch
                {
                    throw new ConnectionException();
                }

                string responseString = await response.Content.ReadAsStringAsync();
                // As in SubmitCertification, 400 and 405 come back as values for the caller to
                // branch on.
                if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.BadRequest || response.StatusCode == HttpStatusCode.MethodNotAllowed)
                {
                    return response.StatusCode;
                }
                else
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new AuthorizationException();
                    }
                    throw new Exception("Response: " + response.StatusCode);
                }
            }
        }

        /// <summary>
        /// Close an audit job
        /// </summary>
        public async Task<bool> CloseJob(string securityKey, string jobID, string locale)
        {
            if (locale != "uk" && locale != "us" && locale != "ny")
            {
                throw new Exception("Wrong locale option");
            }
            // For example, job "9" gives "jobs/close/9?securityKey=K&locale=uk". The job is named
            // by the URL alone.
            string url = BASE_URL + "jobs/close/" + jobID + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    // The body is an empty string, still labelled "application/json".
                    response = await PostRequestAsync(url, "");
                }
                catch
                {
                    throw new ConnectionException();
                }

                string responseString = await response.Content.ReadAsStringAsync();
                // Only 200 counts as closed. 401 throws AuthorizationException and everything else
                // throws a plain Exception.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return true;
                }
                else
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new AuthorizationException();
                    }
                    throw new Exception("Response: " + response.StatusCode);
                }
            }
        }

        /// <summary>
        /// Upload image(s) for an audity job
        /// </summary>
        public async Task<bool> PostImage(string securityKey, string jobID, string locale, ImageUploadRequests request)
        {
            if (locale != "uk" && locale != "us" && locale != "ny")
            {
                throw new Exception("Wrong locale option");
            }
            // All images in the request go in a single POST to "jobs/images/{jobID}". DeleteImage
            // removes one at a time under the same prefix.
            string url = BASE_URL + "jobs/images/" + jobID + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    var serializeRequest = JsonConvert.SerializeObject(request);
                    // The whole ImageUploadRequests object, with every image it holds, is
                    // serialised into one JSON body.
                    response = await PostRequestAsync(url, serializeRequest);
                }
                catch
                {
                    throw new ConnectionException();
                }

                string responseString = await response.Content.ReadAsStringAsync();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return true;
                }
                else
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new AuthorizationException();
                    }
                    throw new Exception("Response: " + response.StatusCode);
                }
            }
        }


        /// <summary>
        /// Delete image for an audit job
        /// </summary>
        public async Task DeleteImage(string jobId, string imageId, string securityKey, string locale)
        {
            // The parameter order here is jobId, imageId, securityKey, locale, which differs from
            // the securityKey-first order of most methods.
            if (locale != "uk" && locale != "us" && locale != "ny")
            {
                throw new Exception("Wrong locale option");
            }
            // For example, job "9" and image "5" give "jobs/images/9/5?securityKey=K&locale=uk".
            string url = BASE_URL + "jobs/images/" + jobId + "/" + imageId + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    // A DELETE with no body. Unlike DeleteUSImage, this uses the HTTP verb itself.
                    response = await DeleteRequestAsync(url, null);
                }
                catch
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return;
                }
                else
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new AuthorizationException();
                    }
                    throw new Exception("Response: " + response.StatusCode);
                }
            }
        }

        /// <summary>
        /// isRequest chooses the path. For example, job "5" gives "jobs/request/5" when isRequest
        /// is true and "jobs/apply/5" when it is false.
        /// </summary>
        public async Task<HttpStatusCode> ApplyOrRequestJob(string securityKey, string jobID, string locale, bool isRequest, ApplyForJobRequest request)
        {
            if (locale != "uk" && locale != "us" && locale != "ny")
            {
                throw new Exception("Wrong locale option");
            }
            // The same request body goes to either path. Only the path segment changes with
            // isRequest.
            string url = BASE_URL + "jobs/" + (isRequest ? "request/" : "apply/") + jobID + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    var serializeRequest = JsonConvert.SerializeObject(request);
                    response = await PostRequestAsync(url, serializeRequest);
                }
                catch
                {
                    throw new ConnectionException();
                }
                
                string responseString = await response.Content.ReadAsStringAsync();
                // A 400 comes back as a value, so the caller can tell a refused application from a
                // failed call.
                if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.BadRequest)
                {
                    return response.StatusCode;
                }
                else
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new AuthorizationException();
                    }
                    throw new Exception("Response: " + response.StatusCode);
                }
            }
        }

        /// <summary>
        /// The offer is allowed only for "us", the reverse of the audit methods.
        /// </summary>
        public async Task<HttpStatusCode> MakeAnOffer(string securityKey, string shopperId, string jobID, string locale, USMakeAnOfferRequest request)
        {
            // Any locale other than "us" throws before the request is made.
            if (locale != "us")
            {
                throw new Exception("Wrong locale option");
            }
            // For example, shopper "42" and job "9" give
            // "jobs/offer/42/9?securityKey=K&locale=us".
            string url = BASE_URL + "jobs/offer/" + shopperId + "/" + jobID + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    var serializeRequest = JsonConvert.SerializeObject(request);
                    response = await PostRequestAsync(url, serializeRequest);
                }
                catch
                {
                    throw new ConnectionException();
                }

                string responseString = await response.Content.ReadAsStringAsync();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // Only 200 is returned. A 400 offer rejection throws a plain Exception, unlike
                    // ApplyOrRequestJob.
                    return response.StatusCode;
                }
                else
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new AuthorizationException();
                    }
                    throw new Exception("Response: " + response.StatusCode);
                }
            }
        }

        /// <summary>
        /// Reads the list of fail reasons with a GET, for "uk" and "ny" only. 200 is parsed into a
        /// FailReasons object, 401 throws AuthorizationException, send failures throw
        /// ConnectionException, and any other status throws a plain Exception.
        /// </summary>
        public async Task<FailReasons> GetFailReasons(string securityKey, string jobID, string locale)
        {
            if (locale != "uk" && locale != "ny")
            {
                throw new Exception("Only available for UK & NY");
            }
            // jobID is not part of this URL, so the same reasons are returned whatever job is
            // passed.
            string url = BASE_URL + "jobs/failreasons?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    response = await GetRequestAsync(url);
                }
                catch
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // Parsed only on 200. An empty body gives null.
                    FailReasons reasons = JsonConvert.DeserializeObject<FailReasons>(await response.Content.ReadAsStringAsync());
                    return reasons;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }
        }

        /// <summary>
        /// Only 401 throws. Every other status, including errors, is returned as a value for the
        /// caller to check.
        /// </summary>
        public async Task<HttpStatusCode> ConfirmVisit(string securityKey, string jobID, string locale, VisitDateRequest request)
        {
            if (locale != "uk" && locale != "ny")
            {
                throw new Exception("Only available for UK & NY");
            }
            // For example, job "9" gives "jobs/confirmvisit/9?securityKey=K&locale=uk".
            string url = BASE_URL + "jobs/confirmvisit/" + jobID + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    var serializeRequest = JsonConvert.SerializeObject(request);
                    // The visit date travels as the JSON body of a POST.
                    response = await PostRequestAsync(url, serializeRequest);
                }
                catch
                {
                    throw new ConnectionException();
                }

                string responseString = await response.Content.ReadAsStringAsync();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return response.StatusCode;
                }
                else
                {
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                    {
                        throw new AuthorizationException();
                    }
                    // For example, a 400 or a 500 comes back as HttpStatusCode.BadRequest or
                    // HttpStatusCode.InternalServerError. The caller must check the value.
                    return response.StatusCode;
                }
            }
        }

        /// <summary>
        /// Uses the same endpoint as GetUSRequiresImages. 204 means that nothing needs linking and
        /// gives an empty list rather than null.
        /// </summary>
        public async Task<List<BL.Models.USImageComponent>> GetUSQuestionsToLink(string securityKey, string jobID, string locale)
        {
            // Any locale other than "us" throws before the request is made.
            if (locale != "us")
            {
                throw new Exception("Only available for US");
            }
            // The same path that UploadUSImage POSTs to and GetUSRequiresImages reads.
            string url = BASE_URL + "jobs/images/us/" + jobID + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    response = await GetRequestAsync(url);
                }
                catch
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // On 200 the body is parsed as a JSON array of components.
                    List<BL.Models.USImageComponent> components = JsonConvert.DeserializeObject<List<BL.Models.USImageComponent>>(await response.Content.ReadAsStringAsync());
                    return components; 
                }
                if (response.StatusCode == HttpStatusCode.NoContent)
                {
                    return new List<BL.Models.USImageComponent>();                 
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }
        }

        /// <summary>
        /// Reads a user's details with a GET to "user/details/{userID}", for "uk" and "ny" only.
        /// SaveUserProfile posts to the same path without any locale check. 200 is parsed into
        /// UserDetails, 401 throws AuthorizationException, send failures throw ConnectionException,
        /// and any other status throws a plain Exception.
        /// </summary>
        public async Task<UserDetails> GetUserProfile(string securityKey, string userID, string locale)
        {
            if (locale != "uk" && locale != "ny")
            {
                throw new Exception("Only available for UK & NY");
            }
            string url = BASE_URL + "user/details/" + userID + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    response = await GetRequestAsync(url);
                }
                catch
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    UserDetails details = JsonConvert.DeserializeObject<UserDetails>(await response.Content.ReadAsStringAsync());
                    return details;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }
        }

        /// <summary>
        /// This call and GetUkCounties send no securityKey, so they can be used before sign-in, for
        /// example during sign-up.
        /// </summary>
        public async Task<List<UserCountry>> GetUkCountries(string locale)
        {
            if (locale != "uk" && locale != "ny")
            {
                throw new Exception("Only available for UK & NY");
            }
            // The locale is the only query parameter.
            string url = BASE_URL + "user/countries?locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    response = await GetRequestAsync(url);
                }
                catch (Exception e)
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // The body is expected to be a JSON array. An empty array gives an empty list.
                    List<UserCountry> countries = JsonConvert.DeserializeObject<List<UserCountry>>(await response.Content.ReadAsStringAsync());
                    return countries;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }

        }

        /// <summary>
        /// Lists the states under one country with a GET to "user/states/{countryID}", for "uk" and
        /// "ny" only and without a securityKey. For example, country "1" gives
        /// "user/states/1?locale=uk". 200 is parsed as a list, 401 throws AuthorizationException,
        /// and any other status throws a plain Exception.
        /// </summary>
        public async Task<List<UserState>> GetUkCounties(string countryID, string locale)
        {
            if (locale != "uk" && locale != "ny")
            {
                throw new Exception("Only available for UK & NY");
            }
            string url = BASE_URL + "user/states/" + countryID + "?locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    response = await GetRequestAsync(url);
                }
                catch (Exception e)
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    List<UserState> states = JsonConvert.DeserializeObject<List<UserState>>(await response.Content.ReadAsStringAsync());
                    return states;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }
        }

        /// <summary>
        /// Save user profile
        /// </summary>
        public async Task<BL.Models.SignupResponse> SaveUserProfile(string securityKey, string userID, string locale, SaveUserDetailsRequest request) // SaveUserDetailsRequest
        {
            // No locale check is made here, although GetUserProfile reads the same path for "uk"
            // and "ny" only.
            string url = BASE_URL + "user/details/" + userID + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    var serializeRequest = JsonConvert.SerializeObject(request);
                    response = await PostRequestAsync(url, serializeRequest);
                }
                catch
                {
                    throw new ConnectionException();
                }

                string responseString = await response.Content.ReadAsStringAsync();
                // When parsing throws, the assignment does not happen, so each catch below still
                // finds this fresh instance.
                var reponse = new BL.Models.SignupResponse();
                // Both 200 and 201 count as a saved profile.
                if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Created)
                {
                    try
                    {
                        reponse = JsonConvert.DeserializeObject<BL.Models.SignupResponse>(responseString);

                    }
                    catch (Exception)
                    {
                        if (reponse == null)
                        {
                            reponse = new BL.Models.SignupResponse();
                        }
                        // Messages is cleared, so after a parse failure no messages reach the
                        // caller, whatever the constructor set.
                        reponse.Messages = null;
                    }
                    if (reponse == null)
                    {
                        reponse = new BL.Models.SignupResponse();
                    }
                    // Set after parsing, so a Success value in the body has no effect on the
                    // result.
                    reponse.Success = true;
                }
                else
                {
                    // Unlike SignUp, only 400 is parsed as a validation answer. 401 throws
                    // AuthorizationException and other statuses throw.
                    if (response.StatusCode == HttpStatusCode.BadRequest)
                    {
                        try
                        {

                            reponse = JsonConvert.DeserializeObject<BL.Models.SignupResponse>(responseString);
                            
                        }
                        catch (Exception)
                        {
                            if (reponse == null)
                            {
                                reponse = new BL.Models.SignupResponse();
                            }
                            reponse.Messages = null;
                        }
                        if (reponse == null)
                        {
                            reponse = new BL.Models.SignupResponse();
                        }
                        // Overrides any Success value that the 400 body carried.
                        reponse.Success = false;
                    }
                    else
                    {
                        if (response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            throw new AuthorizationException();
                        }
                        // The exception has no message, so the status that caused it is not passed
                        // on.
                        throw new Exception();
                    }
                }
                return reponse;
            }
        }


        /// <summary>
        /// Same endpoint as GetUSQuestionsToLink, but only the status is used: 200 means that
        /// images are required and 204 means that none are.
        /// </summary>
        public async Task<bool> GetUSRequiresImages(string securityKey, string jobID, string locale)
        {
            if (locale != "us")
            {
                throw new Exception("Only available for US");
            }
            // The same URL as GetUSQuestionsToLink, which parses the list that this method only
            // counts by status.
            string url = BASE_URL + "jobs/images/us/" + jobID + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    response = await GetRequestAsync(url);
                }
                catch
                {
                    throw new ConnectionException();
                }

                // Any 200 means that images are required, even with an empty array in the body,
                // because the body is not read.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return true;
                }
                if (response.StatusCode == HttpStatusCode.NoContent)
                {
                    return false;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }
        }

         /// <summary>
         /// Lists the images already uploaded for a US job with a GET to
         /// "jobs/images/us/uploaded/{jobID}", for "us" only. 200 is parsed as a list of
         /// USUploadedImage, 401 throws AuthorizationException, and any other status, including
         /// 204, throws a plain Exception.
         /// </summary>
         public async Task<List<BL.Models.USUploadedImage>> GetUsUploadedImages(string securityKey, string jobID, string locale)
        {
            if (locale != "us")
            {
                throw new Exception("Only available for US");
            }
            string url = BASE_URL + "jobs/images/us/uploaded/" + jobID + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    response = await GetRequestAsync(url);
                }
                catch
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                     // The parsed list is returned directly. An empty body gives null rather than
                     // an empty list.
                     return  JsonConvert.DeserializeObject<List<BL.Models.USUploadedImage>>(await response.Content.ReadAsStringAsync()); 
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }
        }

        /// <summary>
        /// Get assessment questions
        /// </summary>
        public async Task<AssessmentQuestions> GetAssesmentQuestions(string type, int attempt, string locale)
        {
            if (locale != "uk" && locale != "ny")
            {
                throw new Exception("Only available for UK & NY");
            }
            // No securityKey is sent. For example, type "basic", attempt 2 and locale "uk" give
            // "user/questions/basic/2?locale=uk".
            string url = BASE_URL + string.Format("user/questions/{0}/{1}?locale={2}", type, attempt, locale);

            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    // Sent with the standard headers through the shared GET helper.
                    response = await GetRequestAsync(url);
                }
                catch
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // Parsed only on 200. An empty body gives null.
                    AssessmentQuestions assesmentQuestions = JsonConvert.DeserializeObject<AssessmentQuestions>(await response.Content.ReadAsStringAsync());
                    return assesmentQuestions;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }
        }

        /// <summary>
        /// Get details of a US job image
        /// </summary>
        public string GetUSImageURL(string securityKey, string imageID, string locale)
        {
            if (locale != "us")
            {
                throw new Exception("Only available for US");
            }
            // No request is made here. The URL is returned for the caller to load, and it carries
            // the securityKey in its query.
            string url = BASE_URL + "jobs/images/us/download/" + imageID + "?securityKey=" + securityKey + "&locale=" + locale;
            return url;
        }

        /// <summary>
        /// Get a pdf file for us active job
        /// </summary>
        public string GetUSAssignmentPDFUrl(string securityKey, string userID, string jobID, string locale)
        {
            if (locale != "us")
            {
                throw new Exception("Only available for US");
            }
            // As with GetUSImageURL, only the URL is built. For example, user "42" and job "9"
            // give "jobs/active/42/9/paper?securityKey=K&locale=us".
            return BASE_URL + "jobs/active/" + userID + "/" + jobID + "/paper?securityKey=" + securityKey + "&locale=" + locale;
        }

        /// <summary>
        /// US Link Image
        /// </summary>
        public async Task LinkImage(string securityKey, string locale, USLinkImageRequest request)
        {
            if (locale != "us")
            {
                throw new Exception("Only available for US");
            }
            // The image and the question to link are both in the body, so the URL carries only the
            // key and locale.
            string url = BASE_URL + "jobs/images/us/link?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    var serializeRequest = JsonConvert.SerializeObject(request);
                    response = await PostRequestAsync(url, serializeRequest);
                }
                catch
                {
                    throw new ConnectionException();
                }

                string responseString = await response.Content.ReadAsStringAsync();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                // Any status other than 200 or 401 throws an Exception with no message, so the
                // status is not passed on.
                throw new Exception();
            }
        }

        /// <summary>
        /// US UnLink Image
        /// </summary>
        public async Task UnLinkImage(string securityKey, string locale, USLinkImageRequest request)
        {
            if (locale != "us")
            {
                throw new Exception("Only available for US");
            }
            // Takes the same USLinkImageRequest as LinkImage. Only the last path segment differs.
            string url = BASE_URL + "jobs/images/us/unlink?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    var serializeRequest = JsonConvert.SerializeObject(request);
                    response = await PostRequestAsync(url, serializeRequest);
                }
                catch
                {
                    throw new ConnectionException();
                }

                string responseString = await response.Content.ReadAsStringAsync();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                // As in LinkImage, the exception carries no status.
                throw new Exception();
            }
        }

        /// <summary>
        /// US Upload Image
        /// </summary>
        public async Task<HttpStatusCode> UploadUSImage(string securityKey, string jobID, string locale, UsImageUploadRequest request)
        {
            if (locale != "us")
            {
                throw new Exception("Only available for US");
            }
            // The same path that GetUSQuestionsToLink reads with GET.
            var url = BASE_URL + "jobs/images/us/" + jobID + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    var serializeRequest = JsonConvert.SerializeObject(request);
                    response = await PostRequestAsync(url, serializeRequest);
                }
                catch
                {
                    throw new ConnectionException();
                }

                string responseString = await response.Content.ReadAsStringAsync();
                // A 409 is returned as a value rather than thrown, so the caller can tell it apart
                // from success.
                if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.Conflict)
                {
                    return response.StatusCode;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                // Other statuses throw an Exception with no message.
                throw new Exception();
            }
        }

        /// <summary>
        /// Get job expences
        /// </summary>
        public async Task<JobExpenses> GetJobExpenses(string securityKey, string jobID, string locale)
        {
            if (locale != "uk" && locale != "ny")
            {
                throw new Exception("Only available for UK & NY");
            }
            // The same path that SubmitJobExpenses posts to. Reading is limited to "uk" and "ny",
            // while submitting also allows "us".
            string url = BASE_URL + "jobs/expenses/" + jobID + "?securityKey=" + securityKey + "&locale=" + locale;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response;
                try
                {
                    response = await GetRequestAsync(url);
                }
                catch
                {
                    throw new ConnectionException();
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // Parsed only on 200. An empty body gives null.
                    JobExpenses expenses = JsonConvert.DeserializeObject<JobExpenses>(await response.Content.ReadAsStringAsync());
                    return expenses;
                }
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new AuthorizationException();
                }
                throw new Exception("Response: " + response.StatusCode);
            }

        }

        /// <summary>
        /// Uses its own client and form-encoded content, so the platform, version and no-cache
        /// headers are not sent. choice is sent as "True" or "False".
        /// </summary>
        public async Task<bool> SetNotificationSettings(string shopperID, bool choice, string securityKey, string locale)
        {
            if (locale != "uk" && locale != "us" && locale != "ny")
            {
                throw new Exception("Wrong locale option");
            }

            // Built the same way as the other URLs, but sent by the plain client below rather than
            // a helper.
            string url = ServerConnection.BASE_URL + "notifications?securityKey=" + securityKey + "&locale=" + locale;

            using (var client = new HttpClient())
            {
                // FormUrlEncodedContent escapes the values and sets Content-Type to
                // application/x-www-form-urlencoded. For example, shopper "42" with true gives
                // "userId=42&NotificationsEnabled=True".
                var content = new FormUrlEncodedContent(new[] 
                {
                    new KeyValuePair<string, string>("userId", shopperID),
                    new KeyValuePair<string, string>("NotificationsEnabled", choice.ToString()) 
                });

                HttpResponseMessage response;
                try
                {
                    // PostAsync on a plain HttpClient uses the default handler, not
                    // NativeMessageHandler.
                    response = await client.PostAsync(url, content);
                }
                catch (Exception e)
                {
                    // Any failure to send gives false, in the same way as a non-200 status.
                    response = null;
                }

                // Only 200 returns true. A 401 gives false here rather than
                // AuthorizationException.
                if (response != null && response.StatusCode == HttpStatusCode.OK)
                {
                    return true;
                }
            }
            // Reached both after a non-200 reply and after a send failure.
            return false;
        }

        /// <summary>
        /// CouldConnect=false is set explicitly only when the send fails. For a non-200 status, the
        /// result is left as NotificationResponse initialises it.
        /// </summary>
        public async Task<NotificationResponse> GetNotificationSettings(string shopperId, string securityKey, string locale)
        {
            // No locale check is made here, unlike SetNotificationSettings.
            string url = ServerConnection.BASE_URL + "notifications/" + shopperId + "?securityKey=" + securityKey + "&locale=" + locale;

            using (var client = new HttpClient())
            {
                HttpResponseMessage httpResponse;
                try
                {
                    httpResponse = await GetRequestAsync(url);
                }
                catch
                {
                    httpResponse = null;
                    // Returns at once with both flags false, so the caller can show a connection
                    // problem instead of a setting.
                    return new NotificationResponse { CouldConnect = false, Response = false };
                }

                // Left at NotificationResponse's own defaults for any status other than 200,
                // including 401.
                var result = new NotificationResponse();
                if (httpResponse.StatusCode == HttpStatusCode.OK)
                {
                    // The raw body text is used directly, with no JSON parsing.
                    var notificationsEnabled = await httpResponse.Content.ReadAsStringAsync();
                    result.CouldConnect = true;
                    // The body must be a plain "true" or "false", in any case. Anything else,
                    // including a JSON-quoted string, leaves Response false.
                    bool.TryParse(notificationsEnabled, out result.Response);
                }
                return result;
            }
        }

    }
}
