/*
 * Shows a job's expense form and files the answers. Fields and image slots come from a server
 * call, or in audit mode from locally stored audit jobs and saved answers. OnCreate loads the
 * data, builds fixed and generated inputs from the keys of the Expenses dictionary, and creates
 * one TmImageHandler per image slot. It then wires a submit button that validates the form, builds
 * a JobExpenseRequest and either posts it or saves it to a local file. Image picking runs from
 * SelectOrReplaceImage through MediaActivity. OnActivityResult routes the result back to a handler
 * by its orderID, and UploadImage sends or stores the encoded image, so questionHandlers must be
 * filled in OnCreate before any picker result can be matched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.OS;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Support.V7.Widget;
using Android.Support.V7.App;
using Android.Widget;
using Android.Media;
using Android.Graphics;
using Android.Graphics.Drawables;
using System.Threading.Tasks;
using Leviathan.Core;
using Leviathan.Core.BL;
using Leviathan.Core.BL.Managers;
using Java.IO;
using Android.Renderscripts;
using SignaturePad;
using Android.Util;

using System.Linq;
using System.Net.Http;
using Android.Runtime;
using Java.Lang;
using Leviathan.Core.BL.Models;
using Leviathan.Core.SL;
using Field = Java.Lang.Reflect.Field;
using PopupMenu = Android.Support.V7.Widget.PopupMenu;

namespace Leviathan.Droid
{
    /// <summary>
    /// Portrait-only and not a launcher entry. The caller supplies securityKey, userID, jobID,
    /// jobDate and the auditor flag as intent extras, and gets Result.Ok back once the expenses are
    /// filed.
    /// </summary>
    [Activity(Theme = "@style/Theme.Leviathan", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, MainLauncher = false)]
    public class FileExpensesActivity : AppCompatActivity
    {
        #region variables

        public static readonly int PickImageId = 1000;
        /// <summary>
        /// Container that receives one inflated upload section per image slot, in the order of
        /// expensesData.Images.
        /// </summary>
        LinearLayout pictureDescriptionContentLayout;
        /// <summary>
        /// Values read from the intent extras in OnCreate and passed unchanged to the server calls
        /// and to the local file-name helpers; each is null when its extra is missing.
        /// </summary>
        string securityKey;
        string userID;
        string jobID;
        string jobDate;
        /// <summary>
        /// Chooses, for every load, image save or delete, and submit, between the server calls and
        /// local file storage; false when the extra is absent.
        /// </summary>
        bool isAudit;
        /// <summary>
        /// One handler per image slot. A handler's orderID is its slot index, which
        /// OnActivityResult uses to route a picked image back to it, and the submit check reads
        /// each handler's isReqd flag and state.
        /// </summary>
        List<TmImageHandler> questionHandlers;

        #endregion

        /// <summary>
        /// The form stays hidden behind the spinner until the awaited load finishes. Every failure
        /// path shows feedback and returns with the form still hidden, and the UI is built only
        /// from the normalized expensesData.
        /// </summary>
        protected async override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Render UI
            SetContentView(Resource.Layout.FileExpenses);

            // Set external Texts
            FindViewById<RobotoTextView>(Resource.Id.file_expense_amount_title).Text = StringManager.FILE_EXPENSES_Title;
            FindViewById<RobotoTextView>(Resource.Id.file_expense_entering_time_title).Text = StringManager.FILE_EXPENSES_Entering_Time;
            FindViewById<RobotoTextView>(Resource.Id.file_expense_entering_time_format).Text = StringManager.FILE_EXPENSES_Time_Format;
            FindViewById<RobotoTextView>(Resource.Id.file_expense_leaving_time_title).Text = StringManager.FILE_EXPENSES_Leaving_Time;
            FindViewById<RobotoTextView>(Resource.Id.file_expense_leaving_time_format).Text = StringManager.FILE_EXPENSES_Time_Format;
            FindViewById<RobotoTextView>(Resource.Id.file_expense_receipt_number_title).Text = StringManager.FILE_EXPENSES_Receipt_Number;
            FindViewById<RobotoTextView>(Resource.Id.file_expense_upload_pictures_title).Text = StringManager.FILE_EXPENSES_Upload_Pictures;
            FindViewById<RobotoButton>(Resource.Id.file_expense_file_button).Text = StringManager.FILE_EXPENSES_File_Expenses;

            // ActionBar
            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            // The toolbar has to become the support action bar before SupportActionBar is used
            // below, otherwise that property would have no bar to configure.
            SetSupportActionBar(toolbar);

            // The Up arrow reports Android.Resource.Id.Home, which OnOptionsItemSelected routes to
            // OnBackPressed.
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            // Get data from creator intent
            securityKey = Intent.GetStringExtra("securityKey");
            userID = Intent.GetStringExtra("userID");
            jobID = Intent.GetStringExtra("jobID");
            jobDate = Intent.GetStringExtra("jobDate");
            // A missing auditor extra defaults to false, so the activity then takes the server
            // path.
            isAudit = Intent.GetBooleanExtra(LeviathanManager.ISAUDITOR_KEY, false);

            // Setting ActionBar title
            StaticHelper.SetActionBarTitle(this, StringManager.NavBarFileExpensesTitle);

            // The page name is built with the auditor marker in audit mode and with the current
            // locale otherwise; the submit handler tracks a matching pair of names on success.
            if (isAudit)
            {
                GAService.GetGASInstance().Track_App_Page(AnalyticsManager.ForAuditor(AnalyticsManager.FileExpenses));
            }
            else
            {
                GAService.GetGASInstance().Track_App_Page(AnalyticsManager.WithLocale(AnalyticsManager.FileExpenses, StaticHelper.Locale));
            }

            ScrollView mainScrollView = FindViewById<ScrollView>(Resource.Id.file_expense_main_scroll_view);
            ProgressBar loadingSpinner = FindViewById<ProgressBar>(Resource.Id.file_expense_loading_spinner);

            // Loading state; it is reversed only after the whole form, including the image
            // sections, has been built.
            mainScrollView.Visibility = ViewStates.Invisible;
            loadingSpinner.Visibility = ViewStates.Visible;

            // Stays null if the server call returns null, which is reported below as a connection
            // error.
            JobExpensesData expensesData = null;

            try
            {
                if (!isAudit)
                {
                    // Non-audit mode: the server returns expenses, images and current values in
                    // one object.
                    expensesData = await LeviathanManager.GetJobExpenses(securityKey, jobID, StaticHelper.Locale);
                }
                else
                {
                    // Audit mode: expensesData is assembled from the locally stored audit job
                    // profile plus any answers saved by an earlier submit.
                    List<CreatedAuditJob> fileAuditJobs;
                    try
                    {
                        // A JSON read error in the audit jobs file shows the corrupt-file error
                        // and stops setup, leaving the form hidden.
                        fileAuditJobs = await FileManager.GetItem<List<CreatedAuditJob>>(LeviathanManager.GetAuditJobsFileName(userID));
                    }
                    catch (Newtonsoft.Json.JsonReaderException ex)
                    {
                        FeedbackHandler.ShowCorruptFileError(this);
                        return;
                    }
                    // A non-numeric jobID makes Int32.Parse throw, and a missing job or list makes
                    // reading Profile throw. Both end in the general catch below, which shows the
                    // unexpected-error message.
                    var profile = fileAuditJobs.Find(x => x.ID == System.Int32.Parse(jobID)).Profile;
                    expensesData = new JobExpensesData();
                    expensesData.Expenses = profile.Expenses;

                    // The expense definitions are handed to LeviathanManager before any label is
                    // built from their Description values.
                    LeviathanManager.HandleDescriptionForExpenseData(expensesData.Expenses);

                    // The empty list is stored on the profile itself, so the profile and
                    // expensesData share the same list object.
                    if (profile.Images == null)
                    {
                        profile.Images = new List<ImageData> { };
                    }

                    expensesData.Images = profile.Images;

                    // Starts empty; filled only when a saved answers file exists for this user and
                    // job.
                    expensesData.CurrentValues = new Dictionary<string, string>();

                    JobExpenseRequest jobExpenseRequest;
                    try
                    {
                        // Reads the same file that the submit handler writes in audit mode, so
                        // earlier answers reappear as the form's starting values.
                        jobExpenseRequest = await FileManager.GetItem<JobExpenseRequest>(LeviathanManager.GetFileExpenseAnswersFileName(userID, jobID));
                    }
                    catch (Newtonsoft.Json.JsonReaderException ex)
                    {
                        // A corrupt answers file is not fatal: the user is told by toast and the
                        // form opens with empty values.
                        StaticHelper.ShowToast(this, StringManager.Saved_Expenses_Could_Not_Recovered_Toast);
                        jobExpenseRequest = null;
                    }
                    if (jobExpenseRequest != null)
                    {
                        // Null answers become empty strings and the rest go through ToString. For
                        // example, a saved decimal 12.5 becomes "12.5" under an invariant-style
                        // culture and fills the amount field as text.
                        foreach (KeyValuePair<string, object> answer in (Dictionary<string, object>)jobExpenseRequest.answers)
                        {
                            string ansStr = answer.Value == null ? "" : answer.Value.ToString();
                            expensesData.CurrentValues.Add(answer.Key, ansStr);
                        }
                    }
                }
            }
            catch (ConnectionException e)
            {
                FeedbackHandler.ShowConnectionErrorMessage(this, true);
                return;
            }
            catch (AuthorizationException e)
            {
                FeedbackHandler.ShowAuthorizationError(this);
                return;
            }
            catch (System.Exception e)
            {
                FeedbackHandler.ShowUnexpectedErrorMessage(this, true);
                return;
            }

            // A null result with no exception is treated the same as a connection failure.
            if (expensesData == null)
            {
                // Something went wrong
                FeedbackHandler.ShowConnectionErrorMessage(this, true);
                return;
            }

            // Expenses, CurrentValues and Images are replaced with empty collections when null, so
            // the loops below and the submit handler can use them without null checks.
            if (expensesData.Expenses == null)
            {
                expensesData.Expenses = new Dictionary<string, ExpenseData>();
            }

            if (expensesData.CurrentValues == null)
            {
                expensesData.CurrentValues = new Dictionary<string, string>();
            }

            if (expensesData.Images == null)
            {
                expensesData.Images = new List<ImageData>();
            }

            // Initialize inflater
            var inflater = LayoutInflater.FromContext(this);

            #region Generate dynamic UI

            // Ordered list used at the end to chain keyboard focus. Fixed fields come first in a
            // set order, then generated fields, then one comment box per image slot.
            List<EditText> inputs = new List<EditText>();

            LinearLayout mainContentLayout = FindViewById<LinearLayout>(Resource.Id.file_expense_main_content);

            // Get required UI components
            var enteringTimeInput = FindViewById<HourAndMinutesLayout>(Resource.Id.file_expense_entering_time_layout);
            FindViewById<TextView>(Resource.Id.file_expense_entering_time_format).Text = StringManager.Step4TimeSubtitle(StaticHelper.Locale);
            var leavingTimeInput = FindViewById<HourAndMinutesLayout>(Resource.Id.file_expense_leaving_time_layout);
            FindViewById<TextView>(Resource.Id.file_expense_leaving_time_format).Text = StringManager.Step4TimeSubtitle(StaticHelper.Locale);
            var amountSpentInput = FindViewById<EditText>(Resource.Id.file_expense_amount_input);
            var receiptNumberInput = FindViewById<EditText>(Resource.Id.file_expense_receipt_number_input);

            // Generated EditTexts, each tagged with its expense key; the submit handler finds them
            // again by comparing Tag to the key.
            List<EditText> otherInputs = new List<EditText>();

            // Fixed inputs join the focus chain only when their key is defined, and always in the
            // order amount, entering hour and minute, leaving hour and minute, receipt, whatever
            // the dictionary order.
            if (expensesData.Expenses.ContainsKey("amount"))
            {
                inputs.Add(amountSpentInput);
            }
            if (expensesData.Expenses.ContainsKey("timein"))
            {
                inputs.Add(enteringTimeInput.hourInput);
                inputs.Add(enteringTimeInput.minuteInput);
            }
            if (expensesData.Expenses.ContainsKey("timeout"))
            {
                inputs.Add(leavingTimeInput.hourInput);
                inputs.Add(leavingTimeInput.minuteInput);
            }
            // Both spellings of the receipt key map to the same input, here and in the switch
            // cases below.
            if ((expensesData.Expenses.ContainsKey("receipt") || expensesData.Expenses.ContainsKey("recipt")))
            {
                inputs.Add(receiptNumberInput);
            }

            // Generated fields are appended to mainContentLayout in the dictionary's enumeration
            // order; fixed fields only have their sections shown and filled.
            foreach (KeyValuePair<string, ExpenseData> expense in expensesData.Expenses)
            {
                switch (expense.Key)
                {
                    case "amount":
                        // The fixed section is made visible only for keys present in Expenses, and
                        // its title is replaced by the server-supplied description.
                        FindViewById(Resource.Id.file_expense_amount_content).Visibility = ViewStates.Visible;
                        FindViewById<TextView>(Resource.Id.file_expense_amount_title).Text = expense.Value.Description;

                        if (expensesData.CurrentValues != null)
                        {
                            string actualValue = null;
                            // The capitalized key is tried first, then the raw expense key. With
                            // {"Amount":"10","amount":"5"} the field shows 10.
                            expensesData.CurrentValues.TryGetValue("Amount", out actualValue);
                            if (actualValue == null)
                            {
                                expensesData.CurrentValues.TryGetValue(expense.Key, out actualValue);
                            }

                            if (actualValue != null)
                            {
                                amountSpentInput.Text = actualValue;
                            }
                        }

                        break;
                    case "timein":
                        FindViewById(Resource.Id.file_expense_entering_time_content).Visibility = ViewStates.Visible;
                        FindViewById<TextView>(Resource.Id.file_expense_entering_time_title).Text = expense.Value.Description;

                        if (expensesData.CurrentValues != null)
                        {
                            string actualValue = null;
                            expensesData.CurrentValues.TryGetValue("TimeIn", out actualValue);
                            if (actualValue == null)
                            {
                                expensesData.CurrentValues.TryGetValue(expense.Key, out actualValue);
                            }

                            if (actualValue != null)
                            {
                                try
                                {
                                    // Any string DateTime.Parse accepts is used for its hour and
                                    // minute; an unparsable value leaves the time inputs empty.
                                    // For example "14:05" gives hour 14 and minute "5", passed as
                                    // a string without a leading zero.
                                    DateTime parsedTime = System.DateTime.Parse(actualValue);
                                    enteringTimeInput.SetTime(parsedTime.Hour, parsedTime.Minute.ToString());
                                }
                                catch
                                {
                                    // Could not parse time
                                }
                            }
                        }

                        break;
                    case "timeout":
                        FindViewById(Resource.Id.file_expense_leaving_time_content).Visibility = ViewStates.Visible;
                        FindViewById<TextView>(Resource.Id.file_expense_leaving_time_title).Text = expense.Value.Description;

                        if (expensesData.CurrentValues != null)
                        {
                            string actualValue = null;
                            // Same lookup and parsing as the entering time, with the key "TimeOut"
                            // tried before the raw key.
                            expensesData.CurrentValues.TryGetValue("TimeOut", out actualValue);
                            if (actualValue == null)
                            {
                                expensesData.CurrentValues.TryGetValue(expense.Key, out actualValue);
                            }

                            if (actualValue != null)
                            {
                                try
                                {
                                    DateTime parsedTime = System.DateTime.Parse(actualValue);
                                    leavingTimeInput.SetTime(parsedTime.Hour, parsedTime.Minute.ToString());
                                }
                                catch
                                {
                                    // Could not parse time
                                }
                            }
                        }

                        break;
                    case "recipt":
                    case "receipt":
                        FindViewById(Resource.Id.file_expense_receipt_number_content).Visibility = ViewStates.Visible;
                        FindViewById<TextView>(Resource.Id.file_expense_receipt_number_title).Text = expense.Value.Description;

                        if (expensesData.CurrentValues != null)
                        {
                            string actualValue = null;
                            // Three lookups in turn: "Recipt", then "Receipt", then the raw key,
                            // stopping at the first that yields a value.
                            expensesData.CurrentValues.TryGetValue("Recipt", out actualValue);
                            if (actualValue == null)
                            {
                                expensesData.CurrentValues.TryGetValue("Receipt", out actualValue);
                            }
                            if (actualValue == null)
                            {
                                expensesData.CurrentValues.TryGetValue(expense.Key, out actualValue);
                            }

                            if (actualValue != null)
                            {
                                receiptNumberInput.Text = actualValue;
                            }
                        }

                        break;
                    case "timetaken":
                        // The inflated view has no parent at inflation and is added to
                        // mainContentLayout after its input is configured.
                        var timeTakenContentView = inflater.Inflate(Resource.Layout.FileExpenseGenericField, null);

                        TextView tklabel = timeTakenContentView.FindViewById<TextView>(Resource.Id.file_expenses_question_layout_label);
                        EditText tkinput = timeTakenContentView.FindViewById<EditText>(Resource.Id.file_expenses_dynamic_input);

                        tklabel.Text = expense.Value.Description;

                        // The time-taken field accepts digits only; submit still parses it
                        // defensively, since an empty field is sent as 0.
                        tkinput.InputType = Android.Text.InputTypes.ClassNumber;
                        // The tag is the key the submit handler matches to find this input again.
                        tkinput.Tag = expense.Key;

                        if (expensesData.CurrentValues != null)
                        {
                            string actualValue = null;
                            expensesData.CurrentValues.TryGetValue(expense.Key, out actualValue);

                            if (actualValue != null)
                            {
                                tkinput.Text = actualValue;
                            }
                        }

                        otherInputs.Add(tkinput);

                        mainContentLayout.AddView(timeTakenContentView);

                        break;
                    // Gets no input; submit fills this key from the jobDate intent extra.
                    case "jobCompletedDate":
                        break;
                    default:
                        // Any key not handled above becomes a plain text field with the server
                        // description as its label.
                        var defaultContentView = inflater.Inflate(Resource.Layout.FileExpenseGenericField, null);

                        TextView label = defaultContentView.FindViewById<TextView>(Resource.Id.file_expenses_question_layout_label);
                        EditText input = defaultContentView.FindViewById<EditText>(Resource.Id.file_expenses_dynamic_input);

                        label.Text = expense.Value.Description;
                        input.Tag = expense.Key;

                        if (expensesData.CurrentValues != null)
                        {
                            string actualValue = null;
                            expensesData.CurrentValues.TryGetValue(expense.Key, out actualValue);

                            if (actualValue != null)
                            {
                                input.Text = actualValue;
                            }
                        }

                        otherInputs.Add(input);

                        // Add generic content to main layout
                        mainContentLayout.AddView(defaultContentView);
                        break;
                }
            }

            // Generated fields follow the fixed ones in the focus chain.
            inputs.AddRange(otherInputs);

            #endregion

            #region Image handling

            // Create content view
            pictureDescriptionContentLayout = FindViewById<LinearLayout>(Resource.Id.file_expense_upload_pictures_content);

            // The whole picture section is hidden when the job has no image slots.
            if (expensesData.Images.Count == 0)
            {
                FindViewById<LinearLayout>(Resource.Id.file_expense_upload_pictures_main_content).Visibility = ViewStates.Gone;
            }
            else
            {
                FindViewById<LinearLayout>(Resource.Id.file_expense_upload_pictures_main_content).Visibility = ViewStates.Visible;
            }
            FindViewById<TextView>(Resource.Id.file_expense_upload_pictures_title).Text = StringManager.ExpensesUploadPicturesTitle;

            questionHandlers = new List<TmImageHandler>();

            for (int j = 0; j < expensesData.Images.Count; j++)
            {
                ImageData imageData = expensesData.Images[j];
                // Slots with img_id 15 or 16 open a signature pad instead of the camera or gallery
                // popup, and also get different button texts.
                bool isSignature = imageData.img_id == 15 || imageData.img_id == 16;

                // Inflated against the container with attachToRoot false, so the container's
                // layout params apply, while the view is added explicitly at the end of the
                // iteration.
                var sectionContentView = inflater.Inflate(Resource.Layout.FileExpenseUploadPictureSection, pictureDescriptionContentLayout, false);

                TextView pdLabel = sectionContentView.FindViewById<TextView>(Resource.Id.file_expenses_question_layout_label);
                var selectImageButton = sectionContentView.FindViewById<Button>(Resource.Id.generic_col_pic_action_button);
                selectImageButton.Text = StringManager.GetSelectImageButtonText(isSignature);

                // Uploading layout
                LinearLayout uploadCameraLayout = sectionContentView.FindViewById<LinearLayout>(Resource.Id.file_expenses_pic_upload);
                ImageView tnImageView = uploadCameraLayout.FindViewById<ImageView>(Resource.Id.tn_image_view);
                ProgressBar tnPbar = uploadCameraLayout.FindViewById<ProgressBar>(Resource.Id.tn_pbar);
                var replaceImageButton = uploadCameraLayout.FindViewById<Button>(Resource.Id.tn_upload_cancel_gal_button);
                replaceImageButton.Text = StringManager.GetReplaceImageButtonText(isSignature);
                EditText commentTextView = uploadCameraLayout.FindViewById<EditText>(Resource.Id.file_expenses_dynamic_input);
                TextView commentsLabel = uploadCameraLayout.FindViewById<TextView>(Resource.Id.tn_upload_camera_comments_label);
                commentsLabel.Text = StringManager.ExpensesUploadImageCommentTitle;
                TextView tnHelpText = uploadCameraLayout.FindViewById<TextView>(Resource.Id.tn_upload_help_text);
                string uploadHelpText = StringManager.GetUploadHelpText(isSignature);
                tnHelpText.Text = uploadHelpText;
                var uploadButton = uploadCameraLayout.FindViewById<Button>(Resource.Id.tn_upload_upload_button);
                uploadButton.Text = StringManager.FILE_EXPENSES_Upload_Now;
                var uploadCancelButton = uploadCameraLayout.FindViewById<Button>(Resource.Id.tn_upload_cancel_button);
                uploadCancelButton.Text = StringManager.Cancel;

                // Success layout
                LinearLayout uploadSuccessLayout = sectionContentView.FindViewById<LinearLayout>(Resource.Id.file_expenses_pic_uploaded);
                ImageView uploadImage = uploadSuccessLayout.FindViewById<ImageView>(Resource.Id.tn_upload_image);
                TextView successCommentTextView = uploadSuccessLayout.FindViewById<TextView>(Resource.Id.tn_upload_success_comments);
                var uploadRemoveButton = uploadSuccessLayout.FindViewById<Button>(Resource.Id.tn_upload_delete_button);
                uploadRemoveButton.Text = StringManager.GetRemoveImageButtonText(isSignature);

                commentTextView.Hint = StringManager.CommentsHint;

                // Each slot's comment box joins the end of the focus chain.
                inputs.Add(commentTextView);

                // The slot index j becomes the handler's orderID. That value is sent to
                // MediaActivity and matched on return, so it must stay unique per slot.
                TmImageHandler handler = new TmImageHandler(this, selectImageButton, uploadCameraLayout, tnImageView, tnPbar,
                    commentTextView, j, imageData, uploadSuccessLayout, uploadImage, successCommentTextView, isAudit, userID, jobID);
                questionHandlers.Add(handler);

                uploadButton.Click += (sender, args) =>
                {
                    UploadImage(handler);
                };

                // Replace forces the picker open whatever the handler's current state.
                replaceImageButton.Click += (sender, args) =>
                {
                    SelectOrReplaceImage(replaceImageButton, handler, imageData, true);
                };

                // Cancel returns the slot to Choose and clears the comment; Image64String keeps
                // the last picked image.
                uploadCancelButton.Click += (sender, args) =>
                {
                    handler.CurrentState = TmImageHandler.ImageState.Choose;
                    commentTextView.Text = "";
                };

                // Remove deletes the image locally in audit mode or on the server otherwise. The
                // state goes back to Choose only when that succeeds; on failure the slot keeps its
                // current state and an error is shown.
                uploadRemoveButton.Click += async (sender, args) =>
                {
                    try
                    {
                        if (isAudit)
                        {
                            // Remove picture from local storage
                            FileManager.DeleteItem(LeviathanManager.GetSaveImageFileName(userID, jobID, imageData.img_id.ToString()));
                        }
                        else
                        {
                            await LeviathanManager.DeleteImage(jobID, imageData.img_id.ToString(), securityKey, StaticHelper.Locale);
                        }
                        // Set success
                        handler.CurrentState = TmImageHandler.ImageState.Choose;
                        commentTextView.Text = "";
                    }
                    catch (ConnectionException e)
                    {
                        FeedbackHandler.ShowConnectionErrorMessage(this, false);
                    }
                    catch (AuthorizationException e)
                    {
                        FeedbackHandler.ShowAuthorizationError(this);
                    }
                    catch (System.Exception e)
                    {
                        FeedbackHandler.ShowUnexpectedErrorMessage(this, false);
                    }
                };

                // Select Image
                selectImageButton.Click += (object sender, EventArgs e) =>
                {
                    // Passing replace as false means the picker opens only while the slot is in
                    // the Choose state.
                    SelectOrReplaceImage(selectImageButton, handler, imageData, false);
                };

                // Description
                string question = imageData.desc_shopper == null ? imageData.label : imageData.desc_shopper;
                // desc_shopper wins whenever it is not null, even when empty, and an empty result
                // hides the label.
                if (string.IsNullOrEmpty(question))
                {
                    pdLabel.Visibility = ViewStates.Gone;
                }

                pdLabel.Text = question;

                pictureDescriptionContentLayout.AddView(sectionContentView);
            }

            #endregion


            // The form is revealed only after every field and image section has been added.
            mainScrollView.Visibility = ViewStates.Visible;
            loadingSpinner.Visibility = ViewStates.Gone;


            var submitButton = FindViewById<Button>(Resource.Id.file_expense_file_button);
            submitButton.Text = StringManager.FileExpensesSubmitButton;
            submitButton.Enabled = true;
            // Fields are checked in Expenses order, and the first required one left empty stops
            // the submit with a popup before anything is sent. Then every required image must be
            // uploaded. Only after both checks is the request posted or saved behind a blocking
            // dialog.
            submitButton.Click += async (sender, e) =>
            {
                // Create request
                JobExpenseRequest request = new JobExpenseRequest();
                // answers is held as a plain Dictionary<string, object>, so each value keeps its
                // own type: decimal, string or int.
                request.answers = new Dictionary<string, object>();

                // Adding answers
                foreach (KeyValuePair<string, ExpenseData> expenseData in expensesData.Expenses)
                {
                    switch (expenseData.Key)
                    {
                        case "amount":
                            string value = amountSpentInput.Text;
                            // Only the amount's emptiness is checked; its content is not validated
                            // here.
                            if (expenseData.Value.Required && string.IsNullOrEmpty(value))
                            {
                                ShowRequiredFieldsNotFilledError();
                                return;
                            }
                            // TryParse leaves 0 on failure. "12.50" is sent as 12.50m, while "abc"
                            // is sent as 0 (with the current culture deciding the decimal
                            // separator).
                            decimal decimalValue = 0;
                            decimal.TryParse(value, out decimalValue);
                            ((Dictionary<string, object>)request.answers).Add(expenseData.Key, decimalValue);
                            break;
                        case "timein":
                            // Time is the text the HourAndMinutesLayout produces. Only a value
                            // containing ':' is reformatted; anything else is sent unchanged.
                            var enteringTimeValue = enteringTimeInput.Time;
                            if (expenseData.Value.Required && string.IsNullOrEmpty(enteringTimeValue))
                            {
                                ShowRequiredFieldsNotFilledError();
                                return;
                            }

                            if (!string.IsNullOrEmpty(enteringTimeValue) && enteringTimeValue.Contains(":"))
                            {
                                // For example "9:30" with the AM selector showing "AM" has its
                                // hour converted by ToHourWithLocale, together with the UK flag,
                                // and is then set on today's date. If that yields 9 on a device at
                                // UTC+1, the value sent is "09:30:00.0000000+01:00".
                                string hourText = enteringTimeValue.Split(':')[0];
                                string minutesText = enteringTimeValue.Split(':')[1];
                                int hourNumber = 0;
                                int minutesNumber = 0;

                                int.TryParse(hourText, out hourNumber);
                                int.TryParse(minutesText, out minutesNumber);

                                DateTime date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                                    LeviathanManager.ToHourWithLocale(hourNumber, CheckIfUk(), enteringTimeInput.amPmSelector != null && (enteringTimeInput.amPmSelector).Text == "AM"),
                                    minutesNumber, 0);
                                // The offset is taken for that date, so a daylight-saving change
                                // applies as it stands on the day of submission.
                                DateTimeOffset offset = new DateTimeOffset(date, TimeZoneInfo.Local.GetUtcOffset(date));
                                enteringTimeValue = offset.ToString("HH:mm:ss.fffffffzzz");
                            }

                            ((Dictionary<string, object>)request.answers).Add(expenseData.Key, enteringTimeValue);
                            break;
                        case "timeout":
                            // Same handling as the entering time, using the leaving-time input and
                            // its own AM selector.
                            var leavingTimeValue = leavingTimeInput.Time;
                            if (expenseData.Value.Required && string.IsNullOrEmpty(leavingTimeValue))
                            {
                                ShowRequiredFieldsNotFilledError();
                                return;
                            }

                            if (!string.IsNullOrEmpty(leavingTimeValue) && leavingTimeValue.Contains(":"))
                            {
                                string hourText = leavingTimeValue.Split(':')[0];
                                string minutesText = leavingTimeValue.Split(':')[1];
                                int hourNumber = 0;
                                int minutesNumber = 0;

                                int.TryParse(hourText, out hourNumber);
                                int.TryParse(minutesText, out minutesNumber);

                                DateTime date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                                    LeviathanManager.ToHourWithLocale(hourNumber, CheckIfUk(), leavingTimeInput.amPmSelector != null && (leavingTimeInput.amPmSelector).Text == "AM"),
                                    minutesNumber, 0);
                                DateTimeOffset offset = new DateTimeOffset(date, TimeZoneInfo.Local.GetUtcOffset(date));
                                leavingTimeValue = offset.ToString("HH:mm:ss.fffffffzzz");
                            }

                            ((Dictionary<string, object>)request.answers).Add(expenseData.Key, leavingTimeValue);
                            break;
                        case "recipt":
                        case "receipt":
                            // The receipt number is sent as raw text, empty when not required and
                            // left blank.
                            var receiptValue = receiptNumberInput.Text;
                            if (expenseData.Value.Required && string.IsNullOrEmpty(receiptValue))
                            {
                                ShowRequiredFieldsNotFilledError();
                                return;
                            }
                            ((Dictionary<string, object>)request.answers).Add(expenseData.Key, receiptValue);
                            break;
                        case "jobCompletedDate":
                            ((Dictionary<string, object>)request.answers).Add(expenseData.Key, jobDate);
                            break;
                        case "timetaken":
                            // A missing control skips this key entirely, so it is left out of the
                            // answers rather than sent as a default.
                            var tkControl = otherInputs.Find(x => x.Tag.ToString() == expenseData.Key);
                            if (tkControl == null)
                            {
                                continue;
                            }

                            string tkValue = tkControl.Text;
                            // Never blocked as required: an empty field is sent as 0, and any
                            // non-numeric text also becomes 0 through TryParse.
                            if (string.IsNullOrEmpty(tkValue))
                            {
                                tkValue = "0";
                            }
                            int dValue = 0;
                            int.TryParse(tkValue, out dValue);

                            ((Dictionary<string, object>)request.answers).Add(expenseData.Key, dValue);

                            break;
                        default:
                            // Generated fields are sent as raw text, and a key with no matching
                            // control is omitted.
                            var control = otherInputs.Find(x => x.Tag.ToString() == expenseData.Key);

                            if (control != null)
                            {
                                string val = control.Text;
                                if (expenseData.Value.Required && string.IsNullOrEmpty(val))
                                {
                                    ShowRequiredFieldsNotFilledError();
                                    return;
                                }

                                ((Dictionary<string, object>)request.answers).Add(expenseData.Key, val);
                            }

                            break;
                    }
                }

                // Checking required images
                foreach (TmImageHandler handle in questionHandlers)
                {
                    // A required slot blocks submit unless it is Uploaded; an image that was
                    // picked but not yet uploaded (Finished) still blocks.
                    if (handle.imageData.isReqd == 1 && handle.CurrentState != TmImageHandler.ImageState.Uploaded)
                    {
                        ShowImagesNotUploaded();
                        return;
                    }
                }

                // Non-cancelable spinner that blocks the form while the request runs; it is
                // dismissed in every outcome at the end of the handler.
                var progressDialog = new ProgressDialog(this);
                progressDialog.Indeterminate = true;
                progressDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                progressDialog.SetMessage(StringManager.Contacting_Server_Message);
                progressDialog.SetCancelable(false);
                progressDialog.Show();

                // Stays false whenever an exception is caught, so analytics records Failed and the
                // activity stays open for another try.
                var submitResult = false;

                try
                {
                    if (!isAudit)
                    {
                        // Non-audit mode: the server's boolean reply decides success.
                        submitResult = await LeviathanManager.SubmitJobExpenses(securityKey, jobID, StaticHelper.Locale, request);
                    }
                    else
                    {
                        // Audit mode: the request is written to the answers file that OnCreate
                        // reads back, and writing without an exception counts as success.
                        await FileManager.SaveItem<JobExpenseRequest>(LeviathanManager.GetFileExpenseAnswersFileName(userID, jobID), request);
                        submitResult = true;
                    }
                }
                catch (ConnectionException ce)
                {
                    FeedbackHandler.ShowConnectionErrorMessage(this, false);
                }
                catch (AuthorizationException ae)
                {
                    FeedbackHandler.ShowAuthorizationError(this);
                }
                catch (System.Exception exc)
                {
                    FeedbackHandler.ShowUnexpectedErrorMessage(this, false);
                }

                // The analytics event is sent whatever the result: Success on success and
                // Failed on failure.
                GAService.GetGASInstance().Track_App_Event(AnalyticsManager.GetJobEvent(jobID, AnalyticsManager.JobStep.FileExpenses, submitResult ? EAccreditationAnswer.Success : EAccreditationAnswer.Failed, StaticHelper.Locale, false));

                if (submitResult)
                {
                    if (isAudit)
                    {
                        GAService.GetGASInstance().Track_App_Page(AnalyticsManager.ForAuditor(AnalyticsManager.WithSubmit(AnalyticsManager.FileExpenses)));
                    }
                    else
                    {
                        GAService.GetGASInstance().Track_App_Page(AnalyticsManager.WithLocale(AnalyticsManager.WithSubmit(AnalyticsManager.FileExpenses), StaticHelper.Locale));
                    }

                    StaticHelper.ShowToast(this, StringManager.ExpensesSuccessToast);

                    var resultIntent = new Intent();
                    // When the activity is embedded in a parent, the result is set on the parent
                    // instead of on this activity.
                    if (Parent == null)
                    {
                        SetResult(Result.Ok, resultIntent);
                    }
                    else
                    {
                        Parent.SetResult(Result.Ok, resultIntent);
                    }
                    Finish();
                }

                // Reached on failure too, leaving the form open with all entered values for a
                // retry.
                progressDialog.Dismiss();
            };

            mainContentLayout.RequestFocus();

            // Set on focus item to next
            if (inputs.Count > 1)
            {
                // Only each EditText's own visibility is checked; a visible input inside a hidden
                // fixed section stays in the chain.
                inputs.RemoveAll(x => x.Visibility != ViewStates.Visible);

                for (int i = 0; i < inputs.Count; i++)
                {
                    // Ids are reassigned as 150, 151, 152 and so on in list order, so that
                    // NextFocusDownId can point at them. This replaces the layout ids, so later
                    // FindViewById calls can't find these inputs by their resource ids.
                    inputs[i].Id = 150 + i;
                }

                for (int i = 0; i < inputs.Count - 1; i++)
                {
                    EditText curr = inputs[i];
                    EditText next = inputs[i + 1];
                    if (next != null)
                    {
                        // Moving down from each input goes to the next one in list order.
                        curr.NextFocusDownId = next.Id;
                    }
                }
                // The last input in the chain gets the Done action instead of Next.
                inputs[inputs.Count - 1].ImeOptions = Android.Views.InputMethods.ImeAction.Done;
            }
        }


        /// <summary>
        /// The result tells ToHourWithLocale which hour convention the time inputs use when
        /// building the submitted time.
        /// </summary>
        private bool CheckIfUk()
        {
            // The UK format applies only for UK when the auditor date format is unset or "UK".
            return StaticHelper.Locale == ELocale.UK && (string.IsNullOrEmpty(AuditorConfiguration.Get.DateFormat) || AuditorConfiguration.Get.DateFormat == "UK");
        }

        /// <summary>
        /// Opens the signature overlay for img_id 15 or 16, otherwise a camera or gallery choice,
        /// or the gallery directly when no camera app is available. Nothing opens unless the slot
        /// is in Choose or replace is true. The chosen image reaches the handler later, through
        /// OnActivityResult or the signature Done button.
        /// </summary>
        private void SelectOrReplaceImage(View anchorView, TmImageHandler handler, ImageData imageData, bool replace)
        {
            StaticHelper.CloseKeyboard(this);
            // The anchor is disabled so a double tap cannot open two pickers. The popup's dismiss
            // handler, or closing the signature pad, turns it back on.
            anchorView.Enabled = false;

            if (handler.CurrentState == TmImageHandler.ImageState.Choose || replace)
            {
                if (imageData.img_id == 15 || imageData.img_id == 16)
                {
                    // Inflated without a parent and laid over the whole activity with
                    // AddContentView, so closing it means removing it from whatever parent it was
                    // given.
                    var signatureView = LayoutInflater.Inflate(Resource.Layout.SignatureInput, null);

                    SignaturePadView signaturePad = signatureView.FindViewById<SignaturePadView>(Resource.Id.file_expenses_signature_pad);
                    // The pad is drawn with a white background and light green strokes and labels;
                    // the saved image is rendered separately in black on white.
                    signaturePad.BackgroundColor = Resources.GetColor(Resource.Color.white);
                    Android.Graphics.Color parsedColor = Resources.GetColor(Resource.Color.lightGreen);
                    signaturePad.StrokeColor = parsedColor;
                    signaturePad.StrokeWidth = 3;
                    signaturePad.SignaturePrompt.SetTextColor(parsedColor);
                    signaturePad.Caption.SetTextColor(parsedColor);
                    signaturePad.Caption.Text = StringManager.SignHere;
                    signaturePad.ClearLabel.SetTextColor(parsedColor);
                    signaturePad.SignatureLineColor = parsedColor;

                    Button doneButton = signatureView.FindViewById<Button>(Resource.Id.signature_input_done);
                    Button cancelButton = signatureView.FindViewById<Button>(Resource.Id.signature_input_cancel);
                    doneButton.Text = StringManager.Done;
                    cancelButton.Text = StringManager.Cancel;

                    // Cancel removes the overlay and resets the slot to Choose; the anchor is
                    // re-enabled even if the overlay was already detached.
                    cancelButton.Click += (senderC, eC) =>
                    {
                        if (signatureView.Parent != null)
                        {
                            ViewGroup parent = signatureView.Parent as ViewGroup;
                            parent.RemoveView(signatureView);
                            handler.CurrentState = TmImageHandler.ImageState.Choose;
                        }
                        anchorView.Enabled = true;
                    };

                    doneButton.Click += (senderD, eD) =>
                    {
                        Bitmap bitmap = null;
                        // An untouched pad yields no bitmap, so the slot state is left unchanged
                        // and the overlay simply closes.
                        if (signaturePad.Points != null && signaturePad.Points.Length != 0)
                        {
                            bitmap = signaturePad.GetImage(Android.Graphics.Color.Black, Resources.GetColor(Resource.Color.white), true, false);
                        }
                        if (bitmap != null)
                        {
                            MemoryStream stream = new MemoryStream();
                            // The signature is stored as JPEG at quality 50 and then Base64, which
                            // UploadImage sends later.
                            bitmap.Compress(Bitmap.CompressFormat.Jpeg, 50, stream);
                            byte[] bitmapData = stream.ToArray();
                            string unknownImageBase64 = System.Convert.ToBase64String(bitmapData);

                            // 100 dp thumbnail size; on a display with density 2.0 this is 200
                            // pixels square.
                            int wPixels = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 100, Resources.DisplayMetrics);
                            int hPixels = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 100, Resources.DisplayMetrics);
                            Bitmap bmp = BitmapHelpers.LoadAndResizeBitmap(bitmapData, hPixels, wPixels);
                            handler.TNImageView.SetImageBitmap(bmp);
                            handler.TNImageView.Invalidate();
                            GC.Collect();
                            // Finished marks an image ready to upload, and UploadImage reads this
                            // string.
                            handler.Image64String = unknownImageBase64;
                            handler.CurrentState = TmImageHandler.ImageState.Finished;
                        }

                        if (signatureView.Parent != null)
                        {
                            ViewGroup parent = signatureView.Parent as ViewGroup;
                            parent.RemoveView(signatureView);
                        }
                        anchorView.Enabled = true;
                    };

                    AddContentView(signatureView, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
                }
                else
                {
                    // Without a camera app the gallery opens directly, and the anchor is
                    // re-enabled at once since no popup dismiss will do it.
                    if (MediaActivity.IsThereAnAppToTakePictures(this))
                    {
                        var popup = new PopupMenu(this, anchorView);

                        try
                        {
                            // Reflection finds the popup's private mPopup helper and calls
                            // setForceShowIcon(true) so the menu shows its icons. Any failure is
                            // only logged, and the menu still shows without forced icons.
                            Field[] fields = popup.Class.GetDeclaredFields();
                            foreach (Field field in fields)
                            {
                                if ("mPopup" == field.Name)
                                {
                                    field.Accessible = true;
                                    Java.Lang.Object menuPopupHelper = field.Get(popup);
                                    Java.Lang.Class classPopupHelper = Java.Lang.Class.ForName(menuPopupHelper.Class.Name);
                                    var setForceIcons = classPopupHelper.GetMethod("setForceShowIcon", Java.Lang.Boolean.Type);
                                    setForceIcons.Invoke(menuPopupHelper, true);
                                    break;
                                }
                            }
                        }
                        catch (System.Exception exc)
                        {
                            System.Console.WriteLine(exc.ToString());
                        }

                        popup.Inflate(Resource.Menu.PopupMenu);

                        // The camera item sends img_id as the file prefix; any other item opens
                        // the gallery. Both pass the handler's orderID so the result can be routed
                        // back.
                        popup.MenuItemClick += (sender2, e2) =>
                        {
                            if (e2.Item.ItemId == Resource.Id.camera_action)
                            {
                                GAService.GetGASInstance().Track_App_Event(AnalyticsManager.GetCameraEvent(isAudit ? AnalyticsManager.CameraPage.Audit : AnalyticsManager.CameraPage.FileExpenses, AnalyticsManager.CameraSelection.Picture));
                                TakeAPicture(handler.orderID, imageData.img_id.ToString());
                            }
                            else
                            {
                                GAService.GetGASInstance().Track_App_Event(AnalyticsManager.GetCameraEvent(isAudit ? AnalyticsManager.CameraPage.Audit : AnalyticsManager.CameraPage.FileExpenses, AnalyticsManager.CameraSelection.PhotoLibrary));
                                SelectAnImage(handler.orderID);
                            }
                        };

                        // Fires after an item is chosen as well as on outside taps, so the anchor
                        // is re-enabled in both cases.
                        popup.DismissEvent += (sender3, e3) =>
                        {
                            anchorView.Enabled = true;
                        };

                        popup.Show();
                    }
                    else
                    {
                        SelectAnImage(handler.orderID);
                        anchorView.Enabled = true;
                    }
                }

            }
        }

        /// <summary>
        /// Runs only when Image64String is not null. The request is sent or saved on a background
        /// task, and every handler state change after that is posted back to the UI thread.
        /// </summary>
        private void UploadImage(TmImageHandler handler)
        {
            if (handler.Image64String != null)
            {
                // Set on the UI thread before the background work starts.
                handler.CurrentState = TmImageHandler.ImageState.ShowProgress;
                // StartNew with an async lambda lets the work continue on the thread pool after
                // each await; views must not be touched here except through RunOnUiThread.
                Task.Factory.StartNew(async () =>
                {
                    // The Base64 image is sent with a data URI prefix, the slot id as a string and
                    // the comment typed in the upload layout.
                    var request = new ImageUploadRequest { Comments = handler.commentTextView.Text, ImageData = "data:image/png;base64," + handler.Image64String, ImageId = "" + handler.imageData.img_id, ProfiledethisId = "" };

                    bool result = false;

                    try
                    {
                        if (!isAudit)
                        {
                            result = await LeviathanManager.PostImage(securityKey, jobID, StaticHelper.Locale, request);
                        }
                        else
                        {
                            try
                            {
                                // In audit mode the image is saved locally; a JSON read error
                                // counts as a failed upload, while other exceptions go to the
                                // catches below.
                                await FileManager.SaveImageToLocal(jobID, userID, request, false);
                                result = true;
                            }
                            catch (Newtonsoft.Json.JsonReaderException e)
                            {
                                result = false;
                            }
                        }
                    }
                    catch (ConnectionException e)
                    {
                        // Each failure returns the slot to Finished with its image data kept, so
                        // the user can press Upload again.
                        RunOnUiThread(() =>
                        {
                            StaticHelper.ShowToast(this, StringManager.ImageUploadFailedToast);
                            handler.CurrentState = TmImageHandler.ImageState.Finished;
                        });
                        return;
                    }
                    catch (AuthorizationException e)
                    {
                        RunOnUiThread(() =>
                        {
                            StaticHelper.ShowToast(this, StringManager.ImageUploadFailedToast);
                            FeedbackHandler.ShowAuthorizationError(this);
                            handler.CurrentState = TmImageHandler.ImageState.Finished;
                        });
                        return;
                    }
                    catch (System.Exception e)
                    {
                        RunOnUiThread(() =>
                        {
                            StaticHelper.ShowToast(this, StringManager.ImageUploadFailedToast);
                            handler.CurrentState = TmImageHandler.ImageState.Finished;
                        });
                        return;
                    }

                    if (result)
                    {
                        // The stored image data is cleared once the upload succeeds; after a
                        // failure it stays for the next try.
                        handler.Image64String = "";
                        RunOnUiThread(() =>
                        {
                            // The success view reuses the preview bitmap from TNImageView, and the
                            // comment label is shown only when the comment is not empty.
                            handler.CurrentState = TmImageHandler.ImageState.Uploaded;
                            handler.successImageView.SetImageBitmap(((BitmapDrawable)handler.TNImageView.Drawable).Bitmap);
                            handler.successCommentText.Text = handler.commentTextView.Text;
                            handler.successCommentText.Visibility = !string.IsNullOrEmpty(handler.successCommentText.Text) ? ViewStates.Visible : ViewStates.Gone;
                        });
                    }
                    else
                    {
                        // A false result without an exception also returns the slot to Finished.
                        RunOnUiThread(() => handler.CurrentState = TmImageHandler.ImageState.Finished);
                    }
                });
            }
        }

        /// <summary>
        /// Starts MediaActivity for the camera. The slot index travels as KEY_EXTRA_INT and comes
        /// back in the result, and the file name combines the prefix with a new GUID so that each
        /// capture is unique.
        /// </summary>
        private void TakeAPicture(int id, string file_prefix)
        {
            Intent intent = new Intent(this, typeof(MediaActivity));
            intent.PutExtra(MediaActivity.KEY_ACTION, MediaActivity.ACTION_CAMERA_IMAGE);
            intent.PutExtra(MediaActivity.KEY_EXTRA_INT, id);
            intent.PutExtra(MediaActivity.KEY_FILENAME, string.Format("mellaNia_{0}_{1}.jpg", file_prefix, System.Guid.NewGuid()));
            StartActivityForResult(intent, StaticHelper.CODE_MEDIA_ACTIVITY);
        }

        /// <summary>
        /// Same routing as TakeAPicture but with the gallery action and no file name.
        /// </summary>
        private void SelectAnImage(int id)
        {
            var intent = new Intent(this, typeof(MediaActivity));
            intent.PutExtra(MediaActivity.KEY_ACTION, MediaActivity.ACTION_GALLERY_IMAGE);
            intent.PutExtra(MediaActivity.KEY_EXTRA_INT, id);
            StartActivityForResult(intent, StaticHelper.CODE_MEDIA_ACTIVITY);
        }

        /// <summary>
        /// Leaves without setting a result, so the caller gets Android's default cancelled result
        /// rather than Result.Ok.
        /// </summary>
        public override void OnBackPressed()
        {

            Finish();
            base.OnBackPressed();

        }

        /// <summary>
        /// Only successful MediaActivity results are handled. The returned file is shown as a 100
        /// dp preview at once, and a larger encoded copy for upload is prepared on a background
        /// task.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            if (requestCode == StaticHelper.CODE_MEDIA_ACTIVITY && resultCode == Result.Ok)
            {
                Java.IO.File imageFile = data.GetSerializableExtra(MediaActivity.KEY_MEDIA_FILE) as Java.IO.File;
                // -1 matches no handler, since orderIDs start at 0.
                int tnLayoutID = data.GetIntExtra(MediaActivity.KEY_EXTRA_INT, -1);
                string tag = data.GetStringExtra(MediaActivity.KEY_EXTRA_STRING);
                int action = data.GetIntExtra(MediaActivity.KEY_ACTION, -1);
                bool isVideo = data.GetBooleanExtra(MediaActivity.KEY_IS_VIDEO, false);

                // A result without a file is ignored, and the slot keeps its state.
                if (imageFile == null)
                {
                    return;
                }

                var wPixels = TypedValue.ApplyDimension(ComplexUnitType.Dip, 100, Resources.DisplayMetrics);
                var hPixels = TypedValue.ApplyDimension(ComplexUnitType.Dip, 100, Resources.DisplayMetrics);

                Bitmap bmp = BitmapHelpers.LoadAndResizeBitmap(imageFile.Path, (int)hPixels, (int)wPixels);

                if (bmp != null)
                {
                    // The returned slot index selects the handler; an unmatched index drops the
                    // image.
                    TmImageHandler correspondingHandler = questionHandlers.Find(x => x.orderID == tnLayoutID);
                    if (correspondingHandler != null)
                    {
                        correspondingHandler.TNImageView.SetImageBitmap(bmp);
                        // The local reference is dropped and a collection is requested to free
                        // memory before the larger upload bitmap is decoded.
                        bmp = null;
                        GC.Collect();

                        // The upload copy is resized to 1600 by 1200, stored as JPEG at quality 50
                        // and encoded as Base64. Until this finishes, Image64String still holds
                        // its previous value.
                        Task.Factory.StartNew(() =>
                        {
                            Bitmap uploadBitmap = BitmapHelpers.LoadAndResizeBitmap(imageFile.Path, 1600, 1200);
                            MemoryStream stream = new MemoryStream();
                            uploadBitmap.Compress(Bitmap.CompressFormat.Jpeg, 50, stream);
                            byte[] bitmapData = stream.ToArray();

                            string imageBase64String = System.Convert.ToBase64String(bitmapData);

                            GC.Collect();
                            RunOnUiThread(() =>
                            {
                                // Finished, with the new data, enables the slot's upload path on
                                // the UI thread.
                                correspondingHandler.Image64String = imageBase64String;
                                correspondingHandler.CurrentState = TmImageHandler.ImageState.Finished;
                            });
                        });

                    }
                }
            }
        }

        /// <summary>
        /// Shown by the submit handler when a required field is empty; nothing is sent.
        /// </summary>
        public void ShowRequiredFieldsNotFilledError()
        {
            FeedbackHandler.ShowPopup(this, StringManager.UnansweredAreasPopupTitle, StringManager.UnansweredAreasPopupMessage, null, "OK");
        }

        /// <summary>
        /// Shown by the submit handler when a required image slot is not yet Uploaded.
        /// </summary>
        public void ShowImagesNotUploaded()
        {
            FeedbackHandler.ShowPopup(this, StringManager.ImagesNotUploadedPopupTitle, StringManager.ImagesNotUploadedPopupMessage, null, "OK");
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // The toolbar's Up arrow behaves exactly like the system Back button.
                case Android.Resource.Id.Home:
                    this.OnBackPressed();
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
