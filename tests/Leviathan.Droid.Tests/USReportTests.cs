/*
 * Drives a simulated phone through text commands and checks both the returned screen dumps and the
 * server's state. Each test gets its own device, logged in and sitting on the US shopper's active
 * assignment. Tests share one server state, so Dispose restores the jobs and empties the uploads
 * after each test.
 */
using Android.Device;
using Leviathan.Server;
using Xunit;

/// <summary>A US assignment's report, images and receipts, from its row on the job list against the server stand-in; each test puts the seed's jobs and images back.</summary>
public class USReportTests : IDisposable
{
    /// <summary>
    /// Shared server state that persists across tests, which is why Dispose has to reset it.
    /// </summary>
    static LeviathanServer Server => Phone.State;

    /// <summary>
    /// xUnit disposes the class after every test, so one test's submitted status or upload never
    /// reaches the next; the image test's Assert.Single relies on Uploads starting empty.
    /// </summary>
    public void Dispose()
    {
        Phone.ResetJobs();
        Server.S.Uploads.Clear();
    }

    /// <summary>The US shopper's assignment 2002 on the active job screen.</summary>
    static Device Assignment()
    {
        var device = Phone.Boot(out _);
        // Commands run in order: the locale is chosen before the credentials are typed, and the
        // final command opens row 0 of the active job list.
        device.Do("tap localeSpinner", "menu loginus", "type usernameInput us.shopper", "type passwordInput us-pass-1", "tap logintBtn", "row active_jobs_listview 0");
        return device;
    }

    [Fact]
    public void ReportGoesThroughItsSectionsToTheSummaryAndIsSubmitted()
    {
        using var device = Assignment();
        // Each call returns a text dump of the resulting screen, headed by "== " and the activity
        // name.
        var screen = device.Do("tap reportButtonLayout/buttonLabel", "tap Yes", "type textField1 A friendly hello at the door", "tap buttonNext");
        Assert.StartsWith("== USReportActivity \"Service\"", screen);
        Assert.Contains("3: Staff on duty", screen);
        screen = device.Do("type textField1 3", "tap buttonNext");
        Assert.StartsWith("== USReportActivity \"Summary\"", screen);
        Assert.Contains("0: Arrival | OK\n    1: Service | OK", screen);
        Assert.Contains("reportEndTitle TextView \"Report Complete\"", screen);
        // Tapping row 0 of the summary jumps back to Arrival, so two Next taps are needed to reach
        // the Summary again, where the button now reads Submit For Review.
        Assert.StartsWith("== USReportActivity \"Arrival\"", device.Run("row listView1 0"));
        Assert.Contains("buttonNext Button \"Submit For Review\"", device.Do("tap buttonNext", "tap buttonNext"));
        screen = device.Run("tap buttonNext");
        Assert.StartsWith("== ActiveJobDetailActivity", screen);
        Assert.Contains("toast: You have successfully sent your report.", screen);
        Assert.Equal("Submitted", Server.S.Jobs.Find(r => r.Info.JobId == "2002").Info.AssignmentStatus);
    }

    [Fact]
    public void ASectionsMistakeKeepsItBackWithItsMessageUntilSpeechMendsIt()
    {
        using var device = Assignment();
        // "Too short" has 9 characters, one below the minimum of 10, so Arrival fails and the
        // screen stays on it.
        var screen = device.Do("tap reportButtonLayout/buttonLabel", "type textField1 Too short", "tap buttonNext");
        Assert.StartsWith("== USReportActivity \"Arrival\"", screen);
        Assert.Contains("0: An answer is required | Were you greeted?", screen);
        Assert.Contains("The minimum number of characters allowed in the explanation is 10. You've entered 9 characters.", screen);
        Assert.Contains("dialog \"Unanswered fields!\": \"Not all the required fields are filled. Please fill them in and try again.\"", screen);
        // Dialog button 0 dismisses the message, and speech appends to the existing text, giving
        // 27 characters, which passes.
        screen = device.Do("dialog 0", "tap Yes", "tap mic_Icon", "say and very friendly");
        Assert.Contains("| Too short and very friendly |", screen);
        Assert.StartsWith("== USReportActivity \"Service\"", device.Run("tap buttonNext"));
    }

    [Fact]
    public void AnImageIsUploadedFromTheGalleryAndLinkedToAQuestionAndUnlinked()
    {
        // A 4×3 bitmap is saved as a JPEG in the data directory so the "gallery front.jpg" command
        // can pick it.
        var picture = Android.Graphics.Bitmap.CreateBitmap(4, 3, Android.Graphics.Bitmap.Config.Argb8888);
        using var device = Assignment();
        using (var file = File.Create(Path.Combine(Android.OS.Environment.DataDirectory.AbsolutePath, "front.jpg")))
            picture.Compress(Android.Graphics.Bitmap.CompressFormat.Jpeg, 90, file);
        Assert.Contains("imagesGridView GridView\n      0:", device.Do("tap uploadImagesButtonLayout/buttonLabel", "tap photoDoneButton", "gallery front.jpg"));
        var image = Assert.Single(Server.S.Uploads);
        Assert.Equal("front.jpg", image.Name);
        Assert.Contains("0: Store front\n      1: Receipt", device.Run("menu usImageToggleButtonID"));
        var screen = device.Do("row questionsListView 0", "row galleryGridView 0");
        Assert.Contains("0: Receipt", screen);
        Assert.DoesNotContain("Store front", screen);
        // These assertions read the upload record captured earlier, so linking must update that
        // same object.
        Assert.True(image.Linked);
        Assert.Equal("IMG_FRONT", image.DBColumnName);
        // Selecting row 0 in the all-questions view removes the link, and Store front shows up
        // again among the unlinked questions.
        Assert.Contains("0: Store front\n      1: Receipt", device.Do("tap ALL QUESTIONS", "row questionsListView 0", "tap UNLINKED QUESTIONS"));
        Assert.False(image.Linked);
    }

    [Fact]
    public void AReceiptTakenWithTheCameraIsUploadedAndTheButtonShowsItDone()
    {
        using var device = Assignment();
        Assert.Contains("tv_line_receipt_message RobotoTextView \"Successfully uploaded\"", device.Do("tap receiptButtonLayout/buttonLabel", "tap iv_line_receipt_receipt", "menu item_image_chooser_camera", "snap"));
        Assert.Equal("Yes", Server.S.Jobs.Find(r => r.Info.JobId == "2002").Info.Receipt1);
        // Going back shows the job screen, where the receipt button's label has changed to Review
        // Receipts.
        Assert.Contains("receiptButtonLayout LinearLayout\n      buttonLabel Button \"Review Receipts\"", device.Run("back"));
    }
}
