/*
 * Shows a job's report questions in an expandable list. OnCreate reads the job ids from the intent
 * and loads the active job's details behind a spinner. It then builds the adapter from the
 * report's categories and saved answers, and only after that wires the Save and Submit buttons.
 * Server refusals go back into the adapter's data as errors on each question, and the list is
 * redrawn.
 */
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

namespace Leviathan.Droid
{
    /// <summary>
    /// The report of a shopper's UK or NY job, with the answers saved on the server. Save keeps
    /// the answers there; submit checks them first, and once the server takes them returns to the
    /// job with an Ok result.
    /// </summary>
    [Activity(Theme = "@style/Theme.Leviathan", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan)]
    public class ReportActivity : AppCompatActivity
    {
        /// <summary>
        /// These three values are read from the launching intent in OnCreate and passed to each
        /// server call and to the adapter.
        /// </summary>
        private string securityKey;
        private string userID;
        private string jobID;

        private ExpandableListView listView;
        private ExpandableQuestionsAdapter adapter;

        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.AuditJobDetailLayout);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            securityKey = Intent.GetStringExtra("securityKey");
            userID = Intent.GetStringExtra("userID");
            jobID = Intent.GetStringExtra("jobID");

            StaticHelper.SetActionBarTitle(this, StringManager.NavBarReportTitle);

            // The report and its saved answers come with the active job's details.
            JobDetails details = null;
            // The response is captured inside the lambda. If RunBehindSpinner yields false,
            // OnCreate stops here, so the list and buttons are never set up and adapter stays
            // null.
            if (!await this.RunBehindSpinner(async () => details = await LeviathanManager.GetActiveJobDetails(securityKey, userID, jobID, StaticHelper.Locale)))
                return;
            Report report = details.Report.Data;

            listView = FindViewById<ExpandableListView>(Resource.Id.expandableListView1);
            // The adapter gets the report's categories and the answers already saved in them, so
            // earlier Save calls reappear when the screen opens.
            adapter = new ExpandableQuestionsAdapter(this, report.Categories, listView, ReportManager.GetSavedAnswersFromData(report.Categories), report.ShowQues, securityKey, jobID, false, userID, SupportFragmentManager);
            // Orders the adapter's data and ids before the list is bound, so the rows appear in
            // that order from the start.
            ReportManager.SortListByQuestionNumbers(adapter.mainData, adapter.dataIDs);
            listView.SetAdapter(adapter);

            var saveButton = FindViewById<Button>(Resource.Id.saveButton);
            saveButton.Text = StringManager.Save;
            saveButton.Click += async (sender, e) =>
            {
                // Save sends adapter.Answers as they stand, with true as the final argument. It
                // skips the local checks and hidden-question answers that Submit adds. On success
                // it shows a toast and the screen stays open.
                if (await this.RunBehindSpinner(() => LeviathanManager.SubmitReport(securityKey, jobID, StaticHelper.Locale, adapter.Answers, true)))
                    StaticHelper.ShowToast(this, StringManager.Save_Report_Successfull_Toast);
            };

            var submitButton = FindViewById<Button>(Resource.Id.submitButton);
            submitButton.Text = StringManager.Uk_Submit_Report_Button;
            submitButton.Click += async (sender, e) => await Submit();
        }

        /// <summary>
        /// The first unanswered or invalid shown question stops the submit with its message and is
        /// shown. Hidden questions get the default answers that the category logic needs. The
        /// questions that the server still refuses show its message.
        /// </summary>
        private async Task Submit()
        {
            ReportManager.InvalidQuestionData invalidData;
            // When this returns true, invalidData holds the reason, the category and question
            // data, and their indexes in the list.
            if (ReportManager.CheckForUnansweredOrUnvalidatedQuestions(adapter.dataIDs, adapter.Answers, adapter.mainData, out invalidData))
            {
                string title, message;
                if (invalidData.Reason == ReportManager.InvalidQuestionData.InvalidationReason.Unanswered)
                {
                    title = StringManager.UnansweredQuestionPopupTitle;
                    message = StringManager.UnansweredQuestionPopupMessage(invalidData.QuestionData.QuestionNumber);
                }
                else
                {
                    title = StringManager.UnvalidatedQuestionPopupTitle;
                    message = StringManager.UnvalidatedQuestionPopupMessage(invalidData.CategoryData.Name, invalidData.QuestionData.QuestionNumber);
                }
                // Moves the list selection to the failing question, by category and question
                // index, before the popup appears.
                listView.SetSelectedChild(invalidData.CategoryIndex, invalidData.QuestionIndex, true);
                FeedbackHandler.ShowPopup(this, title, message);
                return;
            }

            // The filled set built here is what goes to the server, not adapter.Answers itself.
            var answers = ReportManager.CreateRandomAnswersForHiddenQuestions(adapter.dataIDs, adapter.Answers, adapter.mainData);
            SubmitReportResponse response = null;
            if (!await this.RunBehindSpinner(async () => response = await LeviathanManager.SubmitReport(securityKey, jobID, StaticHelper.Locale, answers)))
                return;
            // Messages that are present and non-empty mean the server refused some answers. The
            // screen then stays open instead of finishing.
            if (response.Messages != null && response.Messages.Count > 0)
            {
                foreach (var refused in response.Messages)
                {
                    // Each message is found by its ids turned into strings. For example, QcathisId
                    // 12 and QuestionId 345 set the error on mainData["12"].Questions["345"].
                    adapter.mainData[refused.QcathisId.ToString()].Questions[refused.QuestionId.ToString()].Error = refused.Text;
                }
                adapter.NotifyDataSetChanged();
                FeedbackHandler.ShowPopup(this, StringManager.Uk_Report_Failed_Toast_Title, StringManager.Uk_Report_Failed_Toast);
                return;
            }
            StaticHelper.ShowToast(this, StringManager.Report_Succesfully_Submit_Toast);
            // Result.Ok tells the activity that started this one that the report was taken. Finish
            // then closes the screen.
            SetResult(Result.Ok);
            Finish();
        }

        protected override async void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // adapter is null until the job details have loaded, and stays null if loading failed.
            // Results arriving in that state are dropped.
            if (adapter != null)
            {
                // Every result is forwarded, whatever its request code.
                await adapter.OnCommentResult(requestCode, resultCode, data);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The up arrow enabled in OnCreate behaves like the back button.
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
