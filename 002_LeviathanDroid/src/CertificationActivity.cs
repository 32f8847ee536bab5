/*
 * Loads a certification test from the server and shows its description, manual link and questions
 * through CertificationQuestionAdapter. Both the submit button and the save menu item go through
 * Submit, which sends the adapter's request with a saveOnly flag, runs the call behind the spinner
 * and stops when the spinner reports failure. A save only shows a toast; a submission returns Ok
 * and closes on Success, keeps the screen open with a toast on TryAgain, and otherwise shows a
 * popup that closes the screen from its callback.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;

namespace Leviathan.Droid
{
    /// <summary>
    /// The certification test a job asks for: its description and manual, and its questions with
    /// the answers last saved. The menu saves the answers part-way; submit has them marked, and a
    /// pass returns OK to the job details.
    /// </summary>
    [Activity(Theme = "@style/Theme.Leviathan", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CertificationActivity : AppCompatActivity
    {
        /// <summary>
        /// Both come from the starting intent; testID is passed to the server unchanged.
        /// </summary>
        private string securityKey;
        private string testID;

        /// <summary>
        /// Null until the questions load; the manual link and the answer texts read it.
        /// </summary>
        private CertificationTest test;
        private CertificationQuestionAdapter adapter;

        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.CertificationDetailLayout);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            securityKey = Intent.GetStringExtra(LeviathanManager.SECURITY_KEY);
            testID = Intent.GetStringExtra("testID");

            StaticHelper.SetActionBarTitle(this, StringManager.NavBarCertificationTitle);
            FindViewById<TextView>(Resource.Id.titleText).Text = StringManager.CERT_DETAIL_Title;
            FindViewById<TextView>(Resource.Id.descriptionTitle).Text = StringManager.CERT_DETAIL_Details;
            FindViewById<TextView>(Resource.Id.descriptionText).Text = StringManager.CertificationDescription;
            var manualLink = FindViewById<TextView>(Resource.Id.certificationPDFLink);
            manualLink.Text = StringManager.CERT_DETAIL_Pdf_Link;
            manualLink.Click += (sender, e) => StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(test.ManualUrl)));
            var submitButton = FindViewById<Button>(Resource.Id.submitButton);
            submitButton.Text = StringManager.Us_Certification_Submit_Button_Text;
            submitButton.Click += (sender, e) => Submit(false);

            // When the spinner reports failure the screen stays without questions and the adapter
            // stays null.
            if (!await this.RunBehindSpinner(async () => test = await LeviathanManager.GetCertificationQuestions(securityKey, testID, StaticHelper.Locale)))
                return;

            FindViewById<TextView>(Resource.Id.certificationDetails).Text = test.Description;
            manualLink.Visibility = string.IsNullOrEmpty(test.ManualUrl) ? ViewStates.Gone : ViewStates.Visible;
            // The adapter holds the request that Submit sends.
            adapter = new CertificationQuestionAdapter(this, test.Questions, submitButton);
            FindViewById<ListView>(Resource.Id.questionsListLayout).Adapter = adapter;
        }

        private async void Submit(bool saveOnly)
        {
            // Starts as Failed, so a call that leaves it unassigned counts as a failure below.
            var answer = EAccreditationAnswer.Failed;
            if (!await this.RunBehindSpinner(async () => answer = await LeviathanManager.SubmitCertificationQuestions(securityKey, testID, StaticHelper.Locale, adapter.request, saveOnly)))
                return;

            if (saveOnly)
            {
                // A save tells only Success from everything else.
                this.ShowToast(answer == EAccreditationAnswer.Success ? StringManager.CertificationSavedToast : StringManager.CertificationSaveFailedToast);
                return;
            }
            switch (answer)
            {
                case EAccreditationAnswer.Success:
                    SetResult(Result.Ok);
                    Finish();
                    break;
                case EAccreditationAnswer.TryAgain:
                    this.ShowToast(StringManager.GetUsCertificationTryAgainText(test.ClientName));
                    break;
                default:
                    // Failed and every other answer end here; the screen closes once the popup is
                    // dismissed.
                    FeedbackHandler.ShowPopup(this, StringManager.UsCertificationBannedPopupTitle, StringManager.GetUsCertificationBannedPopupText(test.ClientName), Finish);
                    break;
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.action_saveCertification, menu);
            menu.FindItem(Resource.Id.action_save_icon).SetTitle(StringManager.Save);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_save_icon)
            {
                // The menu's save sends the same request with saveOnly set, so answers are kept
                // without being marked.
                Submit(true);
                return true;
            }
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
