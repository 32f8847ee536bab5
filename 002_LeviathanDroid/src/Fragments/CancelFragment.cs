/*
 * Shows a dialog for cancelling or releasing an assigned job, with a reason picked from a list the
 * server provides. OnCreateView shows a progress bar and starts GetData, which runs without being
 * awaited and then fills in the loaded reasons, builds one radio button per reason, and wires
 * validation and submit. cancelRequest holds the chosen reason ID and any notes that the handlers
 * collect. On submit, the US locale posts the cancel reasons and other locales release the job.
 * Success finishes the host activity with Result.Ok, while failure keeps the dialog open.
 */
using System;
using Android.Support.V4.App;
using Android.Views;
using Android.OS;
using Leviathan.Core;
using Leviathan.Core.BL.Models.Requests;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using Leviathan.Core.BL;
using Leviathan.Core.SL;
using Android.Widget;
using Android.Content.Res;
using Android.Util;
using Android.App;
using Android.Database;

namespace Leviathan.Droid.Fragments
{
    /// <summary>
    /// Preserve keeps every member of this class from being stripped by the Xamarin linker.
    /// </summary>
    [Android.Runtime.PreserveAttribute(AllMembers = true)]
    public class CancelFragment : Android.Support.V4.App.DialogFragment
    {
        #region Private Variables
        private string securityKey;
        private string jobID;
        private string userID;
        /// <summary>
        /// Saved here so that GetData, which runs later, can inflate the radio buttons.
        /// </summary>
        private LayoutInflater inflater;
        /// <summary>
        /// Shared by the radio, comment and submit handlers; ReasonID is set on selection and Notes
        /// on submit.
        /// </summary>
        private UsCancelRequest cancelRequest = new UsCancelRequest();
        #endregion

        #region Event Handeler

        // Parameterless constructor is required to restore closed fragments.
        public CancelFragment()
        {
        }

        /// <summary>
        /// SetStyle must run before the dialog is created, so it is called here rather than in a
        /// lifecycle method.
        /// </summary>
        public CancelFragment(string securityKey, string jobID, string userID) //Constructor used when the Fragment is first created
        {
            this.securityKey = securityKey;
            this.jobID = jobID;
            this.userID = userID;
            SetStyle(StyleNoTitle, 0);

        }

        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            // A recreated instance has none of these values, returns no view, and OnResume then
            // dismisses it.
            if (String.IsNullOrEmpty(securityKey) || String.IsNullOrEmpty(jobID) || String.IsNullOrEmpty(userID))
            {
                return null;
            }

            GAService.GetGASInstance().Track_App_Page(AnalyticsManager.CancelAssignment);

            this.inflater = inflater;

            View view = inflater.Inflate(Resource.Layout.StandardCancel, container, false);

            view.FindViewById<TextView>(Resource.Id.cancelTitle).Text = StringManager.CANCEL_POPUP_Title;
            view.FindViewById<TextView>(Resource.Id.cancelSubheading).Text = StringManager.CANCEL_POPUP_Reason;
            view.FindViewById<TextView>(Resource.Id.selectDates).Text = StringManager.CANCEL_POPUP_Date_Range;
            view.FindViewById<TextView>(Resource.Id.noReasonText).Text = StringManager.CANCEL_POPUP_No_Reasons;
            view.FindViewById<Button>(Resource.Id.cancelButton).Text = StringManager.Cancel;
            view.FindViewById<Button>(Resource.Id.submitCancelButton).Text = StringManager.Submit;

            // Hide form, show progress view
            ProgressBar progressView = view.FindViewById<ProgressBar>(Resource.Id.cancelFormProgressBar);
            View formView = view.FindViewById<View>(Resource.Id.cancelForms);

            progressView.Visibility = ViewStates.Visible;
            // Invisible rather than Gone, so the form keeps its space while it waits for the
            // reasons to load.
            formView.Visibility = ViewStates.Invisible;

            // -1 means no reason has been chosen; the submit rule below requires a value of 0 or
            // more.
            this.cancelRequest.ReasonID = -1;

            // Not awaited, so the view is returned at once while GetData fills it in later.
            this.GetData(view);

            return view;
        }


        /// <summary>
        /// Async void, so the caller cannot observe failures; every error from the load is caught
        /// here, and the method then closes the dialog.
        /// </summary>
        public async void GetData(View view)
        {
            CancelReasons reasons;

            try
            {
                reasons = await LeviathanManager.GetCancelReasons(this.securityKey, this.userID, this.jobID, StaticHelper.Locale);
            }
            catch(ConnectionException e)
            {
                // The fragment can be detached during the await, in which case Activity is
                // unusable and nothing is shown.
                if (!IsAdded)
                {
                    return;
                }

                FeedbackHandler.ShowConnectionErrorMessage(Activity, false);

                // Without reasons the dialog has nothing to offer, so each failure closes it after
                // the message.
                this.Dismiss();

                return;
            }
            catch(AuthorizationException e)
            {
                if (!IsAdded)
                {
                    return;
                }

                FeedbackHandler.ShowAuthorizationError(Activity);

                this.Dismiss();

                return;
            }
            catch(Exception e)
            {
                if (!IsAdded)
                {
                    return;
                }

                FeedbackHandler.ShowUnexpectedErrorMessage(Activity, false);

                this.Dismiss();

                return;
            }


            // The same detachment check is needed on the success path before any views are
            // touched.
            if (!IsAdded)
            {
                return;
            }

            TextView cancelTitle = view.FindViewById<TextView>(Resource.Id.cancelTitle);
            TextView cancelInstructions = view.FindViewById<TextView>(Resource.Id.cancelSubheading);
            View rejectionsContainer = view.FindViewById(Resource.Id.cancelReasonsContainer);
            TextView  selectDatesLabel = view.FindViewById<TextView>(Resource.Id.selectDates);
            RadioGroup rejectionsRadioGroup = view.FindViewById<RadioGroup>(Resource.Id.cancelReasonsRadioGroup);
            LinearLayout otherInputParent = view.FindViewById<LinearLayout>(Resource.Id.noCancelReasonOtherContainer);
            TextView noReasonText = view.FindViewById<TextView>(Resource.Id.noReasonText);
            Button submitButton = view.FindViewById<Button>(Resource.Id.submitCancelButton);
            Button cancelButton = view.FindViewById<Button>(Resource.Id.cancelButton);

            // Overrides the title set in OnCreateView now that the data has arrived.
            cancelTitle.Text = StringManager.Cancel_Button;
            cancelInstructions.Text = StringManager.GetCancelInstructions(StaticHelper.Locale);
            selectDatesLabel.Text = StringManager.Cancel_Dates_SubTitle;

            // When the locale flag is on, the comment box is always shown. When it is off, the box
            // starts hidden and appears only when a reason labelled "other" is chosen.
            otherInputParent.Visibility = LocaleConfiguration.Get.ShouldShowCancelandReschedule ? ViewStates.Visible : ViewStates.Gone;

            CommentTextGroup otherCommentInput = new CommentTextGroup(Activity, 0, false, "", "", 0, false, "Comments");
            otherCommentInput.SetHint(StringManager.Visit_Other_Input_Hint);
            otherCommentInput.MinValue = 5;
            // Its IsValid value and ValidationChanged event decide whether submit is allowed while
            // the box is visible.
            otherCommentInput.Enabled = true;

            // Stays disabled until a reason is chosen; in the two no-reason branches nothing
            // enables it again.
            submitButton.Enabled = false;

            // A server message takes precedence over the list, even when reasons were also
            // returned.
            if(!String.IsNullOrEmpty(reasons.Message))
            {
                noReasonText.Visibility = ViewStates.Visible;
                rejectionsContainer.Visibility = ViewStates.Gone;
                noReasonText.Text = reasons.Message;
            }
            else if(reasons.Reasons.Count == 0)
            {
                noReasonText.Visibility = ViewStates.Visible;
                rejectionsContainer.Visibility = ViewStates.Gone;
                // An empty list, without a message, gets locale-specific fallback text.
                noReasonText.Text = StringManager.GetNoCancelReasonText(StaticHelper.Locale);
            }
            else
            {
                noReasonText.Visibility = ViewStates.Gone;
                rejectionsContainer.Visibility = ViewStates.Visible;
                // One radio button per reason. It shows the Name or the Description depending on
                // the locale flag, and its Tag carries the ID.
                foreach (FailReason rejection in reasons.Reasons)
                {
                    // Inflated without a parent, so the button only gets layout parameters from
                    // the AddView call below.
                    Android.Widget.RadioButton rb = (Android.Widget.RadioButton)inflater.Inflate(Resource.Layout.StandardRadioButton, null);
                    rb.Text = !LocaleConfiguration.Get.ShouldShowCancelandReschedule
                        ? rejection.Name
                        : rejection.Description;
                    rb.Tag = rejection.ID;

                    rejectionsRadioGroup.AddView(rb);

                    // The cast works only after AddView, because the RadioGroup is what supplies
                    // these LinearLayout-based parameters.
                    Android.Widget.LinearLayout.LayoutParams rbLayoutParams = (Android.Widget.LinearLayout.LayoutParams)rb.LayoutParameters;
                    rbLayoutParams.SetMargins(0, 0, 0, (int)StaticHelper.ConvertDPtoPixel(Activity, StaticHelper.INPUT_MARGIN_BOTTOM));
                    rb.LayoutParameters = rbLayoutParams;
                }



                // Submit is enabled only when a reason is chosen and, if the comment box is
                // visible, its text is valid. Example: ReasonID 3 with the box visible and invalid
                // leaves it disabled, while ReasonID 3 with the box hidden enables it.
                Action handleButtonAvailabilityAction = () =>
                {
                    submitButton.Enabled = false;

                    if (this.cancelRequest.ReasonID >= 0)
                    {
                        if (otherInputParent.Visibility == ViewStates.Visible)
                        {
                            submitButton.Enabled = otherCommentInput.IsValid;
                        }
                        else
                        {
                            submitButton.Enabled = true;
                        }
                    }
                };


                otherCommentInput.ValidationChanged += (bool obj) =>
                {
                    handleButtonAvailabilityAction();
                };

                // The comment box is added to its container only in this branch.
                otherInputParent.AddView(otherCommentInput.parentView);

                rejectionsRadioGroup.CheckedChange += (sender, e) =>
                {
                    var rejectionRadio = rejectionsRadioGroup.FindViewById<RadioButton>(rejectionsRadioGroup.CheckedRadioButtonId);
                    
                    if (!LocaleConfiguration.Get.ShouldShowCancelandReschedule)
                    {
                        // The check ignores case, so a label such as "Other reason" shows the
                        // comment box and any other label hides it.
                        otherInputParent.Visibility = rejectionRadio.Text.ToLowerInvariant().Contains("other") 
                            ? ViewStates.Visible 
                            : ViewStates.Gone;
                    }
                    // The ID is stored before the rule is re-evaluated, so the rule sees the new
                    // selection.
                    this.cancelRequest.ReasonID = (int)rejectionRadio.Tag;

                    handleButtonAvailabilityAction();
                };
            }


            submitButton.Click += async (sender, e) =>
            {
                StaticHelper.CloseKeyboard(Activity);

                ProgressDialog progressDialog = FeedbackHandler.ShowSpinnerProgressDialog(Activity, false, null);

                


                // Notes are read only from a visible comment box; otherwise cancelRequest.Notes
                // keeps whatever it already held.
                if (otherInputParent.Visibility == ViewStates.Visible)
                {
                    this.cancelRequest.Notes = otherCommentInput.GetText();
                }

                // On the non-US path only Success is filled in, from the bool that
                // ReleaseActiveJob returns.
                GenericResponse response = new GenericResponse();

                try
                {
                    // US posts the cancel-reasons request. Other locales release the job with a
                    // JobCancellationRequest and wrap its bool result in a GenericResponse.
                    if (StaticHelper.Locale == ELocale.US)
                    {
                        response = await LeviathanManager.PostCancelReasons(this.securityKey, this.userID, this.jobID, StaticHelper.Locale, this.cancelRequest);

                    }
                    else
                    {
                        // The chosen reason maps to CancellationReasonId and the notes map to
                        // Reason.
                        var request = new Core.BL.Models.Requests.JobCancellationRequest
                        {
                            CancellationReasonId = this.cancelRequest.ReasonID,
                            Reason = this.cancelRequest.Notes,
                        };
                        var respons = await LeviathanManager.ReleaseActiveJob(this.securityKey,
                                                                                            this.userID,
                                                                                            this.jobID,
                                                                                            StaticHelper.Locale,
                                                                                            request);
                        response.Success = respons;

                    }


                }
                catch(ConnectionException ce)
                {
                    // Each catch closes the spinner, shows a message matched to the failure and
                    // returns, leaving the dialog open.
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
                    progressDialog.Dismiss();

                    FeedbackHandler.ShowUnexpectedErrorMessage(Activity, false);

                    return;
                }


                if (response.Success)
                {
                    // Success records both the submit page view and a job-released event for this
                    // job and locale.
                    GAService.GetGASInstance().Track_App_Page(AnalyticsManager.WithSubmit(AnalyticsManager.CancelAssignment));
                    GAService.GetGASInstance().Track_App_Event(AnalyticsManager.JobReleasedEvent(jobID, StaticHelper.Locale));


                    StaticHelper.ShowToast(Activity, StringManager.GetCancelSuccessToast(StaticHelper.Locale));

                    this.Dismiss();

                    // When the activity is embedded in a parent, the result is set on the parent
                    // so that the parent's caller receives Result.Ok.
                    if (Activity.Parent == null)
                    {
                        Activity.SetResult(Result.Ok);
                    }
                    else
                    {
                        Activity.Parent.SetResult(Result.Ok);
                    }

                    // Finishing closes the job's screen after the dialog has been dismissed.
                    Activity.Finish();
                }
                else
                {
                    // A failure shows the server's message if there is one, or a generic toast
                    // otherwise, and the dialog stays open.
                    string errorMessage = (!String.IsNullOrEmpty(response.Message))
                                   ? response.Message
                                   : StringManager.Cancel_Failed_Toast;

                    StaticHelper.ShowToast(Activity, errorMessage);
                }

                // Reached on both the success and the failure branches.
                progressDialog.Dismiss();
            };

            cancelButton.Click += (sender, e) =>
            {
                this.Dismiss();
            };

            // Hide progress view, show form
            ProgressBar progressView = view.FindViewById<ProgressBar>(Resource.Id.cancelFormProgressBar);
            View formView = view.FindViewById<View>(Resource.Id.cancelForms);

            formView.RequestFocus();

            // Reached only after a successful load; on failure the dialog has already been
            // dismissed.
            progressView.Visibility = ViewStates.Gone;
            formView.Visibility = ViewStates.Visible;
        }

        public override void OnResume()
        {
            // A null view means OnCreateView bailed out because data was missing, so the dialog is
            // closed.
            if(base.View == null)
            {
                this.Dismiss();
            }
            else
            {
                var parameters = this.Dialog.Window.Attributes;
                parameters.Width = ViewGroup.LayoutParams.MatchParent;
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
