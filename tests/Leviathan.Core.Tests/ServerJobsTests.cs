/*
 * Tests the core business layer against an in-process server that is started on a loopback port.
 * The fixture starts that server exactly once, publishes its address through the LEVIATHAN_API_URL
 * environment variable and sets the platform, all before ServerConnection reads its base URL. Each
 * test logs in through LeviathanManager and then works with jobs, areas or reports through the
 * same manager calls. Results are checked against the server's seeded data. Nothing here resets
 * the server between tests, so a job applied for or a report saved stays on the server for the
 * rest of the run.
 */
using Leviathan.Core;
using Leviathan.Core.BL;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models.Requests;
using Leviathan.Core.SL;
using Leviathan.Server;
using Xunit;

/// <summary>Starts the server stand-in once per test run on a free loopback port and points the core at it.</summary>
public class ServerFixture
{
    /// <summary>
    /// The static initializer runs StartOnce a single time, and both the module initializer and the
    /// fixture constructor reach the server through it.
    /// </summary>
    public static readonly Microsoft.AspNetCore.Builder.WebApplication App = StartOnce();

    /// <summary>Starts it before any test class can touch ServerConnection, whose base URL is read once.</summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void StartFirst() => _ = App;

    static Microsoft.AspNetCore.Builder.WebApplication StartOnce()
    {
        // Port 0 lets the system choose a free port, so the address that was actually bound is
        // read back from app.Urls on the next line.
        var app = LeviathanServer.Start("http://127.0.0.1:0");
        // The first bound address, with a slash added, becomes the API URL that the core reads.
        Environment.SetEnvironmentVariable("LEVIATHAN_API_URL", app.Urls.First() + "/");
        ServerConnection.CURRENT_PLATFORM = ServerConnection.HEADER_PLATFORM_ANDROID;
        return app;
    }

    /// <summary>
    /// Fails if ServerConnection took its BASE_URL from somewhere other than this server, for
    /// example if it was read before the environment variable was set.
    /// </summary>
    public ServerFixture() => Assert.StartsWith(App.Urls.First(), ServerConnection.BASE_URL);

    /// <summary>
    /// The defaults are the seeded UK shopper's credentials, so a call with no arguments logs in
    /// that user.
    /// </summary>
    public static async Task<LoginResult> Login(string user = "uk.shopper", string password = "uk-pass-1", ELocale locale = ELocale.UK) =>
        await LeviathanManager.Login(user, password, "ANDROID", null, locale);
}

public class ServerJobsTests : IClassFixture<ServerFixture>
{
    [Fact]
    public async Task LoginGivesAKeyForTheRightPasswordOnly()
    {
        Assert.False(string.IsNullOrEmpty((await ServerFixture.Login()).SecurityKey));
        // A wrong password surfaces as an AuthorizationException, not as a result with an empty
        // key.
        await Assert.ThrowsAsync<AuthorizationException>(() => ServerFixture.Login(password: "wrong"));
    }

    [Fact]
    public async Task JobListShowsTheLocalesAvailableJobs()
    {
        var me = await ServerFixture.Login();
        var jobs = await LeviathanManager.GetListData(me.SecurityKey, me.UserId, ELocale.UK, 51.5, -0.1, null);
        Assert.Contains(jobs.JobList, j => j.JobId == "1002");
        // Job 1003 must be missing from the available list even though it is in the UK seed; the
        // report test below reads it as one of this user's active jobs.
        Assert.DoesNotContain(jobs.JobList, j => j.JobId == "1003" || j.JobId == "2001");

        // Worked example: a job at exactly the user's coordinates must come out at zero distance,
        // written with one decimal and in miles for the UK locale.
        var jobHere = new Job { Latitude = 50.028, Longitude = -0.1 };
        LeviathanManager.CalculateDistances(50.028, -0.1, new List<Job> { jobHere }, ELocale.UK);
        Assert.Equal("0.0 mi", jobHere.CalculatedDistance);
    }

    [Fact]
    public async Task AppliedJobBecomesActive()
    {
        var me = await ServerFixture.Login();
        // The date sent in the request must come back as the active job's JobDate.
        Assert.Equal(EApplyForJobAnswer.Success, await LeviathanManager.ApplyOrRequestJob(me.SecurityKey, "1001", ELocale.UK, false, new ApplyForJobRequest { Date = "2027-01-14" }));
        var active = await LeviathanManager.GetActiveJobs(me.SecurityKey, me.UserId, ELocale.UK, null, null);
        Assert.Contains(active.JobList, j => j.JobId == "1001" && j.JobDate == "2027-01-14");
    }

    [Fact]
    public async Task AddedAreaIsListedAndDeletedAreaIsGone()
    {
        var me = await ServerFixture.Login();
        Assert.True((await LeviathanManager.AddArea(me.SecurityKey, me.UserId, ELocale.UK, new CreateAreaRequest { LocationName = "Work", Postcode = "LS1 4AP", Lat = "53.79", Lon = "-1.54" })).Success);
        // Single also checks that adding the area created exactly one area named "Work".
        var area = (await LeviathanManager.GetAreas(me.SecurityKey, me.UserId, ELocale.UK)).Single(a => a.Name == "Work");
        Assert.True(await LeviathanManager.DeleteArea(me.SecurityKey, me.UserId, area.ID, ELocale.UK));
        Assert.DoesNotContain(await LeviathanManager.GetAreas(me.SecurityKey, me.UserId, ELocale.UK), a => a.ID == area.ID);
    }

    [Fact]
    public async Task SavedReportAnswersAreReadBack()
    {
        var me = await ServerFixture.Login();
        var answers = new AnswersRequest { Answers = new() { new AnswerRequest { QcatHisId = 11, ProfileDetailHistoryId = 204, AnswerBankHisId = new() { 3041 }, Comments = "Warm and quick greeting", Validated = true } } };
        // saveOnly stores the answers without submitting the report, so the job stays active and
        // its details can still be read back.
        await LeviathanManager.SubmitReport(me.SecurityKey, "1003", ELocale.UK, answers, saveOnly: true);
        var details = await LeviathanManager.GetActiveJobDetails(me.SecurityKey, me.UserId, "1003", ELocale.UK);
        // GetSavedAnswersFromData rebuilds the answer request from the report's categories, and
        // the tuple compares the comment and the chosen answer id together.
        var saved = ReportManager.GetSavedAnswersFromData(details.Report.Data.Categories).Answers.Single();
        Assert.Equal(("Warm and quick greeting", 3041), (saved.Comments, saved.AnswerBankHisId.Single()));
    }
}
