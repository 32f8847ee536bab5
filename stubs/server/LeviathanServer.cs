// Stand-in for the app's server: answers every endpoint that Leviathan.Core's ServerConnection calls, from
// in-memory state seeded from seed.json. Bodies are read and written with the core's own model classes and
// Newtonsoft.Json, so the JSON is the JSON the client reads. It is not the real service.
using System.Globalization;
using Leviathan.Core;
using Leviathan.Core.BL;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using Leviathan.Core.BL.Models.Requests;
using Microsoft.AspNetCore.WebUtilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Leviathan.Server
{
	public class User
	{
		public string Id, Locale, Username, Password;
		public bool Auditor, Notify;
		/// <summary>The push registration id the device sent with its last log-in.</summary>
		public string DeviceId;
		public double Miles;
		public UserDetails Details;
		public AuditSettings AuditSettings;
		public List<Area> Areas = new();
		public Dictionary<int, List<int>> Certifications = new();
		public int CertificationFails, AccreditationFails;
		/// <summary>The jobs whose accreditation ("a" + job id) and the tests ("c" + test id) the user passed.</summary>
		public HashSet<string> Passed = new();
	}

	/// <summary>A job: its details as the client reads them, and what the server keeps beside them.</summary>
	public class Rec
	{
		public string Locale, Shopper;
		public JobDetails Details;
		public Job Info => Details.JobInfo;
		public Dictionary<int, USAnswer> UsAnswers = new();
		public Dictionary<string, ImageUploadRequest> Photos = new();
		public Dictionary<string, string> Expenses = new();
		/// <summary>Report answers the seed gives as saved before the start.</summary>
		public List<AnswerRequest> SavedAnswers;
		/// <summary>An audit job's profile: its expense fields stand for the server's.</summary>
		public AuditProfile Profile;
	}

	public class UsImage : USUploadedImage
	{
		[JsonIgnore] public string Name;
		[JsonIgnore] public byte[] Bytes;
	}

	/// <summary>The whole state: seed.json is read into it, and calls change it.</summary>
	public class State
	{
		public List<User> Users;
		public List<Rec> Jobs;
		public Report UkReport;
		public List<USSection> UsReport;
		public List<USImageComponent> UsImages;
		public List<UsImage> Uploads = new();
		public List<UserCountry> Countries;
		public List<UserState> States;
		public Dictionary<string, AssessmentQuestions> Assessments;
		public List<int> AssessmentKey;
		public List<CertificationTest> Certifications;
		public List<ContactInfo> Subjects;
		public List<SendFeedbackRequest> Feedback = new();
		public List<FailReason> CancelReasons, FailReasons;
		public List<DateRange> RescheduleDates;
		public JobExpensesData Expenses;
		public string Cpi;
		public List<CompanyLocation> Locations;
		public List<Guest> Guests;
		public List<AuditProfile> Profiles;
		public Dictionary<string, List<AuditWaveGroup>> Waves;
	}

	public partial class LeviathanServer
	{
		static readonly string[] Open = { "/login", "/register", "/forgotpassword", "/user/assessment/", "/user/countries", "/user/states/", "/user/questions/", "/portal/" };
		public readonly State S;
		public readonly Dictionary<string, User> Keys = new();
		readonly SemaphoreSlim gate = new(1);
		int seq = 9000;

		/// <summary>Builds the stand-in on url (e.g. http://127.0.0.1:0 for a free port), starts it and returns
		/// it; app.Urls gives the bound address and app.Services the LeviathanServer with its state.</summary>
		public static WebApplication Start(string url, string seedPath = null)
		{
			var builder = WebApplication.CreateBuilder();
			builder.Logging.ClearProviders();
			builder.WebHost.UseUrls(url);
			var server = new LeviathanServer(seedPath ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
			builder.Services.AddSingleton(server);
			var app = builder.Build();
			server.Map(app);
			server.MapPortal(app);
			app.Start();
			return app;
		}

		public LeviathanServer(string seedPath)
		{
			S = JsonConvert.DeserializeObject<State>(File.ReadAllText(seedPath));
			// The seed leaves out the ids that the keys and the enclosing objects already give.
			foreach (var (ck, cat) in S.UkReport.Categories)
			{
				cat.QcathisId = int.Parse(ck);
				foreach (var (qk, q) in cat.Questions)
				{
					q.ProfileDetailHistoryId = int.Parse(qk);
					q.Answers ??= new();
					q.GridQuestions ??= new();
					foreach (var (ak, a) in q.Answers)
						(a.AnswerBankHisId, a.ProfileDetailHistoryId, a.QcathisId) = (int.Parse(ak), q.ProfileDetailHistoryId, cat.QcathisId);
					foreach (var (gk, g) in q.GridQuestions)
					{
						g.RadioGridHisId = int.Parse(gk);
						foreach (var (ak, a) in g.Answers)
							(a.AnswerBankHisId, a.RadioGridHisId, a.ProfileDetailHistoryId, a.QcathisId) = (int.Parse(ak), g.RadioGridHisId, q.ProfileDetailHistoryId, cat.QcathisId);
					}
				}
			}
			for (int i = 0; i < S.UsReport.Count; i++)
			{
				var s = S.UsReport[i];
				s.PreviousSectionId = i > 0 ? S.UsReport[i - 1].SectionId : 0;
				s.NextSectionId = i + 1 < S.UsReport.Count ? S.UsReport[i + 1].SectionId : 0;
				foreach (var q in s.Questions)
					foreach (var k in q.Components)
						(k.QuestionId, k.DbColumnName) = (q.QuestionId, k.DbColumnName ?? "C" + k.ComponentId);
			}
			foreach (var r in S.Jobs)
			{
				if (r.Locale != "us")
					r.Details.Report ??= new ReportData { Data = Clone(S.UkReport) };
				if (r.SavedAnswers != null)
					TakeAnswers(r, r.SavedAnswers);
				r.Details.Certification ??= S.Certifications.Find(t => t.Id == r.Info.RequiredCertificationTestId);
			}
			foreach (var p in S.Profiles)
				p.Report.Categories ??= Clone(S.UkReport).Categories;
		}

		static T Clone<T>(T o) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(o));

		static IResult J(object o, int code = 200) => Results.Text(JsonConvert.SerializeObject(o), "application/json", null, code);

		static T Body<T>(HttpContext c) where T : new() => JsonConvert.DeserializeObject<T>((string)c.Items["body"]) ?? new T();

		static User Me(HttpContext c) => (User)c.Items["user"];

		static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

		static void SetStatus(Rec r, string status) => r.Info.Status = r.Info.AssignmentStatus = status;

		string NextId() => (++seq).ToString();

		Rec Get(string id) => S.Jobs.Find(r => r.Info.JobId == id) ?? throw new KeyNotFoundException();

		/// <summary>A job of the caller's (an active job, or an audit job of a client).</summary>
		Rec Mine(HttpContext c, string id) => Get(id) is var r && r.Shopper == Me(c).Id ? r : throw new KeyNotFoundException();

		IEnumerable<UsImage> Uploads(string jobId) => S.Uploads.Where(i => i.AssignmentID.ToString() == jobId);

		static IResult JobList(IEnumerable<Job> jobs)
		{
			var list = jobs.ToList();
			return J(new Jobs { Total = list.Count, JobList = list, Status = "OK" });
		}

		/// <summary>The caller's active jobs; for a client user these are the audit jobs.</summary>
		IResult MyJobs(HttpContext c) => JobList(S.Jobs.Where(r => r.Shopper == Me(c).Id).Select(r => r.Info));

		/// <summary>Miles from the given point, with the core's DistanceManager (its NaN for a zero distance read as 0).</summary>
		static void SetDistances(IEnumerable<Job> jobs, double? lat, double? lng)
		{
			foreach (var j in jobs)
				j.Distance = lat == null || lng == null || j.Latitude == null || j.Longitude == null ? null
					: DistanceManager.GetDistance(lat.Value, lng.Value, j.Latitude.Value, j.Longitude.Value, 'M') is var d && double.IsNaN(d) ? 0 : Math.Round(d, 1);
		}

		static double? Num(string s) => double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : null;

		/// <summary>A US section as the shopper last saved it.</summary>
		USSection Section(Rec r, int id)
		{
			var s = Clone(S.UsReport.Find(x => x.SectionId == id) ?? S.UsReport[0]);
			foreach (var k in s.Questions.SelectMany(q => q.Components))
				if (r.UsAnswers.TryGetValue(k.ComponentId, out var a))
					(k.AnswerValue, k.ExplanationValue, k.Selected) = (a.Value, a.Explanation, true);
			return s;
		}

		/// <summary>The questions of a US section that are required but unanswered, or answered too short.</summary>
		static List<USQuestionDetails> Invalid(Rec r, USSection s) => s.Questions.Where(q => !q.IsHidden).Select(q =>
		{
			var shortAnswer = q.Components.Any(k => r.UsAnswers.TryGetValue(k.ComponentId, out var a) && (a.Value ?? "").Length < k.MinLength);
			return new USQuestionDetails
			{
				QuestionId = q.QuestionId,
				Unanswered = q.Required && !q.Components.Any(k => r.UsAnswers.ContainsKey(k.ComponentId)),
				InvalidMinLength = shortAnswer,
				ComponentErrors = shortAnswer ? new() { "InvalidMinLength" } : new()
			};
		}).Where(d => d.Unanswered || d.InvalidMinLength).ToList();

		bool UsComplete(Rec r) => S.UsReport.All(s => Invalid(r, s).Count == 0);

		void Map(WebApplication app)
		{
			// Reads the body, checks the key of every call but the open ones, and runs one call at a time.
			app.Use(async (c, next) =>
			{
				var path = c.Request.Path.Value ?? "";
				c.Items["body"] = await new StreamReader(c.Request.Body).ReadToEndAsync();
				await gate.WaitAsync();
				try
				{
					if (!Open.Any(o => path.StartsWith(o, StringComparison.OrdinalIgnoreCase)))
					{
						if (!Keys.TryGetValue(c.Request.Query["securityKey"].ToString(), out var user) || path.StartsWith("/audit/") && !user.Auditor)
						{
							c.Response.StatusCode = 401;
							return;
						}
						c.Items["user"] = user;
					}
					await next();
				}
				catch (KeyNotFoundException) { c.Response.StatusCode = 404; }
				catch (JsonException) { c.Response.StatusCode = 400; }
				finally { gate.Release(); }
			});
			app.UseRouting();

			// Account
			app.MapPost("Login", (HttpContext c, string locale) =>
			{
				var req = Body<LoginRequest>(c);
				var u = S.Users.Find(x => x.Locale == locale && (Same(x.Username, req.Username) || Same(x.Details.Email, req.Username)));
				if (u == null)
					return Results.NotFound();
				if (u.Password != req.Password)
					return Results.Unauthorized();
				var key = Guid.NewGuid().ToString("N");
				Keys[key] = u;
				u.DeviceId = req.DeviceId;
				return J(new LoginResult
				{
					Success = true, SecurityKey = key, UserId = u.Id, emailAddress = u.Details.Email, CountryID = u.Details.CountryId?.ToString(),
					IsAuditor = u.Auditor, Miles = u.Miles, ExpensesWarningEnabled = u.Locale == "us", AuditSettings = u.AuditSettings,
					Shopper = new Shopper { ShopperId = int.Parse(u.Id), CountryId = u.Details.CountryId ?? 0, EmailAddress = u.Details.Email, Status = "Active" }
				});
			});
			app.MapPost("register", (HttpContext c, string locale) =>
			{
				var req = Body<SignUpRequest>(c);
				var errors = new Dictionary<string, List<string>>();
				if (string.IsNullOrWhiteSpace(req.EMail) || !req.EMail.Contains('@'))
					errors["email"] = new() { "A valid e-mail address is required." };
				else if (S.Users.Any(u => u.Locale == locale && Same(u.Details.Email, req.EMail)))
					errors["email"] = new() { "This e-mail address is already registered." };
				if (string.IsNullOrEmpty(req.Password))
					errors["password"] = new() { "A password is required." };
				if (errors.Count > 0)
					return J(new SignupResponse { Messages = errors }, 400);
				var user = new User
				{
					Id = NextId(), Locale = locale, Username = req.EMail, Password = req.Password, Miles = req.MaxDistance,
					Details = new UserDetails
					{
						FirstName = req.FirstName, LastName = req.LastName, Address1 = req.Address1, Address2 = req.Address2, Town = req.City, State = req.State,
						Zip = req.PostCode, PrimaryPhone1 = req.PrimaryPhone, Email = req.EMail, CountryId = req.CountryID, Birthdate = req.DateOfBirth.ToString("yyyy-MM-dd")
					}
				};
				user.Details.UserID = int.Parse(user.Id);
				S.Users.Add(user);
				return J(new SignupResponse { Data = new SignupResponseData { UserID = user.Id } }, 201);
			});
			app.MapPost("forgotPassword", (HttpContext c, string locale) =>
				S.Users.Any(u => u.Locale == locale && Same(u.Details.Email, Body<ForgotPasswordRequest>(c).EMail)) ? Results.Ok() : Results.NotFound());
			app.MapGet("validate-token", () => Results.Ok());
			app.MapGet("user/questions/{type}/{attempt}", (string type) => S.Assessments.TryGetValue(type, out var a) ? J(a) : Results.NotFound());
			app.MapPost("user/assessment/validate", (HttpContext c) =>
			{
				var req = Body<AssessmentValidateRequest>(c);
				var test = S.Assessments.Values.FirstOrDefault(a => a.ProfileHisID.ToString() == req.ProfileHisID);
				return test != null && test.Categories.Values.SelectMany(k => k.Questions.Values).All(q => req.Answers.Any(a =>
					a.QuestionID == q.QuestionID.ToString() && S.AssessmentKey.Contains(int.Parse(a.AnswerID)))) ? Results.Ok() : Results.BadRequest();
			});
			app.MapGet("user/countries", () => J(S.Countries));
			app.MapGet("user/states/{id}", (int id) => J(S.States.Where(s => s.CountryId == id)));
			app.MapGet("user/details/{u}", (HttpContext c) => J(Me(c).Details));
			app.MapPost("user/details/{u}", (HttpContext c) =>
			{
				if (!(Body<SaveUserDetailsRequest>(c).Email?.Contains('@') ?? false))
					return J(new SignupResponse { Messages = new() { ["Email"] = new() { "A valid e-mail address is required." } } }, 400);
				// The request's JSON names are those of UserDetails, so the body is laid over the details.
				JsonConvert.PopulateObject((string)c.Items["body"], Me(c).Details);
				return J(new SignupResponse { Data = new SignupResponseData { UserID = Me(c).Id } });
			});
			app.MapPost("notifications", (HttpContext c) =>
			{
				Me(c).Notify = bool.TryParse(QueryHelpers.ParseQuery((string)c.Items["body"])["NotificationsEnabled"], out var on) && on;
				return Results.Ok();
			});
			app.MapGet("notifications/{u}", (HttpContext c) => Results.Text(Me(c).Notify ? "true" : "false"));

			// Areas
			app.MapGet("jobs/areas/{u}", (HttpContext c) => J(Me(c).Areas));
			app.MapPost("user/areas/{u}", (HttpContext c) =>
			{
				var req = Body<CreateAreaRequest>(c);
				if (string.IsNullOrWhiteSpace(req.Postcode) && (Num(req.Lat) == null || Num(req.Lon) == null))
					return J(new AddAreaResponse { Message = "A postcode or a position is required." }, 400);
				Me(c).Areas.Add(new Area { ID = NextId(), Name = req.LocationName ?? req.Town ?? req.Postcode, PostCode = req.Postcode, Latitude = req.Lat, Longitude = req.Lon });
				return Results.StatusCode(201);
			});
			app.MapDelete("user/areas/{u}/{a}", (HttpContext c, string a) => Me(c).Areas.RemoveAll(x => x.ID == a) > 0 ? Results.Ok() : Results.NotFound());

			// Jobs
			app.MapGet("jobs/{u}", (HttpContext c, string areas, double? lat, double? @long, int? miles) =>
			{
				var me = Me(c);
				var area = me.Areas.Find(a => a.ID == areas);
				if (area != null)
					(lat, @long) = (Num(area.Latitude), Num(area.Longitude));
				var list = S.Jobs.Where(r => r.Locale == me.Locale && r.Shopper == null).Select(r => r.Info).ToList();
				SetDistances(list, lat, @long);
				return JobList(list.Where(j => miles == null || j.Distance == null || j.Distance <= miles).OrderBy(j => j.Distance ?? 0));
			});
			app.MapGet("jobs/active/{u}", MyJobs);
			app.MapGet("jobs/{u}/{j}", (HttpContext c, string j, double? lat, double? @long) =>
			{
				var r = Get(j);
				SetDistances(new[] { r.Info }, lat, @long);
				// What the caller passed is asked no more.
				var d = Clone(r.Details);
				if (Me(c).Passed.Contains("a" + j))
					d.Questions = null;
				if (Me(c).Passed.Contains("c" + d.Certification?.Id))
					d.Certification = null;
				return J(d);
			});
			app.MapGet("jobs/active/{u}/{j}", (HttpContext c, string j) => J(Mine(c, j).Details));
			foreach (var kind in new[] { "apply", "request" })
				app.MapPost("jobs/" + kind + "/{j}", (HttpContext c, string j) =>
				{
					var r = Get(j);
					if (r.Shopper != null || r.Locale != Me(c).Locale)
						return Results.BadRequest();
					// A request waits for approval; the job stays available.
					if (kind == "request")
					{
						SetStatus(r, "Requested");
						return Results.Ok();
					}
					r.Shopper = Me(c).Id;
					SetStatus(r, kind == "apply" ? "Assigned" : "Requested");
					r.Info.JobDate = Body<ApplyForJobRequest>(c).Date ?? r.Info.JobDate;
					return Results.Ok();
				});
			app.MapDelete("jobs/active/{u}/{j}", (HttpContext c, string j) =>
			{
				Release(Mine(c, j));
				return Results.Ok();
			});
			app.MapPost("jobs/offer/{u}/{j}", (HttpContext c, string j) =>
			{
				var info = Get(j).Info;
				var req = Body<USMakeAnOfferRequest>(c);
				if (!info.MakeAnOffer || req.OfferAmount <= 0)
					return Results.BadRequest();
				(info.HasSubmittedOffer, info.OfferAmount, info.OfferDeclined) = (true, req.OfferAmount, false);
				return Results.Ok();
			});
			app.MapPost("jobs/accreditation/{j}", (HttpContext c, string j) =>
			{
				var answers = Body<AccreditationRequest>(c).Answers ?? new();
				var questions = Get(j).Details.Questions ?? new();
				if (questions.Any(q => !answers.ContainsKey(q.AccreditationId)))
					return Results.BadRequest();
				if (questions.Any(q => answers[q.AccreditationId] != 1))
					return ++Me(c).AccreditationFails < 3 ? Results.BadRequest() : Results.StatusCode(405);
				Me(c).Passed.Add("a" + j);
				return Results.Ok();
			});
			app.MapGet("jobs/certification/{t}", (HttpContext c, int t) =>
			{
				var test = Clone(S.Certifications.Find(x => x.Id == t) ?? throw new KeyNotFoundException());
				var saved = Me(c).Certifications.GetValueOrDefault(t) ?? new();
				foreach (var a in test.Questions.SelectMany(q => q.Answers))
					(a.Selected, a.Correct) = (saved.Contains(a.Id), false);
				return J(test);
			});
			app.MapPost("jobs/certification/{t}", (HttpContext c, int t, bool? saveOnly) =>
			{
				var test = S.Certifications.Find(x => x.Id == t) ?? throw new KeyNotFoundException();
				var ids = Me(c).Certifications[t] = Body<CertificationTestRequest>(c).AnswerIds ?? new();
				if (saveOnly == true)
					return Results.Ok();
				if (test.Questions.All(q => q.Answers.All(a => a.Correct == ids.Contains(a.Id))))
				{
					Me(c).Passed.Add("c" + t);
					return Results.Ok();
				}
				return ++Me(c).CertificationFails < 2 ? Results.BadRequest() : Results.StatusCode(405);
			});
			app.MapGet("jobs/failreasons", () => J(new FailReasons { Total = S.FailReasons.Count, Data = S.FailReasons }));
			app.MapPost("jobs/confirmvisit/{j}", (HttpContext c, string j) =>
			{
				var r = Mine(c, j);
				var req = Body<VisitDateRequest>(c);
				// Reason 0 is one the list does not hold, told in the description.
				if (!req.Success && !S.FailReasons.Any(x => x.ID == req.Reason) && !(req.Reason == 0 && !string.IsNullOrWhiteSpace(req.Description)))
					return Results.BadRequest();
				SetStatus(r, req.Success ? "Visited" : "Failed");
				if (req.Success)
					r.Info.ActualShopDate = req.Visitedon;
				else if (req.Revisit)
					r.Info.JobDate = req.RevisitDate;
				return Results.Ok();
			});
			app.MapPost("jobs/close/{j}", (HttpContext c, string j) =>
			{
				SetStatus(Mine(c, j), "Closed");
				return Results.Ok();
			});

			// Reschedule and cancel
			app.MapGet("jobs/active/{u}/{j}/rescheduledates", (HttpContext c, string j) => Mine(c, j).Info.CanReschedule
				? J(new UsRescheduleDates
				{
					shopDateStart = S.RescheduleDates.Min(d => d.Date).ToString("yyyy-MM-dd"), shopDateEnd = S.RescheduleDates.Max(d => d.EndDate).ToString("yyyy-MM-dd"),
					shopperCanReschedule = "true", rescheduleLimit = 1, ShopDates = S.RescheduleDates
				})
				: J(new UsRescheduleDates { Message = "This job can no longer be rescheduled.", ShopDates = new() }, 400));
			app.MapPost("jobs/active/{u}/{j}/reschedule", (HttpContext c, string j) =>
			{
				var r = Mine(c, j);
				var req = JObject.Parse((string)c.Items["body"]);
				var date = req["dateRangeId"] != null ? S.RescheduleDates.Concat(r.Details.AvailableDates ?? new()).FirstOrDefault(d => d.Id == (int)req["dateRangeId"])?.Date.ToString("yyyy-MM-dd") : (string)req["date"];
				if (!r.Info.CanReschedule || string.IsNullOrEmpty(date))
					return J(new GenericResponse { Message = r.Info.CanReschedule ? "Pick one of the offered dates." : "This job can no longer be rescheduled." }, 400);
				(r.Info.JobDate, r.Info.CanReschedule) = (date, false);
				return Results.Ok();
			});
			app.MapGet("jobs/active/{u}/{j}/cancelreasons", (HttpContext c, string j) => Mine(c, j).Info.CanCancel
				? J(S.CancelReasons) : J(new CancelReasons { Message = "This job can no longer be cancelled." }, 400));
			app.MapPost("jobs/active/{u}/{j}/cancel", (HttpContext c, string j) =>
			{
				var r = Mine(c, j);
				if (!r.Info.CanCancel || !S.CancelReasons.Any(x => x.ID == Body<UsCancelRequest>(c).ReasonID))
					return J(new GenericResponse { Message = "Pick one of the offered reasons." }, 400);
				Release(r);
				return Results.Ok();
			});

			// UK / NY report, images and expenses
			app.MapGet("jobs/report/{j}", (HttpContext c, string j) =>
				J(new ReportDetails { AvailableDates = (Mine(c, j).Details.AvailableDates ?? new()).Select(d => d.Date.ToString("yyyy-MM-dd")).ToList() }));
			app.MapPost("jobs/report/{j}", (HttpContext c, string j, bool? saveOnly) =>
			{
				var r = Mine(c, j);
				var messages = TakeAnswers(r, Body<AnswersRequest>(c).Answers ?? new());
				if (saveOnly != true && messages.Count == 0)
					SetStatus(r, "Submitted");
				return J(new SubmitReportResponse { Messages = saveOnly == true ? new List<ReportValidationMessage>() : messages });
			});
			app.MapPost("jobs/images/{j}", (HttpContext c, string j) =>
			{
				var r = Mine(c, j);
				foreach (var image in Body<ImageUploadRequests>(c).Images ?? new())
					r.Photos[image.ImageId] = image;
				return Results.Ok();
			});
			app.MapDelete("jobs/images/{j}/{id}", (HttpContext c, string j, string id) => Mine(c, j).Photos.Remove(id) ? Results.Ok() : Results.NotFound());
			app.MapGet("jobs/expenses/{j}", (HttpContext c, string j) =>
			{
				var r = Mine(c, j);
				var data = Clone(S.Expenses);
				data.CurrentValues = r.Expenses;
				// An uploaded picture comes back with its comment and the address it downloads from.
				foreach (var i in data.Images)
					if (r.Photos.TryGetValue(i.img_id.ToString(), out var p))
						(i.url, i.comments) = ($"http://{c.Request.Host}/jobs/images/{j}/{i.img_id}?securityKey={c.Request.Query["securityKey"]}", p.Comments);
				return J(new JobExpenses { Data = data });
			});
			app.MapGet("jobs/images/{j}/{id}", (HttpContext c, string j, string id) => Mine(c, j).Photos.TryGetValue(id, out var p)
				? Results.File(Convert.FromBase64String(p.ImageData[(p.ImageData.IndexOf(',') + 1)..]), "image/jpeg") : Results.NotFound());
			app.MapPost("jobs/expenses/{j}", (HttpContext c, string j) =>
			{
				var r = Mine(c, j);
				var values = Body<Dictionary<string, object>>(c);
				if ((r.Profile?.Expenses ?? S.Expenses.Expenses).Any(e => e.Value.Required && !values.ContainsKey(e.Key)))
					return Results.BadRequest();
				r.Expenses = values.ToDictionary(v => v.Key, v => Convert.ToString(v.Value, CultureInfo.InvariantCulture));
				return Results.Ok();
			});

			// US report
			app.MapGet("jobs/active/{j}/details", (HttpContext c, string j) =>
			{
				var r = Mine(c, j);
				bool done = UsComplete(r), linked = S.UsImages.All(k => Uploads(j).Any(i => i.Linked && i.DBColumnName == k.DbColumnName)), receipts = new[] { r.Info.Receipt1, r.Info.Receipt2, r.Info.Receipt3 }.All(x => x != "No");
				return J(new AssignmentDetails
				{
					HasStartedAssignment = r.UsAnswers.Count > 0, HasSignedCPI = r.Info.CpiSigned, HasCompletedAllSections = done, HasLinkedAllQuestions = linked,
					HasLinkedAllReceipts = receipts, IsReadyToSubmit = done && linked && receipts && r.Info.CpiSigned, ActualShopDate = r.Info.ActualShopDate, WillDoDate = r.Info.JobDate
				});
			});
			app.MapGet("jobs/active/{u}/{j}/paper", (HttpContext c, string j) =>
			{
				var info = Mine(c, j).Info;
				return Results.File(Pdf($"Assignment {j}", info.ProjectName, $"{info.LocationName}, {info.AddressLine1}, {info.City}", $"Shop date: {info.JobDate}", info.BriefScenario), "application/pdf", j + ".pdf");
			});
			app.MapGet("jobs/active/us/{u}/{j}/{s}", (HttpContext c, string j, int s) => J(Section(Mine(c, j), s)));
			app.MapPost("jobs/active/us/{u}/{j}/{s}", (HttpContext c, string j, int s, bool? moveBack) =>
			{
				var r = Mine(c, j);
				var section = S.UsReport.Find(x => x.SectionId == s) ?? S.UsReport[0];
				var ids = section.Questions.SelectMany(q => q.Components).Select(k => k.ComponentId).ToHashSet();
				foreach (var id in ids)
					r.UsAnswers.Remove(id);
				foreach (var a in Body<List<USAnswer>>(c).Where(a => ids.Contains(a.ComponentId)))
					r.UsAnswers[a.ComponentId] = a;
				var invalid = Invalid(r, section);
				var valid = invalid.Count == 0;
				return J(new USSubmitSectionResponse
				{
					SectionId = section.SectionId, Valid = valid, Questions = invalid, QuestionnaireComplete = UsComplete(r),
					NewSectionId = moveBack == true ? section.PreviousSectionId : valid ? section.NextSectionId : section.SectionId,
					Message = valid ? null : "Some questions need an answer."
				});
			});
			app.MapGet("jobs/active/us/summary/{u}/{j}", (HttpContext c, string j) =>
			{
				var r = Mine(c, j);
				var sections = S.UsReport.Select(s => new UsSectionSummary { SectionId = s.SectionId, SectionTitle = s.HeaderText, NumberOfInvalidQuestions = Invalid(r, s).Count }).ToList();
				sections.ForEach(s => s.IsValid = s.NumberOfInvalidQuestions == 0);
				return J(new UsReportSummary
				{
					ProjectName = r.Info.ProjectName, Sections = sections, IsValid = sections.All(s => s.IsValid), SpellCheckComplete = true,
					HasImages = S.UsImages.Count > 0, HasUnlinkedImages = Uploads(j).Any(i => !i.Linked)
				});
			});
			app.MapPost("jobs/active/us/submit/{u}/{j}", (HttpContext c, string j) =>
			{
				var r = Mine(c, j);
				var ok = UsComplete(r);
				if (ok)
					SetStatus(r, "Submitted");
				return J(new UsSubmitReportResponse { Success = ok, StillIncomplete = !ok, SpellCheckComplete = true, ConfirmationNumber = ok ? "C-" + j : null, NewStatus = r.Info.AssignmentStatus }, ok ? 200 : 400);
			});
			app.MapGet("jobs/active/us/answers/{u}/{j}", (HttpContext c, string j) =>
			{
				var r = Mine(c, j);
				var me = Me(c);
				return J(new UsAssignmentAnswers
				{
					basicAssignment = new UsBasicAssignment
					{
						assignmentId = long.Parse(j), shopperId = long.Parse(me.Id), firstName = me.Details.FirstName, lastName = me.Details.LastName, email = me.Details.Email,
						projectName = r.Info.ProjectName, siteName = r.Info.LocationName, assignmentStatus = r.Info.AssignmentStatus, waveTable = "Wave1"
					},
					answers = S.UsReport.SelectMany(s => s.Questions).SelectMany(q => q.Components).Where(k => r.UsAnswers.ContainsKey(k.ComponentId)).ToDictionary(k => k.DbColumnName, k =>
						new UsReportAnswer { waveTable = "Wave1", dbColumnName = k.DbColumnName, dbColumnType = k.ComponentType, dbAnswerValue = r.UsAnswers[k.ComponentId].Value, answerValue = r.UsAnswers[k.ComponentId].Value })
				});
			});
			app.MapGet("jobs/cpi/{j}", (HttpContext c, string j) =>
			{
				var d = Me(c).Details;
				var html = S.Cpi.Replace("{name}", d.FirstName + " " + d.LastName).Replace("{job}", j);
				return J(new USCpi { Html = html, OriginalHtml = html, FirstName = d.FirstName, MiddleInitial = d.Mi, LastName = d.LastName });
			});
			app.MapPost("jobs/cpi/{j}", (HttpContext c, string j) =>
			{
				var r = Mine(c, j);
				var req = Body<SubmitCpiRequest>(c);
				if (string.IsNullOrWhiteSpace(req.ShopperName) || string.IsNullOrEmpty(req.CpiHtml))
					return Results.BadRequest();
				r.Info.CpiSigned = true;
				return Results.Ok();
			});
			// A receipt's state is what the job gives the receipts screen: Yes once uploaded, No while still asked for.
			app.MapPost("jobs/receipts/upload/{j}/{n}", (HttpContext c, string j, int n) => Receipt(Mine(c, j), n, "Yes"));
			app.MapPost("jobs/receipts/delete/{j}/{n}", (HttpContext c, string j, int n) => Receipt(Mine(c, j), n, "No"));

			// US images
			app.MapGet("jobs/images/us/{j}", (HttpContext c, string j) =>
			{
				Mine(c, j);
				return S.UsImages.Count == 0 ? Results.NoContent() : J(S.UsImages.Select(k =>
				{
					var x = Clone(k);
					(x.AssignmentId, x.IsVisible) = (long.Parse(j), true);
					var image = Uploads(j).FirstOrDefault(i => i.Linked && i.DBColumnName == k.DbColumnName);
					(x.AssignmentImageUploadId, x.ImageFileName) = (image?.AssignmentImageUploadID ?? 0, image?.Name);
					return x;
				}));
			});
			app.MapPost("jobs/images/us/{j}", (HttpContext c, string j) =>
			{
				Mine(c, j);
				var req = Body<UsImageUploadRequest>(c);
				if (Uploads(j).Any(i => i.Name == req.ImageName))
					return Results.Conflict();
				S.Uploads.Add(new UsImage
				{
					AssignmentImageUploadID = long.Parse(NextId()), AssignmentID = long.Parse(j), Name = req.ImageName, ShopperDescription = req.ImageName,
					Bytes = req.ImageBytes ?? Array.Empty<byte>(), UploadDate = DateTime.UtcNow, Visible = true
				});
				return Results.Ok();
			});
			app.MapGet("jobs/images/us/uploaded/{j}", (HttpContext c, string j) =>
			{
				Mine(c, j);
				return J(Uploads(j));
			});
			app.MapGet("jobs/images/us/download/{id}", (long id) =>
				S.Uploads.Find(i => i.AssignmentImageUploadID == id) is { } image ? Results.File(image.Bytes, "image/jpeg", image.Name) : Results.NotFound());
			app.MapPost("jobs/images/us/{j}/delete/{id}", (HttpContext c, string j, long id) =>
			{
				Mine(c, j);
				return S.Uploads.RemoveAll(i => i.AssignmentImageUploadID == id && i.AssignmentID.ToString() == j) > 0 ? Results.Ok() : Results.NotFound();
			});
			foreach (var link in new[] { true, false })
				app.MapPost(link ? "jobs/images/us/link" : "jobs/images/us/unlink", (HttpContext c) =>
				{
					var req = Body<USLinkImageRequest>(c);
					Mine(c, req.AssignmentId.ToString());
					var image = S.Uploads.Find(i => i.AssignmentImageUploadID == req.AssignmentImageUploadId && i.AssignmentID == req.AssignmentId);
					if (image == null)
						return Results.NotFound();
					(image.Linked, image.DBColumnName) = (link, link ? req.DbColumnName : null);
					return Results.Ok();
				});

			// Support
			app.MapGet("contact", () => J(S.Subjects));
			app.MapPost("contact/{u}", (HttpContext c) =>
			{
				var req = Body<SendFeedbackRequest>(c);
				if (string.IsNullOrWhiteSpace(req.Message) || !S.Subjects.Any(x => x.Id == req.Reason))
					return Results.BadRequest();
				S.Feedback.Add(req);
				return Results.Ok();
			});

			// Audit (client users only)
			app.MapGet("audit/jobs", MyJobs);
			app.MapPost("audit/jobs", (HttpContext c) =>
			{
				// The body is the job made on the device; its questionnaire comes from its profile.
				var req = Body<CreatedAuditJob>(c);
				if (S.Profiles.Find(p => p.Report.ProfileHisID == req.ProfileId) is not { } profile)
					return Results.BadRequest();
				var id = (S.Jobs.Max(r => long.Parse(r.Info.JobId)) + 1).ToString();
				S.Jobs.Add(new Rec
				{
					Locale = Me(c).Locale, Shopper = Me(c).Id, Profile = profile,
					Details = new JobDetails
					{
						JobInfo = new Job
						{
							JobId = id, JobType = "JT_AUDITS", Status = "Created", JobDate = DateTime.Today.ToString("yyyy-MM-dd"),
							LocationName = req.LocationName, AddressLine1 = req.LocationAddress, LocationDescription = req.LocationDescription,
							ProfileName = req.ProfileName, Guests = req.SelectedGuests?.Select(g => g.Name).ToList()
						},
						Report = new ReportData { Data = Clone(profile.Report) }
					}
				});
				return J(new CreateJobResponse { CreatedJobID = id }, 201);
			});
			app.MapGet("audit/locations", () => J(new CompanyLocationList { Total = S.Locations.Count, Locations = S.Locations }));
			app.MapGet("audit/guests", () => J(S.Guests));
			app.MapGet("audit/profiles", () => J(new AuditProfileList { Total = S.Profiles.Count, Profiles = S.Profiles }));
			app.MapGet("audit/profile", (string profileHisId, string schemeId) =>
				S.Profiles.Find(p => p.Report.ProfileHisID == profileHisId && p.Scheme.Id == schemeId) is { } profile ? J(profile) : Results.NotFound());
			app.MapGet("audit/waves/{scheme}", (string scheme) =>
			{
				var groups = S.Waves.GetValueOrDefault(scheme) ?? new();
				return J(new AuditWaveList { Total = groups.Count, WaveGroups = groups });
			});
		}

		/// <summary>A one-page PDF showing the lines (ASCII) in Helvetica.</summary>
		static byte[] Pdf(params string[] lines)
		{
			var text = string.Join(" T* ", lines.Select(l => "(" + (l ?? "").Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj"));
			var content = "BT /F1 12 Tf 16 TL 72 720 Td " + text + " ET";
			var objects = new[]
			{
				"<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
				"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
				$"<< /Length {content.Length} >>\nstream\n{content}\nendstream", "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"
			};
			var pdf = new System.Text.StringBuilder("%PDF-1.4\n");
			var offsets = new List<int>();
			for (int i = 0; i < objects.Length; i++)
			{
				offsets.Add(pdf.Length);
				pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
			}
			var xref = pdf.Length;
			pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
			offsets.ForEach(o => pdf.Append($"{o:D10} 00000 n \n"));
			pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
			return System.Text.Encoding.ASCII.GetBytes(pdf.ToString());
		}

		/// <summary>Keeps the answers on the job's report; a message for each question left unanswered.</summary>
		static List<ReportValidationMessage> TakeAnswers(Rec r, List<AnswerRequest> answers)
		{
			var messages = new List<ReportValidationMessage>();
			foreach (var cat in r.Details.Report.Data.Categories.Values)
				foreach (var q in cat.Questions.Values)
				{
					var given = answers.Where(a => a.ProfileDetailHistoryId == q.ProfileDetailHistoryId).ToList();
					if (given.Count > 0)
					{
						foreach (var o in q.Answers.Values)
							(o.Selected, o.Comments) = Pick(given.Find(a => a.RadioGridHisId == null && a.AnswerBankHisId.Contains(o.AnswerBankHisId)));
						foreach (var g in q.GridQuestions.Values)
							foreach (var o in g.Answers.Values)
								(o.Selected, o.Comments) = Pick(given.Find(a => a.RadioGridHisId == g.RadioGridHisId && a.AnswerBankHisId.Contains(o.AnswerBankHisId)));
					}
					if (!q.Answers.Values.Any(o => o.Selected) && !(q.GridQuestions.Count > 0 && q.GridQuestions.Values.All(g => g.Answers.Values.Any(o => o.Selected))))
						messages.Add(new ReportValidationMessage { QcathisId = cat.QcathisId, QuestionId = q.ProfileDetailHistoryId, Text = "Please answer question " + q.QuestionNumber + "." });
				}
			return messages;
		}

		static (bool, string) Pick(AnswerRequest a) => (a != null, a?.Comments);

		static void Release(Rec r)
		{
			r.Shopper = null;
			SetStatus(r, "Available");
			r.UsAnswers.Clear();
		}

		static IResult Receipt(Rec r, int n, string name)
		{
			switch (n)
			{
				case 1: r.Info.Receipt1 = name; break;
				case 2: r.Info.Receipt2 = name; break;
				case 3: r.Info.Receipt3 = name; break;
				default: return Results.BadRequest();
			}
			return Results.Ok();
		}
	}
}
