/*
 * Runs a dialog that lets the user pick a new date for a job and submit it, with an optional
 * reason field under one locale setting. The constructor stores the credentials, an optional list
 * of date ranges and a callback. OnCreateView checks them, shows a spinner and starts GetData,
 * which fetches the ranges when none were supplied, builds one radio button per range and wires
 * submission. Choosing a range stores its ID and date string in a shared request object. Submit
 * sends either that object or a second request type built from it, and on success passes the
 * chosen date to the callback before closing.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using DialogFragment = Android.Support.V4.App.DialogFragment;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Android.Text;
using Java.Lang;
using Leviathan.Core;
using Leviathan.Core.BL;
using Leviathan.Core.BL.Models;
using System.Security.Principal;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.SL;
using System.Globalization;

namespace Leviathan.Droid.Fragments
{
    public class RescheduleFragment : DialogFragment
    {
        private string securityKey;
        private string jobID;
        private string userID;

        /// <summary>
        /// Shared by the radio group, the availability check and submit: dateRangeId stays -1 until
        /// a range is chosen, and SelectedDate is the string later handed to finishedAction.
        /// </summary>
        private UsRescheduleRequest usRescheduleRequest = new UsRescheduleRequest();

        /// <summary>
        /// A supplied list is used as is and skips the network fetch; null makes GetData fetch the
        /// ranges and keep them here.
        /// </summary>
        private List<DateRange> availableDates;
        /// <summary>
        /// Kept because GetData inflates the radio rows after OnCreateView has already returned.
        /// </summary>
        private LayoutInflater inflater;
        private Action<string> finishedAction;

        /// <summary>
        /// Used when Android recreates the fragment; the fields then stay null and no form is
        /// built.
        /// </summary>
        public RescheduleFragment()
        {

        }

        public RescheduleFragment(string securityKey, string jobID, string userID, List<DateRange> availableDates, Action<string> finishedAction)
        {
            this.securityKey = securityKey;
            this.jobID = jobID;
            this.userID = userID;
            this.finishedAction = finishedAction;
            this.availableDates = availableDates;
            SetStyle(DialogFragment.StyleNormal, 0);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            if (string.IsNullOrEmpty(securityKey) ||
                string.IsNullOrEmpty(jobID) ||
                string.IsNullOrEmpty(userID) ||
                finishedAction == null)
            {
                return null;
            }

            GAService.GetGASInstance().Track_App_Page(AnalyticsManager.RescheduleAssignment);

            this.inflater = inflater;

            var view = inflater.Inflate(Resource.Layout.Fragment_Reschedule, container, false);

            var rescheduleTitleLayout = view.FindViewById<RobotoTextView>(Resource.Id.rescheduleTitleLayout);
            var subtitleTextView = view.FindViewById<RobotoTextView>(Resource.Id.rescheduleTitleSubTitle);
            var datesSubtitle = view.FindViewById<RobotoTextView>(Resource.Id.rescheduleDatesSubTitle);
            var datesMessageTexView = view.FindViewById<RobotoTextView>(Resource.Id.rescheduleNoDatesTextView);
            var submitButton = view.FindViewById<RobotoButton>(Resource.Id.rescheduleSubmitButton);
            var cancelButton = view.FindViewById<RobotoButton>(Resource.Id.rescheduleCancelButton);

            rescheduleTitleLayout.Text = StringManager.Reschedule_Title;
            subtitleTextView.Text = StringManager.Reschedule_Explanation;
            datesSubtitle.Text = StringManager.Reschedule_Dates_SubTitle;
            datesMessageTexView.Text = StringManager.Reschedule_No_Dates;
            cancelButton.Text = StringManager.Cancel;
            submitButton.Text = StringManager.Submit;

            var progressBar = view.FindViewById<ProgressBar>(Resource.Id.progresBar);
            var viewForm = view.FindViewById<View>(Resource.Id.reschedule_View);
            // The form stays hidden behind the spinner until GetData finishes; -1 marks that no
            // date range is selected yet.
            progressBar.Visibility = ViewStates.Visible;
            viewForm.Visibility = ViewStates.Invisible;
            usRescheduleRequest.dateRangeId = -1;

            // GetData is async void, so this returns the view at once and the form is filled in
            // after the awaited call completes.
            GetData(view);
            return view;
        }

        /// <summary>
        /// Fills the form once the date ranges are known, then reveals it. Each fetch failure shows
        /// its own message and closes the dialog. The fetched result is kept only for its Message,
        /// which is read with ?. because result stays null when the dates were supplied.
        /// </summary>
        public async void GetData(View view)
        {
            UsRescheduleDates result = null;

            if (this.availableDates == null)
            {

                try
                {
                    result = await LeviathanManager.GetRescheduleDates(securityKey, userID, jobID, StaticHelper.Locale);
                    // Converts the server response into the DateRange list, using the locale and
                    // the device's date format.
                    this.availableDates = result.GetDates(StaticHelper.Locale, StaticHelper.GetDateFormat(Activity));
                }
                catch (ConnectionException)
                {
                    // After the await, the fragment may have been detached and Activity may be
                    // null, so no message is shown then.
                    if (!IsAdded)
                        return;
                    FeedbackHandler.ShowConnectionErrorMessage(Activity, false);
                    Dismiss();
                    return;
                }
                catch (AuthorizationException)
                {
                    if (!IsAdded)
                        return;
                    FeedbackHandler.ShowAuthorizationError(Activity);
                    Dismiss();
                    return;
                }
                catch (System.Exception)
                {
                    if (!IsAdded)
                        return;
                    FeedbackHandler.ShowUnexpectedErrorMessage(Activity, false);
                    Dismiss();
                    return;
                }
            }
            if (!IsAdded)
                return;
            var rescheduleTitleLayout = view.FindViewById<TextView>(Resource.Id.rescheduleTitleLayout);
            var subtitleTextView = view.FindViewById<TextView>(Resource.Id.rescheduleTitleSubTitle);
            var divider = view.FindViewById(Resource.Id.rescheduleTitleDivider);
            var datesSubtitle = view.FindViewById<TextView>(Resource.Id.rescheduleDatesSubTitle);
            var rescheduleRadioGroup = view.FindViewById<RadioGroup>(Resource.Id.rescheduleRadioGroup);
            var datesMessageTexView = view.FindViewById<TextView>(Resource.Id.rescheduleNoDatesTextView);
            var submitButton = view.FindViewById<Button>(Resource.Id.rescheduleSubmitButton);
            var cancelButton = view.FindViewById<Button>(Resource.Id.rescheduleCancelButton);
            var otherInputParent = view.FindViewById<LinearLayout>(Resource.Id.rescheduleOtherInputParent);

            // These replace the title and subtitle texts set in OnCreateView.
            rescheduleTitleLayout.Text = StringManager.Reschedule_Button;
            subtitleTextView.Text = StringManager.GetRescheduleInstructions(StaticHelper.Locale);
            datesSubtitle.Text = StringManager.Reschedule_Dates_SubTitle;
            // The comment field appears only when the locale enables cancel-and-reschedule; its
            // visibility also decides whether submit needs a valid comment.
            otherInputParent.Visibility = LocaleConfiguration.Get.ShouldShowCancelandReschedule ? ViewStates.Visible : ViewStates.Gone;

            var otherCommentInput = new CommentTextGroup(Activity, CommentType.DEFAULT_VALUE, false, "", "", 0, false, "Comments");
            otherCommentInput.SetHint(StringManager.Visit_Other_Input_Hint);
            otherCommentInput.MinValue = 5;
            otherCommentInput.Enabled = true;

            // Only handleButtonAvailabilityAction enables submit. In the message and empty-list
            // branches nothing calls it, so the button stays disabled there.
            submitButton.Enabled = false;

            // A server message takes priority over the empty-list text; with supplied dates,
            // result is null and only the count decides.
            if (!string.IsNullOrEmpty(result?.Message))
            {
                datesMessageTexView.Visibility = ViewStates.Visible;
                divider.Visibility = ViewStates.Gone;
                datesMessageTexView.Text = result.Message;
            }
            else if (this.availableDates.Count == 0)
            {
                datesMessageTexView.Visibility = ViewStates.Visible;
                divider.Visibility = ViewStates.Gone;
                datesMessageTexView.Text = StringManager.GetNoReschedulingDates(StaticHelper.Locale);
            }
            else
            {
                datesMessageTexView.Visibility = ViewStates.Gone;
                divider.Visibility = ViewStates.Visible;
                for (int x = 0; x < this.availableDates.Count; x++)
                {
                    // The button is inflated with no parent, so it has no layout params until
                    // AddView gives it the group's own; this is why the margin is set after adding
                    // it.
                    var radioButton = (RadioButton)inflater.Inflate(Resource.Layout.Recycler_RescheduleRow, null);
                    var dateRange = this.availableDates[x];
                    if (!string.IsNullOrEmpty(dateRange.FormattedTime))
                    {
                        // Example: a range with a time shows the date on one line and the time in
                        // bold on the next; a range without a time shows only the date.
                        radioButton.TextFormatted = Html.FromHtml(dateRange.FormattedDate + "<br><b>" + dateRange.FormattedTime + "</b>");
                    }
                    else
                    {
                        radioButton.Text = dateRange.FormattedDate;
                    }
                    // The tag holds the index into availableDates so the CheckedChange handler can
                    // map the checked button back to its range.
                    radioButton.Tag = x;
                    rescheduleRadioGroup.AddView(radioButton);

                    var @params = (LinearLayout.LayoutParams)radioButton.LayoutParameters;
                    @params.SetMargins(0, 0, 0, (int)StaticHelper.ConvertDPtoPixel(Activity, StaticHelper.INPUT_MARGIN_BOTTOM));
                    radioButton.LayoutParameters = @params;
                }

                // Recomputes submit availability from the current state: disabled unless a range
                // is chosen, and, when the comment field is visible, also disabled until the
                // comment is valid. Example: with a range chosen, a visible field and an invalid
                // comment, submit is disabled; with the field gone, it is enabled.
                Action handleButtonAvailabilityAction = delegate
                {
                    submitButton.Enabled = false;
                    if (this.usRescheduleRequest.dateRangeId >= 0)
                    {
                        if(otherInputParent.Visibility == ViewStates.Visible)
                        {
                            submitButton.Enabled = otherCommentInput.IsValid;
                        }
                        else
                        {
                            submitButton.Enabled = true;
                        }
                    }
                };

                otherCommentInput.ValidationChanged += delegate
                {
                    handleButtonAvailabilityAction();
                };

                // The comment field is attached only in this branch, so it is absent when no
                // ranges are listed.
                otherInputParent.AddView(otherCommentInput.parentView);

                rescheduleRadioGroup.CheckedChange += (object sender, RadioGroup.CheckedChangeEventArgs e) =>
                {
                    // e.CheckedId is the ID the group gave the checked button; that button's tag
                    // gives back the list index.
                    var index = (int)rescheduleRadioGroup.FindViewById(e.CheckedId).Tag;
                    var dateRange = this.availableDates[index];
                    this.usRescheduleRequest.dateRangeId = dateRange.Id;

                    // Without cancel-and-reschedule, the date is reformatted with the invariant
                    // culture into the server format derived from the device format; otherwise,
                    // the range's original string is sent unchanged.
                    this.usRescheduleRequest.SelectedDate = !LocaleConfiguration.Get.ShouldShowCancelandReschedule ?
                                                            dateRange.Date.ToString(LeviathanManager.GetLeviathanDateFormatByNormalFormat(StaticHelper.GetDateFormat(Activity)), CultureInfo.InvariantCulture) :
                                                            dateRange.OriginalString;
                    handleButtonAvailabilityAction();
                };
            }

            submitButton.Click += async (sender, e) =>
            {
                StaticHelper.CloseKeyboard(Activity);
                var progressDialog = FeedbackHandler.ShowSpinnerProgressDialog(Activity, false);
                GenericResponse response;

                try
                {
                    IRescheduleRequest request = null;

                    // The plain request carries the chosen range ID and date; the other type
                    // carries the date plus the comment text as the reason.
                    if (!LocaleConfiguration.Get.ShouldShowCancelandReschedule)
                    {
                        request = this.usRescheduleRequest;
                    }
                    else
                    {
                        request = new NyRescheduleRequest
                        {
                            Date = this.usRescheduleRequest.SelectedDate,
                            Reason = otherCommentInput.GetText(),
                        };
                    }
                    response = await LeviathanManager.PostRescheduleDates(securityKey, userID, jobID, StaticHelper.Locale, request);
                }
                catch (ConnectionException)
                {
                    progressDialog.Dismiss();
                    FeedbackHandler.ShowConnectionErrorMessage(Activity, false);
                    return;
                }
                catch (AuthorizationException)
                {
                    progressDialog.Dismiss();
                    FeedbackHandler.ShowAuthorizationError(Activity);
                    return;
                }
                catch (System.Exception)
                {
                    progressDialog.Dismiss();
                    FeedbackHandler.ShowUnexpectedErrorMessage(Activity, false);
                    return;
                }

                // Success reports the date to the caller and closes the dialog. A refusal shows
                // the server's message, or a fallback text when that message is empty, and keeps
                // the dialog open.
                if (response.Success)
                {
                    GAService.GetGASInstance().Track_App_Page(AnalyticsManager.WithSubmit(AnalyticsManager.RescheduleAssignment));
                    StaticHelper.ShowToast(Activity, StringManager.GetRescheduleSuccessToast(StaticHelper.Locale));
                    finishedAction(this.usRescheduleRequest.SelectedDate);
                    Dismiss();
                }
                else
                {
                    var message = !string.IsNullOrEmpty(response.Message) ? response.Message : StringManager.Reschedule_Failed_Toast;
                    StaticHelper.ShowToast(Activity, message);
                }

                progressDialog.Dismiss();
            };

            cancelButton.Click += delegate
            {
                Dismiss();
            };

            // Reached only when the fragment is still attached and no fetch error has dismissed
            // the dialog.
            var progressBar = view.FindViewById<ProgressBar>(Resource.Id.progresBar);
            var viewForm = view.FindViewById<View>(Resource.Id.reschedule_View);
            progressBar.Visibility = ViewStates.Gone;
            viewForm.Visibility = ViewStates.Visible;
        }

        public override void OnResume()
        {
            // View is null when OnCreateView returned nothing because of missing arguments; the
            // dialog is then closed instead of shown empty.
            if (View == null)
            {
                Dismiss();
            }
            else
            {
                ViewGroup.LayoutParams @params = Dialog.Window.Attributes;
                @params.Width = ViewGroup.LayoutParams.MatchParent;
                @params.Height = ViewGroup.LayoutParams.WrapContent;
                Dialog.Window.Attributes = (WindowManagerLayoutParams)@params;
            }
            base.OnResume();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
