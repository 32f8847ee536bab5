/*
 * Tests the partner portal reached through the app: log-in, language change, log-out, forgot
 * password, PDF download and a silent log-in on the next start. LogIn picks the portal from the
 * locale spinner's menu and submits the credentials. The restart test boots a second time on the
 * first run's data directory.
 */
using Android.Device;
using Xunit;

/// <summary>The partner portal (DALVIREN) through its stand-in: log-in and forgot password in the app's hidden web view, the portal screen.</summary>
public class PartnerPortalTests
{
    /// <summary>
    /// The default password is the portal user's seeded one, and a test passes another to reach the
    /// failure path.
    /// </summary>
    static string LogIn(Device device, string password = "partner-pass-1") =>
        device.Do("tap localeSpinner", "menu loginkfw", "type usernameInput partner.user", "type passwordInput " + password, "tap logintBtn");

    [Fact]
    public void PortalUserLogsInChangesLanguageAndLogsOut()
    {
        using var device = Phone.Boot(out _);
        var screen = LogIn(device);
        Assert.StartsWith("== DalvirenActivity", screen);
        Assert.Contains("/portal/SecuredZone/Mobile/HomePage.aspx \"Partner Portal\"", screen);
        // The language is changed from the home menu, and the menu is opened again so the label
        // can be read in German.
        screen = device.Do("menu home", "tap btn_language", "tap germanLanguage", "back", "menu home");
        Assert.Contains("btn_language TextView \"Sprache\"", screen);
        // Logging out returns to the app's log-in screen.
        Assert.StartsWith("== LoginActivity", device.Run("tap logoutButton"));
    }

    [Fact]
    public void WrongPortalPasswordShowsTheAppsMessage()
    {
        using var device = Phone.Boot(out _);
        var screen = LogIn(device, "wrong");
        Assert.StartsWith("== LoginActivity", screen);
        // A refused portal log-in stays on the log-in screen and shows the app's own message.
        Assert.Contains("alertTextView TextView \"E-Mail or password incorrect, please try again.\"", screen);
    }

    [Fact]
    public void ForgotPasswordSendsTheEMailThroughThePortalPage()
    {
        using var device = Phone.Boot(out _);
        var screen = device.Do("tap localeSpinner", "menu loginkfw", "tap forgotPasswordText", "type eMailView/val partner.user@example.com", "tap buttonLabel");
        Assert.Contains("successTextView RobotoTextView \"Your password has been sent to partner.user@example.com.\"", screen);
        // The server records the address the reset mail went to, which confirms the request went
        // through the portal page.
        Assert.Contains("partner.user@example.com", Phone.State.PortalMails);
    }

    [Fact]
    public void PdfLinkDownloadsTheFileAndTheAppOpensItThroughPdfProvider()
    {
        using var device = Phone.Boot(out _);
        LogIn(device);
        var screen = device.Run("link Statement.pdf");
        Assert.Contains("toast: Downloading file", screen);
        // The viewer line gives the file name, type, size and leading bytes of the downloaded
        // file.
        Assert.Contains("(PDF viewer: Statement.pdf, application/pdf, 603 bytes, %PDF-1.4)", screen);
    }

    [Fact]
    public void NextStartLogsTheSavedPortalUserInSilently()
    {
        string dataDir;
        using (var device = Phone.Boot(out _))
        {
            // The data directory is captured after Boot, so the second start can reuse the one
            // that holds this log-in.
            dataDir = Environment.GetEnvironmentVariable("ANDROID_DATA_DIR");
            LogIn(device);
        }
        // A new start of the app: nothing of the last run is in memory.
        typeof(Leviathan.Droid.StaticHelper).GetField("_locale", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, Leviathan.Core.BL.Managers.ELocale.None);
        // The screen right after booting is already the portal, with no log-in steps.
        using (Phone.Boot(out var screen, dataDir))
        {
            Assert.StartsWith("== DalvirenActivity", screen);
            Assert.Contains("/portal/SecuredZone/Mobile/HomePage.aspx \"Partner Portal\"", screen);
        }
    }
}
