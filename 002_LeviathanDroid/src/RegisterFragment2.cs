/*
 * Drives the second and final registration page. Phone, gender, date of birth, search distance,
 * password and terms acceptance are written into the SignUpRequest shared with the hosting
 * RegisterActivity as the user edits them. The Next button validates those fields, then submits
 * the whole request through LeviathanManager.SignUp behind a progress dialog. On success the
 * returned user ID is stored on the activity and page 1 is reported finished. On a rejected
 * sign-up the server messages are shown, passed to the activity, and back navigation is triggered.
 * Connection, authorization and other failures each get their own message and leave the user on
 * this page.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using Leviathan.Core.BL.Models.Requests;
using Leviathan.Core.SL;
using System;
using System.Collections.Generic;

namespace Leviathan.Droid
{
    public class RegisterFragment2 : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Index of this page, matching the value passed to RegisterActivity.FinishPage after a
        /// successful sign-up.
        /// </summary>
        private const int PageNumber = 1;

        /// <summary>
        /// The activity's request, already filled by the first page; this page adds its own fields
        /// and then submits it.
        /// </summary>
        private SignUpRequest signUpRequest = null;

        public RegisterFragment2()
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Builds the page, binds its inputs to the shared request and attaches the submit handler.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View fragmentView = inflater.Inflate(Resource.Layout.page_register_second, container, false);

            ScrollView ScrollView_Form = fragmentView.FindViewById<ScrollView>(Resource.Id.ScrollView_Form);
            ProgressBar PB = fragmentView.FindViewById<ProgressBar>(Resource.Id.login_progress);

            RobotoTextView persona_title = fragmentView.FindViewById<RobotoTextView>(Resource.Id.persona_title);
            persona_title.Text = StringManager.RegisterBirthTitle;

            RobotoButton btn_next = fragmentView.FindViewById<RobotoButton>(Resource.Id.btn_next);
            btn_next.Text = StringManager.Next;

            //set loading screen
            ScrollView_Form.Visibility = ViewStates.Invisible;
            PB.Visibility = ViewStates.Visible;

            //get activity and signup request
            RegisterActivity registerActivity = Activity as RegisterActivity;
            if (registerActivity != null)
                signUpRequest = registerActivity.signUpRequest;

            HandleFormInputs(fragmentView);

            ScrollView_Form.Visibility = ViewStates.Visible;
            PB.Visibility = ViewStates.Gone;

            //next button
            Button nextButton = fragmentView.FindViewById<Button>(Resource.Id.btn_next);
            // Async so the sign-up call can be awaited without blocking the UI thread.
            nextButton.Click += async (sender, e) =>
            {
                //check if page filled out correctly.
                string resErrorString;
                // Only this page's fields are checked here; the first page's fields were validated
                // before it finished.
                bool pageValidated = RegisterManager.CheckSecondPageValidity(signUpRequest, out resErrorString);
                if (!pageValidated)
                {
                    StaticHelper.ShowToast(Activity, resErrorString);
                    return;
                }

                // The dialog is dismissed on every exit path below, before or after the matching
                // feedback.
                ProgressDialog progressDialog = FeedbackHandler.ShowSpinnerProgressDialog(Activity, false, null);

                SignupResponse signUpResponse = null;
                // ConnectionException and AuthorizationException are caught ahead of the general
                // Exception, so each gets its own message; in all three cases the user stays on
                // this page.
                try
                {
                    //send to the server to check sign up response
                    signUpResponse = await LeviathanManager.SignUp(StaticHelper.Locale, signUpRequest);
                }
                catch (Core.SL.ConnectionException)
                {
                    FeedbackHandler.ShowConnectionErrorMessage(Activity, false);
                    progressDialog.Dismiss();
                    return;
                }
                catch (Core.SL.AuthorizationException)
                {
                    FeedbackHandler.ShowAuthorizationError(Activity);
                    progressDialog.Dismiss();
                    return;
                }
                catch (Exception)
                {
                    FeedbackHandler.ShowUnexpectedErrorMessage(Activity, false);
                    progressDialog.Dismiss();
                    return;
                }

                progressDialog.Dismiss();

                // A response that arrives but reports failure is handled in the else branch,
                // separate from thrown errors.
                if (signUpResponse.Success)
                {
                    StaticHelper.CloseKeyboard(Activity);

                    // The user ID is set on the activity before FinishPage(1) is called.
                    registerActivity.userID = signUpResponse.Data.UserID;
                    registerActivity.FinishPage(1);
                }
                else
                {
                    StaticHelper.ShowToast(Activity, signUpResponse.GetMessagesToast(false));
                    // The server messages go both to a toast and to the activity's error handler
                    // before back navigation is triggered.
                    registerActivity.OnErrorOccured(signUpResponse.Messages);

                    Activity.OnBackPressed();
                }
            };

            return fragmentView;
        }

        public override void OnStart()
        {
            base.OnStart();
        }

        /// <summary>
        /// Finishes the whole registration activity when the fragment has been resumed without a
        /// view.
        /// </summary>
        public override void OnResume()
        {
            //sort out bug with viewpager fragments not getting reattached when a fragmentactivity gets resumed (i.e if it is paused and a dialog pops up it stops the fragment from appearing)
            if (this.View == null)
                (Activity as RegisterActivity).ForceFinishActivity();

            base.OnResume();
        }

        /// <summary>
        /// Binds each input to its SignUpRequest property. Gender and distance use this class's
        /// spinner helpers, and the password uses StaticHelper's password variant of the
        /// title/input pair.
        /// </summary>
        private void HandleFormInputs(View fragmentView)
        {
            //phone
            StaticHelper.HandleTitleInputPair(fragmentView, 
                Resource.Id.register_phone,
                StringManager.RegisterPhoneTitle,
                StringManager.RegisterPhoneHint,
                (string newInput) => { signUpRequest.PrimaryPhone = newInput; },
                false,
                Android.Text.InputTypes.ClassPhone);

            //gender
            HandleGenderInput(fragmentView, 
                Resource.Id.register_gender,
                StringManager.RegisterGenderTitle,
                (int newInput) => { signUpRequest.Gender = newInput == 0 ? Gender.Male : Gender.Female; },
                false);

            //date of birth
            HandleDateInputPair(fragmentView);

            //distance
            HandleDistanceInput(fragmentView, Resource.Id.register_distance, StringManager.RegisterDistanceTitle, (int newInput) => { signUpRequest.MaxDistance = newInput; }, true);

            //password
            StaticHelper.HandleTitlePasswordInputPair(fragmentView,
                Resource.Id.register_password,
                StringManager.RegisterPasswordTitle,
                StringManager.RegisterPasswordHint,
                (string newInput) => { signUpRequest.Password = newInput; },
                true,
                Android.Text.InputTypes.ClassText);

            //terms check
            HandleTermsCheckBox(fragmentView);
        }

        /// <summary>
        /// Any edit in day, month or year re-parses all three fields through
        /// ReportManager.TryInputToDate. While they do not form a date, DateOfBirth holds 1 January
        /// of year 1 (the date part of DateTime.MinValue), so no stale earlier date remains.
        /// </summary>
        private void HandleDateInputPair(View fragmentView)
        {
            EditText dayInput = fragmentView.FindViewById<EditText>(Resource.Id.register_birth_day_input);
            EditText monthInput = fragmentView.FindViewById<EditText>(Resource.Id.register_birth_month_input);
            EditText yearInput = fragmentView.FindViewById<EditText>(Resource.Id.register_birth_year_input);

            Action dateChangedAction = () =>
            {
                //get inputs
                string day = dayInput.Text;
                string month = monthInput.Text;
                string year = yearInput.Text;
                DateTime newDate;

                //combine inputs and convert to date.
                if (ReportManager.TryInputToDate(day, month, year, out newDate))
                {
                    signUpRequest.DateOfBirth = newDate;
                }
                else
                {
                    // Sentinel for no valid date yet.
                    signUpRequest.DateOfBirth = new DateTime(1, 1, 1);
                }
            };

            dayInput.TextChanged += (sender, e) => { dateChangedAction(); };
            monthInput.TextChanged += (sender, e) => { dateChangedAction(); };
            yearInput.TextChanged += (sender, e) => { dateChangedAction(); };
        }

        /// <summary>
        /// Binds the acceptance checkbox to AggreementAccepted and makes the terms and privacy
        /// texts open their UK links.
        /// </summary>
        private void HandleTermsCheckBox(View fragmentView)
        {
            //terms check
            CheckBox termsCheckBox = fragmentView.FindViewById<CheckBox>(Resource.Id.register_terms_checkbox);
            termsCheckBox.Text = StringManager.RegisterTermsCheckboxText;
            // Follows the checkbox in both directions: unticking sets the flag back to false.
            termsCheckBox.CheckedChange += (sender, e) => { signUpRequest.AggreementAccepted = e.IsChecked; };

            //terms and conditions view
            TextView termsTextView = fragmentView.FindViewById<TextView>(Resource.Id.register_terms);
            TextView PolicyTextView = fragmentView.FindViewById<TextView>(Resource.Id.register_privacy);

            //terms and conditions view text
            termsTextView.Text = StringManager.RegisterTermsLinkText;
            PolicyTextView.Text = StringManager.RegisterPrivacyLinkText;

            //handle terms clicked
            termsTextView.Click += (sender, e) =>
            {
                //get links
                Android.Net.Uri uri = Android.Net.Uri.Parse(LeviathanManager.TermsURL_UK);
                // ACTION_VIEW hands the link to whichever installed app handles it.
                Intent intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            };

            //handle privacy policy clicked
            PolicyTextView.Click += (sender, e) =>
            {
                //get links
                Android.Net.Uri uri = Android.Net.Uri.Parse(LeviathanManager.PrivacyPolicyURL_UK);
                Intent intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            };
        }

        /// <summary>
        /// Shared spinner setup: title, optional bottom divider, hint adapter and a selection
        /// handler that passes the chosen item's integer id to changedAction.
        /// </summary>
        private void HandleGenderInput(View fragmentView, int parentID, string title, Action<int> changedAction, bool showDivider)
        {
            View parentView = fragmentView.FindViewById<View>(parentID);

            TextView titleView = parentView.FindViewById<TextView>(Resource.Id.persona_title);
            Spinner optionsView = parentView.FindViewById<Spinner>(Resource.Id.register_options);
            View lowerDivider = parentView.FindViewById(Resource.Id.divider_bottom);

            // showDivider only toggles the bottom divider between visible and gone.
            lowerDivider.Visibility = showDivider ? ViewStates.Visible : ViewStates.Gone;

            titleView.Text = title;

            // Ids 0 and 1 are what changedAction receives. The caller maps 0 to Male and any other
            // id to Female.
            List<SpinnerItem> options = new List<SpinnerItem>(2)
            {
                new SpinnerItem { ID = 0, Text = StringManager.RegisterGenderMaleOption },
                new SpinnerItem { ID = 1, Text = StringManager.RegisterGenderFemaleOption }
            };

            SpinnerHintAdapter spinnerAdapter = new SpinnerHintAdapter(Activity, options, StringManager.RegisterGenderHint);

            optionsView.Adapter = spinnerAdapter;
            // Selects the position equal to the option count (2 here), not either option's index
            // in options.
            optionsView.SetSelection(spinnerAdapter.Count);

            optionsView.ItemSelected += (sender, e) =>
            {
                // Negative ids are skipped, so changedAction only ever sees an id from options.
                int id = (int)spinnerAdapter.GetItemId(e.Position);
                if (id < 0)
                    return;

                //run given function
                changedAction.Invoke(id);
            };
        }

        /// <summary>
        /// Same spinner setup as HandleGenderInput, over a fixed list of distances.
        /// </summary>
        private void HandleDistanceInput(View fragmentView, int parentID, string title, Action<int> changedAction, bool showDivider)
        {
            View parentView = fragmentView.FindViewById<View>(parentID);

            TextView titleView = parentView.FindViewById<TextView>(Resource.Id.persona_title);
            Spinner optionsView = parentView.FindViewById<Spinner>(Resource.Id.register_options);
            View lowerDivider = parentView.FindViewById(Resource.Id.divider_bottom);

            lowerDivider.Visibility = showDivider ? ViewStates.Visible : ViewStates.Gone;

            titleView.Text = title;

            // Each item's ID, not its label, reaches MaxDistance through changedAction; picking
            // the "10" entry stores 1600.
            List<SpinnerItem> options = new List<SpinnerItem>(2)
            {
                new SpinnerItem { ID = 160, Text = "1 " + StringManager.Mile },
                new SpinnerItem { ID = 500, Text = "3 " + StringManager.Mile_Plural},
                new SpinnerItem { ID = 800, Text = "5 " + StringManager.Mile_Plural},
                new SpinnerItem { ID = 1600, Text = "10 " + StringManager.Mile_Plural },
                new SpinnerItem { ID = 2400, Text = "15 " + StringManager.Mile_Plural },
                new SpinnerItem { ID = 3200, Text = "20 " + StringManager.Mile_Plural },
                new SpinnerItem { ID = 8000, Text = "50 " + StringManager.Mile_Plural }
            };

            SpinnerHintAdapter spinnerAdapter = new SpinnerHintAdapter(Activity, options, StringManager.RegisterDistanceHint);

            optionsView.Adapter = spinnerAdapter;
            // With seven options this selects position 7, not any distance's index in options.
            optionsView.SetSelection(spinnerAdapter.Count);

            optionsView.ItemSelected += (sender, e) =>
            {
                // As for gender, a negative id leaves MaxDistance unchanged.
                int id = (int)spinnerAdapter.GetItemId(e.Position);
                if (id < 0)
                    return;

                //run given function
                changedAction.Invoke(id);
            };
        }
    }
}
