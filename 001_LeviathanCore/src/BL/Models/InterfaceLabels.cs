/*
 * Display strings for the audit screens, reached through AuditSettings.InterfaceLabels and grouped
 * by screen in regions. Every member is an auto-property with no initial value, so a label missing
 * from the incoming data stays null; nothing here supplies fallback text. All members are strings
 * except one nullable bool in the support group.
 */
namespace Leviathan.Core.BL.Models
{
    public class InterfaceLabels
    {
        #region Main Page
        /// <summary>
        /// Main page strings: titles and empty-state labels for new and uploaded jobs, the upload
        /// button, and progress labels for answers, images and video.
        /// </summary>
        public string AuditMainPageTitle { get; set; }
		public string AuditMainNewJobsTitle { get; set; }
		public string AuditMainNoNewJobsLabel { get; set; }
        public string AuditMainUploadedJobsTitle { get; set; }
		public string AuditMainNoUploadedJobsLabel { get; set; }
		public string AuditMainUploadedJobsOfflineLabel { get; set; }
		public string AuditMainNewJobsToUploadLabel { get; set; }
		public string AuditMainUploadNewJobsButtonTitle { get; set; }
		public string AuditMainJobsPreparingLabel { get; set; }
		public string AuditMainJobsPreparingAnswersLabel { get; set; }
		public string AuditMainJobsUploadingAnswersLabel { get; set; }
		public string AuditMainJobsUploadingImageLabel { get; set; }
		public string AuditMainJobsUploadingVideoLabel { get; set; }

		public string AuditMainAllJobsUploadedLabel { get; set; }
		#endregion

		#region Main Menu
			/// <summary>
			/// Drawer menu strings, including a title for the push notifications switch.
			/// </summary>
			public string AuditDrawerNewJobButtonTitle { get; set; }
			public string AuditDrawerCustomerSupportButtonTitle { get; set; }
			public string AuditDrawerPushNotificationsSwitchTitle { get; set; }
			public string AuditDrawerLogOutButtonTitle { get; set; }
		#endregion

		#region Create Job
		/// <summary>
		/// Create Job strings; location, questionnaire and guests each have a title and a label for
		/// the current choice.
		/// </summary>
		public string AuditCreateJobPageTitle { get; set; }
		public string AuditCreateJobSelectLocationTitle { get; set; }
		public string AuditCreateJobSelectedLocationLabel { get; set; }
		public string AuditCreateJobChooseQuestionnaireTitle { get; set; }
		public string AuditCreateJobSelectedQuestionnaireLabel { get; set; }
		public string AuditCreateJobGuestsTitle { get; set; }
		public string AuditCreateJobSelectedGuestsLabel { get; set; }
		public string AuditCreateJobGuestsNextButtonTitle { get; set; }

		public string AuditCreateJobDateDescriptionLabel { get; set; }
		
		/// <summary>
		/// Date and time pickers each get a title and a subtitle.
		/// </summary>
		public string AuditCreateJobSelectDateTitle { get; set; }
		public string AuditCreateJobSelectDateSubtitle { get; set; }

		public string AuditCreateJobSelectTimeTitle { get; set; }
		public string AuditCreateJobSelectTimeSubtitle { get; set; }

		/// <summary>
		/// Title and input hint for the job description field.
		/// </summary>
		public string AuditCreateJobDescriptionTitle { get; set; }
		public string AuditCreateJobDescriptionHint { get; set; }

		public string AuditCreateJobButtonTitle { get; set; }

		public string AuditCreateJobSuccessful { get; set; }
		#endregion

		#region Assignment Details
		/// <summary>
		/// Job details strings: the report and expenses buttons each come as a pair, plus labels
		/// for location, questionnaire, scheme and guests.
		/// </summary>
		public string AuditJobDetailsPageTitle { get; set; }
		public string AuditJobDetailsShowReportButtonTitle { get; set; }
		public string AuditJobDetailsReviewReportButtonTitle { get; set; }
		public string AuditJobDetailsFileExpensesButtonTitle { get; set; }
		public string AuditJobDetailsReviewExpensesButtonTitle { get; set; }
		public string AuditJobDetailsLocationNameLabel { get; set; }
		public string AuditJobDetailsLocationAddressLabel { get; set; }
		public string AuditJobDetailsLocationDescriptionLabel { get; set; }
		public string AuditJobDetailsQuestionnaireNameLabel { get; set; }
		public string AuditJobDetailsSchemeNameLabel { get; set; }
		public string AuditJobDetailsGuestsLabel { get; set; }
		public string AuditJobDetailsEditGuestsButtonTitle { get; set; }
		#endregion

		#region Edit Guests
		/// <summary>
		/// Edit Guests page title, the two tab titles and the save button.
		/// </summary>
		public string AuditEditGuestsPageTitle { get; set; }
		public string AuditEditGuestsInvitedTabTitle { get; set; }
		public string AuditEditGuestsAllTabTitle { get; set; }
		public string AuditEditGuestsSaveChangesButtonTitle { get; set; }

		#endregion

		#region Report
		/// <summary>
		/// Report page title, submit button and saved message.
		/// </summary>
		public string AuditReportPageTitle { get; set; }
		public string AuditReportSubmitButtonTitle { get; set; }
		public string AuditReportSuccessfulySaved { get; set; }
    	#endregion

		#region Expenses
		/// <summary>
		/// Expenses page strings, with separate image and signature labels and a comments
		/// placeholder.
		/// </summary>
		public string AuditExpensesPageTitle { get; set; }
		public string AuditExpensesSubmitButtonTitle { get; set; }
		public string AuditExpensesImageLabel { get; set; }
		public string AuditExpensesSignatureLabel { get; set; }
		public string AuditExpensesUploadPicturesTitle { get; set; }
		public string AuditExpensesUploadImageCommentTitle { get; set; }
		public string AuditExpensesSubmittedSuccessfuly { get; set; }
		public string AuditExpensesCommentsPlaceholder { get; set; }
		#endregion

		#region Support
		/// <summary>
		/// Support form strings for the from, subject and message fields and the send button.
		/// </summary>
		public string AuditSupportPageTitle { get; set; }
		public string AuditSupportDescriptionLabel { get; set; }
		public string AuditSupportFromLabel { get; set; }
		public string AuditSupportSubjectLabel { get; set; }
		public string AuditSupportSubjectPlaceholder { get; set; }
		public string AuditSupportMessageLabel { get; set; }
		public string AuditSupportMessageHint { get; set; }
		public string AuditSupportSendButtonTitle { get; set; }

		/// <summary>
		/// Phone support description and the number itself, both as plain strings.
		/// </summary>
		public string AuditSupportCallDescription { get; set; }
		public string AuditSupportPhoneNumber { get; set; }
		/// <summary>
		/// Nullable, so it has three states; null is what results when the key is absent, and
		/// readers decide how to treat it.
		/// </summary>
		public bool? ShowAuditSupportPhoneSection { get; set; }

		#endregion
	}
}
