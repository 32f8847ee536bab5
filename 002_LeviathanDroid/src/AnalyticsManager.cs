/*
 * Builds the screen names and AnalyticEvent values that the activities hand to GAService. String
 * constants name the screens, the With* and For* helpers decorate one name with a locale, a submit
 * suffix or an auditor prefix, and each event method fills an AnalyticEvent from a category, an
 * action and a label. Enum values reach the text only through ToString, so renaming an enum member
 * or changing a constant changes what is reported.
 */
using Leviathan.Core.BL.Managers;

namespace Leviathan.Droid
{
    /// <summary>
    /// Screen names and events for GAService. Names are plain text; the With*/For* helpers add
    /// a part to a name, e.g. WithSubmit(Login) gives "Login - Submit".
    /// </summary>
    public static class AnalyticsManager
    {
        /// <summary>
        /// Each member's name becomes the action of GetCameraEvent; CameraSelection names become
        /// its label, e.g. (Receipt, Gallery) gives category "Camera", action "Receipt", label
        /// "Gallery".
        /// </summary>
        public enum CameraPage { Receipt, CommentText, Paperpush, Audit, FileExpenses }

        public enum CameraSelection { Camera, Gallery, Take, Picture, PhotoLibrary }

        /// <summary>
        /// The step's name starts the action text of GetJobEvent.
        /// </summary>
        public enum JobStep { FileExpenses }

        /// <summary>
        /// Screen names as reported; they are also combined by the helpers below, so they should
        /// stay free of the " - " separator.
        /// </summary>
        public const string Login = "Login";
        public const string ForgottenPassword = "Forgotten Password";
        public const string LanguageSelection = "Language Selection";
        public const string UserProfile = "User Profile";
        public const string CreateArea = "Create Area";
        public const string CustomerSupport = "Customer Support";
        public const string Receipt = "Receipt";
        public const string ImageUpload = "Image Upload";
        public const string FileExpenses = "File Expenses";
        public const string RescheduleAssignment = "Reschedule Assignment";
        public const string CancelAssignment = "Cancel Assignment";
        public const string CPISign = "CPI Sign";
        public const string EditGuests = "Edit Guests";
        public const string RegisterAboutYou = "Register About You";
        public const string RegisterAboutYou2 = "Register About You 2";
        public const string RegisterSpelling = "Register Spelling";
        public const string RegisterGrammar = "Register Grammar";
        public const string RegisterComprehension = "Register Comprehension";
        public const string RegisterSuccess = "Register Success";
        public const string CreateJobLocation = "Create Job Location";
        public const string CreateJobProfile = "Create Job Profile";
        public const string CreateJobGuests = "Create Job Guests";
        public const string CreateJobDescription = "Create Job Description";
        public const string CreateJobSuccess = "Create Job Success";
        public const string JobList = "Job List";
        public const string AuditJobDetail = "Audit Job Detail";

        /// <summary>
        /// The locale is appended through its enum name, e.g. WithLocale(Login, ELocale.UK) gives
        /// "Login - UK".
        /// </summary>
        public static string WithLocale(string screenName, ELocale locale) => screenName + " - " + locale;

        public static string WithSubmit(string screenName) => screenName + " - Submit";

        /// <summary>
        /// The auditor prefix goes in front, e.g. ForAuditor(AuditJobDetail) gives "Auditor - Audit
        /// Job Detail".
        /// </summary>
        public static string ForAuditor(string screenName) => "Auditor - " + screenName;

        public static AnalyticEvent GetCameraEvent(CameraPage page, CameraSelection selection) => new AnalyticEvent("Camera", page.ToString(), selection.ToString());

        /// <summary>
        /// The category here is the plain Login name, while WrongLoginEvent's category carries the
        /// locale.
        /// </summary>
        public static AnalyticEvent RegionChangedEvent(ELocale locale) => new AnalyticEvent(Login, "Region Changed", locale.ToString());

        public static AnalyticEvent WrongLoginEvent(ELocale locale, string username) => new AnalyticEvent(WithLocale(Login, locale), "Wrong Login", username);

        public static AnalyticEvent GetMenuOpenedEvent(ELocale locale) => new AnalyticEvent("Menu", "Opened", locale.ToString());

        public static AnalyticEvent GetCustomerSupportSentEvent(string subject) => new AnalyticEvent(CustomerSupport, "Sent", subject);

        public static AnalyticEvent JobReleasedEvent(string jobID, ELocale locale) => new AnalyticEvent(WithLocale("Job", locale), "Released", jobID);

        /// <summary>
        /// The action names the step and its outcome, e.g. "FileExpenses Success"; the label is
        /// the job.
        /// </summary>
        public static AnalyticEvent GetJobEvent(string jobID, JobStep step, EAccreditationAnswer result, ELocale locale, bool isAuditor)
        {
            // Auditor events drop the locale: the category is "Auditor - Job" rather than e.g.
            // "Job - UK".
            string category = isAuditor ? ForAuditor("Job") : WithLocale("Job", locale);
            // Step and result are joined by one space through their enum names, e.g. FileExpenses
            // and Success give "FileExpenses Success".
            return new AnalyticEvent(category, step + " " + result, jobID);
        }
    }
}
