/*
 * Loads an available job's details from the server, lays them out and walks the shopper through a
 * fixed order of steps to take the job. The accept button serves each step in turn: it opens the
 * accreditation questions in place of the details, then the certification screen, and only after
 * both, with any notes opened, applies for or requests the picked date. Every server call runs
 * through RunBehindSpinner, and each step that changes the job (questions passed, certification
 * passed, offer sent) calls LoadDetails again so ShowDetails recomputes labels, sections and the
 * picked date. The details, pickedDate and notesRead fields carry state across those reloads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Leviathan.Core;
using Leviathan.Core.BL;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using Leviathan.Core.SL;

namespace Leviathan.Droid
{
    /// <summary>
    /// Details of an available job: what it pays, where and when, its notes, and the way to take it.
    /// A job may first ask for its accreditation (screening) questions, shown here in place of the
    /// details, then for the shopper's certification test; after that the shopper applies or
    /// requests with a picked date, or makes an offer on a US job that takes offers.
    /// </summary>
    [Activity(Theme = "@style/Theme.Leviathan", ScreenOrientation = ScreenOrientation.Portrait)]
    public class JobDetailActivity : AppCompatActivity
    {
        /// <summary>
        /// Request code of the certification test; an OK result means it was passed.
        /// </summary>
        private const int CERTIFICATION_ID = 1;

        /// <summary>
        /// Statuses of a job that is requested rather than applied for, before and after the request.
        /// </summary>
        private const string REQUEST = "Request";
        /// <summary>
        /// Both are compared with job.GetStatus(locale) in ShowDetails and AcceptClicked.
        /// </summary>
        private const string REQUESTED = "Requested";

        /// <summary>
        /// All three come from the starting intent; jobID stays a string for every server call.
        /// </summary>
        private string userID;
        private string securityKey;
        private string jobID;

        /// <summary>
        /// Null until the first load succeeds; the click handlers read it.
        /// </summary>
        private JobDetails details;
        /// <summary>
        /// Kept across reloads; ShowDetails picks the date with the same Id again when it is still
        /// offered.
        /// </summary>
        private DateRange pickedDate;
        /// <summary>
        /// Only ever set to true, once the notes are opened or when the job has none.
        /// </summary>
        private bool notesRead;

        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.JobDetailLayout);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            userID = Intent.GetStringExtra(LeviathanManager.USERID_KEY);
            securityKey = Intent.GetStringExtra(LeviathanManager.SECURITY_KEY);
            jobID = Intent.GetStringExtra("jobID");

            StaticHelper.SetActionBarTitle(this, StringManager.GetNavBarJobDetailsTitle(StaticHelper.Locale));
            FindViewById<TextView>(Resource.Id.availableDatesText).Text = StringManager.AvailableDatesTitle;
            FindViewById<Button>(Resource.Id.make_offer_button).Text = StringManager.MakeAnOffer;
            FindViewById<TextView>(Resource.Id.make_offer_section_title).Text = StringManager.MakeAnOffer;
            FindViewById<TextView>(Resource.Id.make_offer_section_message).Text = StringManager.MakeAnOfferDescription;
            FindViewById<EditText>(Resource.Id.make_offer_amount_edit_text).Hint = StringManager.MakeAnOfferYourOffer;
            FindViewById<Button>(Resource.Id.makeOfferSubmitButton).Text = StringManager.SubmitOffer;
            FindViewById<TextView>(Resource.Id.make_offer_pending_title).Text = StringManager.OfferSubmitted;
            FindViewById<TextView>(Resource.Id.make_offer_declined_title).Text = StringManager.OfferDeclined;
            FindViewById<TextView>(Resource.Id.make_offer_declined_message).Text = StringManager.MakeAnOfferDeclinedDescription;
            FindViewById<Button>(Resource.Id.sendAnswersButton).Text = StringManager.Submit_Answers;

            // The notes open in the device's viewer; a job with notes can be taken once they were opened.
            FindViewById<TextView>(Resource.Id.pdfLinkText).Click += (sender, e) =>
            {
                notesRead = true;
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(details.NotesUrl)));
            };
            // The tapped row's position indexes details.AvailableDates.
            FindViewById<ListView>(Resource.Id.availableDatesListLayout).ItemClick += (sender, e) => PickDate(details.AvailableDates[e.Position]);
            // The offer button only reveals the offer section; SubmitOffer sends it.
            FindViewById<Button>(Resource.Id.make_offer_button).Click += (sender, e) => Show(Resource.Id.make_offer_section, true);
            FindViewById<Button>(Resource.Id.makeOfferSubmitButton).Click += SubmitOffer;
            FindViewById<Button>(Resource.Id.acceptButton).Click += AcceptClicked;
            FindViewById<Button>(Resource.Id.sendAnswersButton).Click += SendAnswers;

            // Loaded last, after every handler is attached.
            await LoadDetails();
        }

        private void Show(int id, bool shown)
        {
            FindViewById(id).Visibility = shown ? ViewStates.Visible : ViewStates.Gone;
        }

        private void SetDetail(int parentID, string title, string value)
        {
            var parent = FindViewById(parentID);
            // An empty value hides the whole row.
            parent.Visibility = string.IsNullOrEmpty(value) ? ViewStates.Gone : ViewStates.Visible;
            parent.FindViewById<TextView>(Resource.Id.detail_node_title_text).Text = title;
            parent.FindViewById<TextView>(Resource.Id.detail_node_description_text).Text = value;
        }

        private async Task LoadDetails()
        {
            // ShowDetails runs only when the call succeeded, so a failed reload leaves the earlier
            // layout in place.
            if (await this.RunBehindSpinner(async () => details = await LeviathanManager.GetJobDetails(securityKey, userID, jobID, StaticHelper.Locale)))
                ShowDetails();
        }

        private void ShowDetails()
        {
            var job = details.JobInfo;
            var locale = StaticHelper.Locale;
            var format = StaticHelper.GetDateFormat(this);

            FindViewById<TextView>(Resource.Id.detailTitleText).Text = job.GetListHeaderText(locale);
            SetDetail(Resource.Id.jobIDParent, StringManager.GetJobIDTitle(locale), job.JobId);
            // US jobs show their first and last dates; other locales show the job date.
            SetDetail(Resource.Id.visitDateParent, StringManager.ShopTimeTitle, locale == ELocale.US ? job.GetFormattedFirstLastDate(format) : job.GetJobDate(format));
            SetDetail(Resource.Id.locationAddressParent, StringManager.AddressTitle, job.GetFullAddress(locale, "\n"));
            SetDetail(Resource.Id.feeParent, StringManager.FeeTitle, job.GetFeeText(locale));
            SetDetail(Resource.Id.reimbParent, StringManager.ReimbursementTitle, job.GetReimbursementText(locale, true));
            // Each purchase fee becomes one line numbered from 1, e.g. fees 10 and 5 give two
            // lines, the first made of GetUsReimburseTitle(1), 10 as money and the first
            // description in brackets. A missing fee counts as 0; no fees give an empty text,
            // which hides the row.
            SetDetail(Resource.Id.usReimbParent, StringManager.ReimbursementTitle, string.Join("\n", (details.PurchaseFees ?? new List<UsModalPurchaseFee>())
                .Select((fee, i) => StringManager.GetUsReimburseTitle(i + 1) + " " + LeviathanManager.FormatNumberAsMoney(fee.PurchaseFee.GetValueOrDefault(), locale) + " (" + fee.PurchaseDescription + ")")));
            SetDetail(Resource.Id.jobDescriptionParent, StringManager.BriefDescriptionTitle, job.Description);

            FindViewById<TextView>(Resource.Id.pdfLinkText).Text = locale == ELocale.US ? StringManager.USJobDetailPDFText : StringManager.JobDetailPDFText;
            Show(Resource.Id.pdfLinkText, !string.IsNullOrEmpty(details.NotesUrl));
            // A job without notes counts as read, so AcceptClicked does not ask for them.
            notesRead = notesRead || string.IsNullOrEmpty(details.NotesUrl);

            // The first date is picked until the shopper picks another.
            var dates = details.AvailableDates == null ? new List<DateRange>() : details.GetAvailableDates(locale, format);
            FindViewById<ListView>(Resource.Id.availableDatesListLayout).Adapter = new DatePickerAdapter(this, dates);
            Show(Resource.Id.availableDatesText, dates.Count > 0);
            Show(Resource.Id.availableDatesListLayout, dates.Count > 0);
            // After a reload the earlier date stays picked if its Id is still offered, else the
            // first date; with no dates FirstOrDefault gives null and the selection text is
            // cleared.
            PickDate(dates.Find(x => x.Id == pickedDate?.Id) ?? dates.FirstOrDefault());

            // Offers exist only for US jobs that take them.
            var offers = locale == ELocale.US && job.MakeAnOffer;
            // Three cases follow: no offer sent shows the button, a sent offer not declined shows
            // the pending section, and a declined one shows the declined section with the button
            // hidden.
            var pending = offers && job.HasSubmittedOffer && !job.OfferDeclined;
            Show(Resource.Id.make_offer_button, offers && !pending && !job.OfferDeclined);
            Show(Resource.Id.make_offer_section, false);
            Show(Resource.Id.make_offer_pending_section, pending);
            // A missing offer amount shows as 0.
            FindViewById<TextView>(Resource.Id.make_offer_pending_message).Text = StringManager.OfferPending + "\n" + StringManager.YouSubmittedOffer(job.OfferAmount.GetValueOrDefault());
            Show(Resource.Id.make_offer_declined_section, offers && job.OfferDeclined);

            // The questions come first, then the certification test, then the job can be taken.
            var questions = details.Questions?.Count > 0;
            var certification = details.Certification != null;
            var status = job.GetStatus(locale);
            var hint = FindViewById<TextView>(Resource.Id.answerQuestionsTextView);
            hint.Text = questions ? StringManager.GetApplyAccrediationHint(locale) : certification ? StringManager.GetUsCertificationMustTakeText(details.Certification.ClientName) : "";
            Show(Resource.Id.answerQuestionsTextView, questions || certification);
            var acceptButton = FindViewById<Button>(Resource.Id.acceptButton);
            // The first step still due wins, e.g. a job with both questions and a certification
            // shows the questions label until they are passed.
            acceptButton.Text = questions ? StringManager.Show_Questions_Button
                : certification ? StringManager.Us_Certification_Take_Text
                : status == REQUESTED ? StringManager.JobDetailRequestPendingButtonText
                : status == REQUEST ? StringManager.JobDetailRequestButtonText
                : StringManager.GetJobDetailApplyButtonText(locale);
            // Disabled only when no questions or certification remain and the job is already
            // requested.
            acceptButton.Enabled = questions || certification || status != REQUESTED;
        }

        private void PickDate(DateRange date)
        {
            pickedDate = date;
            // Trim drops the joining space when either part is empty.
            FindViewById<TextView>(Resource.Id.selectionText).Text = date == null ? "" : (date.FormattedDate + " " + date.FormattedTime).Trim();
        }

        /// <summary>
        /// Follows the same order as the labels set in ShowDetails, so the button does what its
        /// text says.
        /// </summary>
        private async void AcceptClicked(object sender, EventArgs e)
        {
            if (details.Questions?.Count > 0)
            {
                ShowQuestions(true);
                return;
            }
            if (details.Certification != null)
            {
                Intent intent = new Intent(this, typeof(CertificationActivity));
                intent.PutExtra(LeviathanManager.SECURITY_KEY, securityKey);
                intent.PutExtra("testID", details.Certification.Id.ToString());
                StartActivityForResult(intent, CERTIFICATION_ID);
                return;
            }
            // The notes are checked only once the questions and certification are done.
            if (!notesRead)
            {
                this.ShowToast(StringManager.ReadAssignmentNotes);
                return;
            }

            var locale = StaticHelper.Locale;
            // The date is sent as yyyy-MM-dd in the invariant culture, or null when no date is
            // picked.
            var request = new ApplyForJobRequest { Date = pickedDate?.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) };
            var answer = EApplyForJobAnswer.Failed;
            // The flag is true when the status is REQUEST, so the job is requested rather than
            // applied for.
            if (!await this.RunBehindSpinner(async () => answer = await LeviathanManager.ApplyOrRequestJob(securityKey, jobID, locale, details.JobInfo.GetStatus(locale) == REQUEST, request)))
                return;

            if (answer == EApplyForJobAnswer.Success)
            {
                this.ShowToast(StringManager.GetJobDetailApplySuccessToast(locale));
                SetResult(Result.Ok);
                Finish();
            }
            else
            {
                FeedbackHandler.ShowPopup(this, StringManager.JobDetailApplyFailedPopupTitle(locale), StringManager.JobDetailApplyFailedPopupMessage);
            }
        }

        private async void SubmitOffer(object sender, EventArgs e)
        {
            double amount;
            // The invariant culture with NumberStyles.Float takes "12.50" but not "12,50", and an
            // amount that does not parse is dropped without a message.
            if (!double.TryParse(FindViewById<EditText>(Resource.Id.make_offer_amount_edit_text).Text, NumberStyles.Float, CultureInfo.InvariantCulture, out amount))
                return;

            // The offer carries the picked date's Id, 0 when no date is picked.
            var request = new USMakeAnOfferRequest { Date = pickedDate?.Id ?? 0, OfferAmount = amount };
            if (await this.RunBehindSpinner(() => LeviathanManager.MakeAnOffer(securityKey, userID, jobID, StaticHelper.Locale, request)))
                await LoadDetails();
        }

        /// <summary>
        /// The questions replace the details, one row each from the accreditation adapter.
        /// </summary>
        private void ShowQuestions(bool shown)
        {
            var locale = StaticHelper.Locale;
            Show(Resource.Id.jobDetailMainLayout, !shown);
            Show(Resource.Id.questionsMainLayout, shown);
            StaticHelper.SetActionBarTitle(this, shown ? StringManager.GetNavBarAccreditationTitle(locale) : StringManager.GetNavBarJobDetailsTitle(locale));

            var questionsLayout = FindViewById<LinearLayout>(Resource.Id.questionsListLayout);
            // Old rows are removed first, so hiding leaves the layout empty and showing never
            // doubles the rows.
            questionsLayout.RemoveAllViews();
            if (!shown)
                return;
            var adapter = new AccrediationQuestionAdapter(this, details.Questions);
            // Rows are added straight to the LinearLayout, so each row and its holder stay as
            // children that SendAnswers reads back by index.
            for (int i = 0; i < adapter.Count; i++)
            {
                var row = adapter.GetView(i, null, questionsLayout);
                // The holder is the one the adapter stored in the row's Tag.
                var holder = (AccrediationQuestionHolder)row.Tag;
                holder.yesButton.Text = StringManager.Yes;
                holder.noButton.Text = StringManager.No;
                questionsLayout.AddView(row);
            }
        }

        /// <summary>
        /// Each question is answered yes (1) or no (0) under its accreditation id.
        /// </summary>
        private async void SendAnswers(object sender, EventArgs e)
        {
            var questionsLayout = FindViewById<LinearLayout>(Resource.Id.questionsListLayout);
            var request = new AccreditationRequest { Answers = new Dictionary<string, int>() };
            for (int i = 0; i < questionsLayout.ChildCount; i++)
            {
                var row = (AccrediationQuestionHolder)questionsLayout.GetChildAt(i).Tag;
                // The first unanswered question stops the send, and its index i is passed to the
                // message.
                if (!row.yesButton.Checked && !row.noButton.Checked)
                {
                    FeedbackHandler.ShowPopup(this, StringManager.QuestionNotAnsweredPopupTitle, StringManager.QuestionNotAnsweredPopupMessage(i));
                    return;
                }
                // The key is the tag the adapter put on the question text.
                request.Answers[row.questionText.Tag.ToString()] = row.yesButton.Checked ? 1 : 0;
            }

            var locale = StaticHelper.Locale;
            var answer = EAccreditationAnswer.Failed;
            if (!await this.RunBehindSpinner(async () => answer = await LeviathanManager.SubmitJobAccreditation(securityKey, jobID, locale, request)))
                return;

            // Success hides the questions and reloads, so the button moves on to the next step.
            switch (answer)
            {
                case EAccreditationAnswer.Success:
                    ShowQuestions(false);
                    await LoadDetails();
                    break;
                case EAccreditationAnswer.TryAgain:
                    this.ShowToast(StringManager.AccreditationTryAgainMessage);
                    break;
                default:
                    // A US job closes with a toast; other locales close only once the popup is
                    // dismissed.
                    if (locale == ELocale.US)
                    {
                        this.ShowToast(StringManager.ScreeningFailedToast);
                        Finish();
                    }
                    else
                    {
                        FeedbackHandler.ShowPopup(this, StringManager.AccreditationBannedPopupTitle, StringManager.AccreditationBannedPopupMessage, Finish);
                    }
                    break;
            }
        }

        protected override async void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Only a passed test reloads, so ShowDetails recomputes the next step from fresh
            // details.
            if (requestCode == CERTIFICATION_ID && resultCode == Result.Ok)
                await LoadDetails();
        }

        public override void OnBackPressed()
        {
            // Back from the questions returns to the details instead of leaving the screen.
            if (FindViewById(Resource.Id.questionsMainLayout).Visibility == ViewStates.Visible)
                ShowQuestions(false);
            else
                base.OnBackPressed();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
