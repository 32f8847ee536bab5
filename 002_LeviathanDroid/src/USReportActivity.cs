/*
 * Runs a report screen as a chain of server calls. Saved answers load once in OnCreate. Each
 * section is then fetched, pre-filled from those answers and shown, and Next or Back sends the
 * section's answers and follows the section id the server returns. Every server call except the
 * final submit goes through Load, which shows the progress bar and turns a failed call into an
 * error message and a null result, so each caller stops on null. The summaryAdapter field doubles
 * as the mode flag: it is null while a section is shown and set while the summary is shown, which
 * decides what Next and a list tap do. One USSectionAdapter is created for the first section and
 * reused, and its reportManager is where answers are read when saving and written after speech
 * input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using Leviathan.Core.SL;

namespace Leviathan.Droid
{
    /// <summary>
    /// US report: one section at a time in USSectionAdapter, saved on Next and Back, then the summary
    /// in SummaryAdapter, where a section can be reopened and the report submitted for review.
    /// </summary>
    [Activity(Theme = "@style/Theme.Leviathan", MainLauncher = false, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class USReportActivity : AppCompatActivity
    {
        /// <summary>
        /// These three come from the starting intent and are passed unchanged to every server call
        /// and to the section adapter.
        /// </summary>
        string securityKey, userID, jobID;
        ListView listView;
        ProgressBar progressBar;
        Button backButton, nextButton, continueButton;
        TextView endTitleText, endDescriptionText;

        /// <summary>
        /// The section last shown; SaveSection sends its SectionId, and ShowErrors marks its
        /// questions.
        /// </summary>
        USSection section;
        USSectionAdapter sectionAdapter;
        /// <summary>
        /// Set by ShowSummary and cleared by ShowSection, so it is non-null only while the summary
        /// is on screen.
        /// </summary>
        SummaryAdapter summaryAdapter;
        /// <summary>
        /// Answers saved earlier, keyed by database column name, loaded once in OnCreate and used
        /// to pre-fill each section shown.
        /// </summary>
        Dictionary<string, UsReportAnswer> savedAnswers;

        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.ListWithProgress);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            securityKey = Intent.GetStringExtra("securityKey");
            userID = Intent.GetStringExtra("userID");
            jobID = Intent.GetStringExtra("jobID");

            StaticHelper.SetActionBarTitle(this, StringManager.NavBarReportTitle);

            listView = FindViewById<ListView>(Resource.Id.listView1);
            progressBar = FindViewById<ProgressBar>(Resource.Id.listProgressBar);
            backButton = FindViewById<Button>(Resource.Id.buttonBack);
            nextButton = FindViewById<Button>(Resource.Id.buttonNext);
            continueButton = FindViewById<Button>(Resource.Id.reportEndButtonContinue);
            endTitleText = FindViewById<TextView>(Resource.Id.reportEndTitle);
            endDescriptionText = FindViewById<TextView>(Resource.Id.reportEndDescription);

            backButton.Text = StringManager.Back;
            endTitleText.Text = StringManager.Us_EndReport_Title;
            continueButton.Text = StringManager.Us_EndReport_Continue_Button_Text;
            // The end-report texts stay hidden until a summary arrives that reports the report as
            // valid.
            ShowEndReport(false);

            // Back also saves, with moveBack true, so SaveSection moves on even when the server
            // marks the section invalid.
            backButton.Click += async (sender, e) => await SaveSection(true);
            // Next saves the section; on the summary the same button submits the report.
            nextButton.Click += async (sender, e) =>
            {
                if (summaryAdapter == null)
                    await SaveSection(false);
                else
                    await SubmitReport();
            };
            // Continue leaves through OnBackPressed, so the caller receives an Ok result.
            continueButton.Click += (sender, e) => OnBackPressed();

            // A summary row reopens its section.
            listView.ItemClick += async (sender, e) =>
            {
                if (summaryAdapter != null)
                    await ShowSection(summaryAdapter[e.Position].SectionId.ToString());
            };

            // If this fails, Load has already shown the error; savedAnswers and section stay null,
            // and both Next and Back then return without doing anything.
            var answers = await Load(() => LeviathanManager.GetUSReportSavedAnswers(securityKey, userID, jobID, StaticHelper.Locale));
            if (answers == null)
                return;
            // A response without an answers dictionary becomes an empty one, so ShowSection's
            // TryGetValue needs no null check.
            savedAnswers = answers.answers ?? new Dictionary<string, UsReportAnswer>();

            // Section 0 is none, so the server answers with the report's first section.
            await ShowSection("0");
        }

        /// <summary>
        /// Runs a load with the progress bar shown; a failure shows its message and gives null.
        /// </summary>
        private async Task<T> Load<T>(Func<Task<T>> call) where T : class
        {
            progressBar.Visibility = ViewStates.Visible;
            try
            {
                // The await sits inside the try, so an exception from the task is caught below
                // rather than reaching the caller.
                return await call();
            }
            catch (ConnectionException)
            {
                FeedbackHandler.ShowConnectionErrorMessage(this, false);
            }
            catch (AuthorizationException)
            {
                FeedbackHandler.ShowAuthorizationError(this);
            }
            catch (Exception)
            {
                FeedbackHandler.ShowUnexpectedErrorMessage(this, false);
            }
            finally
            {
                progressBar.Visibility = ViewStates.Gone;
            }
            // Reached only after a catch; the class constraint on T is what allows null as the
            // failure result.
            return null;
        }

        private async Task ShowSection(string sectionID)
        {
            var data = await Load(() => LeviathanManager.GetUSReport(securityKey, userID, jobID, sectionID, null, StaticHelper.Locale));
            if (data == null)
                return;

            // A component that comes without a value takes the one saved under its column; a radio
            // or check box counts as chosen when that value is its own.
            foreach (var component in data.Questions.SelectMany(x => x.Components))
            {
                UsReportAnswer saved;
                if (component.AnswerValue == null && component.DbColumnName != null && savedAnswers.TryGetValue(component.DbColumnName, out saved))
                {
                    component.AnswerValue = saved.answerValue;
                    // For example, a saved value of "1" marks each such component as chosen, while
                    // a saved "Yes" marks only the component whose text is "Yes".
                    component.Selected = saved.answerValue == "1" || saved.answerValue == component.ComponentText;
                }
            }

            section = data;
            // Clearing this switches Next back to saving and stops list taps from reopening
            // sections.
            summaryAdapter = null;
            // The same adapter object serves every later section, and SaveSection and
            // OnActivityResult read answers through its reportManager.
            if (sectionAdapter == null)
                sectionAdapter = new USSectionAdapter(this, data, listView, userID, securityKey, jobID);
            else
                sectionAdapter.ChangeData(data);
            // Setting the adapter again is needed when coming from the summary, which replaced it
            // with summaryAdapter.
            listView.Adapter = sectionAdapter;

            StaticHelper.SetActionBarTitle(this, data.HeaderText);
            ShowEndReport(false);
            // A PreviousSectionId of 0 means there is no earlier section, so Back is hidden.
            backButton.Visibility = data.PreviousSectionId == 0 ? ViewStates.Gone : ViewStates.Visible;
            // Resets Next from the summary's Submit text and its possibly disabled state.
            nextButton.Text = StringManager.Next;
            nextButton.Enabled = true;
        }

        /// <summary>
        /// Saves the section's answers and moves on to the section the server names, or to the
        /// summary after the last one. Going forward, an invalid section stays with its questions
        /// marked.
        /// </summary>
        private async Task SaveSection(bool moveBack)
        {
            // Nothing to save while the first section is still loading.
            if (section == null)
                return;

            // The answers sent are whatever the adapter's reportManager currently holds for this
            // section.
            var response = await Load(() => LeviathanManager.SaveUSReport(securityKey, userID, jobID, null, StaticHelper.Locale,
                                                                           sectionAdapter.reportManager.Answers, section.SectionId.ToString(), moveBack));
            if (response == null)
                return;

            // Going back ignores Valid, so an incomplete section can still be left backwards.
            if (!moveBack && !response.Valid)
            {
                ShowErrors(response);
                return;
            }

            // A NewSectionId of 0 names no section, the same meaning OnCreate relies on, and leads
            // to the summary.
            if (response.NewSectionId == 0)
                await ShowSummary();
            else
                await ShowSection(response.NewSectionId.ToString());
        }

        private void ShowErrors(USSubmitSectionResponse response)
        {
            // Maps each failing question id to its list of invalid types.
            var errors = sectionAdapter.reportManager.GetErrorQuestionIDs(response);

            foreach (var question in section.Questions)
            {
                List<USInvalidType> invalidTypes;
                // Each question is reset here, so marks left by an earlier failed save disappear
                // from questions that now pass. When TryGetValue fails, invalidTypes is null, and
                // the IsInvalid check before each Contains keeps it from being used.
                question.IsInvalid = errors.TryGetValue(question.QuestionId, out invalidTypes);
                question.IsUnanswered = question.IsInvalid && invalidTypes.Contains(USInvalidType.Unanswered);
                question.IsInvalidMinLength = question.IsInvalid && invalidTypes.Contains(USInvalidType.InvalidMinLength);
            }
            sectionAdapter.NotifyDataSetChanged();

            // Scrolls to the first key in the dictionary's order, located by its position among
            // the visible questions.
            if (errors.Count > 0)
                sectionAdapter.ScrollToPosition(sectionAdapter.reportManager.VisibleQuestionIDs.IndexOf(errors.Keys.First()));

            // Shown whenever the section came back invalid, even if no question id was matched.
            FeedbackHandler.ShowPopup(this, StringManager.UnansweredAreasPopupTitle, StringManager.UnansweredAreasPopupMessage);
        }

        private async Task ShowSummary()
        {
            var summary = await Load(() => LeviathanManager.GetSummary(securityKey, userID, jobID, StaticHelper.Locale));
            if (summary == null)
                return;

            // A new adapter is built each time because the summary is fetched again on every
            // visit.
            summaryAdapter = new SummaryAdapter(this, summary);
            listView.Adapter = summaryAdapter;

            StaticHelper.SetActionBarTitle(this, StringManager.NavBarSummaryTitle);
            endDescriptionText.Text = StringManager.GetUsEndReportDescriptionText(summary.ProjectName);
            // The report is complete, and can be submitted, only when every section is valid.
            ShowEndReport(summary.IsValid);
            // On the summary, leaving is through Continue, the toolbar's up arrow or the device
            // back key.
            backButton.Visibility = ViewStates.Gone;
            nextButton.Text = StringManager.Us_EndReport_Submit_Button_Text;
            // Submit stays disabled until every section is valid.
            nextButton.Enabled = summary.IsValid;
        }

        private void ShowEndReport(bool show)
        {
            var visibility = show ? ViewStates.Visible : ViewStates.Gone;
            endTitleText.Visibility = visibility;
            endDescriptionText.Visibility = visibility;
            continueButton.Visibility = visibility;
        }

        private async Task SubmitReport()
        {
            // Submit uses a blocking spinner dialog instead of Load and handles its own errors.
            var progressDialog = FeedbackHandler.ShowSpinnerProgressDialog(this);
            UsSubmitReportResponse response = null;

            try
            {
                response = await LeviathanManager.SubmitUSReportForReview(securityKey, userID, jobID, StaticHelper.Locale);
            }
            catch (AuthorizationException)
            {
                // Dismissed here because the return skips the Dismiss below.
                progressDialog.Dismiss();
                FeedbackHandler.ShowAuthorizationError(this);
                return;
            }
            catch (Exception)
            {
            }
            // Any other exception leaves response null, which the check below reports as a failed
            // submit.
            progressDialog.Dismiss();

            if (response == null || !response.Success)
            {
                StaticHelper.ShowToast(this, StringManager.Us_EndReport_Submit_Failed_Toast);
                return;
            }

            StaticHelper.ShowToast(this, StringManager.Us_EndReport_Succesfully_Submit_Toast);
            // After a successful submit the activity closes with an Ok result.
            OnBackPressed();
        }

        /// <summary>
        /// The spoken words follow what the component holds: a text component's answer, any other
        /// component's explanation.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Acts only on an Ok result from the speech screen, and only after a section adapter
            // exists.
            if (requestCode != StaticHelper.CODE_SPEECH_TO_TEXT_ACTIVITY || resultCode != Result.Ok || sectionAdapter == null)
                return;

            var reportManager = sectionAdapter.reportManager;
            var componentID = data.GetIntExtra(SpeechToTextActivity.KEY_EXTRA_INT, -1);
            var componentType = data.GetStringExtra(SpeechToTextActivity.KEY_EXTRA_STRING);
            var spokenText = data.GetStringExtra(SpeechToTextActivity.KEY_SPOKEN_TEXT);

            var component = reportManager.reportData.Questions.SelectMany(x => x.Components).FirstOrDefault(x => x.ComponentId == componentID);
            // Without a stored answer for the component, the spoken text is dropped.
            var answer = component == null ? null : reportManager.GetPreviousAnswer(component);
            if (answer == null || string.IsNullOrEmpty(spokenText))
                return;

            // For example, a Text answer "Roof" plus spoken "leaks" becomes "Roof leaks"; with an
            // empty or null answer, Trim removes the leading space and leaves "leaks".
            if (componentType == "Text" || componentType == "EmpName")
                reportManager.ComponentInputChanged(component, (answer.Value + " " + spokenText).Trim());
            else
                reportManager.ComponentCommentChanged(component, (answer.Explanation + " " + spokenText).Trim());

            // Redraws the list so the appended text appears.
            sectionAdapter.NotifyDataSetChanged();
        }

        public override void OnBackPressed()
        {
            // The active job screen reloads on an Ok result, so it shows the report's new state.
            if (Parent == null)
                SetResult(Result.Ok);
            else
                Parent.SetResult(Result.Ok);

            Finish();
            base.OnBackPressed();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The toolbar's up arrow, enabled in OnCreate, behaves like the back key.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
