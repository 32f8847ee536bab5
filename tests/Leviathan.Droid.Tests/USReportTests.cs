using Android.Device;
using Leviathan.Server;
using Xunit;

/// <summary>A US assignment's report, images and receipts, from its row on the job list against the server stand-in; each test puts the seed's jobs and images back.</summary>
public class USReportTests : IDisposable
{
    static LeviathanServer Server => (LeviathanServer)Phone.Server.Services.GetService(typeof(LeviathanServer));

    public void Dispose()
    {
        Server.S.Jobs = new LeviathanServer(Path.Combine(AppContext.BaseDirectory, "seed.json")).S.Jobs;
        Server.S.Uploads.Clear();
    }

    /// <summary>The US shopper's assignment 2002 on the active job screen.</summary>
    static Device Assignment()
    {
        var device = Phone.Boot(out _);
        device.Do("tap localeSpinner", "menu loginus", "type usernameInput us.shopper", "type passwordInput us-pass-1", "tap logintBtn", "row active_jobs_listview 0");
        return device;
    }

    [Fact]
    public void ReportGoesThroughItsSectionsToTheSummaryAndIsSubmitted()
    {
        using var device = Assignment();
        var screen = device.Do("tap reportButtonLayout/buttonLabel", "tap Yes", "type textField1 A friendly hello at the door", "tap buttonNext");
        Assert.StartsWith("== USReportActivity \"Service\"", screen);
        Assert.Contains("3: Staff on duty", screen);
        screen = device.Do("type textField1 3", "tap buttonNext");
        Assert.StartsWith("== USReportActivity \"Summary\"", screen);
        Assert.Contains("0: Arrival | OK\n    1: Service | OK", screen);
        Assert.Contains("reportEndTitle TextView \"Report Complete\"", screen);
        Assert.StartsWith("== USReportActivity \"Arrival\"", device.Run("row listView1 0"));
        Assert.Contains("buttonNext Button \"Submit For Review\"", device.Do("tap buttonNext", "tap buttonNext"));
        screen = device.Run("tap buttonNext");
        Assert.StartsWith("== ActiveJobDetailActivity", screen);
        Assert.Contains("toast: You have successfully sent your report.", screen);
        Assert.Equal("Submitted", Server.S.Jobs.Find(r => r.Info.JobId == "2002").Info.AssignmentStatus);
    }
}
