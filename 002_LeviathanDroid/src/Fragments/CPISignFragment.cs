/*
 * Shows a dialog in which the shopper types their name as a signature to accept a CPI. The name is
 * sent to LeviathanManager.SignCPIInformation together with the CPI's original HTML. All four
 * values passed to the creation constructor must be set; if any is missing, no view is built and
 * OnResume dismisses the dialog. A successful sign records analytics, runs the callback and closes
 * the dialog. A refusal or failure shows a message and leaves the dialog open so the user can
 * submit again.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Leviathan.Core.SL;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL;
using Leviathan.Core.BL.Models;
using Android.InputMethodServices;
using Android.Text;
using Android.Text.Method;
using Android.Graphics;
using Java.Text;
using SignaturePad.Android;
using Leviathan.Core.BL.Models.Requests;

namespace Leviathan.Droid.Fragments
{
    public class CPISignFragment : Android.Support.V4.App.DialogFragment
    {
        #region Private Variables
        /// <summary>
        /// Sent with the job ID to authorize the sign request; an empty value stops the view from
        /// being built.
        /// </summary>
        private string securityKey;
        private string jobID;
        /// <summary>
        /// Invoked only after the server reports a successful sign.
        /// </summary>
        private System.Action selectedAction;
        /// <summary>
        /// Supplies the name shown in the dialog and the HTML that is submitted.
        /// </summary>
        private Core.BL.Models.USCpi cpiData;

        #endregion

        #region Event Handlers

        public CPISignFragment()
        {
        }

        public CPISignFragment(string securityKey, string jobID, System.Action selectedAction, Core.BL.Models.USCpi cpiData)
        {
            this.securityKey = securityKey;
            this.jobID = jobID;
            this.selectedAction = selectedAction;
            this.cpiData = cpiData;
            SetStyle(StyleNoTitle, 0);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The parameterless constructor leaves every one of these unset, so a recreated
            // instance always takes this exit.
            if (String.IsNullOrEmpty(this.securityKey) || String.IsNullOrEmpty(this.jobID) || this.selectedAction == null || this.cpiData == null)
            {
                return null;
            }

            View view = inflater.Inflate(Resource.Layout.CPISubmit, container, false);

            EditText userInput = view.FindViewById<EditText>(Resource.Id.signature);
            Button submit = view.FindViewById<Button>(Resource.Id.submitCancelButton);
            Button cancel = view.FindViewById<Button>(Resource.Id.cancelButton);

            view.FindViewById<TextView>(Resource.Id.cpiSubmitTitle).Text = StringManager.CPI_SUBMIT_Title;
            view.FindViewById<TextView>(Resource.Id.cpiSubmitSubheading).Text = StringManager.CPI_SUBMIT_Subheading;
            view.FindViewById<TextView>(Resource.Id.accepted_by_label).Text = StringManager.CPI_Accepted_By;
            view.FindViewById<TextView>(Resource.Id.signature_label).Text = StringManager.CPI_SUBMIT_Signature;
            view.FindViewById<EditText>(Resource.Id.signature).Hint = StringManager.CPI_SUBMIT_Signature;
            view.FindViewById<TextView>(Resource.Id.user_name).Text = StringManager.CPI_User_Name;
            view.FindViewById<Button>(Resource.Id.cancelButton).Text = StringManager.Cancel;
            view.FindViewById<Button>(Resource.Id.submitCancelButton).Text = StringManager.Submit;

            // Replaces the fixed label text assigned a few lines above with the name from the CPI
            // data.
            view.FindViewById<TextView>(Resource.Id.user_name).Text = cpiData.GetName();

            submit.Click += async (sender, e) =>
            {
                //Let's get the signature from here
                string userTextInput = userInput.Text;

                // The keyboard is closed and focus cleared before the spinner appears, so the
                // spinner is not covered by the keyboard.
                View view1 = Activity.CurrentFocus;

                if (view1 != null)
                {
                    InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);

                    imm.HideSoftInputFromWindow(Activity.Window.CurrentFocus.WindowToken, 0);

                    view1.ClearFocus();
                }

                // The typed text becomes the shopper name exactly as entered, and an empty field
                // is sent as is.
                SubmitCpiRequest cpi = new SubmitCpiRequest { ShopperName = userTextInput, CpiHtml = cpiData.OriginalHtml };
                bool networkResponse;

                // Non-cancelable spinner; every path below, including each catch, dismisses it.
                ProgressDialog progressDialog = FeedbackHandler.ShowSpinnerProgressDialog(Activity, false, null);

                try
                {
                    networkResponse = await LeviathanManager.SignCPIInformation(this.securityKey, this.jobID, StaticHelper.Locale, cpi);
                }
                catch (ConnectionException ce)
                {
                    // Each catch closes the spinner, shows a message matched to the failure and
                    // returns, leaving the dialog open for another try.
                    progressDialog.Dismiss();

                    FeedbackHandler.ShowConnectionErrorMessage(Activity, false);

                    return;
                }
                catch (AuthorizationException ae)
                {
                    progressDialog.Dismiss();

                    FeedbackHandler.ShowAuthorizationError(Activity);

                    return;
                }
                catch (Exception ex)
                {
                    // The general catch comes last so that the connection and authorization cases
                    // above are matched first.
                    progressDialog.Dismiss();

                    FeedbackHandler.ShowUnexpectedErrorMessage(Activity, false);

                    return;
                }





                // A false result means the server refused the sign; only a toast is shown and the
                // dialog stays open.
                if (networkResponse)
                {
                    GAService.GetGASInstance().Track_App_Page(AnalyticsManager.WithSubmit(AnalyticsManager.CPISign));

                    // The callback runs before dismissal, while the fragment may still be
                    // attached.
                    this.selectedAction?.Invoke();

                    // The fragment may have been removed during the await;
                    // DismissAllowingStateLoss also lets the dismiss go through after the activity
                    // has saved its state.
                    if (IsAdded)
                    {
                        this.DismissAllowingStateLoss();
                    }
                }
                else if (Activity != null)
                {
                    // A detached fragment has no Activity, so the toast is skipped in that case.
                    StaticHelper.ShowToast(Activity, StringManager.Cpi_Sign_Failed_Toast);
                }

                // Reached on both the success and the refusal paths.
                progressDialog.Dismiss();
            };

            cancel.Click += (sender, e) =>
            {
                this.Dismiss();
            };

            return view;
        }

        public override void OnResume()
        {
            if (base.View == null)
            {
                this.Dismiss();
            }
            else
            {
                var parameters = this.Dialog.Window.Attributes;
                parameters.Width = ViewGroup.LayoutParams.MatchParent;
                // Full width, but only as tall as the form needs.
                parameters.Height = ViewGroup.LayoutParams.WrapContent;
                this.Dialog.Window.Attributes = (Android.Views.WindowManagerLayoutParams)parameters;
            }

            base.OnResume();
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #endregion
    }
}
