/*
 * Supplies every piece of user-facing text for the app, mostly as properties and small methods
 * that look up a prefixed message id in one NGettext catalog when they are read. SetCatalog must
 * run before any lookup, because all catalog-based members dereference the shared static catalog,
 * which starts out null. Swapping the catalog raises LanguageChanged, and since nothing is cached,
 * a re-read after that event yields the new language. Many audit labels pass through Localise, so
 * a non-empty label from the auditor configuration replaces the translated default.
 * Locale-dependent members choose between two ids, and a few methods build jQuery login scripts
 * with escaped values instead of translated text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Humanizer;
using System.Reflection;
using System.IO;
using NGettext;
using NGettext.Loaders;

namespace Leviathan.Core.BL.Managers
{
	/// <summary>
	/// Static holder for the app's text. Nearly every member calls Catalog.GetString on each
	/// access, so results follow whichever catalog was set most recently. Keys carry a screen
	/// prefix such as GENERAL_ or JOB_LIST_, and NGettext returns the key itself when the loaded
	/// .mo file has no entry for it.
	/// </summary>
	public static class StringManager
    {
		/// <summary>
		/// The one shared translation source for every lookup below. It stays null until SetCatalog
		/// runs, so reading any catalog-backed member before then throws a NullReferenceException.
		/// </summary>
		private static Catalog Catalog;

        /// <summary>
        /// Raised after the catalog is replaced, so that screens can re-read their labels. Because
        /// the members compute their text on each access, re-reading is enough to pick up the new
        /// language.
        /// </summary>
        public static event Action LanguageChanged;

        /// <summary>
        /// Loads a compiled gettext .mo stream as the active catalog and then notifies subscribers.
        /// The order matters: the event fires only after the new catalog is assigned, so handlers
        /// that read strings see the new language rather than the old one.
        /// </summary>
        public static void SetCatalog(Stream moFileStream)
        {
			Catalog = new Catalog(new MoLoader(moFileStream));
            // The null-conditional call makes it harmless to set a catalog when nothing has
            // subscribed yet. Handlers run synchronously before SetCatalog returns.
            LanguageChanged?.Invoke();
        }

        /// <summary>
        /// Chooses between a translated default and a label from the auditor configuration. The
        /// second argument wins whenever it is non-null and non-empty. For example, a configured
        /// "Site Visits" replaces the translated "Audits", but a missing configuration (null) or an
        /// empty label ("") falls back to the catalog text.
        /// </summary>
        private static string Localise(string defaultText, string localizedText)
        {
            if (!string.IsNullOrEmpty(localizedText))
            {
                return localizedText;
            }
            return defaultText;
        }

        #region Common
        /// <summary>
        /// Picks the login field caption by locale. US uses the Shopper ID wording, AUS and NZ
        /// share the Username wording, and every other locale value, including UK and NY, falls to
        /// the e-mail wording in the default branch.
        /// </summary>
        public static string GetUsernameHint(ELocale locale)
        {
            switch (locale)
            {
                case ELocale.US:
                    return Catalog.GetString("GENERAL_Shopper ID");
                case ELocale.AUS:
                case ELocale.NZ:
                    return Catalog.GetString("GENERAL_Username");
                default:
                    return Catalog.GetString("GENERAL_E-Mail");
            }
        }

        /// <summary>
        /// The UK-or-NY test used throughout this class separates the "job" wording from the
        /// "assignment"/"shop" wording that every other locale gets. The same split decides the nav
        /// bar titles below.
        /// </summary>
        public static string GetNavBarActiveJobDetailsTitle(ELocale locale)
        {
            return locale == ELocale.UK || locale == ELocale.NY ? Catalog.GetString("ACTIVE_JOB_DETAIL_Active Job Details") : Catalog.GetString("ACTIVE_JOB_DETAIL_Assignment Details");
        }

        public static string GetNavBarJobDetailsTitle(ELocale locale)
        {
            return locale == ELocale.UK || locale == ELocale.NY ? Catalog.GetString("JOB_DETAIL_Job Details") : Catalog.GetString("JOB_DETAIL_Shop Details");
        }

        public static string GetAvailableJobsName(ELocale locale, bool fullCaps)
        {
            // The translation is chosen first and then optionally upper-cased, so the upper-casing
            // applies to the translated text, not to the key.
            var returnValue = locale == ELocale.UK || locale == ELocale.NY ? Catalog.GetString("JOB_LIST_Available Jobs") : Catalog.GetString("JOB_LIST_Available Shops");
            // ToUpperInvariant uses culture-independent casing rules, so the result does not
            // depend on the device's current culture.
            return fullCaps ? returnValue.ToUpperInvariant() : returnValue;
        }

        public static string GetActiveJobsName(ELocale locale, bool fullCaps)
        {
            var returnValue = locale == ELocale.UK || locale == ELocale.NY ? Catalog.GetString("JOB_LIST_Active Jobs") : Catalog.GetString("JOB_LIST_Assignments");
            return fullCaps ? returnValue.ToUpperInvariant() : returnValue;
        }

        /// <summary>
        /// An audit list uses the Audits title, which a configured main-page title can replace. A
        /// non-audit list always gets the fixed translated app title, with no configuration
        /// override.
        /// </summary>
        public static string GetListNavBarTitle(bool isAudit)
        {
            if (isAudit)
            {
                return Localise(Catalog.GetString("GENERAL_Audits"), AuditorConfiguration.Get?.InterfaceLabels?.AuditMainPageTitle);
            }
            return Catalog.GetString("GENERAL_Eyes:On");
        }

        /// <summary>
        /// A plain mutable field rather than a catalog lookup. It is neither translated nor
        /// refreshed by SetCatalog, and any code can reassign it.
        /// </summary>
        public static string ApplicationName = "Eyes:On";

		#region Navigation Bar Text(s)

		/// <summary>
		/// The expression-bodied properties in this class are evaluated on every read, so each
		/// access performs a fresh catalog lookup.
		/// </summary>
		public static string NavBarSummaryTitle => Catalog.GetString("GENERAL_Summary");

        /// <summary>
        /// Audit-configurable title: the configured report page title wins when it is non-empty,
        /// otherwise the translated "Report" is used.
        /// </summary>
        public static string NavBarReportTitle { get { return Localise(Catalog.GetString("GENERAL_Report"), AuditorConfiguration.Get?.InterfaceLabels?.AuditReportPageTitle); } }

        public static string NavBarCpiTitle => Catalog.GetString("ACTIVE_JOB_DETAIL_CPI Information");

        public static string NavBarAddAreaTitle => Catalog.GetString("ADD_AREA_Add Area");

        public static string NavBarAuditDetailTitle { get { return Localise(Catalog.GetString("AUDIT_JOB_DETAIL_Audit Job Details"), AuditorConfiguration.Get?.InterfaceLabels?.AuditJobDetailsPageTitle); } }

        public static string NavBarGuestsTitle { get { return Localise(Catalog.GetString("EDIT_GUEST_Guests"), AuditorConfiguration.Get?.InterfaceLabels?.AuditEditGuestsPageTitle); } }

        public static string NavBarFileExpensesTitle { get { return Localise(Catalog.GetString("FILE_EXPENSES_File Expenses"), AuditorConfiguration.Get?.InterfaceLabels?.AuditExpensesPageTitle); } }

        public static string NavBarForgottenPasswordTitle => Catalog.GetString("FORGOT_PASSWORD_Forgotten Password?");

        public static string NavBarCreateJobTitle { get { return Localise(Catalog.GetString("CREATE_JOB_Create Job"), AuditorConfiguration.Get?.InterfaceLabels?.AuditCreateJobPageTitle); } }

        public static string NavBarCustomerSupportTitle { get { return Localise(Catalog.GetString("GENERAL_Customer Support"), AuditorConfiguration.Get?.InterfaceLabels?.AuditSupportPageTitle); } }

        /// <summary>
        /// Same UK/NY split: those locales get the accreditation wording and the rest get the
        /// screening wording.
        /// </summary>
        public static string GetNavBarAccreditationTitle(ELocale locale)
        {
            return locale == ELocale.UK || locale == ELocale.NY ? Catalog.GetString("JOB_DETAIL_Accreditation") : Catalog.GetString("JOB_DETAIL_Screening");
        }

        public static string NavBarCertificationTitle => Catalog.GetString("JOB_DETAIL_Certification Test");

        public static string CERT_DETAIL_Title => Catalog.GetString("JOB_DETAIL_Shopper certification");

        public static string CERT_DETAIL_Details => Catalog.GetString("JOB_DETAIL_Description");

        public static string CERT_DETAIL_Pdf_Link => Catalog.GetString("JOB_DETAIL_Manual PDF");

        public static string AvailableDatesTitle => Catalog.GetString("JOB_DETAIL_Available Dates");

        /// <summary>
        /// Active-job variant: outside UK/NY the ID is labelled as an assignment. GetJobIDTitle
        /// below labels it as a shop instead, while both share the same UK/NY key.
        /// </summary>
        public static string GetActiveJobIDTitle(ELocale locale)
        {
            return locale == ELocale.UK || locale == ELocale.NY ? Catalog.GetString("JOB_DETAIL_Job ID") : Catalog.GetString("JOB_DETAIL_Assignment ID");
        }

        public static string GetJobIDTitle(ELocale locale)
        {
            return locale == ELocale.UK || locale == ELocale.NY ? Catalog.GetString("JOB_DETAIL_Job ID") : Catalog.GetString("JOB_DETAIL_Shop ID");
        }

        /// <summary>
        /// Selects the label for the job-type row on the active-job screen, using the same UK/NY
        /// split between job and assignment wording.
        /// </summary>
        public static string GetActiveJobTypeTitle(ELocale locale)
        {
            return locale == ELocale.UK || locale == ELocale.NY ? Catalog.GetString("ACTIVE_JOB_DETAIL_Job Type") : Catalog.GetString("ACTIVE_JOB_DETAIL_Assignment Type");
        }

		/// <summary>
		/// The embedded \n is part of the lookup key, so the .mo entry must contain the same line
		/// break for a translation to be found.
		/// </summary>
		public static string LoginRegisterLinkTextTwoLines => Catalog.GetString("LOGIN_No account yet?\nRegister as a Mystery Shopper here.");
		#endregion
		#region Toasts

		#region Audit
		/// <summary>
		/// Shown while jobs are being prepared for upload. The configured preparing label overrides
		/// it when non-empty.
		/// </summary>
		public static string AuditUploadPreparingJobsMessage { get { return Localise(Catalog.GetString("JOB_LIST_Preparing Jobs. Please wait..."), AuditorConfiguration.Get?.InterfaceLabels?.AuditMainJobsPreparingLabel); } }

        /// <summary>
        /// The job number is formatted into the translated pattern first, and Localise then decides
        /// the final text. A non-empty configured label therefore replaces the whole message, and
        /// that label does not include the job ID.
        /// </summary>
        public static string GetAuditUploadPreparingJobMessage(int jobID)
        {
            return Localise(Catalog.GetString("JOB_LIST_Preparing your answers for job number {0}. Please wait...", jobID), AuditorConfiguration.Get?.InterfaceLabels?.AuditMainJobsPreparingAnswersLabel);
        }

        public static string GetAuditUploadUploadingJobMessage(int jobID)
        {
            return Localise(Catalog.GetString("JOB_LIST_Uploading your answers for job number {0}. Please wait...", jobID), AuditorConfiguration.Get?.InterfaceLabels?.AuditMainJobsUploadingAnswersLabel);
        }

        /// <summary>
        /// The pattern uses {1} before {0}, so the arguments keep their meaning whatever order a
        /// translation puts them in. For jobID 42 and imageNumber 3 the English text reads
        /// "Uploading your video number 3 for job number 42".
        /// </summary>
        public static string GetAuditUploadUploadingVideosMessage(int jobID, int imageNumber)
        {
            return Localise(Catalog.GetString("JOB_LIST_Uploading your video number {1} for job number {0}. Please wait...", jobID, imageNumber), AuditorConfiguration.Get?.InterfaceLabels?.AuditMainJobsUploadingVideoLabel);
        }

        /// <summary>
        /// Works like the video variant: {0} is the job and {1} the image index. A non-empty
        /// configured uploading-image label replaces the formatted text completely.
        /// </summary>
        public static string GetAuditUploadUploadingImagesMessage(int jobID, int imageNumber)
        {
            return Localise(Catalog.GetString("JOB_LIST_Uploading your image number {1} for job number {0}. Please wait...", jobID, imageNumber), AuditorConfiguration.Get?.InterfaceLabels?.AuditMainJobsUploadingImageLabel);
        }

        /// <summary>
        /// Shown when every job in an upload batch succeeded. The configured all-uploaded label can
        /// replace it.
        /// </summary>
        public static string AuditAllUploadedSuccessfullyToast { get { return Localise(Catalog.GetString("JOB_LIST_All of your jobs uploaded successfully"), AuditorConfiguration.Get?.InterfaceLabels?.AuditMainAllJobsUploadedLabel); } }

        /// <summary>
        /// Partial-success message with no configuration override. For example, successCount 3 and
        /// totalCount 5 give "3 out of your 5 jobs uploaded successfully."
        /// </summary>
        public static string GetAuditSomeUploadedSuccessfullyToast(int successCount, int totalCount) 
        {
			return Catalog.GetString("JOB_LIST_{0} out of your {1} jobs uploaded successfully.", successCount, totalCount);
        }
        public static string AuditNetworkChangedInvalidSessionToast => Catalog.GetString("JOB_LIST_Your session timed out. Please log in again to continue.");

        #endregion

        #region List

        /// <summary>
        /// Empty-list text for the available tab, split on UK/NY between "jobs" and "shops".
        /// </summary>
        public static string GetListNoAvailableJobsWarningText(ELocale locale)
        {
            return locale == ELocale.UK || locale == ELocale.NY ? Catalog.GetString("JOB_LIST_No jobs available around your location.") : Catalog.GetString("JOB_LIST_No shops available around your location.");
        }

        /// <summary>
        /// Empty-list text for the active tab, split on UK/NY between "active jobs" and
        /// "assignments".
        /// </summary>
        public static string GetListNoActiveJobsWarningText(ELocale locale)
        {
            return locale == ELocale.UK || locale == ELocale.NY ? Catalog.GetString("JOB_LIST_You don't have any active jobs.") : Catalog.GetString("JOB_LIST_You don't have any assignments.");
        }

        #endregion

        #region Active Job/Assignment Detail

        public static string String_Visit_Date => Catalog.GetString("ACTIVE_JOB_DETAIL_Visiting Date");

        public static string Rejection_Reasons => Catalog.GetString("ACTIVE_JOB_DETAIL_Rejection Reasons");

        #endregion

        #region Add Area

        public static string AreasConnectionErrorToast => Catalog.GetString("JOB_LIST_Connection problems, Areas could not be loaded.");

        /// <summary>
        /// Unit words used by AreasCurrentLocation to pluralise the radius.
        /// </summary>
        public static string Mile => Catalog.GetString("ADD_AREA_mile");
        public static string Mile_Plural => Catalog.GetString("ADD_AREA_miles");

        /// <summary>
        /// Picks the unit by count: miles == 1 appends the singular word, and any other value,
        /// including 0, appends the plural word. The unit is appended straight after the formatted
        /// text with no separator added here, so any space must come from the translation of the
        /// pattern.
        /// </summary>
        public static string AreasCurrentLocation(int miles) => Catalog.GetString("JOB_LIST_Current location {0}", miles) + (miles == 1 ? Mile : Mile_Plural);

		#endregion
		#region Audit

		public static string AuditDeletingMessage => Catalog.GetString("JOB_LIST_Deleting Jobs. Please wait...");

        #endregion

        #region General

        public static string FileInUseError => Catalog.GetString("GENERAL_File is in use. Please try again later.");

        #endregion

        #region Job/Shop List Detail

        public static string Will_Do_Date => Catalog.GetString("ACTIVE_JOB_DETAIL_Will Do Date");

        public static string Actual_Shop_Date => Catalog.GetString("ACTIVE_JOB_DETAIL_Actual Shop Date");

        public static string AddressTitle => Catalog.GetString("GENERAL_Address");

        public static string PhoneNumberTitle => Catalog.GetString("GENERAL_Phone Number");

        public static string FeeTitle => Catalog.GetString("JOB_DETAIL_We'll pay you");

        public static string ReimbursementTitle => Catalog.GetString("JOB_DETAIL_We'll reimburse you up to");

        public static string BriefDescriptionTitle => Catalog.GetString("JOB_DETAIL_Brief Description");

        public static string DetailedGuidelinesTitle => Catalog.GetString("JOB_DETAIL_Detailed Guidelines");

        public static string ShopTimeTitle => Catalog.GetString("JOB_DETAIL_Shop Time");

        public static string JobTimeTitle => Catalog.GetString("ACTIVE_JOB_DETAIL_Job Time");

        public static string JobTimeMore => Catalog.GetString("ACTIVE_JOB_DETAIL_Show All");
		#endregion
		#region Audit

		public static string LocationNameTitle { get { return Localise(Catalog.GetString("AUDIT_JOB_DETAIL_Location Name"), AuditorConfiguration.Get?.InterfaceLabels?.AuditJobDetailsLocationNameLabel); } }

        public static string LocationAddressTitle { get { return Localise(Catalog.GetString("AUDIT_JOB_DETAIL_Location Address"), AuditorConfiguration.Get?.InterfaceLabels?.AuditJobDetailsLocationAddressLabel); } }

        public static string LocationDescriptionTitle { get { return Localise(Catalog.GetString("AUDIT_JOB_DETAIL_Location Description"), AuditorConfiguration.Get?.InterfaceLabels?.AuditJobDetailsLocationDescriptionLabel); } }

        public static string ProfileNameTitle { get { return Localise(Catalog.GetString("AUDIT_JOB_DETAIL_Questionnaire Name"), AuditorConfiguration.Get?.InterfaceLabels?.AuditJobDetailsQuestionnaireNameLabel); } }

        public static string SchemeNameTitle { get { return Localise(Catalog.GetString("AUDIT_JOB_DETAIL_Scheme Name"), AuditorConfiguration.Get?.InterfaceLabels?.AuditJobDetailsSchemeNameLabel); } }

        public static string GuestTitle { get { return Localise(Catalog.GetString("AUDIT_JOB_DETAIL_Guests"), AuditorConfiguration.Get?.InterfaceLabels?.AuditJobDetailsGuestsLabel); } }
        #endregion
        #region General

        public static string ClientNameTitle => Catalog.GetString("GENERAL_Client");

        public static string CertificationTitle => Catalog.GetString("GENERAL_Certification");
		#endregion
		#region Job Detail

		/// <summary>
		/// Fills two placeholders. {0} becomes "accreditation" or "screening" and {1} becomes "job"
		/// or "shop", both decided by the same UK/NY test. Each inner word is translated
		/// separately, so translators must handle grammar agreement within the outer pattern.
		/// </summary>
		public static string GetApplyAccrediationHint(ELocale locale)
        {
            return Catalog.GetString("JOB_DETAIL_Answer {0} questions to apply for this {1}", locale == ELocale.UK || locale == ELocale.NY ? Catalog.GetString("GENERAL_accreditation") : Catalog.GetString("GENERAL_screening"), locale == ELocale.UK || locale == ELocale.NY ? Catalog.GetString("GENERAL_job") : Catalog.GetString("GENERAL_shop"));
        }

        public static string ReadAssignmentNotes => Catalog.GetString("GENERAL_Please read assignment notes first");

		#endregion
		#region Audit

		#region NewJobDetail

		/// <summary>
		/// With no hidden guests (leftItem 0) the button shows the configurable "Edit Guests"
		/// caption. Otherwise it shows the overflow text, for example leftItem 4 gives "And 4
		/// more... Show All", and that text has no configuration override.
		/// </summary>
		public static string GetEditGuestButtonText(int leftItem)
        {
            return leftItem == 0 ? Localise(Catalog.GetString("AUDIT_JOB_DETAIL_Edit Guests"), AuditorConfiguration.Get?.InterfaceLabels?.AuditJobDetailsEditGuestsButtonTitle) : Catalog.GetString("AUDIT_JOB_DETAIL_And {0} more... Show All", leftItem);
        }

		#endregion
		#region CreateJob

		/// <summary>
		/// Several create-job labels from here on use Localise, so configured labels from the audit
		/// interface take precedence over the translated defaults.
		/// </summary>
		public static string CreateJobGuestSelectionTitle => Localise(Catalog.GetString("CREATE_JOB_Guests:"), AuditorConfiguration.Get?.InterfaceLabels?.AuditCreateJobSelectedGuestsLabel);

        public static string CreateAuditJobText => Catalog.GetString("JOB_DETAIL_Create Audit Job");

        public static string GetGuestSelectionMoreText(int leftItem)
        {
            return Catalog.GetString("CREATE_JOB_And {0} more", leftItem);
        }

        /// <summary>
        /// A limit of exactly 1 uses a separate singular sentence with no placeholder. Any other
        /// limit formats the plural sentence, so 3 gives "You can only invite 3 guests...".
        /// </summary>
        public static string GetGuestMaximumReachedToast(int guestLimit)
        {
            return guestLimit == 1 ? Catalog.GetString("CREATE_JOB_You can only invite 1 guest. Please unselect one to add this guest.") : Catalog.GetString("CREATE_JOB_You can only invite {0} guests. Please unselect one to add this guest.", guestLimit);
        }

        public static string SelectionLocationTitle => Localise(Catalog.GetString("CREATE_JOB_Location:"), AuditorConfiguration.Get?.InterfaceLabels?.AuditCreateJobSelectedLocationLabel);

        public static string SelectionProfileTitle => Localise(Catalog.GetString("CREATE_JOB_Questionnaire:"), AuditorConfiguration.Get?.InterfaceLabels?.AuditCreateJobSelectedQuestionnaireLabel);

        public static string Step1LocationTitle => Localise(Catalog.GetString("CREATE_JOB_Select Location"), AuditorConfiguration.Get?.InterfaceLabels?.AuditCreateJobSelectLocationTitle);

        public static string Step2ProfileTitle => Localise(Catalog.GetString("CREATE_JOB_Choose questionnaire"), AuditorConfiguration.Get?.InterfaceLabels?.AuditCreateJobChooseQuestionnaireTitle);

        public static string Step3GuestsTitle => Localise(Catalog.GetString("CREATE_JOB_Guests"), AuditorConfiguration.Get?.InterfaceLabels?.AuditCreateJobGuestsTitle);

        public static string StepDescriptionTitle => Localise(Catalog.GetString("CREATE_JOB_Enter Date and Description"), AuditorConfiguration.Get?.InterfaceLabels?.AuditCreateJobDateDescriptionLabel);

        public static string Step4DateTitle => Localise(Catalog.GetString("CREATE_JOB_Select Date"), AuditorConfiguration.Get?.InterfaceLabels?.AuditCreateJobSelectDateTitle);

        /// <summary>
        /// Only UK gets the day-first hint. Every other locale, NY included, gets month-first, and
        /// a configured subtitle replaces either one.
        /// </summary>
        public static string Step4DateSubtitle(ELocale locale)
        {
			return Localise(locale == ELocale.UK ? Catalog.GetString("GENERAL_Day / Month / Year") : Catalog.GetString("GENERAL_Month / Day / Year"), AuditorConfiguration.Get?.InterfaceLabels?.AuditCreateJobSelectDateSubtitle);
        }

        public static string Step4TimeTitle => Localise(Catalog.GetString("CREATE_JOB_Select Time"), AuditorConfiguration.Get?.InterfaceLabels?.AuditCreateJobSelectTimeTitle);

        /// <summary>
        /// Only UK gets the 24-hour hint and all other locales get the 12-hour hint. Like the date
        /// subtitle, this split differs from the UK-or-NY split used elsewhere.
        /// </summary>
        public static string Step4TimeSubtitle(ELocale locale)
        {
            return Localise(locale == ELocale.UK ? Catalog.GetString("GENERAL_24-hour time format") : Catalog.GetString("GENERAL_12-hour time format"), AuditorConfiguration.Get?.InterfaceLabels?.AuditCreateJobSelectTimeSubtitle);
        }

        public static string Step4DescriptionTitle => Localise(Catalog.GetString("GENERAL_Description"), AuditorConfiguration.Get?.InterfaceLabels?.AuditCreateJobDescriptionTitle);

        /// <summary>
        /// Uses the same default key as Step4DescriptionTitle but a different configuration label,
        /// so the title and the input hint can be overridden independently.
        /// </summary>
        public static string DescriptionHint => Localise(Catalog.GetString("GENERAL_Description"), AuditorConfiguration.Get?.InterfaceLabels?.AuditCreateJobDescriptionHint);

        public static string CreateAuditJob => Localise(Catalog.GetString("GENERAL_Continue"), AuditorConfiguration.Get?.InterfaceLabels?.AuditCreateJobButtonTitle);

		#endregion

		public static string InvalidDateToast => Catalog.GetString("GENERAL_Invalid Date");

        public static string JobClosedToast => Catalog.GetString("ACTIVE_JOB_DETAIL_Job Closed");

        public static string VisitSubmitted => Catalog.GetString("ACTIVE_JOB_DETAIL_Visit Submitted Sucessfully");

        public static string ReleaseActiveJobFailedToast => Catalog.GetString("JOB_LIST_Releasing Failed. Please try again later.");

        public static string DeletingFailedToast => Catalog.GetString("JOB_LIST_Deleting Failed. Please try again later.");

        /// <summary>
        /// Success toast after creating an audit job. The configured success label replaces the
        /// translated sentence when it is set.
        /// </summary>
        public static string CreateJobSuccessToast { get { return Localise(Catalog.GetString("CREATE_JOB_You have successfully created a job."), AuditorConfiguration.Get?.InterfaceLabels?.AuditCreateJobSuccessful); } }

        public static string ExpensesSuccessToast { get { return Localise(Catalog.GetString("FILE_EXPENSES_You have successfully filed your expenses."), AuditorConfiguration.Get?.InterfaceLabels?.AuditExpensesSubmittedSuccessfuly); } }

        public static string ImageUploadFailedToast => Catalog.GetString("GENERAL_Upload failed.");

		#endregion
		#endregion
		#region Popups

		#region Error

		public static string ConnectionErrorPopupTitle => Catalog.GetString("GENERAL_Connection Problem");

        public static string ConnectionErrorPopupMessage => Catalog.GetString("GENERAL_Couldn't connect to server. Please check your connection and try again.");

        public static string AuthorizationErrorPopupTitle => Catalog.GetString("GENERAL_Session Expired");

        public static string AuthorizationErrorPopupMessage => Catalog.GetString("GENERAL_Your session has expired. Please log in again.");

        public static string QuestionNotAnsweredPopupTitle => Catalog.GetString("JOB_DETAIL_Question Not Answered");

        /// <summary>
        /// Takes a zero-based index and shows it one-based, so index 0 is reported as "Question 1".
        /// </summary>
        public static string QuestionNotAnsweredPopupMessage(int index)
        {
            return Catalog.GetString("JOB_DETAIL_Question {0} is not selected. We cannot send your application without all questions answered.", index + 1);
        }

        public static string UnexpectedErrorPopupTitle => Catalog.GetString("GENERAL_Unexpected Error");

        public static string UnexpectedErrorPopupMessage => Catalog.GetString("GENERAL_Unexpected Error Occured. Please try again later.");

        public static string AuditCacheErrorPopupMessage => Catalog.GetString("GENERAL_There has been an error connecting, you'll be directed to Login page again.");

        public static string DownloadFailedPopupTitle => Catalog.GetString("GENERAL_Download Failed");

        public static string DownloadFailedPopupMessage => Catalog.GetString("GENERAL_There is a problem with the file. Please contact Customer Support.");

        public static string DownloadFailedPopupMessage2 => Catalog.GetString("GENERAL_File could not be downloaded. Please check your internet connection and try again.");

        public static string SavingFailedPopupTitle => Catalog.GetString("GENERAL_Saving Failed");

        public static string SavingFailedPopupMessage => Catalog.GetString("GENERAL_File could not be saved. Please try again later.");

        public static string InvalidLinkPopupTitle => Catalog.GetString("GENERAL_Invalid Link");

        public static string InvalidLinkPopupMessage => Catalog.GetString("GENERAL_There is a problem with the link. Please contact Customer Support.");

        public static string UnansweredAreasPopupTitle => Catalog.GetString("GENERAL_Unanswered fields!");

        public static string UnansweredAreasPopupMessage => Catalog.GetString("GENERAL_Not all the required fields are filled. Please fill them in and try again.");

		/// <summary>
		/// The popup title is overridden by the expenses image label, the same value that names the
		/// image in the message below.
		/// </summary>
		public static string ImagesNotUploadedPopupTitle { get { return Localise(Catalog.GetString("GENERAL_Image not submitted!"), AuditorConfiguration.Get?.InterfaceLabels?.AuditExpensesImageLabel); } }

        /// <summary>
        /// Builds the message in two steps. First the noun is resolved, using the configured image
        /// label lower-cased (null-safe through ?.) or else the translated "image". That noun then
        /// fills {0}. A label of "Receipt" would therefore appear as "receipt" in the sentence.
        /// </summary>
        public static string ImagesNotUploadedPopupMessage { get { return Catalog.GetString("GENERAL_Not all the {0} are submitted. Please submit all of them and try again.", Localise(Catalog.GetString("FILE_EXPENSES_image"), AuditorConfiguration.Get?.InterfaceLabels?.AuditExpensesImageLabel?.ToLowerInvariant())); } }

		public static string DateNotSelectedPopupTitle => Catalog.GetString("GENERAL_Date not Selected");

        public static string DateNotSelectedPopupMessage => Catalog.GetString("GENERAL_You haven't selected a date. Please select a date and apply again.");

        public static string UnansweredQuestionPopupTitle => Catalog.GetString("GENERAL_Unanswered Question");

        /// <summary>
        /// Unlike QuestionNotAnsweredPopupMessage, the number is inserted exactly as passed,
        /// without adding one.
        /// </summary>
        public static string UnansweredQuestionPopupMessage(int questionNumber)
        {
			return Catalog.GetString("GENERAL_You haven't answered question number {0}. Please answer all questions and apply again.", questionNumber);
        }

        public static string UnvalidatedQuestionPopupTitle => Catalog.GetString("ACTIVE_JOB_DETAIL_Unvalidated Question");

        /// <summary>
        /// {0} takes the category name and {1} the question number, so a caller passes a name and a
        /// number in that order.
        /// </summary>
        public static string UnvalidatedQuestionPopupMessage(string categoryName, int questionNumber)
        {
			return Catalog.GetString("ACTIVE_JOB_DETAIL_Category {0} Question {1} answer is invalid. This might be because you haven't fill the text inputs with minimum character required.", categoryName, questionNumber);
        }

		#endregion
        #region Ok Popup

        #region Accreditation

        public static string ScreeningFailedToast => Catalog.GetString("JOB_DETAIL_Your answers to our screening questions have removed you as a Potential Shopper for this project for the current phase of shopping.");

		public static string AccreditationTryAgainMessage => Catalog.GetString("JOB_DETAIL_Sorry, you have failed the test. Please take the test again.");

        public static string AccreditationBannedPopupTitle => Catalog.GetString("GENERAL_Sorry");

        public static string AccreditationBannedPopupMessage => Catalog.GetString("JOB_DETAIL_You failed to give correct answers three times in a row, you may no longer complete this job.");

		#endregion
		#region JobDetail

		/// <summary>
		/// UK and NY report an application; other locales report an accepted assignment.
		/// </summary>
		public static string GetJobDetailApplySuccessToast(ELocale locale)
        {
            return locale == ELocale.UK || locale == ELocale.NY ? Catalog.GetString("JOB_DETAIL_Application Successful") : Catalog.GetString("JOB_DETAIL_Assignment Accepted.");
        }

        /// <summary>
        /// The test is inverted compared with its neighbours (neither UK nor NY), but the outcome
        /// follows the same split: UK/NY get "Application Failed!" and the rest get "Assignment
        /// failed.".
        /// </summary>
        public static string JobDetailApplyFailedPopupTitle(ELocale locale)
        {
            return locale != ELocale.UK && locale != ELocale.NY ? Catalog.GetString("JOB_DETAIL_Assignment failed.") : Catalog.GetString("JOB_DETAIL_Application Failed!");
        }

        public static string JobDetailApplyFailedPopupMessage => Catalog.GetString("JOB_DETAIL_Your application failed.");

        public static string JobDetailPDFText => Catalog.GetString("JOB_DETAIL_Assignment Notes PDF");

        public static string JobDetailWebScriptText => Catalog.GetString("JOB_DETAIL_Web Script");

		#endregion
		#region LeadConversion

		public static string USJobDetailPDFText => Catalog.GetString("ACTIVE_JOB_DETAIL_Guidelines & Questionnaire");

        public static string PDFUriWrongText => Catalog.GetString("JOB_DETAIL_There is a problem with the file. Please contact Customer Support.");

        public static string ProductTrackingText => Catalog.GetString("ACTIVE_JOB_DETAIL_Open Product Tracking in the Browser");

		#endregion
		#region Audit

		#region Support

		/// <summary>
		/// The support screen labels from here on each have their own configuration override,
		/// falling back to the SUPPORT_ translations.
		/// </summary>
		public static string SupportDescription { get { return Localise(Catalog.GetString("SUPPORT_Send us a message and we will get back to you as soon as possible."), AuditorConfiguration.Get?.InterfaceLabels?.AuditSupportDescriptionLabel); } }

        public static string SupportFromLabel { get { return Localise(Catalog.GetString("SUPPORT_From"), AuditorConfiguration.Get?.InterfaceLabels?.AuditSupportFromLabel); } }

        public static string SupportSubjectLabel { get { return Localise(Catalog.GetString("SUPPORT_Subject"), AuditorConfiguration.Get?.InterfaceLabels?.AuditSupportSubjectLabel); } }

        public static string SupportMessageLabel { get { return Localise(Catalog.GetString("SUPPORT_Message"), AuditorConfiguration.Get?.InterfaceLabels?.AuditSupportMessageLabel); } }

        public static string SupportSendButton { get { return Localise(Catalog.GetString("SUPPORT_Send"), AuditorConfiguration.Get?.InterfaceLabels?.AuditSupportSendButtonTitle); } }

        public static string SupportSuccessToast => Catalog.GetString("SUPPORT_Your message has been sent. Our support team will get in touch shortly.");

        /// <summary>
        /// The default is a literal phone number that does not pass through the catalog, so it is
        /// the same in every language. A non-empty configured support phone number replaces it.
        /// </summary>
        public static string SupportContactNumberString => Localise("+44 20 7946 0000", AuditorConfiguration.Get?.InterfaceLabels?.AuditSupportPhoneNumber);
		#endregion
		#endregion
		#region Default

		public static string Permission_Error_PDF => Catalog.GetString("GENERAL_Because you haven't given permission, we are not able to open the PDF file.");

        public static string Permission_Error_Image => Catalog.GetString("GENERAL_Because you haven't given permission, we are not able to open the image.");

        /// <summary>
        /// The noun in {0} is "jobs" for UK/NY and "shops" otherwise, and it is translated
        /// separately before being formatted in.
        /// </summary>
        public static string GetPermissionErrorLocation(ELocale locale)
        {
            return Catalog.GetString("GENERAL_Since location permissions are denied, we won't be able to show you the proximity of {0}.", locale == ELocale.UK || locale == ELocale.NY ? Catalog.GetString("GENERAL_jobs") : Catalog.GetString("GENERAL_shops"));
        }
        public static string Downloading_Message => Catalog.GetString("GENERAL_Downloading...");
        public static string Downloading_File_Message => Catalog.GetString("GENERAL_Downloading file");

        public static string Contacting_Server_Message => Catalog.GetString("GENERAL_Contacting server. Please wait...");

        public static string Saving_Message => Catalog.GetString("GENERAL_Saving changes. Please wait...");

        public static string Cant_Open_Image => Catalog.GetString("GENERAL_Could not open the image.");

        public static string No_PDF_Viewer_Title => Catalog.GetString("GENERAL_No PDF Viewer");

        public static string No_PDF_Viewer_Message => Catalog.GetString("GENERAL_We tried to open a PDF but failed. Please try again after downloading a pdf viewer to your device.");

        public static string No_Image_Viewer_Title => Catalog.GetString("GENERAL_No Image Viewer");

        public static string No_Image_Viewer_Message => Catalog.GetString("GENERAL_We tried to open an image but failed. Please try again after downloading a image viewer to your device.");

        public static string No_Video_Viewer_Title => Catalog.GetString("GENERAL_No Media Player");

        public static string No_Video_Viewer_Message => Catalog.GetString("GENERAL_We tried to open a video but failed. Please try again after downloading a media player to your phone.");

		#endregion
		#endregion
		#region Dialogs

		#region Buttons

		public static string Us_Picture_Upload_Button_Text => Catalog.GetString("ACTIVE_JOB_DETAIL_Upload Pictures");
        public static string Us_Picture_Upload_Button_Completed_Text => Catalog.GetString("ACTIVE_JOB_DETAIL_Review Pictures");

        public static string Us_EndReport_Title => Catalog.GetString("ACTIVE_JOB_DETAIL_Report Complete");

        public static string Us_EndReport_Continue_Button_Text => Catalog.GetString("ACTIVE_JOB_DETAIL_Continue");

        public static string Us_EndReport_Submit_Button_Text => Catalog.GetString("ACTIVE_JOB_DETAIL_Submit For Review");


        public static string Us_Certification_Submit_Button_Text => Catalog.GetString("ACTIVE_JOB_DETAIL_Submit Your Answers");

        public static string Us_Certification_Take_Text => Catalog.GetString("JOB_DETAIL_Take Certification Test Now");

        public static string CertificationDescription => Catalog.GetString("JOB_DETAIL_Note that you have limited amounts to answer all the questions correctly. Answers to the questions won't be evaluated until the end of the test. You may leave the certification test and return to complete it at a later time.");

        public static string CertificationSavedToast => Catalog.GetString("JOB_DETAIL_Certification answers saved.");

        public static string CertificationSaveFailedToast => Catalog.GetString("JOB_DETAIL_Error occured, answers not saved.");

        /// <summary>
        /// The client name fills {0} in the retry warning, so for a client "Acme" the text ends
        /// with "banned from taking Acme shops.".
        /// </summary>
        public static string GetUsCertificationTryAgainText(string clientName)
        {
            return Catalog.GetString("JOB_DETAIL_You did not pass the certification test. You can try again, however please note, that you can only take this test a few times, before you will be banned from taking {0} shops.", clientName);
        }

        public static string UsCertificationBannedPopupTitle => Catalog.GetString("GENERAL_Sorry");

        public static string GetUsCertificationBannedPopupText(string clientName)
        {
            return Catalog.GetString("JOB_DETAIL_You did not pass the certification test and you cannot retake the test. Please note {0} shops will not be available to you anymore.", clientName);
        }

        public static string GetUsCertificationMustTakeText(string clientName)
        {
            return Catalog.GetString("JOB_DETAIL_You have successfully passed screening. To apply for a {0} shop you are required to pass the following certification test.", clientName);
        }


        public static string GetUsEndReportDescriptionText(string companyName)
        {
            return Catalog.GetString("JOB_DETAIL_You have completed the report, please continue and complete any other steps and submit for review.", companyName);
        }

        public static string GetVideoButtonText(int videoNumber) 
        {
            return Catalog.GetString("JOB_DETAIL_Video {0}", videoNumber);
        }

		#region Register

		public static string Profile_Default_Failed_Toast => Catalog.GetString("SIGNUP_Saving Failed. Please try again later.");

		public static string Leave_Register_Message => Catalog.GetString("REGISTER_If you leave this page, all your progress will be lost. Are you sure you want to leave?");

		public static string Cancel => Catalog.GetString("GENERAL_Cancel");

		public static string Delete => Catalog.GetString("GENERAL_Delete");

		public static string Submit => Catalog.GetString("GENERAL_Submit");

		public static string Leave_Register_Leave_Button => Catalog.GetString("GENERAL_Leave");

		public static string Register_Getting_Counties_Message => Catalog.GetString("USER_PROFILE_Retrieving list of counties. Please wait...");

		public static string Register_TryAgain_Title => Catalog.GetString("GENERAL_Whoops!");

		/// <summary>
		/// Maps the assessment type to a translated word and formats it into the retry message.
		/// </summary>
		public static string GetRegisterTryAgainMessage(EAssesmentType typeEnum)
		{
			// Starts as null so that an enum value outside the three cases leaves it unset. String
			// formatting renders a null argument as an empty string, so the message then contains
			// an empty name.
			string type = null;
			switch (typeEnum)
			{
				case EAssesmentType.Spelling:
					type = Catalog.GetString("REGISTER_spelling");
					break;
				case EAssesmentType.Grammar:
					type = Catalog.GetString("REGISTER_grammar");
					break;
				case EAssesmentType.Comprehension:
					type = Catalog.GetString("REGISTER_comprehension");
					break;
			}
			// The \n\n inside the key is part of the msgid, so translations must be stored under
			// the same text, line breaks included.
			return Catalog.GetString("SIGNUP_Your score wasn't high enough to pass the {0} exercise!\n\nClick next to have another go, but remember you only have one more attempt!", type);
		}

		public static string Next => Catalog.GetString("GENERAL_Next");

		public static string Back => Catalog.GetString("GENERAL_Back");

		public static string Register_Banned_Title => Catalog.GetString("GENERAL_Whoops!");

		/// <summary>
		/// Uses the same type mapping as GetRegisterTryAgainMessage but a different closing
		/// sentence, telling the user that no attempts remain.
		/// </summary>
		public static string GetRegisterBannedMessage(EAssesmentType typeEnum)
		{
			string type = null;
			switch (typeEnum)
			{
				case EAssesmentType.Spelling:
					type = Catalog.GetString("REGISTER_spelling");
					break;
				case EAssesmentType.Grammar:
					type = Catalog.GetString("REGISTER_grammar");
					break;
				case EAssesmentType.Comprehension:
					type = Catalog.GetString("REGISTER_comprehension");
					break;
			}
			return Catalog.GetString("SIGNUP_Your score wasn't high enough to pass the {0} exercise!\n\nYou ran out of attempts, and you can not continue with registering.", type);
		}

		public static string Done => Catalog.GetString("GENERAL_Done");
		#endregion
		#endregion
		#region Reports

		public static string Us_EndReport_Succesfully_Submit_Toast => Catalog.GetString("ACTIVE_JOB_DETAIL_You have successfully sent your report.");

        public static string Us_EndReport_Submit_Failed_Toast => Catalog.GetString("ACTIVE_JOB_DETAIL_Submit failed. Please try again later.");

		/// <summary>
		/// Only this report submit button is configurable; the failure and success texts around it
		/// are plain translations.
		/// </summary>
		public static string Uk_Submit_Report_Button { get { return Localise(Catalog.GetString("ACTIVE_JOB_DETAIL_Submit the Report"), AuditorConfiguration.Get?.InterfaceLabels?.AuditReportSubmitButtonTitle); } }

        public static string Uk_Report_Failed_Toast_Title => Catalog.GetString("GENERAL_Report Failed!");

        public static string Uk_Report_Failed_Toast => Catalog.GetString("ACTIVE_JOB_DETAIL_Your report is not accepted.");

        public static string Report_Succesfully_Submit_Toast => Catalog.GetString("ACTIVE_JOB_DETAIL_You have successfully sent your report.");

        public static string Report_Date_Input => Catalog.GetString("GENERAL_You need to select a date.");

        public static string Closed_Refurbishment_Message => Catalog.GetString("ACTIVE_JOB_DETAIL_Location is closed for refurbishment, please check back later.");

		#endregion
		#region JobDetail
		public static string Show_Questions_Button => Catalog.GetString("JOB_DETAIL_Show me the questions");

        public static string Submit_Answers => Catalog.GetString("JOB_DETAIL_Submit the answers");

        /// <summary>
        /// UK/NY show "Apply" and other locales "Accept Assignment", matching the wording of the
        /// apply success and failure messages above.
        /// </summary>
        public static string GetJobDetailApplyButtonText(ELocale locale)
        {
            return locale == ELocale.UK || locale == ELocale.NY ? Catalog.GetString("GENERAL_Apply") : Catalog.GetString("GENERAL_Accept Assignment");
        }

        public static string JobDetailRequestButtonText => Catalog.GetString("JOB_DETAIL_Request");


        public static string JobDetailRequestPendingButtonText => Catalog.GetString("JOB_DETAIL_Request Awaiting Approval");

		#endregion
		#region Active Job/Assignment Detail

		/// <summary>
		/// Only the UK/NY branch goes through Localise, so the configured show-report caption
		/// affects those locales alone. The other locales always get "Report/Review Shop".
		/// </summary>
		public static string GetShowReportButtonText(ELocale locale)
        {
            return locale == ELocale.UK || locale == ELocale.NY ? Localise(Catalog.GetString("ACTIVE_JOB_DETAIL_Show Me The Report"), AuditorConfiguration.Get?.InterfaceLabels?.AuditJobDetailsShowReportButtonTitle) : Catalog.GetString("ACTIVE_JOB_DETAIL_Report/Review Shop");
        }

        public static string GetShowReportWarningLabelText(ELocale locale)
        {
            return locale == ELocale.UK || locale == ELocale.NY ? Catalog.GetString("ACTIVE_JOB_DETAIL_You need to be at the jobs location to start the report") : Catalog.GetString("ACTIVE_JOB_DETAIL_You need to be at the shop location to start the report");
        }

        public static string Read_More_Button => Catalog.GetString("GENERAL_Read More");

        public static string GetShowReportWarningPopupTitle(ELocale locale)
        {
            return Catalog.GetString("ACTIVE_JOB_DETAIL_Location Warning");
        }

        /// <summary>
        /// Builds the location-restriction warning. The distance parameter is used only for UK/NY;
        /// the other branch returns fixed text and ignores it.
        /// </summary>
        public static string GetShowReportWarningPopupMessage(ELocale locale, int? _distance = null)
        {
            if (locale == ELocale.UK || locale == ELocale.NY)
            {
                // A null distance falls back to 500, so a call without a distance reads "within
                // 500m", and a distance of 200 reads "within 200m".
                var distance = _distance ?? 500;
                return Catalog.GetString("ACTIVE_JOB_DETAIL_This job is location restricted. You can only start filling out the report, if you are within {0}m of the jobs location. Once you have started filling out the report at the location, you can continue from anywhere.\n\nNote: Please make sure your location services are enabled.", distance);
            }
            // The yard figure is part of the key itself, so changing it means changing the msgid
            // and every translation of it.
            return Catalog.GetString("ACTIVE_JOB_DETAIL_This shop is location restricted. You can only start filling out the report, if you are within 550 yards of the jobs location. Once you have started filling out the report at the location, you can continue from anywhere.\n\nNote: Please make sure your location services are enabled.");
        }

        /// <summary>
        /// The inner phrase is chosen by locale and translated before being placed into {0} of the
        /// outer sentence.
        /// </summary>
        public static string GetUpdateAtWebsiteMessage(ELocale locale)
        {
            return Catalog.GetString("ACTIVE_JOB_DETAIL_Please go to the website to {0}.", locale == ELocale.UK || locale == ELocale.NY ? Catalog.GetString("ACTIVE_JOB_DETAIL_update this job") : Catalog.GetString("ACTIVE_JOB_DETAIL_review or update this assignment"));
        }

        public static string Review_CPI => Catalog.GetString("ACTIVE_JOB_DETAIL_Review CPI");

        public static string View_CPI => Catalog.GetString("ACTIVE_JOB_DETAIL_View CPI");

        public static string Review_Sign_CPI => Catalog.GetString("ACTIVE_JOB_DETAIL_Review & Sign CPI");
        /// <summary>
        /// An unsigned CPI shows View; a signed one shows Review. Both texts come from the
        /// properties just above, so they stay in step with them.
        /// </summary>
        public static string GetCpiButtonNotFinishedText(bool cpiSigned)
        {
            if (!cpiSigned)
                return View_CPI;

            return Review_CPI;
        }

        /// <summary>
        /// Once the work is finished, an unsigned CPI offers Review &amp; Sign, while a signed one
        /// still shows Review.
        /// </summary>
        public static string GetCpiButtonFinishedText(bool cpiSigned)
        {
            if (!cpiSigned)
                return Review_Sign_CPI;

            return Review_CPI;
        }

        public static string CPI_Invalid_Data => Catalog.GetString("ACTIVE_JOB_DETAIL_Invalid data, cannot access CPI right now.");

        public static string CPI_Signed => Catalog.GetString("ACTIVE_JOB_DETAIL_CPI Signed");

        public static string CPI_Accepted_By => Catalog.GetString("ACTIVE_JOB_DETAIL_CPI Accepted and Agreed By");

        public static string CPI_User_Name => Catalog.GetString("ACTIVE_JOB_DETAIL_CPI User Name");

        public static string Edit_Report_Button => Catalog.GetString("ACTIVE_JOB_DETAIL_Edit Report");

        public static string Receipt_Button => Catalog.GetString("ACTIVE_JOB_DETAIL_Add Receipts");

        public static string Receipt_Button_Completed => Catalog.GetString("ACTIVE_JOB_DETAIL_Review Receipts");

        public static string Expenses_Warning_Title => Catalog.GetString("ACTIVE_JOB_DETAIL_Please note");

        public static string Expenses_Button { get { return Localise(Catalog.GetString("ACTIVE_JOB_DETAIL_File Expenses"), AuditorConfiguration.Get?.InterfaceLabels?.AuditJobDetailsFileExpensesButtonTitle); } }

        public static string Review_Report_Button { get { return Localise(Catalog.GetString("ACTIVE_JOB_DETAIL_Review Report"), AuditorConfiguration.Get?.InterfaceLabels?.AuditJobDetailsReviewReportButtonTitle); } }

        public static string Review_Expenses_Button { get { return Localise(Catalog.GetString("ACTIVE_JOB_DETAIL_Review Expenses"), AuditorConfiguration.Get?.InterfaceLabels?.AuditJobDetailsReviewExpensesButtonTitle); } }

        public static string Close_Job_Button => Catalog.GetString("ACTIVE_JOB_DETAIL_Close the Job");

        public static string FileExpensesSubmitButton { get { return Localise(Catalog.GetString("FILE_EXPENSES_File Expenses"), AuditorConfiguration.Get?.InterfaceLabels?.AuditExpensesSubmitButtonTitle); } }

        public static string Reschedule_Title => Catalog.GetString("ACTIVE_JOB_DETAIL_Reschedule Assignment");

        public static string Reschedule_Button => Catalog.GetString("ACTIVE_JOB_DETAIL_Reschedule");

        public static string Reschedule_Explanation => Catalog.GetString("ACTIVE_JOB_DETAIL_Please select the date range you would like to reschedule this assignment for.");

        public static string Reschedule_Dates_SubTitle => Catalog.GetString("ACTIVE_JOB_DETAIL_Date Range");

        public static string Reschedule_No_Dates => Catalog.GetString("ACTIVE_JOB_DETAIL_No Dates Available");

        public static string Reschedule_Failed_Toast => Catalog.GetString("ACTIVE_JOB_DETAIL_Rescheduling failed. Please try again later.");
        /// <summary>
        /// The rescheduling and cancelling messages below split on US alone: US gets
        /// "assignment"/"Shop" wording and every other locale, UK and NY included, gets "job"
        /// wording.
        /// </summary>
        public static string GetRescheduleSuccessToast(ELocale locale)
        {
            return locale == ELocale.US ? Catalog.GetString("ACTIVE_JOB_DETAIL_You have successfully rescheduled this assignment.") : Catalog.GetString("ACTIVE_JOB_DETAIL_You have successfully rescheduled this job.");
        }

        public static string GetRescheduleInstructions(ELocale locale)
        {
            return locale == ELocale.US ? Catalog.GetString("ACTIVE_JOB_DETAIL_Please select the date range you would like to reschedule this assignment for.") : Catalog.GetString("ACTIVE_JOB_DETAIL_Please select the date range you would like to reschedule this job for.");
        }

        public static string GetNoReschedulingDates(ELocale locale)
        {
            return locale == ELocale.US ? Catalog.GetString("ACTIVE_JOB_DETAIL_There are no Dates available for Rescheduling this Shop.") : Catalog.GetString("ACTIVE_JOB_DETAIL_There are no Dates available for rescheduling this job.");
        }

        /// <summary>
        /// The US text carries an extra paragraph, with escaped quotes, about reporting closed
        /// locations instead of cancelling. The other locales get the single short sentence.
        /// </summary>
        public static string GetCancelInstructions(ELocale locale)
        {
            return locale == ELocale.US ? Catalog.GetString("ACTIVE_JOB_DETAIL_Please indicate the reason why you would like to cancel this assignment. \n\nIf you attempted this shop at this exact location but found that it was closed, please do NOT cancel this shop but report the situation by using the \"Report Current Shops\" link on the Shopper Website.") : Catalog.GetString("ACTIVE_JOB_DETAIL_Please indicate the reason why you would like to cancel this job.");
        }

        public static string GetCancelSuccessToast(ELocale locale)
        {
            return locale == ELocale.US ? Catalog.GetString("ACTIVE_JOB_DETAIL_You have successfully cancelled this assignment.") : Catalog.GetString("ACTIVE_JOB_DETAIL_You have successfully cancelled this job.");
        }

        public static string GetNoCancelReasonText(ELocale locale)
        {
            return locale == ELocale.US ? Catalog.GetString("ACTIVE_JOB_DETAIL_There are no reasons available for Cancelling this Shop.") : Catalog.GetString("ACTIVE_JOB_DETAIL_There are no reasons available for cancelling this job.");
        }

        public static string Cancel_Button => Catalog.GetString(Cancel);

        public static string Cancel_Dates_SubTitle => Catalog.GetString("ACTIVE_JOB_DETAIL_Cancellation Reason");

        public static string Cancel_Failed_Toast => Catalog.GetString("ACTIVE_JOB_DETAIL_Cancellation failed. Please try again later.");

		#region Missing Visit

		public static string Visit_Date => Catalog.GetString("ACTIVE_JOB_DETAIL_Visit Date");

        public static string No_Visit_Date_Available => Catalog.GetString("ACTIVE_JOB_DETAIL_No visit dates available, please check back later.");

        public static string Visit_Date_Future_Warning => Catalog.GetString("ACTIVE_JOB_DETAIL_Job cannot be done yet, all visit dates are in the future.");

        public static string Visit_Yes_Radio => Catalog.GetString("ACTIVE_JOB_DETAIL_Yes, I have visited the location");

        public static string Visit_No_Radio => Catalog.GetString("ACTIVE_JOB_DETAIL_No, I could not visit the location");

        public static string Visit_No_Fail_Reason_Radio => Catalog.GetString("ACTIVE_JOB_DETAIL_Not Available");

        public static string Visit_Other_Input_Hint => Catalog.GetString("ACTIVE_JOB_DETAIL_Please Specify");

        public static string Visit_Submit_Button => Catalog.GetString("ACTIVE_JOB_DETAIL_Submit Selection");

        public static string Visit_Submit_Success_Message => Catalog.GetString("ACTIVE_JOB_DETAIL_You have successfully submitted your visit date.");

        public static string Visit_Submit_Failed_Message => Catalog.GetString("ACTIVE_JOB_DETAIL_Process was not successful. Please try again later.");

		#endregion

		public static string Cpi_Sign_Popup_Title => Catalog.GetString("ACTIVE_JOB_DETAIL_Sign CPI");

        public static string CPI_SUBMIT_Title => Catalog.GetString("ACTIVE_JOB_DETAIL_Submit CPI");

        public static string CPI_SUBMIT_Subheading => Catalog.GetString("ACTIVE_JOB_DETAIL_By typing your name in the space provided you are electronically signing your CPI. Please type your name exactly as shown below the signature box. Click 'Submit' after typing your name.");

        public static string CPI_SUBMIT_Signature => Catalog.GetString("ACTIVE_JOB_DETAIL_Signature");

        public static string Cpi_Sign_Failed_Toast => Catalog.GetString("ACTIVE_JOB_DETAIL_Signing Failed. Please make sure you typed your name correctly and try again.");

		#endregion

		/// <summary>
		/// Only UK says "postal code"; NY and the rest say "zip code".
		/// </summary>
		public static string Postal_Code_Search_Failed_Toast(ELocale locale) => locale == ELocale.UK ? Catalog.GetString("ADD_AREA_Failed to find the postal code. Please try again.") : Catalog.GetString("ADD_AREA_Failed to find the zip code. Please try again.");

        public static string Area_Save_Failed_Toast => Catalog.GetString("ADD_AREA_Saving Failed. Please try again later.");

        public static string Add_New_Area => Catalog.GetString("ADD_AREA_Add New Area");

		#region Audit

		/// <summary>
		/// Formats the job ID into the notice that an outdated audit job must be removed, for
		/// example "The job 17 is outdated, and needs to be removed.".
		/// </summary>
		public static string GetJobOutdatedRemoveToast(int jobID)
        {
            return Catalog.GetString("AUDIT_JOB_DETAIL_The job {0} is outdated, and needs to be removed.", jobID);
        }

		#endregion

		public static string Invalid_Offline_Title => Catalog.GetString("GENERAL_Invalid Offline Data");

        public static string Invalid_Offline_Message => Catalog.GetString("GENERAL_Your offline data could not be recovered. Please login again and your offline data will be refreshed.");

        public static string Invalid_Offline_Cleaning_Cache => Catalog.GetString("GENERAL_Invalid offline data, cleaning cache.");

        public static string Invalid_Offline_Corrupted => Catalog.GetString("GENERAL_Invalid offline data. Some of your data saved for offline use got corrupted and could not be uploaded successfully.");
        public static string Saved_Report_Could_Not_Recovered_Toast => Catalog.GetString("GENERAL_Invalid offline data. Your previously saved offline report could not be recovered.");

        public static string Saved_Expenses_Could_Not_Recovered_Toast => Catalog.GetString("GENERAL_Invalid offline data. Your previously saved offline expenses could not be recovered.");

        public static string Saved_Image_Could_Not_Recovered_Toast => Catalog.GetString("GENERAL_Invalid offline data. Your locally stored picture could not be recovered.");

        /// <summary>
        /// Audit report save confirmation, overridable through the configured saved-report label.
        /// </summary>
        public static string Save_Report_Successfull_Toast { get { return Localise(Catalog.GetString("AUDIT_JOB_DETAIL_You have successfully saved your report."), AuditorConfiguration.Get?.InterfaceLabels?.AuditReportSuccessfulySaved); } }

        public static string Guest_Invited_Tab_Text { get { return Localise(Catalog.GetString("GENERAL_Invited"), AuditorConfiguration.Get?.InterfaceLabels?.AuditEditGuestsInvitedTabTitle); } }

        public static string Guest_All_Tab_Text { get { return Localise(Catalog.GetString("GENERAL_ALL"), AuditorConfiguration.Get?.InterfaceLabels?.AuditEditGuestsAllTabTitle); } }

        public static string EditGuestSaveChangesButton { get { return Localise(Catalog.GetString("GENERAL_Save Changes"), AuditorConfiguration.Get?.InterfaceLabels?.AuditEditGuestsSaveChangesButtonTitle); } }

        public static string CommentsHint { get { return Localise(Catalog.GetString("GENERAL_Comments..."), AuditorConfiguration.Get?.InterfaceLabels?.AuditExpensesCommentsPlaceholder); } }
		#endregion
		#region Forgot Password

		/// <summary>
		/// The e-mail title and result title share one key, so a single translation covers both.
		/// </summary>
		public static string ForgottenEmailTitle => Catalog.GetString("GENERAL_E-Mail");

        public static string ForgottenEmailResultTitle => Catalog.GetString("GENERAL_E-Mail");

        public static string ForgottenEmailExplanation => Catalog.GetString("GENERAL_Please enter your email address here and a new password will be emailed to you.");

        public static string ForgottenEmailInputHint => Catalog.GetString("GENERAL_Enter your e-mail");
        public static string ForgottenEmailNoMatchToast => Catalog.GetString("GENERAL_The e-mail does not match our records. Please make sure it's correct and try again.");

        public static string CouldNotContactServerToast => Catalog.GetString("GENERAL_Could not contact the server. Please try again later.");

		#endregion
		#region Register

		public static string RegisterFirstNameTitle => Catalog.GetString("REGISTER_First Name");

        public static string RegisterFirstNameHint => Catalog.GetString("REGISTER_Enter your first name");

        public static string RegisterLastNameTitle => Catalog.GetString("REGISTER_Last Name");

        public static string RegisterLastNameHint => Catalog.GetString("REGISTER_Enter your last name");

        public static string RegisterEmailTitle => Catalog.GetString("REGISTER_E-Mail");

        public static string RegisterEmailHint => Catalog.GetString("REGISTER_Enter your e-mail");

        public static string RegisterInvalidEmailWarning => Catalog.GetString("REGISTER_Please enter a valid e-mail");

        public static string RegisterPostCodeTitle => Catalog.GetString("REGISTER_Postcode");

        public static string RegisterPostCodeHint => Catalog.GetString("REGISTER_Enter your post code");

        public static string RegisterAddressTitle => Catalog.GetString("REGISTER_Address");

        public static string RegisterAddress1Hint => Catalog.GetString("REGISTER_Address 1");

        public static string RegisterAddress2Hint => Catalog.GetString("REGISTER_Address 2");

        public static string RegisterTownTitle => Catalog.GetString("REGISTER_Town");

        public static string RegisterTownHint => Catalog.GetString("REGISTER_Enter your town");

        public static string RegisterCountryTitle => Catalog.GetString("REGISTER_Country");

        public static string RegisterCountryHint => Catalog.GetString("REGISTER_Select Country...");

        public static string RegisterCountyTitle => Catalog.GetString("REGISTER_County");

        public static string RegisterCountyHint => Catalog.GetString("REGISTER_Select County...");

        public static string RegisterNoCountyHint => Catalog.GetString("REGISTER_All Counties");

        public static string RegisterPhoneTitle => Catalog.GetString("REGISTER_Phone Number");

        public static string RegisterPhoneHint => Catalog.GetString("REGISTER_Enter your phone number");

        public static string RegisterGenderTitle => Catalog.GetString("REGISTER_Gender");

        public static string RegisterGenderMaleOption => Catalog.GetString("REGISTER_Male");

        public static string RegisterGenderFemaleOption => Catalog.GetString("REGISTER_Female");

        public static string RegisterGenderHint => Catalog.GetString("REGISTER_Select Gender...");

        public static string RegisterBirthTitle => Catalog.GetString("REGISTER_Date of Birth");

		public static string RegisterDistanceTitle => Catalog.GetString("REGISTER_How Far Are You Willing To Travel From Home Address?");

		public static string RegisterDistanceValidityTitle => Catalog.GetString("REGISTER_Distance");

		public static string RegisterDistanceHint => Catalog.GetString("REGISTER_Choose your distance...");

        public static string RegisterPasswordValidityTitle => Catalog.GetString("REGISTER_Password");

        public static string RegisterPasswordTitle => Catalog.GetString("REGISTER_Choose a password");

        public static string RegisterPasswordHint => Catalog.GetString("REGISTER_Minimum 8 Characters");

        public static string RegisterTermsCheckboxText => Catalog.GetString("REGISTER_I have read, accepted and understood the terms and conditions.");

        public static string RegisterTermsLinkText => Catalog.GetString("REGISTER_Terms and conditions");

        public static string RegisterPrivacyLinkText => Catalog.GetString("REGISTER_Please read our privacy policy");

        public static string RegisterTermsWarning => Catalog.GetString("REGISTER_You can't register without reading and accepting Terms and Conditions.");

        public static string RegisterPasswordShortWarning => Catalog.GetString("REGISTER_Password can't be less than 8 characters.");

        public static string RegisterPhoneShortWarning => Catalog.GetString("REGISTER_Primary Phone should contain at least 7 characters.");

        public static string RegisterInvalidDateWarning => Catalog.GetString("REGISTER_Please enter a valid date.");

        public static string RegisterAge18Warning => Catalog.GetString("REGISTER_You can't sign up if you are younger than 18 years old.");

        public static string RegisterFailToast => Catalog.GetString("REGISTER_Registration Failed. Please try again later.");

        public static string NavBarRegisterPageTitle => Catalog.GetString("REGISTER_Register");

        public static string Registration => Catalog.GetString("REGISTER_Registration");

        public static string NavBarRegisterPage1Title => Catalog.GetString("REGISTER_About You");

        public static string NavBarRegisterPage2Title => Catalog.GetString("REGISTER_About You");

		/// <summary>
		/// A long description stored entirely as its key, with paragraph breaks and figures inside.
		/// Any change to the English wording creates a new msgid with no translation until the .mo
		/// files are updated.
		/// </summary>
		public static string RegisterSpellingDescriptionText => Catalog.GetString("REGISTER_The questionnaires and assignment reports our mystery shoppers are used by our clients and their customer facing teams as training tools, so accuracy is vital.\n\nTo ensure our reports meet the highest standards, we have short spelling, punctuation and grammar assessments we would like you to complete. The assessments should take around 5 to 10 minutes and you must achieve an accuracy rate of 80% or higher. Please take care as you only have 2 attempts.");

        public static string NavBarRegisterPage3Title => Catalog.GetString("REGISTER_Spelling");

        public static string NavBarRegisterPage4Title => Catalog.GetString("REGISTER_Grammar");
        /// <summary>
        /// Returns the translated description and also hands back two constant offsets through out
        /// parameters. They are fixed values set here and do not change with the returned text or
        /// the language.
        /// </summary>
        public static string GetRegisterComprehensionDescriptionText(out int start, out int length)
        {
            start = 16;
            length = 23;
            return Catalog.GetString("REGISTER_Please read the experience description and answer the questions below. You can access the description at any time from the icon at the top.");
        }

        public static string RegisterFinishTitle => Catalog.GetString("REGISTER_Application Successful");

        public static string RegisterFinishDescription => Catalog.GetString("REGISTER_Thank you for registering as a mystery shopper with MellaNia.\n\nWe are delighted to inform you that your application has been successful and would like to welcome you to the team.\n\nYou can now log into your account.");

        public static string NavBarRegisterPage5Title => Catalog.GetString("REGISTER_Comprehension");

        public static string NavBarRegisterPage6Title => Catalog.GetString("REGISTER_Finish!");

        /// <summary>
        /// Maps a zero-based register page index to its nav bar title. Pages 0 and 1 both read
        /// "About You", and 2 to 5 give Spelling, Grammar, Comprehension and Finish!. Any other
        /// number, negative ones included, falls back to the generic "Register" title.
        /// </summary>
        public static string GetNavBarRegisterTitleByPageNumber(int number)
        {
            switch (number)
            {
                case 0: return NavBarRegisterPage1Title;
                case 1: return NavBarRegisterPage2Title;
                case 2: return NavBarRegisterPage3Title;
                case 3: return NavBarRegisterPage4Title;
                case 4: return NavBarRegisterPage5Title;
                case 5: return NavBarRegisterPage6Title;
                default: return NavBarRegisterPageTitle;
            }
        }

		#endregion
		#region Images

		public static string Photo_Library => Catalog.GetString("GENERAL_Photo Library");

        public static string Take_Photo => Catalog.GetString("GENERAL_Take Photo");

        public static string Record_Video => Catalog.GetString("GENERAL_Record Video");

		#region Select Image

		/// <summary>
		/// The signature caption and the image caption take different configured labels. The image
		/// caption is built from a "Select {0}" pattern filled with the configured image label, or is
		/// "Select Image" when none is configured.
		/// </summary>
		public static string GetSelectImageButtonText(bool isSignature) => isSignature ? Localise(Catalog.GetString("FILE_EXPENSES_Sign"), AuditorConfiguration.Get?.InterfaceLabels?.AuditExpensesSignatureLabel) : AuditorConfiguration.Get?.InterfaceLabels?.AuditExpensesImageLabel is { Length: > 0 } label ? Catalog.GetString("FILE_EXPENSES_Select {0}", label) : Catalog.GetString("FILE_EXPENSES_Select Image");

        /// <summary>
        /// Shared default for the signature noun. Several image-button methods below pass it to
        /// Localise as the fallback.
        /// </summary>
        public static string Signature => Catalog.GetString("GENERAL_Signature");

        /// <summary>
        /// Builds "Replace {0}", with {0} being the configured signature or image label, or else
        /// the translated default. The configured label is inserted exactly as given, without
        /// lower-casing.
        /// </summary>
        public static string GetReplaceImageButtonText(bool isSignature) => Catalog.GetString("IMAGE_Replace {0}", isSignature ? Localise(Signature, AuditorConfiguration.Get?.InterfaceLabels?.AuditExpensesSignatureLabel) : Localise(Catalog.GetString("GENERAL_Image"), AuditorConfiguration.Get?.InterfaceLabels?.AuditExpensesImageLabel));

        /// <summary>
        /// Resolves the noun for the help sentence first, then formats it in.
        /// </summary>
        public static string GetUploadHelpText(bool isSignature)
        {
            // Configured labels are lower-cased here, for example "Receipt" becomes "receipt".
            // When a default is used instead, the signature default is the capitalised Signature
            // text, while the image default is the already lower-case "image" key.
            var imagePackage = isSignature ? Localise(Signature, AuditorConfiguration.Get?.InterfaceLabels?.AuditExpensesSignatureLabel?.ToLowerInvariant()) : Localise(Catalog.GetString("FILE_EXPENSES_image"), AuditorConfiguration.Get?.InterfaceLabels?.AuditExpensesImageLabel?.ToLowerInvariant());
            return Catalog.GetString("FILE_EXPENSES_Once uploaded you wont be able to edit the {0} or the comment. You can only remove both and upload a new image and write a new comment.", imagePackage);
        }

        /// <summary>
        /// Uses the same noun resolution as GetUploadHelpText, giving captions such as "Remove
        /// receipt and comment" when an image label "Receipt" is configured.
        /// </summary>
        public static string GetRemoveImageButtonText(bool isSignature) => Catalog.GetString("FILE_EXPENSES_Remove {0} and comment", isSignature ? Localise(Signature, AuditorConfiguration.Get?.InterfaceLabels?.AuditExpensesSignatureLabel?.ToLowerInvariant()) : Localise(Catalog.GetString("FILE_EXPENSES_image"), AuditorConfiguration.Get?.InterfaceLabels?.AuditExpensesImageLabel?.ToLowerInvariant()));

		#endregion
		#endregion

		/// <summary>
		/// Escapes a value so it can sit inside a double- or single-quoted JavaScript string
		/// literal in the scripts below. Null and empty input are returned unchanged, and
		/// concatenating a null into those scripts yields an empty literal.
		/// </summary>
		private static string EscapeScriptString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            // Backslashes are replaced first, so the backslashes added by the later replacements
            // are not doubled again. For example, a"b becomes a\"b and a line break becomes \n.
            // U+2028 and U+2029 are escaped because JavaScript treats them as line terminators
            // inside string literals.
            return value.Replace("\\", "\\\\")
                .Replace("\"", "\\\"")
                .Replace("'", "\\'")
                .Replace("\r", "\\r")
                .Replace("\n", "\\n")
                .Replace("\u2028", "\\u2028")
                .Replace("\u2029", "\\u2029");
        }

		/// <summary>
		/// Builds a jQuery snippet that fills the mobile login form's username and password fields,
		/// then clicks its login button. Both values go through EscapeScriptString because they are
		/// placed inside double-quoted literals, and the click comes last so it submits the
		/// already-filled fields.
		/// </summary>
		public static string GetDalvirenLoginScript(string username, string password)
        {
            return "$('#MobileLogin_UserName').val(\"" + EscapeScriptString(username) + "\");" +
               "$('#MobileLogin_Password').val(\"" + EscapeScriptString(password) + "\");" +
               "$('#MobileLogin_LoginButton').click();";
        }

        /// <summary>
        /// Clicks the forgot-password link first so the e-mail field is shown, then fills it with
        /// the escaped address and clicks send. The steps run in that order within one script
        /// string.
        /// </summary>
        public static string GetDalvirenForgotPasswordScript(string eMail)
        {
            return "$('#hlClickHere').click();" +
               "$('#tbxEmail').val(\"" + EscapeScriptString(eMail) + "\");" +
               "$('#btnSendPassword').click();";
        }
        public static string JobDescriptionTitle { get { return Catalog.GetString("ACTIVE_JOB_DETAIL_Description"); } }

        /// <summary>
        /// Formats the configured day limit into the back-dating error, so a limit of 30 reads
        /// "more than 30 days in the past".
        /// </summary>
        public static string AuditJobDateBackLimitError(int limit)
        {
            return Catalog.GetString("CREATE_JOB_Job date cannot be more than {0} days in the past.", limit);
        }

        /// <summary>
        /// The matching forward limit message, with the same single {0} day count.
        /// </summary>
        public static string AuditJobDateForwardLimitError(int limit)
        {
            return Catalog.GetString("CREATE_JOB_Job date cannot be more than {0} days in the future.", limit);
        }

        public static string ShopperExpensesWarning => Catalog.GetString("ACTIVE_JOB_DETAIL_If you have shop expenses, they can only be reported via the Shopper Website and not via this app.");

        public static string DrawerNewJob => Localise(Catalog.GetString("CREATE_JOB_New Job"), AuditorConfiguration.Get?.InterfaceLabels?.AuditDrawerNewJobButtonTitle);

        /// <summary>
        /// The order number becomes ordinal words through AddOrdinal, so 2 gives "We'll reimburse
        /// your second purchase up to" with an English catalog.
        /// </summary>
        public static string GetUsReimburseTitle(int order)
        {
            return Catalog.GetString("ACTIVE_JOB_DETAIL_We'll reimburse your {0} purchase up to", AddOrdinal(order));
        }

        public static string AwaitHardCopyMessage => Catalog.GetString("ACTIVE_JOB_DETAIL_This job is awaiting a hard copy.");

        public static string SiteIdTitle => Catalog.GetString("ACTIVE_JOB_DETAIL_Site ID");

        public static string DrawerSupport => Localise(Catalog.GetString("JOB_LIST_Customer Support"), AuditorConfiguration.Get?.InterfaceLabels?.AuditDrawerCustomerSupportButtonTitle);

        public static string DrawerPushNotification => Localise(Catalog.GetString("JOB_LIST_Push Notifications"), AuditorConfiguration.Get?.InterfaceLabels?.AuditDrawerPushNotificationsSwitchTitle);

        public static string AuditUploadedJobs { get { return Localise(Catalog.GetString("JOB_LIST_Recently Uploaded Jobs"), AuditorConfiguration.Get?.InterfaceLabels?.AuditMainUploadedJobsTitle); } }

        public static string AuditNewJobs { get { return Localise(Catalog.GetString("JOB_LIST_New Jobs"), AuditorConfiguration.Get?.InterfaceLabels?.AuditMainNewJobsTitle); } }

        public static string AuditNoUploadedJobs { get { return Localise(Catalog.GetString("JOB_LIST_No Previously Uploaded Jobs"), AuditorConfiguration.Get?.InterfaceLabels?.AuditMainNoUploadedJobsLabel); } }

        public static string AuditNoNewJobs { get { return Localise(Catalog.GetString("JOB_LIST_Currently No New Jobs"), AuditorConfiguration.Get?.InterfaceLabels?.AuditMainNoNewJobsLabel); } }

        public static string DrawerLogout { get { return Localise(Catalog.GetString("GENERAL_Log Out"), AuditorConfiguration.Get?.InterfaceLabels?.AuditDrawerLogOutButtonTitle); } }

        /// <summary>
        /// Reuses the Next property as the default, so the guests step button follows the generic
        /// "Next" translation unless a label is configured.
        /// </summary>
        public static string AuditCreateJobGuestsNextButton { get { return Localise(Next, AuditorConfiguration.Get?.InterfaceLabels?.AuditCreateJobGuestsNextButtonTitle); } }

        /// <summary>
        /// Defaults to the Uploaded_Images property rather than a key of its own.
        /// </summary>
        public static string ExpensesUploadPicturesTitle { get { return Localise(Uploaded_Images, AuditorConfiguration.Get?.InterfaceLabels?.AuditExpensesUploadPicturesTitle); } }

        public static string ExpensesUploadImageCommentTitle { get { return Localise(Catalog.GetString("FILE_EXPENSES_Would you like to add a comment?"), AuditorConfiguration.Get?.InterfaceLabels?.AuditExpensesUploadImageCommentTitle); } }

        public static string AuditJobsToUploadText { get { return Localise(Catalog.GetString("JOB_LIST_You've got new jobs to upload"), AuditorConfiguration.Get?.InterfaceLabels?.AuditMainNewJobsToUploadLabel); } }

        public static string AuditUploadJobsButtonTitle { get { return Localise(Catalog.GetString("JOB_LIST_Upload New Jobs"), AuditorConfiguration.Get?.InterfaceLabels?.AuditMainUploadNewJobsButtonTitle); } }

        public static string SupportMessageHint { get { return Localise(Catalog.GetString("SUPPORT_Please enter a brief description"), AuditorConfiguration.Get?.InterfaceLabels?.AuditSupportMessageHint); } }

        public static string Please_Select { get { return Localise(Catalog.GetString("GENERAL_Please Select..."), AuditorConfiguration.Get?.InterfaceLabels?.AuditSupportSubjectPlaceholder); } }

        public static string SupportCallDescription { get { return Localise(Catalog.GetString("SUPPORT_Or give us a call."), AuditorConfiguration.Get?.InterfaceLabels?.AuditSupportCallDescription); } }

        public static string AuditUploadedJobsOffline { get { return Localise(Catalog.GetString("JOB_LIST_Recently Uploaded Jobs Can Not Be Displayed While Offline"), AuditorConfiguration.Get?.InterfaceLabels?.AuditMainUploadedJobsOfflineLabel); } }

        public static string MakeAnOfferDeclinedDescription => Catalog.GetString("ACTIVE_JOB_DETAIL_Your offer has been declined. You can still accept the assignment with the original fee.");

        public static string OfferDeclined => Catalog.GetString("ACTIVE_JOB_DETAIL_Offer declined");

        public static string OfferSubmitted => Catalog.GetString("ACTIVE_JOB_DETAIL_Offer Submitted");

        public static string MakeAnOfferYourOffer => Catalog.GetString("ACTIVE_JOB_DETAIL_Your Offer");

        public static string MakeAnOfferDescription => Catalog.GetString("ACTIVE_JOB_DETAIL_If your offer is accepted, you will receive a confirmation email when the shop is assigned to you.\n\nIf your offer is not accepted, you will not receive a message back and the shop will not be assigned to you.\n\nSorry, but we are not able to accept the fee offer unless it is within our acceptable fee parameters.\n\nIt may take up to 24 hours for your offer to be reviewed.");

        /// <summary>
        /// amount.ToString("N2") uses the current culture with two decimals and group separators.
        /// For example, 1234.5 becomes "1,234.50" under en-US before it is formatted into {0}.
        /// </summary>
        public static string YouSubmittedOffer(double amount)
        {
            return Catalog.GetString("ACTIVE_JOB_DETAIL_You offered {0}", amount.ToString("N2"));
        }

        public static string OfferPending => Catalog.GetString("ACTIVE_JOB_DETAIL_You have already submitted an offer for this shop");

        public static string SubmitOffer => Catalog.GetString("ACTIVE_JOB_DETAIL_Submit Offer");

        public static string MakeAnOffer => Catalog.GetString("ACTIVE_JOB_DETAIL_Make An Offer");

        /// <summary>
        /// These address captions split on UK alone: UK gets Town/County/Postcode and every other
        /// locale, NY included, gets City, State/Prov and Zip Code.
        /// </summary>
        public static string GetTownTitle(ELocale locale) => locale != ELocale.UK ? Catalog.GetString("GENERAL_City") : Catalog.GetString("GENERAL_Town");

        public static string GetCountyTitle(ELocale locale) => locale != ELocale.UK ? Catalog.GetString("GENERAL_State/Prov") : Catalog.GetString("GENERAL_County");

        public static string GetCountyHint(ELocale locale) => locale != ELocale.UK ? Catalog.GetString("GENERAL_Select State/Prov") : Catalog.GetString("GENERAL_Select County...");

        public static string GetPostcodeTitle(ELocale locale) => locale != ELocale.UK ? Catalog.GetString("GENERAL_Zip Code") : Catalog.GetString("GENERAL_Postcode");

        /// <summary>
        /// Same UK-only split as GetPostcodeTitle, except that the UK caption here is "Postal Code"
        /// rather than "Postcode".
        /// </summary>
        public static string GetAddAreaPostcodeTitle(ELocale locale) => locale != ELocale.UK ? Catalog.GetString("GENERAL_Zip Code") : Catalog.GetString("GENERAL_Postal Code");

        /// <summary>
        /// Returns a country name to follow an address, with the leading space part of the result,
        /// or "" for locales other than UK and NY.
        /// </summary>
        public static string GetCountryForAddress(ELocale locale, string postCode = null)
        {
            switch (locale)
            {
                case ELocale.UK:
                    return " " + Catalog.GetString("GENERAL_United Kingdom");
                case ELocale.NY:
                    // For NY the postcode decides between the two countries. With no postcode
                    // (null), the United States branch below is used.
                    if (postCode != null)
                    {
                        // Removes every character except ASCII letters, digits, space and hyphen
                        // before testing.
                        postCode = new Regex(@"[^a-zA-Z0-9 -]").Replace(postCode, "");
                        int zip;
                        // A code that parses as an integer counts as US, and anything else counts
                        // as Canada. For example, "10001" parses, giving United States of America.
                        // "K1A 0B1" keeps its letters and space, so it fails to parse and gives
                        // Canada.
                        if (!int.TryParse(postCode, out zip))
                        {
                            return " " + Catalog.GetString("GENERAL_Canada");
                        }
                    }
                    return " " + Catalog.GetString("GENERAL_United States of America");
                default:
                    return "";
            }
        }

        /// <summary>
        /// Turns a positive number into ordinal words using the catalog's culture through
        /// Humanizer, for example 3 becomes "third" in English. Zero and negative numbers skip
        /// Humanizer and come back as plain digits, such as "0" or "-2".
        /// </summary>
        public static string AddOrdinal(int num)
        {
            if (num > 0)
                return num.ToOrdinalWords(Catalog.CultureInfo);
            return num.ToString();
        }

		#region Jobs

		public static string Submit_Failed_Title => Catalog.GetString("ACTIVE_JOB_DETAIL_Submit Failed");

		public static string Submit_Failed_Text => Catalog.GetString("ACTIVE_JOB_DETAIL_Process was not successful. Please try again later.");

		public static string Release => Catalog.GetString("JOB_LIST_Release");

		public static string Choose_Action => Catalog.GetString("JOB_LIST_Choose Action");

		public static string Low_Shopper_Level_Title => Catalog.GetString("JOB_LIST_Shopper Level Upgrade Required");

        public static string Upgrade_Shopper_Level => Catalog.GetString("JOB_LIST_Upgrade Shopper Level");

        public static string Upgrade_Button => Catalog.GetString("JOB_LIST_Level Up");

        public static string Create_Job_Button => Catalog.GetString("JOB_LIST_New Audit Job");

        public static string Area_Codes => Catalog.GetString("JOB_LIST_Area Codes");

        public static string Pending_SSN => Catalog.GetString("JOB_LIST_Pending SSN/SIN");

		public static string Selected => Catalog.GetString("JOB_LIST_Selected");

		#endregion

		#region Default

		/// <summary>
		/// Generic permission message; the caller supplies the translated noun for {0}, such as a
		/// file type.
		/// </summary>
		public static string Permission_Error_Message(string valueToAdd) => Catalog.GetString("GENERAL_Because you haven't given permission, we are not able to open the {0}.", valueToAdd);

		public static string Rate => Catalog.GetString("LOGIN_Rate");

		public static string Password => Catalog.GetString("LOGIN_Password");

		/// <summary>
		/// The caller passes the username caption, for example from GetUsernameHint, so a US user
		/// sees "Shopper ID or password incorrect...".
		/// </summary>
		public static string Login_Failed_Message(string usernameValue) => Catalog.GetString("LOGIN_{0} or password incorrect, please try again.", usernameValue);

		/// <summary>
		/// Like Login_Failed_Message, this takes the locale's username caption and fills it into
		/// "Enter {0}.".
		/// </summary>
		public static string Enter_Username_Message(string usernameValue) => Catalog.GetString("LOGIN_Enter {0}.", usernameValue);

		public static string New => Catalog.GetString("GENERAL_New");

		public static string Update => Catalog.GetString("GENERAL_Update");

		public static string User_Profile => Catalog.GetString("GENERAL_User Profile");

		public static string Shopper => Catalog.GetString("GENERAL_Shopper");

		public static string Temparature => Catalog.GetString("GENERAL_Temparature");

		public static string Save => Catalog.GetString("GENERAL_Save");

		public static string Saved => Catalog.GetString("GENERAL_Saved");

		public static string All => Catalog.GetString("GENERAL_All");

		public static string Deselect_All => Catalog.GetString("GENERAL_Deselect All");

		public static string Unlinked => Catalog.GetString("GENERAL_Unlinked");

		public static string Loading_Data => Catalog.GetString("GENERAL_Loading Data");

		public static string Notification => Catalog.GetString("GENERAL_Notification");

		public static string Areas => Catalog.GetString("GENERAL_Areas");

		public static string Areas_Cant_Be_Loaded => Catalog.GetString("GENERAL_Areas could not be loaded.");

		/// <summary>
		/// Uses the same key as Areas_Cant_Be_Loaded, so both properties always return identical
		/// text.
		/// </summary>
		public static string Connection_Prob_Areas_Cant_Be_Loaded => Catalog.GetString("GENERAL_Areas could not be loaded.");

		public static string No_Saved_Areas => Catalog.GetString("GENERAL_You don't have any saved areas.");

		public static string Name => Catalog.GetString("GENERAL_Name");

		public static string Telephone => Catalog.GetString("GENERAL_Telephone");

		public static string Home => Catalog.GetString("GENERAL_Home");

		public static string Work => Catalog.GetString("GENERAL_Work");

		public static string Mobile => Catalog.GetString("GENERAL_Mobile");

		public static string Email => Catalog.GetString("GENERAL_Email");

		public static string Postcode => Catalog.GetString("GENERAL_Postcode");

		public static string Country => Catalog.GetString("GENERAL_Country");

		public static string Alternate_Email => Catalog.GetString("GENERAL_Alternate email");

		public static string Do_Not_Email => Catalog.GetString("GENERAL_Do Not E-Mail");

		public static string Unsaved_Changes_Title => Catalog.GetString("GENERAL_Unsaved Changes");

		public static string Unsaved_Changes_Warning => Catalog.GetString("GENERAL_You have unsaved changes. Are you sure you want to leave?");

		public static string Warning => Catalog.GetString("GENERAL_Warning");

		public static string Not_Uploaded_Image => Catalog.GetString("IMAGE_You haven't uploaded any images yet.");

		public static string No_Image_Text => Catalog.GetString("IMAGE_No uploaded pictures.");

		public static string No_Linked_Image_Text => Catalog.GetString("IMAGE__No unlinked pictures.");

		public static string No_Image_Text_Big_Layout => Catalog.GetString("IMAGE_Once uploaded, link uploaded images to the questions by tapping on the link icon in the top right corner.");

		public static string No_Questions_Text => Catalog.GetString("IMAGE_No pictures required.");

		public static string No_Unlinked_Questions_Text => Catalog.GetString("GENERAL_No unlinked questions.");

		public static string Year => Catalog.GetString("GENERAL_Year");

		public static string Month => Catalog.GetString("GENERAL_Month");

		public static string Day => Catalog.GetString("GENERAL_Day");

		public static string Hours => Catalog.GetString("GENERAL_Hours");

		public static string Minutes => Catalog.GetString("GENERAL_Minutes");

		public static string Minutes_Abbr => Catalog.GetString("GENERAL_Mins");

		public static string Seconds => Catalog.GetString("GENERAL_Seconds");

		public static string Seconds_Abbr => Catalog.GetString("GENERAL_Secs");

		public static string Date => Catalog.GetString("GENERAL_Date");

		public static string Time => Catalog.GetString("GENERAL_Time");

		public static string Date_Format_Hint => Catalog.GetString("GENERAL_Month / Day / Year");

		public static string Enter_Password => Catalog.GetString("GENERAL_Enter Password");

		public static string Connection_Problem => Catalog.GetString("GENERAL_Connection Problem");

		public static string Login => Catalog.GetString("GENERAL_Login");

		public static string Insufficient_Storage => Catalog.GetString("GENERAL_Insufficient Storage");

		public static string Insufficient_Storage_Message => Catalog.GetString("GENERAL_Insufficient storage space left. Please free up additional storage and try again.");

		public static string Select_Type => Catalog.GetString("GENERAL_Select Type");

		public static string Select_Picture => Catalog.GetString("GENERAL_Select Picture");

		public static string Select_Picture_or_Video => Catalog.GetString("GENERAL_Select Picture or Video");

		public static string No_Camera_Error_Title => Catalog.GetString("GENERAL_Camera Error");

		public static string No_Camera_Error => Catalog.GetString("GENERAL_There is no camera attached to yor device");

		public static string Receipts => Catalog.GetString("GENERAL_Receipts");

		public static string Upload_Receipts => Catalog.GetString("GENERAL_Upload Receipts");

		public static string Yes => Catalog.GetString("GENERAL_Yes");

		public static string No => Catalog.GetString("GENERAL_No");

		public static string OK => Catalog.GetString("GENERAL_OK");

		public static string REMOVE => Catalog.GetString("GENERAL_REMOVE");

		public static string Close => Catalog.GetString("GENERAL_Close");

		public static string Delete_Failed => Catalog.GetString("GENERAL_Delete Failed!");

		public static string Linking_Failed => Catalog.GetString("GENERAL_Linking Failed!");

		public static string Unlinking_Failed => Catalog.GetString("GENERAL_Unlinking Failed!");

		public static string Receipt_Nr => Catalog.GetString("GENERAL_Receipt Nr.");

		public static string Receipt_Required_Text => Catalog.GetString("GENERAL_Receipt is mandatory.");

		public static string Receipt_Uploaded_Message => Catalog.GetString("GENERAL_Successfully uploaded");

		public static string Not_Supported => Catalog.GetString("GENERAL_Not supported");

		public static string Calling_Not_Supported => Catalog.GetString("GENERAL_Calling is not supported on this device");

		public static string Speech_Not_Supported => Catalog.GetString("GENERAL_Speech is not supported on your device.");

		public static string Select_Support_Subject => Catalog.GetString("SUPPORT_Please select a subject.");

		public static string Cant_Call => Catalog.GetString("GENERAL_Can't call");

		public static string Cant_Call_Message => Catalog.GetString("GENERAL_We tried to call the number but failed. This means your phone does not have any call capabilities.");

		public static string Image_Upload => Catalog.GetString("IMAGE_Image Upload");
		public static string All_Images => Catalog.GetString("IMAGE_ALL IMAGES");

        public static string Uploaded_Images => Catalog.GetString("IMAGE_Uploaded Images");

		public static string Unlinked_Images => Catalog.GetString("IMAGE_UNLINKED IMAGES");
		public static string Questions => Catalog.GetString("IMAGE_Questions");

		public static string All_Questions => Catalog.GetString("IMAGE_ALL QUESTIONS");

		public static string Unlinked_Questions => Catalog.GetString("IMAGE_UNLINKED QUESTIONS");

		public static string Question => Catalog.GetString("GENERAL_Question");

		/// <summary>
		/// The image-upload errors below share the same shape: the image name fills {0}, followed
		/// by the reason.
		/// </summary>
		public static string Image_Connection_Problem(string imageName) => Catalog.GetString("IMAGE_{0} not uploaded. Connection problem.", imageName);

		public static string Image_Unexpected_Error(string imageName) => Catalog.GetString("IMAGE_{0} not uploaded. Unexpected error.", imageName);

		public static string Image_Duplicate_Error(string imageName) => Catalog.GetString("IMAGE_{0} not uploaded. Duplicate images.", imageName);

		/// <summary>
		/// A key with two placeholders, question number then answer count. The visible wording
		/// comes entirely from the translation of this key.
		/// </summary>
		public static string Question_Answer_Counter(int questionNumber, int answerCount) => Catalog.GetString("GENERAL_question{0}answer{1}", questionNumber, answerCount);

		/// <summary>
		/// Reports the required minimum and the actual count, so 20 and 12 give "...is 20. You've
		/// entered 12 characters.".
		/// </summary>
		public static string Invalid_Min_Length_Message(int minNumber, int charCount) => Catalog.GetString("GENERAL_The minimum number of characters allowed in the explanation is {0}. You've entered {1} characters.", minNumber, charCount);

		public static string Min_Length_Message(int minValue) => Catalog.GetString("GENERAL_You need to enter at least {0} characters.", minValue);

		/// <summary>
		/// The field name fills {0}, so "Name" gives "Name can't be empty".
		/// </summary>
		public static string Name_Empty(string name) => Catalog.GetString("GENERAL_{0} can't be empty", name);

		public static string ID_Angle_Error => Catalog.GetString("ACTIVE_JOB_DETAIL_Could not read from angle");

		public static string ID_Covered_Error => Catalog.GetString("ACTIVE_JOB_DETAIL_ID Covered");

		public static string ID_Illegible_Error => Catalog.GetString("ACTIVE_JOB_DETAIL_ID Illegible");

		public static string No_ID_Error => Catalog.GetString("ACTIVE_JOB_DETAIL_No ID Seen");

		public static string Autocomplete_Title => Catalog.GetString("AUTOCOMPLETE_Quick answers");

		public static string Autocomplete_Description => Catalog.GetString("AUTOCOMPLETE_Start typing and suggestions matching your answer will display as you type. If you are not satisfied with any of the suggestions you can enter your own comment.");

		public static string Category => Catalog.GetString("GENERAL_Category");

		public static string CREATE_JOB_No_Result_Msg => Catalog.GetString("CREATE_JOB_Sorry, no results match your search.");

		public static string CREATE_JOB_Date_Title => Catalog.GetString("CREATE_JOB_Select Date");

		public static string CREATE_JOB_Date_Hint => Catalog.GetString("CREATE_JOB_Day / Month / Year");

		public static string CREATE_JOB_Time_Title => Catalog.GetString("CREATE_JOB_Select Time (Hour : Minute)");

		public static string CREATE_JOB_Time_Format_Caption => Catalog.GetString("CREATE_JOB_24-hour time format");

		public static string CREATE_JOB_Description_Title => Catalog.GetString("CREATE_JOB_Description");

		public static string CREATE_JOB_Create_Job_Button => Catalog.GetString("CREATE_JOB_Continue");

		public static string CANCEL_POPUP_Title => Catalog.GetString("CANCEL_POPUP Cancel Assignment");

		public static string CANCEL_POPUP_Reason => Catalog.GetString("CANCEL_POPUP Please indicate the reason why you would like to cancel this assignment.");

		public static string CANCEL_POPUP_Date_Range => Catalog.GetString("CANCEL_POPUP Date Range");

		public static string CANCEL_POPUP_No_Reasons => Catalog.GetString("CANCEL_POPUP No Reasons");

		public static string CAMERA_Retake => Catalog.GetString("GENERAL_Retake");

		public static string CAMERA_Use_Video => Catalog.GetString("GENERAL_Use Video");

		public static string FORGOT_PW_Title => Catalog.GetString("FORGOT_PASSWORD_Please enter your email address here and a new password will be emailed to you.");

		public static string FORGOT_PW_Submitted => Catalog.GetString("FORGOT_PASSWORD_Successfully Submitted");

		public static string FORGOT_PW_Success => Catalog.GetString("FORGOT_PASSWORD_We have sent an email with a new temporary password to your email address. Please change your password as soon as possible.");

		public static string FILE_EXPENSES_Title => Catalog.GetString("FILE_EXPENSES_Amount Spent");

		public static string FILE_EXPENSES_Entering_Time => Catalog.GetString("FILE_EXPENSES_Entering Time");

		public static string FILE_EXPENSES_Time_Format => Catalog.GetString("FILE_EXPENSES_24-hour format");

		public static string FILE_EXPENSES_Leaving_Time => Catalog.GetString("FILE_EXPENSES_Leaving Time");

		public static string FILE_EXPENSES_Receipt_Number => Catalog.GetString("FILE_EXPENSES_Receipt Number");

		public static string FILE_EXPENSES_Upload_Pictures => Catalog.GetString("FILE_EXPENSES_Upload Pictures");

		public static string FILE_EXPENSES_File_Expenses => Catalog.GetString("FILE_EXPENSES_File Expenses");

		public static string FILE_EXPENSES_Upload_Now => Catalog.GetString("FILE_EXPENSES_Upload Now");

		public static string LOGIN_Forgot_Text => Catalog.GetString("LOGIN_Forgot your password?");

		public static string LOGIN_Remember_Text => Catalog.GetString("LOGIN_Remember my password");

		public static string LOGIN_Login_Button_Text => Catalog.GetString("LOGIN_LOG IN");

		public static string LOGIN_Signup_Text => Catalog.GetString("LOGIN_No account yet? Register here.");

		public static string US_QUESTION_VIEW_answerRequiredText => Catalog.GetString("GENERAL_An answer is required");

		public static string IMAGE_LAYOUT_noQuestionsTextView => Catalog.GetString("IMAGE_You don't have any questions to link the images.");

		public static string Link_Instruction => Catalog.GetString("IMAGE_Once uploaded, link images to the questions in the seperate view.");

		/// <summary>
		/// Joins two translated sentences with two literal \n characters, giving the same breaks on
		/// every platform.
		/// </summary>
		public static string IMAGE_LAYOUT_noImageTextView => Not_Uploaded_Image + "\n\n" + Link_Instruction;

		/// <summary>
		/// The same text joined with Environment.NewLine, which is "\r\n" on Windows and "\n" on
		/// Unix-like platforms, so the two properties can differ.
		/// </summary>
		public static string IMAGE_LAYOUT_noImageTextViewEnvNewLine => Not_Uploaded_Image + Environment.NewLine + Environment.NewLine + Link_Instruction;
		public static string NavBarSetingsTitle => Catalog.GetString("GENERAL_Settings");
		/// <summary>
		/// Uses the same key as LOGIN_Remember_Text, so both return the same text.
		/// </summary>
		public static string RememberMyPasswordText => Catalog.GetString("LOGIN_Remember my password");
		public static string NavBarAccountSetingsTitle => Catalog.GetString("SETTINGS_Account Settings");

		public static string NavBarMyAreasTitle => Catalog.GetString("SETTINGS_My Areas");

		public static string Language => Catalog.GetString("LANGUAGE_Language");

		public static string LanguageDescription => Catalog.GetString("LANGUAGE_Please select your language.");

		public static string English => Catalog.GetString("LANGUAGE_English");

		public static string German => Catalog.GetString("LANGUAGE_German");

		public static string Spanish => Catalog.GetString("LANGUAGE_Spanish");

		public static string Italian => Catalog.GetString("LANGUAGE_Italian");
		public static string AuditPleaseSelect => Catalog.GetString("AUDIT_Please select one of the New Jobs\nto see the details");

		public static string Center => Catalog.GetString("GENERAL_Center");

		public static string GlobalLocation => Catalog.GetString("LOGIN_Global Location");

		public static string AvailablePleaseSelect => Catalog.GetString("JOB_LIST_Please select one of the Available Jobs\nto see the details");

		public static string ActivePleaseSelect => Catalog.GetString("JOB_LIST_Please select one of the Active Jobs\nto see the details");

		public static string PullToRefresh => Catalog.GetString("JOB_LIST_Pull down to refresh");

		public static string List => Catalog.GetString("JOB_LIST_List");

		public static string Map => Catalog.GetString("JOB_LIST_Map");

		public static string Radius => Catalog.GetString("ADD_AREA_Radius");

		public static string Stop => Catalog.GetString("CAMERA_Stop");

		public static string Play => Catalog.GetString("CAMERA_Play");

		public static string Notes => Catalog.GetString("REGISTER_Notes");

		public static string Clear => Catalog.GetString("SIGNATURE_Clear");

		public static string InputUnavailable => Catalog.GetString("REPORT_This input is unavailable.Please contact customer support with report name.");

		public static string NumbersOnly => Catalog.GetString("REPORT_Numbers only");

		public static string SignHere => Catalog.GetString("SIGNATURE_Sign Here");

		/// <summary>
		/// UK and NY get "Job Type" and other locales "Shop Type", matching the job/shop split used
		/// across the class.
		/// </summary>
		public static string GetJobTypeTitle(ELocale locale) => locale == ELocale.UK || locale == ELocale.NY ? Catalog.GetString("GENERAL_Job Type") : Catalog.GetString("GENERAL_Shop Type");
		#endregion
		#endregion
		#endregion
	}
}
