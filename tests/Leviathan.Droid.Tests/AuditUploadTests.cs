/*
 * Tests the auditor's flow on the device. AuditorWithNewJob logs in with the client entry and
 * creates a job on the device; each test then uploads that job, deletes it or finds it held back.
 * Results are checked against the jobs recorded by the server that Phone.State returns. The upload
 * test runs Azurite and expects the video in its blob container, while the photo reaches the
 * server inline as a data URL.
 */
using Leviathan.Device;
using Leviathan.Droid;
using Leviathan.Server;
using Xunit;

/// <summary>The auditor's jobs made on the device: uploaded with their images and videos, deleted, or held back.</summary>
public class AuditUploadTests
{
    /// <summary>
    /// This is the same server the device talks to, so jobs uploaded from the screen can be checked
    /// here.
    /// </summary>
    static LeviathanServer Server => Phone.State;

    /// <summary>Logs the auditor in and makes a job (Leeds Central, Bar audit); its details screen shows.</summary>
    static Android.Device.Device AuditorWithNewJob()
    {
        var device = Phone.Boot(out _);
        // Row 0 is tapped twice, once on each of two successive selection lists, before moving on
        // and submitting the new job.
        device.Do("tap localeSpinner", "menu loginusclient", "type usernameInput uk.client", "type passwordInput client-pass-1", "tap logintBtn",
            "tap createJobButton", "row create_job_data_listview 0", "row create_job_data_listview 0", "tap master_selection_next_button", "tap create_job_submit_button");
        return device;
    }

    [Fact]
    public async Task AnsweredJobIsUploadedWithItsPhotoAndItsVideoToBlobStorage()
    {
        using var azurite = new Azurite();
        using var device = AuditorWithNewJob();
        // Every question of the profile, answered on screen.
        device.Do("row expandableListView1 0", "tap Yes", "tap photoImage", "menu photo_menu_take_photo", "snap", "tap q2a1", "type q3textBox Sam",
            "type q4textBox The greeting was warm and quick", "pick q5spinner 1", "tap q6dateBox", "dialog 0", "type q7a1hour 19", "type q7a1minute 45",
            "type q8a1minute 02", "type q8a1second 30", "row expandableListView1 0", "row expandableListView1 1",
            "tap photoImage", "menu photo_menu_take_video", "tap media_recordButton", "wait 1", "tap media_recordButton",
            "tap media_retakeVideo", "wait 1", "tap media_recordButton", "tap media_useVideo",
            "tap q9sub1a1", "tap q9sub2a2", "pick q10slider 8", "type q11a1 23.40", "type q12a1 65", "type q13a1 4", "tap green_sign",
            "tap q15textBox", "type filtered_input Sa", "tap Sam Jones", "tap standard_accept_identity",
            "tap saveButton", "tap expensesButton", "type #150 12.50", "tap file_expense_file_button");
        // "row auditExpandableListView 0 0" reopens group 0, child 0 of the audit list, and the
        // next command expands the first category.
        var screen = device.Do("back", "row auditExpandableListView 0 0", "row expandableListView1 0");
        // The time answer is listed as separate hour and minute values.
        Assert.Contains("0 6: Question 7 | Time of arrival | 19 | 45", screen);
        Assert.Contains("1 2: Question 11 | Amount spent | 23.40", device.Run("row expandableListView1 1"));

        // Select mode is entered before upload, so the upload covers the selected job.
        screen = device.Do("back", "menu action_select_item", "tap uploadButton");
        Assert.Contains("toast: All of your jobs uploaded successfully", screen);
        // After a successful upload, the new jobs group is empty.
        Assert.Contains("0 0: Currently No New Jobs", screen);
        // The last job on the server is taken as the one just uploaded.
        var job = Server.S.Jobs.Last();
        Assert.Contains(": " + job.Info.JobId + " | Leeds Central | Address: 1 Boar Lane, Leeds", screen);
        Assert.StartsWith("data:image/png;base64,", job.Photos["201"].ImageData);
        var video = job.Photos.Values.Single(p => p.VideoFilePath != null);
        // The video's ImageData is the blob's address in the container followed by a query string,
        // and the next line checks that the blob exists.
        Assert.StartsWith(azurite.Container.Uri + "/" + video.FileName + "?", video.ImageData);
        Assert.True(await azurite.Container.GetBlockBlobReference(video.FileName).ExistsAsync());
        // Maps each question number to the comment of its selected answer; SingleOrDefault with ?.
        // gives null when no answer is selected. Worked example: the typed 19 and 45 come back as
        // "19:45".
        var answers = job.Details.Report.Data.Categories.Values.SelectMany(c => c.Questions.Values)
            .ToDictionary(q => q.QuestionNumber, q => q.Answers.Values.SingleOrDefault(a => a.Selected)?.Comments);
        Assert.Equal("19:45", answers[7]);
        Assert.Equal("23.40", answers[11]);
        // The typed "12.50" is stored as "12.5".
        Assert.Equal("12.5", job.Expenses["amount"]);
    }

    [Fact]
    public async Task SelectedJobIsDeletedInDeleteModeAfterTheConfirmation()
    {
        using var device = AuditorWithNewJob();
        // In delete mode, tapping a row selects it instead of opening it, and the title becomes
        // the count of selected jobs.
        var screen = device.Do("back", "menu action_delete_item", "row auditExpandableListView 0 0");
        Assert.StartsWith("== JobListActivity \"1 Selected\"", screen);
        // The "Recently Uploaded Jobs" group is hidden while delete mode is on.
        Assert.DoesNotContain("Recently Uploaded Jobs", screen);
        Assert.Contains("dialog \"Delete\": \"1 Selected\"", device.Run("menu action_delete_item"));
        screen = device.Run("dialog 0");
        Assert.Contains("0 0: Currently No New Jobs", screen);
        Assert.Contains("Recently Uploaded Jobs", screen);
        // After the confirmation, no created jobs are left on the device for user "401".
        Assert.Empty(await FileManager.GetAllCreatedJobs("401"));
    }

    [Fact]
    public void JobNotReadyOrACorruptJobsFileIsHeldBackWithTheMessage()
    {
        using var device = AuditorWithNewJob();
        var count = Server.S.Jobs.Count;
        var screen = device.Do("back", "menu action_select_item", "tap uploadButton");
        // The new job has no answers, so it is not ready and stays in the list rather than
        // reaching the server.
        Assert.Contains("toast: 0 out of your 1 jobs uploaded successfully.", screen);
        Assert.Contains("0 0: 1 - Bar audit - Leeds Central", screen);
        Assert.Equal(count, Server.S.Jobs.Count);
        // Overwrites the device's audit jobs file with "x", which cannot be read as job data, so
        // the next upload takes the corrupt-file path.
        File.WriteAllText(Path.Combine(FileManager.path, Leviathan.Core.BL.Managers.LeviathanManager.GetAuditJobsFileName("401")), "x");
        Assert.Contains("toast: Invalid offline data, cleaning cache.", device.Do("menu action_select_item", "tap uploadButton"));
        // Neither the unready job nor the corrupt file added a job on the server.
        Assert.Equal(count, Server.S.Jobs.Count);
    }
}
