/*
 * Drives the Android app on an in-process Device with text commands and checks the screen text
 * each command returns, against a LeviathanServer running on a loopback port. Phone starts that
 * server when the test assembly loads and points the app at it through environment variables. It
 * also boots a device over a storage folder and chains commands into one call. Each test in
 * DeviceJobsTests boots its own device, logs in through the locale popup and asserts on the screen
 * string. All tests share the one server and its state, so some tests change seeded values and
 * restore them afterwards.
 */
using System.Runtime.CompilerServices;
using Android.Device;
using Leviathan.Server;
using Xunit;

// The app keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the server stand-in on a free loopback port before anything reads ServerConnection; boots the app on a device over a storage folder.</summary>
public static class Phone
{
    /// <summary>
    /// The static initialiser starts the server once per process, and every later read returns that
    /// same running app.
    /// </summary>
    public static readonly Microsoft.AspNetCore.Builder.WebApplication Server = StartServer();

    /// <summary>
    /// Runs as the assembly loads, so the server's real address is in the environment before any
    /// test or app code runs; the discard only forces the static field to initialise.
    /// </summary>
    [ModuleInitializer]
    internal static void StartFirst() => _ = Server;

    static Microsoft.AspNetCore.Builder.WebApplication StartServer()
    {
        var app = LeviathanServer.Start("http://127.0.0.1:0");
        // Both bases end in a slash, and the portal one in /portal/ to match the routes that
        // MapPortal registers under "portal/".
        Environment.SetEnvironmentVariable("LEVIATHAN_API_URL", app.Urls.First() + "/");
        Environment.SetEnvironmentVariable("LEVIATHAN_PORTAL_URL", app.Urls.First() + "/portal/");
        return app;
    }

    /// <summary>The server stand-in's state.</summary>
    public static LeviathanServer State => (LeviathanServer)Server.Services.GetService(typeof(LeviathanServer));

    /// <summary>Puts the seed's jobs back on the server stand-in, after a test that changes them.</summary>
    public static void ResetJobs() => State.S.Jobs = new LeviathanServer(Path.Combine(AppContext.BaseDirectory, "seed.json")).S.Jobs;

    /// <summary>A started device over the given storage folder, or a new empty one; <paramref name="screen"/> is the first screen.</summary>
    public static Device Boot(out string screen, string dataDir = null)
    {
        // One folder feeds both FileManager.path and ANDROID_DATA_DIR. A null dataDir makes a
        // fresh temp folder, so the device starts with nothing stored. Passing the folder of an
        // earlier boot reuses its saved files.
        Environment.SetEnvironmentVariable("ANDROID_DATA_DIR", Leviathan.Droid.FileManager.path = dataDir ?? Directory.CreateTempSubdirectory("android-data").FullName);
        // The device is built from the assembly that holds MainActivity.
        var device = new Device(typeof(Leviathan.Droid.MainActivity).Assembly);
        // Start returns the text of the first screen shown.
        screen = device.Start();
        return device;
    }

    /// <summary>Runs the commands in turn and returns the screen after the last.</summary>
    public static string Do(this Device device, params string[] commands)
    {
        // With no commands the result stays the empty string.
        var screen = "";
        // Each command's screen overwrites the last one, so only the final screen is returned.
        foreach (var command in commands) screen = device.Run(command);
        return screen;
    }

    /// <summary>
    /// The defaults are the UK shopper's credentials; the sequence opens the locale popup and picks
    /// its "loginuk" entry before typing them.
    /// </summary>
    public static string LogIn(this Device device, string user = "uk.shopper", string password = "uk-pass-1") =>
        device.Do("tap localeSpinner", "menu loginuk", "type usernameInput " + user, "type passwordInput " + password, "tap logintBtn");
}

public class DeviceJobsTests
{
    [Fact]
    public void FirstStartOpensTheLogInScreen()
    {
        using var device = Phone.Boot(out var screen);
        Assert.StartsWith("== LoginActivity", screen);
        Assert.Contains("logintBtn RobotoButton \"LOG IN\"", screen);
    }

    [Fact]
    public void LogInOpensTheJobListAndTheNextStartGoesStraightThere()
    {
        // Read back from the environment because Boot(out _) chose a temp folder itself.
        string dataDir;
        using (var device = Phone.Boot(out _))
        {
            dataDir = Environment.GetEnvironmentVariable("ANDROID_DATA_DIR");
            Assert.Contains("popup: loginuk \"UK Shopper\"", device.Run("tap localeSpinner"));
            var screen = device.Do("menu loginuk", "type usernameInput uk.shopper", "type passwordInput uk-pass-1", "tap logintBtn");
            Assert.StartsWith("== JobListActivity", screen);
            Assert.Contains("0: Corner Shop", screen);
        }
        // The second boot reuses the first boot's folder, so the stored login skips the log-in
        // screen.
        using (Phone.Boot(out var again, dataDir)) Assert.StartsWith("== JobListActivity", again);
    }

    [Fact]
    public void WrongPasswordAndEmptyFieldsShowTheirMessages()
    {
        using var device = Phone.Boot(out _);
        // The empty user name is reported first; the password message appears only once a user
        // name is typed.
        Assert.Contains("alertTextView TextView \"Enter E-Mail.\"", device.Do("tap localeSpinner", "menu loginuk", "tap logintBtn"));
        Assert.Contains("alertTextView TextView \"Enter Password\"", device.Do("type usernameInput uk.shopper", "tap logintBtn"));
        var screen = device.Do("type passwordInput wrong", "tap logintBtn");
        Assert.StartsWith("== LoginActivity", screen);
        Assert.Contains("alertTextView TextView \"E-Mail or password incorrect, please try again.\"", screen);
    }

    [Fact]
    public void RegisterGoesThroughTheSixPages()
    {
        using var device = Phone.Boot(out _);
        var screen = device.Do("tap localeSpinner", "menu loginuk", "tap signUpText");
        Assert.StartsWith("== RegisterActivity \"About You\"", screen);
        // A spinner's line gives its selected value and then each option with its index, which is
        // the index that "pick" takes.
        Assert.Contains("register_options Spinner = \"United Kingdom\" (0 United Kingdom | 1 Ireland | 2 United States)", screen);
        Assert.Contains("(0 Greater London | 1 West Yorkshire)", screen);
        Assert.Contains("toast: First Name can't be empty", device.Run("tap btn_next"));
        // "pick ... 0" selects Greater London, the first county listed above.
        screen = device.Do("type register_first_name/inputView Zoe", "type register_last_name/inputView Park", "type register_email/inputView zoe.park@example.com",
            "type register_postcode/inputView N1 9GU", "type register_address1_input 4 Canal Walk", "type register_town/inputView London",
            "pick register_county_view/register_options 0", "tap btn_next");
        Assert.Contains("register_terms_checkbox CheckBox", screen);
        // The pick values are option indexes; the terms checkbox must be ticked before Next is
        // tapped.
        screen = device.Do("type register_phone/inputView 020 7946 0999", "type register_birth_day_input 12", "type register_birth_month_input 05",
            "type register_birth_year_input 1990", "pick register_gender/register_options 1", "pick register_distance/register_options 3",
            "type register_password/inputView secret-pass-9", "tap register_terms_checkbox", "tap btn_next");
        Assert.StartsWith("== RegisterActivity \"Spelling\"", screen);
        Assert.Contains("0: Which is spelled correctly? | [ ] receive | [ ] recieve", screen);
        // Next stays disabled until an answer on the page is tapped.
        Assert.Contains("generic_button Button \"Next\" (disabled)", screen);
        Assert.StartsWith("== RegisterActivity \"Grammar\"", device.Do("tap receive", "tap generic_button"));
        // Both answers are tapped before Next; the assertion checks only that the Comprehension
        // page follows.
        Assert.StartsWith("== RegisterActivity \"Comprehension\"", device.Do("tap They was late.", "tap They were late.", "tap generic_button"));
        screen = device.Do("tap Tea", "tap generic_button");
        Assert.StartsWith("== RegisterActivity \"Finish!\"", screen);
        Assert.Contains("textview_title TextView \"Application Successful\"", screen);
    }

    [Fact]
    public void ForgotPasswordSendsOnlyToAKnownAddress()
    {
        using var device = Phone.Boot(out _);
        // Submit is disabled while the e-mail field is empty.
        Assert.Contains("buttonLabel RobotoButton \"Submit\" (disabled)", device.Do("tap localeSpinner", "menu loginuk", "tap forgotPasswordText"));
        // An address unknown to the server gives a toast; the seed's uk.shopper address then
        // succeeds.
        Assert.Contains("toast: The e-mail does not match our records.", device.Do("type eMailView/val nobody@example.com", "tap buttonLabel"));
        var screen = device.Do("type eMailView/val uk.shopper@example.com", "tap buttonLabel");
        Assert.Contains("successCheckmarkClick RobotoTextView \"Successfully Submitted\"", screen);
        Assert.Contains("valText TextView \"uk.shopper@example.com\"", screen);
    }

    [Fact]
    public void GermanChangesTheTextsOnScreen()
    {
        using var device = Phone.Boot(out _);
        device.LogIn();
        // Before the switch, the radio button's own label is English and unchecked.
        Assert.Contains("germanLanguage RadioButton \"German\" [ ]", device.Run("menu drawer_language_button"));
        var screen = device.Run("tap germanLanguage");
        Assert.StartsWith("== LanguageActivity \"Sprache\"", screen);
        // After the tap, the same id shows a German label and is checked, so the labels themselves
        // are re-read.
        Assert.Contains("germanLanguage RadioButton \"Deutsch\" [x]", screen);
        screen = device.Run("back");
        Assert.StartsWith("== JobListActivity", screen);
        Assert.Contains("available_jobs_title TextView \"Verfügbare Aufträge\"", screen);
    }

    [Fact]
    public void ShopperJobListShowsTheServersAvailableAndActiveJobs()
    {
        using var device = Phone.Boot(out _);
        var screen = device.LogIn();
        Assert.Contains("0: The Red Lion | Jan 12 2027 | 2 Fleet Street, London", screen);
        // List rows follow their list's line, indented by eight spaces. Matching the newline and
        // indent checks that Corner Shop is row 0 of the active list and not of the available one.
        Assert.Contains("active_jobs_listview ListView\n        0: Corner Shop", screen);
    }

    [Fact]
    public void AuditorSeesTheAuditJobsAndReachesNewAuditJob()
    {
        using var device = Phone.Boot(out _);
        var screen = device.Do("tap localeSpinner", "menu loginusclient", "type usernameInput uk.client", "type passwordInput client-pass-1", "tap logintBtn");
        Assert.StartsWith("== JobListActivity \"Audits\"", screen);
        // In an expandable list a row is written as group then child, so "1 0" is group 1, child
        // 0.
        Assert.Contains("1 0: 4001 | Leeds Central", screen);
        Assert.Contains("audit_waves_listview ExpandableListView\n        0: Winter", screen);
        screen = device.Run("tap createJobButton");
        Assert.StartsWith("== CreateJobActivity", screen);
        Assert.Contains("0: Leeds Central", screen);
    }

    [Fact]
    public void NewAuditJobOpensItsDetailsAndSavesItsAnswers()
    {
        using var device = Phone.Boot(out _);
        device.Do("tap localeSpinner", "menu loginusclient", "type usernameInput uk.client", "type passwordInput client-pass-1", "tap logintBtn", "tap createJobButton");
        // Row 0 of create_job_data_listview is picked twice, once at each selection step, before
        // Next and Submit.
        var screen = device.Do("row create_job_data_listview 0", "row create_job_data_listview 0", "tap master_selection_next_button", "tap create_job_submit_button");
        Assert.StartsWith("== AuditJobDetailActivity", screen);
        Assert.Contains("detail_node_description_text TextView \"1 Boar Lane, Leeds\"", screen);
        Assert.Contains("guestText ShowMoreTextView \"Guest One\"", screen);
        screen = device.Do("row expandableListView1 0", "tap Yes", "tap saveButton");
        Assert.Contains("toast: You have successfully saved your report.", screen);
        Assert.Contains("0 0: Question 1 | Were you greeted within two minutes? | [x] Yes", screen);
        Assert.Contains("0 0: 1 - Bar audit - Leeds Central", device.Run("back"));
    }

    [Fact]
    public void AuditorWithTheUSDateFormatGivesAnAfternoonTimeInTwelveHourForm()
    {
        // The seeded user is changed on the shared server before booting, so the app sees the US
        // format when it logs in.
        var settings = Phone.State.S.Users.Find(u => u.Username == "uk.client").AuditSettings;
        settings.DateFormat = "US";
        try
        {
            using var device = Phone.Boot(out _);
            var screen = device.Do("tap localeSpinner", "menu loginusclient", "type usernameInput uk.client", "type passwordInput client-pass-1", "tap logintBtn", "tap createJobButton",
                "row create_job_data_listview 0", "row create_job_data_listview 0", "tap master_selection_next_button", "type hour_edittext 3", "type minute_edittext 30");
            // The toggle is tapped only when the screen does not already show PM.
            if (!screen.Contains("AMPMToggle Button \"PM\""))
                device.Run("tap AMPMToggle");
            Assert.StartsWith("== AuditJobDetailActivity", device.Run("tap create_job_submit_button"));
            // 3:30 PM must be stored as hour 15. The job is read back from FileManager's saved
            // created jobs under the key "401", and Single fails unless exactly one was saved.
            Assert.Equal(15, DateTimeOffset.Parse(Leviathan.Droid.FileManager.GetAllCreatedJobs("401").Result.Single().ShopperDate).Hour);
        }
        finally { settings.DateFormat = "UK"; }
    }

    [Fact]
    public void ProfileChangesAreSavedAndReadBack()
    {
        using var device = Phone.Boot(out _);
        device.LogIn();
        var screen = device.Run("menu drawer_profile_button");
        Assert.Contains("field_title_text_name_text TextView \"Amy Hill\"", screen);
        Assert.Contains("toast: Saved", device.Do("type user_profile_activity_telephone_clickable/field_title_text_input_text_input 020 7946 0999", "tap user_profile_activity_submit_button"));
        // Reopening the profile loads the saved number back into its field.
        Assert.Contains("EditText \"020 7946 0999\"", device.Run("menu drawer_profile_button"));
    }

    [Fact]
    public void AddedAreaIsListedOnTheProfile()
    {
        using var device = Phone.Boot(out _);
        device.LogIn();
        var screen = device.Do("menu drawer_profile_button", "tap user_profile_activity_add_area_button", "type etNameInput Work", "type etPostalInput LS1 4AP", "pick add_area_distance_spinner 2", "tap btnSave");
        Assert.StartsWith("== UserProfileActivity", screen);
        Assert.Contains("my_area_item_area_name TextView \"Work\"", screen);
    }

    [Fact]
    public void SupportMessageReachesTheServer()
    {
        using var device = Phone.Boot(out _);
        device.LogIn();
        var screen = device.Do("menu drawer_support_button", "pick supportSpinner 1", "type message Where do I park?", "tap supportSend");
        Assert.Contains("toast: Your message has been sent.", screen);
        // Checks that the message arrived in the server's Feedback list, not just the toast.
        Assert.Contains(Phone.State.S.Feedback, f => f.Message == "Where do I park?");
    }
}
