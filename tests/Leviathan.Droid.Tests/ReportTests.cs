using Android.Device;
using Xunit;

/// <summary>A report's questions on the stand-in device: comments by speech and by camera.</summary>
public class ReportTests
{
    /// <summary>An auditor's new job, on its details screen with the first question answered Yes.</summary>
    static Device NewAuditJob()
    {
        var device = Phone.Boot(out _);
        device.Do("tap localeSpinner", "menu loginusclient", "type usernameInput uk.client", "type passwordInput client-pass-1", "tap logintBtn", "tap createJobButton",
            "row create_job_data_listview 0", "row create_job_data_listview 0", "tap master_selection_next_button", "tap create_job_submit_button", "row expandableListView1 0", "tap Yes");
        return device;
    }

    [Fact]
    public void SpokenCommentGoesIntoTheQuestionsComment()
    {
        using var device = NewAuditJob();
        Assert.Contains("another app is open: android.speech.action.RECOGNIZE_SPEECH", device.Run("tap micImage"));
        Assert.Contains("0 0: Question 1 | Were you greeted within two minutes? | [x] Yes | [ ] No | Friendly staff", device.Run("say Friendly staff"));
    }

    [Fact]
    public void PhotoOnACommentIsKeptAndCanBeDeleted()
    {
        using var device = NewAuditJob();
        var screen = device.Do("tap photoImage", "menu photo_menu_take_photo", "snap", "tap photoImage");
        Assert.Contains("photo_menu_delete_photo \"Delete photo\"", screen);
        var saved = Directory.GetFiles(Leviathan.Droid.FileManager.path, "report_*_imageData").Single();
        Assert.Contains("data:image/png;base64,", File.ReadAllText(saved));
        device.Run("menu photo_menu_delete_photo");
        Assert.False(File.Exists(saved));
    }
}
