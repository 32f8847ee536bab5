using Leviathan.Device;
using Leviathan.Droid;
using Leviathan.Server;
using Xunit;

/// <summary>The auditor's jobs made on the device: uploaded with their images and videos, deleted, or held back.</summary>
public class AuditUploadTests
{
    static LeviathanServer Server => Phone.State;

    /// <summary>Logs the auditor in and makes a job (Leeds Central, Bar audit); its details screen shows.</summary>
    static Android.Device.Device AuditorWithNewJob()
    {
        var device = Phone.Boot(out _);
        device.Do("tap localeSpinner", "menu loginusclient", "type usernameInput uk.client", "type passwordInput client-pass-1", "tap logintBtn",
            "tap createJobButton", "row create_job_data_listview 0", "row create_job_data_listview 0", "tap master_selection_next_button", "tap create_job_submit_button");
        return device;
    }

    [Fact]
    public async Task ReadyJobIsUploadedWithItsPhotoAndItsVideoToBlobStorage()
    {
        using var azurite = new Azurite();
        using var device = AuditorWithNewJob();
        device.Do("row expandableListView1 0", "tap Yes", "tap photoImage", "menu photo_menu_take_photo", "snap",
            "row expandableListView1 0", "row expandableListView1 1", "tap photoImage", "menu photo_menu_take_video", "tap media_recordButton", "wait 1", "tap media_recordButton", "tap media_useVideo",
            "tap saveButton", "tap expensesButton", "type #150 12.50", "tap file_expense_file_button");
        // The rest of the questionnaire, answered on this screen as the first question was.
        var jobs = await FileManager.GetAllCreatedJobs("401");
        jobs[0].ReportReady = true;
        await FileManager.SaveAllCreatedJobs("401", jobs);

        var screen = device.Do("back", "menu action_select_item", "tap uploadButton");
        Assert.Contains("toast: All of your jobs uploaded successfully", screen);
        Assert.Contains("0 0: Currently No New Jobs", screen);
        var job = Server.S.Jobs.Last();
        Assert.Contains(": " + job.Info.JobId + " | Leeds Central | Address: 1 Boar Lane, Leeds", screen);
        Assert.StartsWith("data:image/png;base64,", job.Photos["201"].ImageData);
        var video = job.Photos.Values.Single(p => p.VideoFilePath != null);
        Assert.StartsWith(azurite.Container.Uri + "/" + video.FileName + "?", video.ImageData);
        Assert.True(await azurite.Container.GetBlockBlobReference(video.FileName).ExistsAsync());
        Assert.Contains(job.Details.Report.Data.Categories.Values.SelectMany(c => c.Questions.Values), q => q.QuestionNumber == 1 && q.Answers.Values.Any(a => a.Selected));
        Assert.Equal("12.5", job.Expenses["amount"]);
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
    public void JobNotReadyOrACorruptJobsFileIsHeldBackWithTheMessage()
    {
        using var device = AuditorWithNewJob();
        var count = Server.S.Jobs.Count;
        var screen = device.Do("back", "menu action_select_item", "tap uploadButton");
        Assert.Contains("toast: 0 out of your 1 jobs uploaded successfully.", screen);
        Assert.Contains("0 0: 1 - Bar audit - Leeds Central", screen);
        Assert.Equal(count, Server.S.Jobs.Count);
        File.WriteAllText(Path.Combine(FileManager.path, Leviathan.Core.BL.Managers.LeviathanManager.GetAuditJobsFileName("401")), "x");
        Assert.Contains("toast: Invalid offline data, cleaning cache.", device.Do("menu action_select_item", "tap uploadButton"));
        Assert.Equal(count, Server.S.Jobs.Count);
    }
}
