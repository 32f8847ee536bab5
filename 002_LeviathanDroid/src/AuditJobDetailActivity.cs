/*
 * Shows and edits an audit job that exists only in the device's files. OnCreate loads the user's
 * jobs list, then the job's profile, then its saved answers, and builds the detail rows, the
 * guests and expenses buttons and the question list from them. LoadJob refills allJobs and jobData
 * whenever another screen may have rewritten the jobs file, and every change to jobData reaches
 * the file only by saving the whole of allJobs, so both must come from the same LoadJob call.
 * Results of the guests and expenses screens reload the job; any other result goes to the question
 * adapter.
 */
using System.Collections.Generic;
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
using Newtonsoft.Json;

namespace Leviathan.Droid
{
    /// <summary>
    /// Details of an audit job made on the device, with its questionnaire. Answers and guests are
    /// kept in the local files until the job is uploaded.
    /// </summary>
    [Activity(Theme = "@style/Theme.Leviathan", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan)]
    public class AuditJobDetailActivity : AppCompatActivity
    {
        /// <summary>
        /// Request code of the guests screen; an OK result shows the saved guests.
        /// </summary>
        private const int EDIT_GUESTS_ID = 1;

        /// <summary>
        /// Request code of the expenses screen; an OK result marks the job's expenses ready.
        /// </summary>
        private const int FILE_EXPENSES_ID = 2;

        /// <summary>
        /// The user, key and job id come from the starting intent and are passed on to the guests
        /// and expenses screens.
        /// </summary>
        private string userID;
        private string securityKey;
        /// <summary>
        /// -1 when the intent carries no job id.
        /// </summary>
        private int jobID;

        /// <summary>
        /// The user's whole jobs list; saves write all of it back, not the single job.
        /// </summary>
        private List<CreatedAuditJob> allJobs;
        private CreatedAuditJob jobData;
        /// <summary>
        /// Null until OnCreate builds it, which is why OnActivityResult checks it before passing
        /// comment results on.
        /// </summary>
        private ExpandableQuestionsAdapter adapter;

        /// <summary>
        /// The steps run in order: the job must exist before its profile is read, and the profile
        /// is needed before the answers, because answers missing from the file are rebuilt from the
        /// profile's report categories.
        /// </summary>
        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.activity_audit_job_detail);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            userID = Intent.GetStringExtra(LeviathanManager.USERID_KEY);
            jobID = Intent.GetIntExtra(LeviathanManager.AUDIT_ID_KEY, -1);
            securityKey = Intent.GetStringExtra(LeviathanManager.SECURITY_KEY);

            StaticHelper.SetActionBarTitle(this, StringManager.NavBarAuditDetailTitle);
            GAService.GetGASInstance().Track_App_Page(AnalyticsManager.ForAuditor(AnalyticsManager.AuditJobDetail));

            AuditProfile profile;
            try
            {
                // Loaded inside the try so that a jobs file that cannot be parsed shows the
                // corrupt-file error and stops.
                await LoadJob();
                if (jobData == null)
                {
                    FeedbackHandler.ShowUnexpectedErrorMessage(this, true);
                    return;
                }
                // The profile is kept in a file of its own; jobs made before that carry it inline.
                profile = await FileManager.GetItem<AuditProfile>(LeviathanManager.GetJobProfileFileName(userID, jobID.ToString())) ?? jobData.Profile;
            }
            catch (JsonReaderException)
            {
                FeedbackHandler.ShowCorruptFileError(this);
                return;
            }

            AnswersRequest answers = null;
            try
            {
                // A saved-answers file that cannot be parsed costs only the answers: a toast is
                // shown and the answers fall back below.
                answers = await FileManager.GetItem<AnswersRequest>(LeviathanManager.GetSavedReportAnswersFileName(userID, jobID.ToString()));
            }
            catch (JsonReaderException)
            {
                StaticHelper.ShowToast(this, StringManager.Saved_Report_Could_Not_Recovered_Toast);
            }
            // Reached with null both when no answers were saved and when the file was unreadable.
            answers = answers ?? ReportManager.GetSavedAnswersFromData(profile.Report.Categories);

            SetDetail(Resource.Id.locationNameParent, StringManager.LocationNameTitle, jobData.LocationName);
            SetDetail(Resource.Id.locationAddressParent, StringManager.LocationAddressTitle, jobData.LocationAddress);
            SetDetail(Resource.Id.locationDescriptionParent, StringManager.LocationDescriptionTitle, jobData.LocationDescription);
            SetDetail(Resource.Id.schemeNameParent, StringManager.SchemeNameTitle, jobData.SchemeName);
            SetDetail(Resource.Id.profileNameParent, StringManager.ProfileNameTitle, jobData.ProfileName);

            FindViewById<TextView>(Resource.Id.guestTitle).Text = StringManager.GuestTitle;
            var editGuestsButton = FindViewById<Button>(Resource.Id.guestEdit);
            // Starts with no hidden guests; the count is updated by the guest text's event below.
            editGuestsButton.Text = StringManager.GetEditGuestButtonText(0);
            // A guest limit of zero or less hides the button.
            editGuestsButton.Visibility = profile.GuestLimit > 0 ? ViewStates.Visible : ViewStates.Gone;
            editGuestsButton.Click += (sender, e) =>
            {
                Intent intent = new Intent(this, typeof(EditGuestsActivity));
                intent.PutExtra(LeviathanManager.USERID_KEY, userID);
                intent.PutExtra(LeviathanManager.AUDIT_ID_KEY, jobID);
                intent.PutExtra(LeviathanManager.GUEST_LIMIT_KEY, profile.GuestLimit);
                StartActivityForResult(intent, EDIT_GUESTS_ID);
            };
            // The guests that do not fit are counted on the button.
            FindViewById<ShowMoreTextView>(Resource.Id.guestText).LeftItemAmountChanged += (leftItems) =>
            {
                editGuestsButton.Text = StringManager.GetEditGuestButtonText(leftItems);
            };
            ShowGuests();

            var expensesButton = FindViewById<Button>(Resource.Id.expensesButton);
            ShowExpensesState();
            expensesButton.Click += (sender, e) =>
            {
                Intent intent = new Intent(this, typeof(FileExpensesActivity));
                // The expenses screen takes plain string keys and the job id as a string, while
                // the guests screen above takes the id as an int under AUDIT_ID_KEY.
                intent.PutExtra("securityKey", securityKey);
                intent.PutExtra("userID", userID);
                intent.PutExtra("jobID", jobID.ToString());
                intent.PutExtra("jobDate", jobData.ShopperDate);
                intent.PutExtra(LeviathanManager.ISAUDITOR_KEY, true);
                StartActivityForResult(intent, FILE_EXPENSES_ID);
            };

            var listView = FindViewById<ExpandableListView>(Resource.Id.expandableListView1);
            // From here the adapter holds the answers; the save button reads them from
            // adapter.Answers.
            adapter = new ExpandableQuestionsAdapter(this, profile.Report.Categories, listView, answers, profile.Report.ShowQues, securityKey, jobID.ToString(), true, userID, SupportFragmentManager);
            // Sorts the adapter's mainData and dataIDs in place by question number before the list
            // is attached.
            ReportManager.SortListByQuestionNumbers(adapter.mainData, adapter.dataIDs);
            listView.SetAdapter(adapter);

            var saveButton = FindViewById<Button>(Resource.Id.saveButton);
            saveButton.Text = StringManager.Save;
            saveButton.Click += async (sender, e) =>
            {
                // The answers are written first, so an unfinished report still keeps what was
                // entered.
                await FileManager.SaveItem(LeviathanManager.GetSavedReportAnswersFileName(userID, jobID.ToString()), adapter.Answers);

                // The report counts as ready once every shown question is answered and valid. The
                // jobs file is read again first: a comment's photo or video has added to it.
                await LoadJob();
                ReportManager.InvalidQuestionData invalidData;
                // ReportReady is true only when the check reports nothing unanswered or invalid.
                jobData.ReportReady = !ReportManager.CheckForUnansweredOrUnvalidatedQuestions(adapter.dataIDs, adapter.Answers, adapter.mainData, out invalidData);
                // The whole reloaded list is saved, carrying the new ReportReady flag on jobData.
                await FileManager.SaveAllCreatedJobs(userID, allJobs);

                StaticHelper.ShowToast(this, StringManager.Save_Report_Successfull_Toast);
            };
        }

        private async System.Threading.Tasks.Task LoadJob()
        {
            // A missing jobs file gives an empty list rather than null, so allJobs can always be
            // saved back.
            allJobs = await FileManager.GetAllCreatedJobs(userID) ?? new List<CreatedAuditJob>();
            jobData = FileManager.GetJobWithID(jobID, allJobs);
        }

        private void SetDetail(int parentID, string title, string value)
        {
            var parent = FindViewById(parentID);
            parent.FindViewById<TextView>(Resource.Id.detail_node_title_text).Text = title;
            // A null or empty value shows "-".
            parent.FindViewById<TextView>(Resource.Id.detail_node_description_text).Text = string.IsNullOrEmpty(value) ? "-" : value;
        }

        private void ShowExpensesState()
        {
            FindViewById<Button>(Resource.Id.expensesButton).Text = jobData.ExpensesReady ? StringManager.Review_Expenses_Button : StringManager.Expenses_Button;
        }

        private void ShowGuests()
        {
            FindViewById<ShowMoreTextView>(Resource.Id.guestText).UpdateText(jobData.SelectedGuests ?? new List<Guest>());
        }

        /// <summary>
        /// The guests and expenses screens save the whole jobs file (the expenses screen with its
        /// pictures), so it is read again before the guests are shown and before the next save.
        /// The speech and media screens of a comment answer the adapter.
        /// </summary>
        protected override async void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // && binds tighter than ||, so this reloads for an OK guests result or for any
            // expenses result, e.g. an expenses screen closed without OK still reloads, since it
            // may have saved pictures to the jobs file.
            if (requestCode == EDIT_GUESTS_ID && resultCode == Result.Ok || requestCode == FILE_EXPENSES_ID)
            {
                try
                {
                    await LoadJob();
                }
                catch (JsonReaderException)
                {
                    FeedbackHandler.ShowCorruptFileError(this);
                    return;
                }
                ShowGuests();
                // Only an OK expenses result marks the expenses ready and saves that flag.
                if (requestCode == FILE_EXPENSES_ID && resultCode == Result.Ok)
                {
                    jobData.ExpensesReady = true;
                    await FileManager.SaveAllCreatedJobs(userID, allJobs);
                    ShowExpensesState();
                }
            }
            else if (adapter != null)
            {
                await adapter.OnCommentResult(requestCode, resultCode, data);
            }
        }

        public override void OnBackPressed()
        {
            // The screen is finished before the base handling runs.
            Finish();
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
