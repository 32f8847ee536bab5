/*
 * Drives the Android app's active job screen through a scripted device. Each test boots the app
 * with Phone.Boot and sends text commands: Do takes several commands in order and Run takes one.
 * Both return a screen dump, whose lines give a view id, its type and its text. Most tests log in
 * with device.LogIn, while the two CPI and PDF tests log in through UsShopper. Dispose calls
 * Phone.ResetJobs, so every test starts from the seeded rows.
 */
using Android.Device;
using Xunit;

/// <summary>The active job screen, opened from a row of the job list, against the server stand-in; each test puts the seed's jobs back.</summary>
public class ActiveJobTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test and disposes it afterwards, so the jobs are put
    /// back after every test.
    /// </summary>
    public void Dispose() => Phone.ResetJobs();

    /// <summary>
    /// The locale is picked from the spinner's menu before the credentials are typed, so the log-in
    /// goes out under the US entry.
    /// </summary>
    static Device UsShopper()
    {
        var device = Phone.Boot(out _);
        device.Do("tap localeSpinner", "menu loginus", "type usernameInput us.shopper", "type passwordInput us-pass-1", "tap logintBtn");
        return device;
    }

    [Fact]
    public void ConfirmingTheVisitOpensTheReportStep()
    {
        using var device = Phone.Boot(out _);
        device.LogIn();
        // Row 1 is a job whose visit dates all lie in the future, so it cannot be confirmed yet;
        // "back" returns to the list before row 0 is opened.
        Assert.Contains("visitDatesWarningText TextView \"Job cannot be done yet, all visit dates are in the future.\"", device.Run("row active_jobs_listview 1"));
        device.Do("back", "row active_jobs_listview 0", "tap Yes, I have visited the location", "tap visitDatesRadioGroup/Dec 10 2026");
        var screen = device.Run("tap visitDateButton");
        Assert.Contains("dialog \"Visit Submitted Sucessfully\": \"You have successfully submitted your visit date.\"", screen);
        Assert.Contains("statusText TextView \"Visited\"", screen);
        Assert.Contains("buttonLabel Button \"Show Me The Report\"", screen);
        // Once the visit has been submitted, the date button no longer appears on the screen.
        Assert.DoesNotContain("visitDateButton", screen);
    }

    [Fact]
    public void AFailReasonNotListedNeedsItsText()
    {
        using var device = Phone.Boot(out _);
        device.LogIn();
        // The "Not Available" reason needs its "Please Specify" text. With that text left empty,
        // the submit is refused and the status stays "Assigned".
        device.Do("row active_jobs_listview 0", "tap No, I could not visit the location", "tap visitDatesRadioGroup/Dec 10 2026", "tap Not Available");
        var screen = device.Run("tap visitDateButton");
        Assert.Contains("toast: Please Specify can't be empty", screen);
        Assert.Contains("statusText TextView \"Assigned\"", screen);
    }

    [Fact]
    public void AFailedVisitLetsTheJobClose()
    {
        using var device = Phone.Boot(out _);
        device.LogIn();
        // "dialog 0" answers the dialog that the submit opens, and only after that does the status
        // read "Failed".
        var screen = device.Do("row active_jobs_listview 0", "tap No, I could not visit the location", "tap visitDatesRadioGroup/Dec 10 2026", "tap Closed", "tap visitDateButton", "dialog 0");
        Assert.Contains("statusText TextView \"Failed\"", screen);
        screen = device.Run("tap closeButton");
        Assert.StartsWith("== JobListActivity", screen);
        Assert.Contains("toast: Job Closed", screen);
    }

    [Fact]
    public void RescheduleMovesTheJobToTheChosenDate()
    {
        using var device = Phone.Boot(out _);
        device.LogIn();
        // Row 1 is Station Kiosk, which is rescheduled here to the Jun 05 2030 option.
        var screen = device.Do("row active_jobs_listview 1", "tap rescheduleButton", "tap rescheduleRadioGroup/Jun 05 2030", "tap rescheduleSubmitButton");
        Assert.Contains("toast: You have successfully rescheduled this job.", screen);
        Assert.DoesNotContain("rescheduleButton", screen);
        // Back on the list, the same row now shows the new date.
        Assert.Contains("1: Station Kiosk | Jun 05 2030", device.Run("back"));
    }

    [Fact]
    public void CancelReleasesTheJob()
    {
        using var device = Phone.Boot(out _);
        device.LogIn();
        // The cancel form's Submit button stays disabled until a reason such as "Illness" is
        // tapped.
        Assert.Contains("submitCancelButton Button \"Submit\" (disabled)", device.Do("row active_jobs_listview 0", "tap cancelButton"));
        var screen = device.Do("tap Illness", "tap submitCancelButton");
        Assert.StartsWith("== JobListActivity", screen);
        Assert.Contains("toast: You have successfully cancelled this job.", screen);
        // Corner Shop is listed again with its seeded date, this time outside the active list.
        Assert.Contains("1: Corner Shop | Dec 10 2026", screen);
        // The indentation in the expected text ties row 0 directly to the active list's header, so
        // the remaining active job has moved up to the first row.
        Assert.Contains("active_jobs_listview ListView\n        0: Station Kiosk", screen);
    }

    [Fact]
    public void SigningTheCpiShowsItSigned()
    {
        using var device = UsShopper();
        // For the US shopper, row 1 is assignment 2003, which still needs its CPI reviewed and
        // signed.
        Assert.Contains("buttonLabel Button \"Review & Sign CPI\"", device.Run("row active_jobs_listview 1"));
        var screen = device.Run("tap cpiButtonLayout/buttonLabel");
        Assert.StartsWith("== CpiActivity \"CPI Information\"", screen);
        Assert.Contains("I, Ben Cole, agree to keep the details of assignment 2003 confidential.", screen);
        screen = device.Do("tap signatureButton", "type signature Ben Cole", "tap submitCancelButton");
        Assert.Contains("cpiSigned TextView \"CPI Signed\"", screen);
        Assert.Contains("userNameAccepted TextView \"Ben Cole\"", screen);
        // After the job screen is reopened with "back", the CPI button now reads "Review CPI".
        Assert.Contains("cpiButtonLayout LinearLayout\n      buttonLabel Button \"Review CPI\"", device.Run("back"));
    }

    [Fact]
    public void TheAssignmentDetailsShowAndItsPdfOpensInTheViewer()
    {
        using var device = UsShopper();
        // Row 0 is the US shopper's job 2002, and its "Will Do Date" detail is checked directly
        // under its label.
        Assert.Contains("\"Will Do Date\"\n    detail_node_description_text TextView \"Jan 08 2027\"", device.Run("row active_jobs_listview 0"));
        var screen = device.Run("tap pdfLinkText");
        Assert.Contains("(PDF viewer: 2002.pdf, application/pdf, ", screen);
        // The byte count between these two parts is not fixed, so the viewer line is asserted in
        // two pieces.
        Assert.Contains(" bytes, %PDF-1.4)", screen);
    }
}

