/*
 * Shows user feedback as single-button alert dialogs, short toasts and an indeterminate spinner
 * dialog, using fixed texts from StringManager. Each error helper picks an Action that the popup
 * runs when its button is pressed: go back and finish, send the user to LoginActivity, or nothing.
 * RunBehindSpinner ties these together. It shows the spinner, awaits the caller's task, maps the
 * exception type to the matching popup and dismisses the spinner on every path. The Action
 * factories at the end build the lambdas these popups run.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using Java.Lang;
using System;
using Leviathan.Core.BL.Managers;
using Android.Support.V7.App;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace Leviathan.Droid
{
    public static class FeedbackHandler
    {
        /// <summary>
        /// Show returns at once, and confirmAction runs later on the UI thread only when the button
        /// is pressed.
        /// </summary>
        public static void ShowPopup(Context context, string title, string message, Action confirmAction = null, string buttonName = "OK")
        {
            new AlertDialog.Builder(context)
                .SetMessage(message)
                .SetPositiveButton(buttonName, (sender, e) =>
                {
                    // The callback runs before the dialog closes, and with a null action the
                    // button just closes the popup.
                    confirmAction?.Invoke();
                    (sender as AlertDialog).Dismiss();
                })
                .SetTitle(title)
                .Create()
                .Show();

        }

        /// <summary>
        /// Overload for styled text such as an ISpanned built from HTML, so spans in the message
        /// are kept; the button behaves the same as the plain-string version.
        /// </summary>
        public static void ShowPopup(Context context, string title, ISpanned message, Action confirmAction = null, string buttonName = "OK")
        {
            new AlertDialog.Builder(context)
                .SetMessage(message)
                .SetPositiveButton(buttonName, (sender, e) =>
                {
                    confirmAction?.Invoke();
                    (sender as AlertDialog).Dismiss();
                })
                .SetTitle(title)
                .Create()
                .Show();

        }

        /// <summary>
        /// With returnToPreviousPage true, pressing OK also backs out of and finishes the activity;
        /// with false it only closes the popup. Any Java RuntimeException raised while building or
        /// showing the dialog is caught and dropped, so callers continue.
        /// </summary>
        public static void ShowConnectionErrorMessage(this Activity activity, bool returnToPreviousPage)
        {
            try
            {
                var action = returnToPreviousPage ? ReturnToPreviousPageAction(activity) : null;
                ShowPopup(activity, StringManager.ConnectionErrorPopupTitle, StringManager.ConnectionErrorPopupMessage, action, "OK");

            }
            catch (RuntimeException exc)
            {

            }
        }

        /// <summary>
        /// Same pattern as the connection error, with the unexpected-error texts.
        /// </summary>
        public static void ShowUnexpectedErrorMessage(this Activity activity, bool returnToPreviousPage)
        {
            try
            {
                var action = returnToPreviousPage ? ReturnToPreviousPageAction(activity) : null;
                ShowPopup(activity, StringManager.UnexpectedErrorPopupTitle, StringManager.UnexpectedErrorPopupMessage, action, "OK");

            }
            catch (RuntimeException exc)
            {

            }
        }

        /// <summary>
        /// OK starts LoginActivity and finishes the current activity, so going back does not return
        /// to the page whose request was refused.
        /// </summary>
        public static void ShowAuthorizationError(this Activity activity)
        {
            try
            {
                var action = new Action(() =>
                {
                    activity.StartActivity(typeof(LoginActivity));
                    activity.Finish();
                });

                ShowPopup(activity, StringManager.AuthorizationErrorPopupTitle, StringManager.AuthorizationErrorPopupMessage, action, "OK");

            }
            catch (RuntimeException exc)
            {

            }
        }

        /// <summary>
        /// Blocking popup with no follow-up action; it uses the second download-failed message,
        /// while ShowFileBrokenError uses the first as a toast.
        /// </summary>
        public static void ShowFileDownloadError(Context context)
        {
            ShowPopup(context, StringManager.DownloadFailedPopupTitle, StringManager.DownloadFailedPopupMessage2);
        }

        public static void ShowFileWriteError(Context context)
        {
            ShowPopup(context, StringManager.SavingFailedPopupTitle, StringManager.SavingFailedPopupMessage);
        }

        /// <summary>
        /// The three toast helpers show non-blocking text, need only a Context and run no action.
        /// </summary>
        public static void ShowFileBrokenError(Context context)
        {
            StaticHelper.ShowToast(context, StringManager.DownloadFailedPopupMessage);
        }

        public static void ShowCorruptFileWarning(Context context)
        {
            StaticHelper.ShowToast(context, StringManager.Invalid_Offline_Cleaning_Cache);
        }

        public static void ShowCorruptFileCantUploadWarning(Context context)
        {
            StaticHelper.ShowToast(context, StringManager.Invalid_Offline_Corrupted);
        }

        /// <summary>
        /// Sends the user to login like ShowAuthorizationError, but with the invalid-offline texts
        /// and without the RuntimeException guard.
        /// </summary>
        public static void ShowCorruptFileError(Activity activity)
        {
            var action = new Action(() =>
            {
                activity.StartActivity(typeof(LoginActivity));
                activity.Finish();
            });

            ShowPopup(activity, StringManager.Invalid_Offline_Title, StringManager.Invalid_Offline_Message, action, "OK");
        }

        /// <summary>
        /// The caller owns the returned dialog and must Dismiss it. It is not cancelable by
        /// default, so Back cannot close it mid-wait, and a null message falls back to the
        /// contacting-server text.
        /// </summary>
        public static ProgressDialog ShowSpinnerProgressDialog(this Context context, bool cancelable = false, string message = null)
        {
            message = message ?? StringManager.Contacting_Server_Message;

            ProgressDialog dialog = new ProgressDialog(context)
            {
                Indeterminate = true
            };
            dialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            dialog.SetMessage(message);
            dialog.SetCancelable(cancelable);
            dialog.Show();

            return dialog;
        }

        /// <summary>
        /// Runs a server call behind the spinner; a failure shows the app's message for it and
        /// gives false.
        /// </summary>
        public static async System.Threading.Tasks.Task<bool> RunBehindSpinner(this Activity activity, Func<System.Threading.Tasks.Task> call, bool returnToPreviousPage = false, string message = null)
        {
            // The spinner is shown before the call starts, so it covers the whole await.
            var progressDialog = activity.ShowSpinnerProgressDialog(message: message);
            try
            {
                // The two specific exception types are caught before System.Exception; otherwise
                // the general handler would take them and show the wrong popup.
                await call();
                return true;
            }
            catch (Leviathan.Core.SL.ConnectionException)
            {
                ShowConnectionErrorMessage(activity, returnToPreviousPage);
            }
            catch (Leviathan.Core.SL.AuthorizationException)
            {
                // An authorization failure ignores returnToPreviousPage, because its popup always
                // leads to login.
                ShowAuthorizationError(activity);
            }
            catch (System.Exception)
            {
                ShowUnexpectedErrorMessage(activity, returnToPreviousPage);
            }
            finally
            {
                // Runs on success as well, before the true result reaches the caller.
                progressDialog.Dismiss();
            }
            // Reached only after one of the catch blocks has shown its popup.
            return false;
        }

        /// <summary>
        /// Finish follows OnBackPressed so the activity is closed even when its back handling does
        /// not close it.
        /// </summary>
        public static Action ReturnToPreviousPageAction(Activity activity)
        {
            return new Action(() =>
            {
                activity.OnBackPressed();
                activity.Finish();
            });
        }

        /// <summary>
        /// Sets Ok with an empty intent on the hosting parent when one exists, and otherwise on the
        /// activity itself, then finishes so the starter receives the result.
        /// </summary>
        public static Action FinishWithOkayResultAction(Activity activity)
        {
            return new Action(() =>
            {
                Intent returnIntent = new Intent();
                if (activity.Parent == null)
                {
                    activity.SetResult(Result.Ok, returnIntent);
                }
                else
                {
                    activity.Parent.SetResult(Result.Ok, returnIntent);
                }
                activity.Finish();
            });
        }
    } 
}
