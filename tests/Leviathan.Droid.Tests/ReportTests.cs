/*
 * Checks the report screens on a device: saving and reloading answers and comments, slider values,
 * validation dialogs, submitting, speech input and photos. xUnit makes a new ReportTests instance
 * for each test and disposes it afterwards, so Dispose restores the seed's jobs on the shared
 * server after every test. UkReport and NewAuditJob each boot a fresh device and bring it to a
 * report with its first question answered Yes.
 */
using Android.Device;
using Xunit;

/// <summary>The UK and NY report and the audit job's questions on the stand-in device, against the server stand-in; each test puts the seed's jobs back.</summary>
public class ReportTests : IDisposable
{
    public void Dispose() => Phone.ResetJobs();

    /// <summary>The report of the UK shopper's visited job, whose answers but the first are saved, with the first answered Yes.</summary>
    static Device UkReport()
    {
        var device = Phone.Boot(out _);
        device.LogIn();
        // Opens row 2 of the active jobs, then the report through buttonLabel, and expands
        // question group 0.
        device.Do("row active_jobs_listview 2", "tap buttonLabel", "row expandableListView1 0", "tap Yes");
        return device;
    }

    [Fact]
    public void SavedAnswersComeBackWithTheReport()
    {
        using var device = UkReport();
        Assert.Contains("toast: You have successfully saved your report.", device.Do("type q1comment Greeted at once", "tap saveButton"));
        var screen = device.Do("back", "tap buttonLabel", "row expandableListView1 0");
        // An answer row lists every option with its tick, then the comment; question 4's text
        // answer comes back from the saved report.
        Assert.Contains("0 0: Question 1 | Were you greeted within two minutes? | [x] Yes | [ ] No | Greeted at once", screen);
        Assert.Contains("0 3: Question 4 | Describe the greeting | A warm hello at the door", screen);
    }

    [Fact]
    public void CommentTypedBeforeTheSliderMovesIsSaved()
    {
        using var device = UkReport();
        // The comment is typed before the slider is moved, and both must survive the save.
        device.Do("row expandableListView1 1", "type q10comment Would come back", "pick q10slider 7", "tap saveButton");
        var screen = device.Do("back", "tap buttonLabel", "row expandableListView1 1");
        Assert.Contains("1 1: Question 10 | How likely are you to recommend it? | 7 | Would come back", screen);
    }

    [Fact]
    public void CheckboxQuestionWithNothingTickedStopsTheSubmitThoughItsCommentIsLongEnough()
    {
        // The answer's MinValidation is raised on the server before booting, so the device loads
        // the changed rule; Dispose puts the seed's value back.
        Phone.State.S.Jobs.Find(r => r.Info.JobId == "1007").Details.Report.Data.Categories["11"].Questions["202"].Answers["3022"].MinValidation = 5;
        using var device = UkReport();
        var screen = device.Do("tap Specials", "tap Menu", "tap Specials", "type q2comment Only a menu board", "tap submitButton");
        // The dialog names the question by its category and number.
        Assert.Contains("dialog \"Unvalidated Question\": \"Category Arrival Question 2 answer is invalid.", screen);
    }

    [Fact]
    public void SubmittedReportReturnsToTheJob()
    {
        using var device = UkReport();
        var screen = device.Run("tap submitButton");
        Assert.StartsWith("== ActiveJobDetailActivity", screen);
        Assert.Contains("toast: You have successfully sent your report.", screen);
        Assert.Contains("statusText TextView \"Submitted\"", screen);
    }

    [Fact]
    public void UnansweredQuestionStopsTheSubmit()
    {
        using var device = Phone.Boot(out _);
        // The NY shopper logs in through the "loginintl" locale entry, and row 1 of the active
        // jobs is opened.
        device.Do("tap localeSpinner", "menu loginintl", "type usernameInput ny.shopper", "type passwordInput ny-pass-1", "tap logintBtn", "row active_jobs_listview 1", "tap buttonLabel");
        var screen = device.Run("tap submitButton");
        Assert.Contains("dialog \"Unanswered Question\": \"You haven't answered question number 1. Please answer all questions and apply again.\"", screen);
        Assert.Contains("0 0: Question 1 | Were you greeted within two minutes?", screen);
        // Dismissing the dialog and going back leaves the job in the Visited state.
        Assert.Contains("statusText TextView \"Visited\"", device.Do("dialog 0", "back"));
    }

    [Fact]
    public void SpokenCommentGoesIntoTheQuestionsComment()
    {
        using var device = UkReport();
        // The mic tap opens the speech-recognition intent, and "say" hands the spoken text back to
        // the app.
        Assert.Contains("another app is open: android.speech.action.RECOGNIZE_SPEECH", device.Run("tap micImage"));
        Assert.Contains("0 0: Question 1 | Were you greeted within two minutes? | [x] Yes | [ ] No | Friendly staff", device.Run("say Friendly staff"));
    }

    /// <summary>An auditor's new job, on its details screen with the first question answered Yes.</summary>
    static Device NewAuditJob()
    {
        var device = Phone.Boot(out _);
        device.Do("tap localeSpinner", "menu loginusclient", "type usernameInput uk.client", "type passwordInput client-pass-1", "tap logintBtn", "tap createJobButton",
            "row create_job_data_listview 0", "row create_job_data_listview 0", "tap master_selection_next_button", "tap create_job_submit_button", "row expandableListView1 0", "tap Yes");
        return device;
    }

    [Fact]
    public void PhotoOnACommentIsKeptAndCanBeDeleted()
    {
        using var device = NewAuditJob();
        var screen = device.Do("tap photoImage", "menu photo_menu_take_photo", "snap", "tap photoImage");
        Assert.Contains("photo_menu_delete_photo \"Delete photo\"", screen);
        // The photo is stored as a report_*_imageData file in the device's data folder; Single
        // fails if none or several exist.
        var saved = Directory.GetFiles(Leviathan.Droid.FileManager.path, "report_*_imageData").Single();
        Assert.Contains("data:image/png;base64,", File.ReadAllText(saved));
        device.Run("menu photo_menu_delete_photo");
        // Deleting the photo also removes its file.
        Assert.False(File.Exists(saved));
    }
}
