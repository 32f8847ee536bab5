/*
 * Shows a customer-support form that loads contact subjects from the server, then lets the user
 * pick a subject, write a message and send it, or open the dialer on a support number. The form
 * stays hidden behind a progress bar until the subjects arrive; if loading fails, an error is
 * shown and set-up stops with the form still hidden. The spinner and message handlers set
 * subjectSelected and textEntered, and UpdateButtonStatus enables Send only when both are true. A
 * successful send resets the spinner, message and flags.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Preferences;
using Android.Support.V7.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using Leviathan.Core;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using Leviathan.Core.BL.Models.Requests;
using static Android.Widget.AdapterView;

namespace Leviathan.Droid
{
    [Activity(Theme = "@style/Theme.Leviathan", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan)]
    public class SupportActivity : AppCompatActivity
    {
        private string userID;
        private string securityKey;

        private List<ContactInfo> subjects;
        /// <summary>
        /// Stays null until a real subject is picked, and is cleared after a successful send; the
        /// Send handler checks it again.
        /// </summary>
        private ContactInfo selectedSubject;
        private bool subjectSelected;
        private bool textEntered;

        protected override async void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);
            SetContentView (Resource.Layout.SupportPage);

            Android.Support.V7.Widget.Toolbar toolbar =
                FindViewById<Android.Support.V7.Widget.Toolbar> (Resource.Id.toolbar);

            SetSupportActionBar (toolbar);

            SupportActionBar.SetDisplayHomeAsUpEnabled (true);
            SupportActionBar.SetDisplayShowTitleEnabled (false);

            userID = Intent.GetStringExtra(LeviathanManager.USERID_KEY);
            securityKey = Intent.GetStringExtra(LeviathanManager.SECURITY_KEY);

            StaticHelper.SetActionBarTitle(this, StringManager.NavBarCustomerSupportTitle);

            var progressBar = FindViewById<ProgressBar> (Resource.Id.progress_bar);
            progressBar.Visibility = ViewStates.Visible;

            var mainLayout = FindViewById (Resource.Id.supportMain);
            // Invisible hides the form while keeping its layout space, so showing it later causes
            // no jump.
            mainLayout.Visibility = ViewStates.Invisible;

            try
            {
                subjects = await LeviathanManager.GetSubjects(securityKey, StaticHelper.Locale);
            }
            catch (Core.SL.ConnectionException)
            {
                FeedbackHandler.ShowConnectionErrorMessage(this, true);
                return;
            }
            catch (Core.SL.AuthorizationException)
            {
                FeedbackHandler.ShowAuthorizationError(this);
                return;
            }
            catch (Exception)
            {
                FeedbackHandler.ShowUnexpectedErrorMessage(this, true);
                return;
            }

            // The page view is tracked only after the subjects have loaded.
            GAService.GetGASInstance ().Track_App_Page (AnalyticsManager.CustomerSupport);

            FindViewById<TextView>(Resource.Id.supportDescription).Text = StringManager.SupportDescription;
            FindViewById<TextView>(Resource.Id.fromLabel).Text = StringManager.SupportFromLabel;
            FindViewById<TextView>(Resource.Id.supportSubjectLabel).Text = StringManager.SupportSubjectLabel;
            FindViewById<TextView>(Resource.Id.messageLabel).Text = StringManager.SupportMessageLabel;

            var fromView = FindViewById<TextView>(Resource.Id.supportFrom);

            var spinner = FindViewById<Spinner>(Resource.Id.supportSpinner);

            var message = FindViewById<TextView>(Resource.Id.message);
            message.Hint = StringManager.SupportMessageHint;

            var sendButton = FindViewById<Button>(Resource.Id.supportSend);
            sendButton.Text = StringManager.SupportSendButton;

            var customerSupportNumberLayout = FindViewById<LinearLayout>(Resource.Id.customerSupportNumberSection);

            var callDescription = FindViewById<TextView>(Resource.Id.maniningActivitiesDescription);
            var callButton = FindViewById<Button>(Resource.Id.maningnActivitiesCallButton);
            callDescription.Text = StringManager.SupportCallDescription;
            callButton.Text = StringManager.SupportContactNumberString;

            var prefs = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
            // The sender address comes from preferences and is empty when none is stored.
            var email = prefs.GetString(LeviathanManager.USERNAME_UK_KEY, "");
            var isManager = prefs.GetBoolean(LeviathanManager.ISAUDITOR_KEY, false);
            fromView.Text = email;

            // The phone section's visibility changes only when the configuration gives an explicit
            // value; otherwise the layout default stays.
            if(AuditorConfiguration.Get != null && AuditorConfiguration.Get.InterfaceLabels != null)
            {
                if(AuditorConfiguration.Get.InterfaceLabels.ShowAuditSupportPhoneSection != null)
                {
                    customerSupportNumberLayout.Visibility = (bool)AuditorConfiguration.Get.InterfaceLabels.ShowAuditSupportPhoneSection ? ViewStates.Visible : ViewStates.Gone;
                }
            }

            var spinnerAdapter = new SupportSpinnerAdapter(this, subjects, StringManager.Please_Select);

            spinner.Adapter = spinnerAdapter;
            // Starts the spinner on position Count, the entry after the subjects, so the
            // placeholder is shown first.
            spinner.SetSelection(spinnerAdapter.Count);
            spinner.ItemSelected += (object sender, ItemSelectedEventArgs e) =>
            {
                // Positions the adapter reports with id -1 are ignored, so they never set a
                // subject or enable Send.
                if (spinnerAdapter.GetItemId(e.Position) == (-1))
                    return;

                selectedSubject = spinnerAdapter.GetItemAtPosition(e.Position);
                subjectSelected = true;

                UpdateButtonStatus();
            };

            // Calls UpdateButtonStatus only when the message switches between empty and non-empty,
            // not on every keystroke.
            message.TextChanged += (object sender, Android.Text.TextChangedEventArgs e) =>
            {
                if (String.IsNullOrEmpty(message.Text))
                {
                    if (textEntered)
                    {
                        textEntered = false;
                        UpdateButtonStatus();
                    }
                }
                else
                {
                    if (!textEntered)
                    {
                        textEntered = true;
                        UpdateButtonStatus();
                    }
                }
            };

            sendButton.Click += async (object sender, EventArgs e) =>
            {
                if (selectedSubject == null)
                {
                    StaticHelper.ShowToast(this, StringManager.Select_Support_Subject);
                    return;
                }

                var model = new SendFeedbackRequest();
                model.Message = message.Text;
                model.Reason = selectedSubject.Id;

                // A non-cancelable dialog blocks input while the request runs; every exit path
                // below dismisses it.
                var progressDialog = new Android.App.ProgressDialog(this);
                progressDialog.Indeterminate = true;
                progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                progressDialog.SetMessage(StringManager.Contacting_Server_Message);
                progressDialog.SetCancelable(false);
                progressDialog.Show();

                bool success = false;
                try
                {
                    success = await LeviathanManager.SubmitContact(securityKey, userID, StaticHelper.Locale, model);
                }
                catch (Core.SL.ConnectionException)
                {
                    FeedbackHandler.ShowConnectionErrorMessage(this, false);
                    progressDialog.Dismiss();
                    return;
                }
                catch (Core.SL.AuthorizationException)
                {
                    FeedbackHandler.ShowAuthorizationError(this);
                    progressDialog.Dismiss();
                    return;
                }
                catch (Exception)
                {
                    FeedbackHandler.ShowUnexpectedErrorMessage(this, false);
                    progressDialog.Dismiss();
                    return;
                }

                // A false result shows a generic error and leaves the form filled in, so the user
                // can retry.
                if (success)
                {
                    GAService.GetGASInstance().Track_App_Event(AnalyticsManager.GetCustomerSupportSentEvent(selectedSubject.Description));
                    GAService.GetGASInstance ().Track_App_Page (AnalyticsManager.WithSubmit (AnalyticsManager.CustomerSupport));
                    StaticHelper.ShowToast (this, StringManager.SupportSuccessToast);
                    // Resets the form for another message; the spinner returns to the placeholder
                    // and Send is disabled again.
                    spinner.SetSelection (spinnerAdapter.Count);
                    message.Text = "";
                    selectedSubject = null;
                    subjectSelected = false;
                    textEntered = false;
                    UpdateButtonStatus ();
                }
                else
                {
                    FeedbackHandler.ShowUnexpectedErrorMessage(this, false);
                }

                progressDialog.Dismiss();
            };

            callButton.Click += (object sender, EventArgs e) => 
            {
                // Turns the display number into a dial string by replacing '+' with "00" and
                // removing spaces, e.g. "+44 20" becomes "004420". ActionDial only opens the
                // dialer and does not place the call.
                Android.Net.Uri uri = Android.Net.Uri.Parse("tel:" + StringManager.SupportContactNumberString.Replace("+", "00").Replace(" ", ""));
                Intent i = new Intent(Intent.ActionDial, uri);
                try
                {
                    StartActivity(i);
                }
                catch (Android.Content.ActivityNotFoundException)
                {
                    {
                        Android.Support.V7.App.AlertDialog.Builder alert = new Android.Support.V7.App.AlertDialog.Builder(this);
                        // Assigned from Show below so the OK callback can dismiss the dialog; the
                        // null check covers a callback that runs before the assignment.
                        Android.Support.V7.App.AlertDialog alertDialog = null;

                        alert.SetTitle(StringManager.Cant_Call);
                        alert.SetMessage(StringManager.Cant_Call_Message);
                        alert.SetPositiveButton(StringManager.OK, (senderAlert, eAlert) =>
                        {
                            if(alertDialog != null)
                            {
                                alertDialog.Dismiss();
                            }
                        });

                        alertDialog = alert.Show();
                    }
                }
            };
            
            mainLayout.Visibility = ViewStates.Visible; // show the page
            progressBar.Visibility = ViewStates.Gone; // hide loading
        }
        
        /// <summary>
        /// Send is enabled only when a subject has been picked and the message is not empty.
        /// </summary>
        public void UpdateButtonStatus ()
        {
            var btnSend = FindViewById<Button> (Resource.Id.supportSend);
            
            if (subjectSelected && textEntered) {
                btnSend.Enabled = true;
            } else {
                btnSend.Enabled = false;
            }
        }

        public override void OnBackPressed ()
        {
            Finish ();
            base.OnBackPressed ();
        }

        public override bool OnOptionsItemSelected (IMenuItem item)
        {
            switch (item.ItemId) {
                case global::Android.Resource.Id.Home:
                    OnBackPressed ();
                    return true;
            }
            return base.OnOptionsItemSelected (item);
        }
    }
}
