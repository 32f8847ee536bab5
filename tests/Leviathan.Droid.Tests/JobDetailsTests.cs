/*
 * Tests the screens reached from the job list: applying for a job, requesting one, making an
 * offer, passing certification and accreditation, and using the map. Open finds a named job's row
 * index in the screen dump with a regex, so the tests do not depend on where the job sits in the
 * list.
 */
using System.Text.RegularExpressions;
using Android.Device;
using Xunit;

/// <summary>Each test puts the seed's jobs back, so a job taken here leaves the other tests' job lists as seeded.</summary>
public class JobDetailsTests : IDisposable
{
    /// <summary>
    /// Runs after each test, so jobs taken or requested here do not stay taken.
    /// </summary>
    public void Dispose() => Phone.ResetJobs();

    /// <summary>Opens the details of the available job named <paramref name="name"/> from the job list, wherever it is listed.</summary>
    static string Open(Device device, string name, string list = "available_jobs_listview") =>
        device.Run($"row {list} " + Regex.Match(device.Run("screen"), $@"(\d+): {Regex.Escape(name)} \|").Groups[1].Value);

    [Fact]
    public void ApplyAfterReadingTheNotesTakesTheJobOnThePickedDate()
    {
        using var device = Phone.Boot(out _);
        device.LogIn();
        var screen = Open(device, "Station Cafe");
        Assert.StartsWith("== JobDetailActivity \"Job Details\"", screen);
        Assert.Contains("detail_node_description_text TextView \"£20.00\"", screen);
        // Accepting is refused until the assignment notes have been opened.
        Assert.Contains("toast: Please read assignment notes first", device.Run("tap acceptButton"));
        // The notes link leaves the app as a VIEW intent rather than opening in the app's own
        // viewer.
        Assert.Contains("(to another app: android.intent.action.VIEW https://example.com/notes/1005.pdf)", device.Run("tap pdfLinkText"));
        // Row 1 of the dates list picks the Feb 04 2027 window, which the selection text then
        // shows.
        Assert.Contains("selectionText TextView \"Feb 04 2027 07:00 - 11:00\"", device.Run("row availableDatesListLayout 1"));
        screen = device.Run("tap acceptButton");
        Assert.StartsWith("== JobListActivity", screen);
        Assert.Contains("toast: Application Successful", screen);
        // The lazy group skips any rows after the list header until a Station Cafe row with the
        // picked date appears, whatever its index.
        Assert.Matches(@"active_jobs_listview ListView\n(.*\n)*? +\d: Station Cafe \| Feb 04 2027", screen);
    }

    [Fact]
    public void RequestedJobAwaitsApproval()
    {
        using var device = Phone.Boot(out _);
        device.LogIn();
        // This job offers "Request" instead of "Apply".
        Assert.Contains("acceptButton Button \"Request\"", Open(device, "Quay Bar"));
        Assert.Contains("toast: Application Successful", device.Run("tap acceptButton"));
        // Reopening the job after the request shows the button disabled and awaiting approval.
        Assert.Contains("acceptButton Button \"Request Awaiting Approval\" (disabled)", Open(device, "Quay Bar"));
    }

    [Fact]
    public void OfferOnAUsShopIsSubmittedAndPending()
    {
        using var device = Phone.Boot(out _);
        device.Do("tap localeSpinner", "menu loginus", "type usernameInput us.shopper", "type passwordInput us-pass-1", "tap logintBtn");
        var screen = Open(device, "Gas Station");
        Assert.Contains("We'll reimburse your first purchase up to $5.00 (Snack)", screen);
        screen = device.Do("tap make_offer_button", "type make_offer_amount_edit_text 15", "tap makeOfferSubmitButton");
        Assert.Contains("make_offer_pending_title TextView \"Offer Submitted\"", screen);
        // The dump writes line breaks inside a text as \n, hence the doubled backslash. The typed
        // offer of 15 is shown as 15.00.
        Assert.Contains("You have already submitted an offer for this shop\\nYou offered 15.00", screen);
        Assert.DoesNotContain("make_offer_button", screen);
    }

    [Fact]
    public void CertificationIsSavedFailedOnceThenPassedAndTheJobCanBeTaken()
    {
        using var device = Phone.Boot(out _);
        device.LogIn();
        Assert.Contains("acceptButton Button \"Take Certification Test Now\"", Open(device, "Cafe Roma"));
        var screen = device.Do("tap acceptButton", "tap q1a2");
        Assert.StartsWith("== CertificationActivity \"Certification Test\"", screen);
        // Submit stays disabled while only the first question is answered.
        Assert.Contains("submitButton Button \"Submit Your Answers\" (disabled)", screen);
        Assert.Contains("toast: Certification answers saved.", device.Do("tap q2a2", "menu action_save_icon"));
        // With answer a2 on both questions, the test is failed.
        Assert.Contains("toast: You did not pass the certification test.", device.Run("tap submitButton"));
        // Changing the first answer to a1 passes the test and returns to the details screen with
        // "Apply".
        screen = device.Do("tap q1a1", "tap submitButton");
        Assert.StartsWith("== JobDetailActivity", screen);
        Assert.Contains("acceptButton Button \"Apply\"", screen);
    }

    [Fact]
    public void AccreditationAsksForEveryAnswerThenLetsTheShopperApply()
    {
        using var device = Phone.Boot(out _);
        device.LogIn();
        var screen = device.Do("row available_jobs_listview 0", "tap acceptButton", "tap sendAnswersButton");
        Assert.StartsWith("== JobDetailActivity \"Accreditation\"", screen);
        // Sending with nothing answered names the first unanswered question.
        Assert.Contains("dialog \"Question Not Answered\": \"Question 1 is not selected. We cannot send your application without all questions answered.\"", screen);
        // Answering the second question "n" fails the test, and the answers are sent again after
        // "q1y" below.
        Assert.Contains("toast: Sorry, you have failed the test. Please take the test again.", device.Do("dialog 0", "tap q0y", "tap q1n", "tap sendAnswersButton"));
        screen = device.Do("tap q1y", "tap sendAnswersButton");
        Assert.StartsWith("== JobDetailActivity \"Job Details\"", screen);
        Assert.Contains("acceptButton Button \"Apply\"", screen);
    }

    [Fact]
    public void MapShowsThePinsAndATappedPinOpensItsJob()
    {
        using var device = Phone.Boot(out _);
        device.LogIn();
        var screen = device.Run("menu action_map_item");
        Assert.Contains("action_map_item \"List\"", screen);
        // Map pins are dumped as "index: title (lat, lon) icon"; the index is taken from the dump
        // for the marker command.
        var pin = Regex.Match(screen, @"(\d+): The Red Lion \(51.514, -0.108\) PinPub").Groups[1].Value;
        var greenPin = Regex.Match(screen, @"(\d+): Corner Shop \(51.518, -0.072\) GreenPinRetail").Groups[1].Value;
        Assert.Contains("detailTitleText TextView \"The Red Lion\"", device.Run("marker " + pin));
        // The green pin marks an active job, so it opens the active job screen instead of the job
        // details.
        Assert.StartsWith("== ActiveJobDetailActivity", device.Do("back", "marker " + greenPin));
    }
}
