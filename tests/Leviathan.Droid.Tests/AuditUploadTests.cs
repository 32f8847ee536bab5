using Leviathan.Core.BL;
using Leviathan.Device;
using Leviathan.Droid;
using Leviathan.Server;
using Xunit;

/// <summary>The auditor's jobs made on the device: uploaded with their images and videos, deleted, or held back.</summary>
public class AuditUploadTests
{
    static LeviathanServer Server => (LeviathanServer)Phone.Server.Services.GetService(typeof(LeviathanServer));

    /// <summary>Logs the auditor in and makes a job (Leeds Central, Bar audit), back on the job list.</summary>
    static Android.Device.Device AuditorWithNewJob()
    {
        var device = Phone.Boot(out _);
        device.Do("tap localeSpinner", "menu loginusclient", "type usernameInput uk.client", "type passwordInput client-pass-1", "tap logintBtn",
            "tap createJobButton", "row create_job_data_listview 0", "row create_job_data_listview 0", "tap master_selection_next_button", "tap create_job_submit_button");
        return device;
    }

    [Fact]
    public async Task ReadyJobIsUploadedWithItsImageAndItsVideoToBlobStorage()
    {
        using var azurite = new Azurite();
        using var device = AuditorWithNewJob();
        device.Do("row expandableListView1 0", "tap Yes", "tap saveButton");
        // The rest of the questionnaire and the expenses, done on their own screens, and a photo and a video kept for questions.
        var jobs = await FileManager.GetAllCreatedJobs("401");
        jobs[0].ReportReady = jobs[0].ExpensesReady = true;
        await FileManager.SaveAllCreatedJobs("401", jobs);
        var video = Path.Combine(FileManager.path, "visit.mp4");
        File.WriteAllBytes(video, new byte[] { 0, 0, 0, 24, 102, 116, 121, 112 });
        await FileManager.SaveImageToLocal("1", "401", new ImageUploadRequest { ImageId = "201", ImageData = "data:image/png;base64,iVBORw0KGgo=" }, true);
        await FileManager.SaveImageToLocal("1", "401", new ImageUploadRequest { ImageId = "202", VideoFilePath = video, FileName = "visit.mp4" }, true);

        var screen = device.Do("back", "menu action_select_item", "tap uploadButton");
        Assert.Contains("toast: All of your jobs uploaded successfully", screen);
        Assert.Contains("0 0: Currently No New Jobs", screen);
        var job = Server.S.Jobs.Last();
        Assert.Contains(": " + job.Info.JobId + " | Leeds Central | Address: 1 Boar Lane, Leeds", screen);
        Assert.Equal("data:image/png;base64,iVBORw0KGgo=", job.Photos["201"].ImageData);
        Assert.StartsWith(azurite.Container.Uri + "/visit.mp4?", job.Photos["202"].ImageData);
        Assert.True(await azurite.Container.GetBlockBlobReference("visit.mp4").ExistsAsync());
        Assert.Contains(job.Details.Report.Data.Categories.Values.SelectMany(c => c.Questions.Values), q => q.QuestionNumber == 1 && q.Answers.Values.Any(a => a.Selected));
    }

    [Fact]
    public async Task SelectedJobIsDeletedInDeleteModeAfterTheConfirmation()
    {
        using var device = AuditorWithNewJob();
        var screen = device.Do("back", "menu action_delete_item", "row auditExpandableListView 0 0");
        Assert.StartsWith("== JobListActivity \"1 Selected\"", screen);
        Assert.DoesNotContain("Recently Uploaded Jobs", screen);
        Assert.Contains("dialog \"Delete\": \"1 Selected\"", device.Run("menu action_delete_item"));
        screen = device.Run("dialog 0");
        Assert.Contains("0 0: Currently No New Jobs", screen);
        Assert.Contains("Recently Uploaded Jobs", screen);
        Assert.Empty(await FileManager.GetAllCreatedJobs("401"));
    }

    [Fact]
    public void JobNotReadyIsHeldBackWithTheMessage()
    {
        using var device = AuditorWithNewJob();
        var count = Server.S.Jobs.Count;
        var screen = device.Do("back", "menu action_select_item", "tap uploadButton");
        Assert.Contains("toast: 0 out of your 1 jobs uploaded successfully.", screen);
        Assert.Contains("0 0: 1 - Bar audit - Leeds Central", screen);
        Assert.Equal(count, Server.S.Jobs.Count);
    }
}
