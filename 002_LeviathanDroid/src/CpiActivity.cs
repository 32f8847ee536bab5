/*
 * Fetches a job's CPI, shows its HTML in a WebView and switches between a signed view and a sign
 * view. The starting signed state comes from the "cpiSigned" extra; the signing fragment's
 * callback switches to signed and sets an Ok result, so the caller sees Ok only when a signature
 * was made on this visit. Connection, authorization and other failures each show their own message
 * and stop before any view is filled.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using Leviathan.Core.SL;
using Leviathan.Droid.Fragments;

namespace Leviathan.Droid
{
    /// <summary>
    /// The CPI text of a US assignment. Once the report is finished an unsigned CPI is signed here
    /// (CPISignFragment); a signed one shows who accepted it. Signing sets an Ok result.
    /// </summary>
    [Activity(Theme = "@style/Theme.Leviathan", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CpiActivity : AppCompatActivity
    {
        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.CpiLayout);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);
            StaticHelper.SetActionBarTitle(this, StringManager.NavBarCpiTitle);

            // These extras use plain string keys rather than the LeviathanManager key constants.
            var securityKey = Intent.GetStringExtra("securityKey");
            var jobID = Intent.GetStringExtra("jobID");
            var reportFinished = Intent.GetBooleanExtra("reportFinished", false);

            USCpi cpi;
            try
            {
                cpi = await LeviathanManager.GetCPIInformation(securityKey, jobID, StaticHelper.Locale);
            }
            catch (ConnectionException)
            {
                FeedbackHandler.ShowConnectionErrorMessage(this, true);
                return;
            }
            catch (AuthorizationException)
            {
                FeedbackHandler.ShowAuthorizationError(this);
                return;
            }
            catch (Exception)
            {
                FeedbackHandler.ShowUnexpectedErrorMessage(this, true);
                return;
            }

            // A null CPI or one without OriginalHtml closes the screen with a toast instead of
            // showing an empty page.
            if (cpi == null || string.IsNullOrEmpty(cpi.OriginalHtml))
            {
                StaticHelper.ShowToast(this, StringManager.CPI_Invalid_Data);
                Finish();
                return;
            }

            FindViewById<WebView>(Resource.Id.webView).LoadData(cpi.Html, "text/html", "utf-8");
            FindViewById<TextView>(Resource.Id.cpiSigned).Text = StringManager.CPI_Signed;
            FindViewById<TextView>(Resource.Id.acceptedBy).Text = StringManager.CPI_Accepted_By;
            FindViewById<TextView>(Resource.Id.userNameAccepted).Text = cpi.GetName();

            var signatureButton = FindViewById<Button>(Resource.Id.signatureButton);
            signatureButton.Text = StringManager.Review_Sign_CPI;
            // The fragment gets the CPI and a callback; the callback runs ShowSigned with signed
            // set and marks the result Ok.
            signatureButton.Click += (sender, e) => new CPISignFragment(securityKey, jobID, () =>
            {
                ShowSigned(true, reportFinished);
                SetResult(Result.Ok);
            }, cpi).Show(SupportFragmentManager, "cpi");

            // The screen starts from the caller's signed state; without the extra it counts as
            // unsigned.
            ShowSigned(Intent.GetBooleanExtra("cpiSigned", false), reportFinished);
        }

        private void ShowSigned(bool signed, bool reportFinished)
        {
            FindViewById(Resource.Id.signedViewParent).Visibility = signed ? ViewStates.Visible : ViewStates.Gone;
            // The sign section needs both an unsigned CPI and a finished report, e.g. unsigned
            // with the report unfinished hides both sections.
            FindViewById(Resource.Id.signViewParent).Visibility = !signed && reportFinished ? ViewStates.Visible : ViewStates.Gone;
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
