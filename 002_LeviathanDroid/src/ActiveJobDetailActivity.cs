/*
 * Shows one active job and lets the shopper act on it. OnCreate reads the job's keys from the
 * Intent, wires the buttons and then awaits LoadJob. LoadJob fills the shared fields from the
 * server behind a spinner, and ShowJob rebuilds every view from those fields. Each child screen is
 * started for a result. OnActivityResult and the visit, reschedule and close handlers reload the
 * job and set an Ok result, so the screen and its caller follow the latest status. The handlers
 * read details, so they assume a load has finished.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Leviathan.Core;
using Leviathan.Core.BL;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using Leviathan.Core.SL;
using Leviathan.Droid.Fragments;

namespace Leviathan.Droid
{
    /// <summary>
    /// An active job of the shopper: its details and status, and the steps its state allows. UK and
    /// NY jobs confirm the visit first; US assignments lead on to the report, images, CPI and
    /// receipts. Every change sets an Ok result, so the job list loads again on return.
    /// </summary>
    [Activity(Theme = "@style/Theme.Leviathan", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ActiveJobDetailActivity : AppCompatActivity
    {
        /// <summary>
        /// Request code of the screens started from here; their Ok result loads the job again.
        /// </summary>
        private const int STEP_ID = 1;

        /// <summary>
        /// Request code of the expenses screen; its Ok result also shows the expenses as filed.
        /// </summary>
        private const int FILE_EXPENSES_ID = 2;

        /// <summary>
        /// These three come from the starting Intent. They are passed to every server call and
        /// child screen.
        /// </summary>
        private string securityKey;
        private string userID;
        private string jobID;
        /// <summary>
        /// Chooses between the US path (assignment, images, CPI and receipts) and the
        /// visit-confirmation path of the other locales.
        /// </summary>
        private ELocale locale;

        /// <summary>
        /// Written by LoadJob; ShowJob and the button handlers read it.
        /// </summary>
        private JobDetails details;
        /// <summary>
        /// Fetched only for US; elsewhere it stays null, which the null-conditional reads in
        /// ShowJob allow for.
        /// </summary>
        private AssignmentDetails assignment;
        private bool requiresImages;
        /// <summary>
        /// Fetched only for a non-US job in Assigned status, the one case in which ShowVisitForm
        /// runs and walks this list.
        /// </summary>
        private List<FailReason> failReasons;
        /// <summary>
        /// Set once the expenses screen returns Ok and never cleared, so the button keeps its
        /// review label for as long as this screen lives.
        /// </summary>
        private bool expensesFiled;

        /// <summary>
        /// async void: the buttons are wired before the first load is awaited, so the screen
        /// appears at once and fills in when LoadJob returns.
        /// </summary>
        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ActiveJobDetailLayout);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            securityKey = Intent.GetStringExtra("securityKey");
            userID = Intent.GetStringExtra("userID");
            jobID = Intent.GetStringExtra("jobID");
            locale = StaticHelper.Locale;

            StaticHelper.SetActionBarTitle(this, StringManager.GetNavBarActiveJobDetailsTitle(locale));

            var expensesButton = FindViewById<Button>(Resource.Id.expensesButton);
            expensesButton.Click += (sender, e) =>
            {
                Intent intent = new Intent(this, typeof(FileExpensesActivity));
                intent.PutExtra("securityKey", securityKey);
                intent.PutExtra("userID", userID);
                intent.PutExtra("jobID", jobID);
                // The expenses screen gets the job's date from the loaded details.
                intent.PutExtra("jobDate", details.JobInfo.JobDate);
                intent.PutExtra(LeviathanManager.ISAUDITOR_KEY, false);
                StartActivityForResult(intent, FILE_EXPENSES_ID);
            };

            var closeButton = FindViewById<Button>(Resource.Id.closeButton);
            closeButton.Text = StringManager.Close_Job_Button;
            // When RunBehindSpinner reports false, the handler just returns. Only a call that
            // finishes and answers false shows the unexpected-error message here.
            closeButton.Click += async (sender, e) =>
            {
                bool closed = false;
                if (!await this.RunBehindSpinner(async () => closed = await LeviathanManager.CloseJob(securityKey, jobID, locale)))
                    return;
                if (!closed)
                {
                    FeedbackHandler.ShowUnexpectedErrorMessage(this, false);
                    return;
                }
                StaticHelper.ShowToast(this, StringManager.JobClosedToast);
                // Ok before Finish, so the caller sees the job changed.
                SetResult(Result.Ok);
                Finish();
            };

            // The job's own dates are offered when it has any; otherwise the dialog asks the server.
            var rescheduleButton = FindViewById<Button>(Resource.Id.rescheduleButton);
            rescheduleButton.Text = StringManager.Reschedule_Button;
            rescheduleButton.Click += (sender, e) =>
            {
                // The ?. and > 0 test is false for both a null list and an empty one, so in either
                // case the dialog gets null.
                var dates = details.AvailableDates?.Count > 0 ? details.GetAvailableDates(locale, StaticHelper.GetDateFormat(this)) : null;
                new RescheduleFragment(securityKey, jobID, userID, dates, async (date) =>
                {
                    // Ok is set before the reload, so the caller refreshes even if this reload
                    // fails.
                    SetResult(Result.Ok);
                    await LoadJob();
                }).Show(SupportFragmentManager, "reschedule");
            };

            // On success the dialog sets the Ok result and closes this screen.
            var cancelButton = FindViewById<Button>(Resource.Id.cancelButton);
            cancelButton.Text = StringManager.Cancel_Button;
            cancelButton.Click += (sender, e) => new CancelFragment(securityKey, jobID, userID).Show(SupportFragmentManager, "cancel");

            var pdfLink = FindViewById<TextView>(Resource.Id.pdfLinkText);
            pdfLink.Text = StringManager.USJobDetailPDFText;
            pdfLink.Click += (sender, e) =>
            {
                // The file is written to the public documents folder, which needs the permission.
                if (ContextCompat.CheckSelfPermission(this, StaticHelper.PermissionWriteExternal[0]) == Permission.Granted)
                    OpenAssignmentPdf();
                else
                    ActivityCompat.RequestPermissions(this, StaticHelper.PermissionWriteExternal, StaticHelper.PERMISSION_CODE_EXTERNAL_PDF);
            };

            // Runs last, after all handlers exist. Until it finishes, details is still unset.
            await LoadJob();
        }

        /// <summary>
        /// Fetches in order: the job first, because IsStatus reads it. Then for US the assignment
        /// and the image flag; for other locales the fail reasons, only while Assigned. Only a run
        /// that RunBehindSpinner reports as successful redraws; otherwise the views from the last
        /// load stay.
        /// </summary>
        private async Task LoadJob()
        {
            var loaded = await this.RunBehindSpinner(async () =>
            {
                details = await LeviathanManager.GetActiveJobDetails(securityKey, userID, jobID, locale);
                if (locale == ELocale.US)
                {
                    assignment = await LeviathanManager.GetAssignmentDetails(securityKey, jobID);
                    requiresImages = await LeviathanManager.GetUSRequiresImages(securityKey, jobID, locale);
                }
                else if (IsStatus("Assigned"))
                {
                    failReasons = await LeviathanManager.GetFailReasons(securityKey, jobID, locale);
                }
            }, true);
            if (loaded)
                ShowJob();
        }

        /// <summary>
        /// Plain ordinal string equality on the locale's status text. A Visited job matches
        /// IsStatus("Visited", "Submitted"), but "visited" in lower case would not match.
        /// </summary>
        private bool IsStatus(params string[] states)
        {
            return states.Contains(details.JobInfo.GetStatus(locale));
        }

        /// <summary>
        /// Sets every text, visibility and step again from the fields, so it runs whole after each
        /// load.
        /// </summary>
        private void ShowJob()
        {
            var job = details.JobInfo;
            var dateFormat = StaticHelper.GetDateFormat(this);

            FindViewById<TextView>(Resource.Id.detail_title_text).Text = job.GetActiveJobListHeaderText(locale);
            FindViewById<TextView>(Resource.Id.statusText).Text = job.GetStatus(locale);
            SetDetail(Resource.Id.jobIDParent, StringManager.GetActiveJobIDTitle(locale), job.JobId);
            SetDetail(Resource.Id.dateParent, StringManager.Visit_Date, job.GetJobDate(dateFormat));
            SetDetail(Resource.Id.address1Parent, StringManager.AddressTitle, job.GetFullAddress(locale, ", "));
            SetDetail(Resource.Id.feeParent, StringManager.FeeTitle, job.GetFeeText(locale));
            SetDetail(Resource.Id.jobDescriptionParent, StringManager.BriefDescriptionTitle, job.Description);
            // BriefScenario is used only when JobNotes is null. An empty JobNotes wins the ?? and
            // then hides the row through SetDetail.
            SetDetail(Resource.Id.detailedGuidelinesParent, StringManager.ReadAssignmentNotes, job.JobNotes ?? job.BriefScenario);
            // Outside US the assignment is null, so both date rows get null and are hidden.
            SetDetail(Resource.Id.detail_title_will_do_date_parent, StringManager.Will_Do_Date, assignment?.GetFormattedDate(assignment.WillDoDate, dateFormat));
            SetDetail(Resource.Id.detail_title_actual_shop_date_parent, StringManager.Actual_Shop_Date, assignment?.GetFormattedDate(assignment.ActualShopDate, dateFormat));

            // Reschedule and cancel need an open job and the job's own flag. Close shows only for
            // Failed or Submitted, so a Closed job shows none of the three.
            var open = !IsStatus("Failed", "Submitted", "Closed");
            FindViewById(Resource.Id.rescheduleButton).Visibility = Shown(open && job.CanReschedule);
            FindViewById(Resource.Id.cancelButton).Visibility = Shown(open && job.CanCancel);
            FindViewById(Resource.Id.closeButton).Visibility = Shown(IsStatus("Failed", "Submitted"));
            FindViewById(Resource.Id.pdfLinkText).Visibility = Shown(locale == ELocale.US);

            var container = FindViewById<LinearLayout>(Resource.Id.inputByStatusParentLayout);
            // The earlier load's form and steps are removed here; without this, every reload would
            // stack another copy.
            container.RemoveAllViews();
            if (locale != ELocale.US && IsStatus("Assigned"))
                ShowVisitForm(container);

            // Inflated for every locale; the non-US branch hides the three US-only steps.
            var steps = LayoutInflater.Inflate(Resource.Layout.UsAssignmentDetail, container, false);
            container.AddView(steps);

            bool reportFinished;
            if (locale == ELocale.US)
            {
                reportFinished = assignment.HasCompletedAllSections;
                // The label is chosen in this order: Submitted gives Review, a started assignment
                // gives Edit, and anything else gives the locale's show text. The step is hidden
                // once the job is Closed.
                SetStep(steps, Resource.Id.reportButtonLayout, IsStatus("Submitted") ? StringManager.Review_Report_Button : assignment.HasStartedAssignment ? StringManager.Edit_Report_Button : StringManager.GetShowReportButtonText(locale), !IsStatus("Closed"), OpenReport);
                SetStep(steps, Resource.Id.uploadImagesButtonLayout, StringManager.Us_Picture_Upload_Button_Text, requiresImages, () =>
                {
                    Intent intent = new Intent(this, typeof(USImagesActivity));
                    intent.PutExtra("securityKey", securityKey);
                    intent.PutExtra("jobID", jobID);
                    StartActivityForResult(intent, STEP_ID);
                });
                // Always shown for US. Its label depends on whether all report sections are done
                // and whether the CPI is signed.
                SetStep(steps, Resource.Id.cpiButtonLayout, reportFinished ? StringManager.GetCpiButtonFinishedText(job.CpiSigned) : StringManager.GetCpiButtonNotFinishedText(job.CpiSigned), true, () =>
                {
                    Intent intent = new Intent(this, typeof(CpiActivity));
                    intent.PutExtra("securityKey", securityKey);
                    intent.PutExtra("jobID", jobID);
                    intent.PutExtra("cpiSigned", job.CpiSigned);
                    intent.PutExtra("reportFinished", reportFinished);
                    StartActivityForResult(intent, STEP_ID);
                });
                // HasReceipt is Y, N or NA.
                SetStep(steps, Resource.Id.receiptButtonLayout, assignment.HasLinkedAllReceipts ? StringManager.Receipt_Button_Completed : StringManager.Receipt_Button, job.HasReceipt != null && job.HasReceipt != "N" && job.HasReceipt != "NA", () =>
                {
                    Intent intent = new Intent(this, typeof(ReceiptsActivity));
                    intent.PutExtra("securityKey", securityKey);
                    intent.PutExtra("jobID", jobID);
                    intent.PutExtra("receipt1", job.Receipt1);
                    intent.PutExtra("receipt2", job.Receipt2);
                    intent.PutExtra("receipt3", job.Receipt3);
                    StartActivityForResult(intent, STEP_ID);
                });
            }
            else
            {
                // The report opens once the visit is confirmed.
                reportFinished = IsStatus("Submitted");
                // Shown only for Visited and Submitted. A Submitted job gets the review label.
                SetStep(steps, Resource.Id.reportButtonLayout, reportFinished ? StringManager.Review_Report_Button : StringManager.GetShowReportButtonText(locale), IsStatus("Visited", "Submitted"), OpenReport);
                foreach (var id in new[] { Resource.Id.uploadImagesButtonLayout, Resource.Id.cpiButtonLayout, Resource.Id.receiptButtonLayout })
                    steps.FindViewById(id).Visibility = ViewStates.Gone;
            }
            // Expenses exist only outside US, and only after the visit was confirmed.
            FindViewById(Resource.Id.expensesButton).Visibility = Shown(locale != ELocale.US && IsStatus("Visited", "Submitted"));
            FindViewById<Button>(Resource.Id.expensesButton).Text = expensesFiled ? StringManager.Review_Expenses_Button : StringManager.Expenses_Button;
        }

        /// <summary>
        /// The report screens (UK/NY and US) are joined here.
        /// </summary>
        private void OpenReport()
        {
            Intent intent = new Intent(this, locale == ELocale.US ? typeof(USReportActivity) : typeof(ReportActivity));
            intent.PutExtra("securityKey", securityKey);
            intent.PutExtra("userID", userID);
            intent.PutExtra("jobID", jobID);
            StartActivityForResult(intent, STEP_ID);
        }

        /// <summary>
        /// Gone rather than Invisible, so a hidden row takes no space.
        /// </summary>
        private static ViewStates Shown(bool shown)
        {
            return shown ? ViewStates.Visible : ViewStates.Gone;
        }

        private void SetDetail(int parentID, string title, string value)
        {
            var parent = FindViewById(parentID);
            // A null or empty value hides the whole row, the title included.
            parent.Visibility = Shown(!string.IsNullOrEmpty(value));
            parent.FindViewById<TextView>(Resource.Id.detail_node_title_text).Text = title;
            parent.FindViewById<TextView>(Resource.Id.detail_node_description_text).Text = value;
        }

        /// <summary>
        /// Adds a Click handler on each call. ShowJob inflates a fresh steps layout on every load,
        /// so each button carries only one handler.
        /// </summary>
        private void SetStep(View steps, int layoutID, string text, bool shown, Action open)
        {
            var layout = steps.FindViewById(layoutID);
            layout.Visibility = Shown(shown);
            var button = layout.FindViewById<Button>(Resource.Id.buttonLabel);
            button.Text = text;
            button.Click += (sender, e) => open();
        }

        /// <summary>
        /// The int goes into Tag, and the group handlers read it back with an (int) cast to learn
        /// which choice was made.
        /// </summary>
        private RadioButton AddRadio(RadioGroup group, string text, int tag)
        {
            var radioButton = (RadioButton)LayoutInflater.Inflate(Resource.Layout.StandardRadioButton, null);
            radioButton.Text = text;
            radioButton.Tag = tag;
            group.AddView(radioButton);
            return radioButton;
        }

        /// <summary>
        /// Yes or no, on one of the job's dates that has come; a no names a fail reason, or "not
        /// available" with the reason typed in.
        /// </summary>
        private void ShowVisitForm(LinearLayout container)
        {
            var form = LayoutInflater.Inflate(Resource.Layout.VisitDatesForActiveJobDetailLayout, container, false);
            container.AddView(form);

            // A null list shows the no-date message. An empty list shows the future-date warning.
            // In both cases the form stops before any radio is added.
            var dates = details.GetAvailableVisitDates(StaticHelper.GetDateFormat(this));
            var warning = form.FindViewById<TextView>(Resource.Id.visitDatesWarningText);
            warning.Text = dates == null ? StringManager.No_Visit_Date_Available : StringManager.Visit_Date_Future_Warning;
            warning.Visibility = Shown(!(dates?.Count > 0));
            form.FindViewById(Resource.Id.visitDateParent).Visibility = Shown(dates?.Count > 0);
            if (!(dates?.Count > 0))
                return;

            var visitGroup = form.FindViewById<RadioGroup>(Resource.Id.mainVisitRadioGroup);
            // Tag 1 means yes and 0 means no, which the visit handler compares against.
            AddRadio(visitGroup, StringManager.Visit_Yes_Radio, 1);
            AddRadio(visitGroup, StringManager.Visit_No_Radio, 0);

            var datesGroup = form.FindViewById<RadioGroup>(Resource.Id.visitDatesRadioGroup);
            // Each date's Tag is its index in dates, used to look the DateRange up again.
            for (int i = 0; i < dates.Count; i++)
                AddRadio(datesGroup, dates[i].FormattedDate, i);

            var reasonsParent = form.FindViewById(Resource.Id.rejectionReasonsParent);
            form.FindViewById<TextView>(Resource.Id.rejectionReasonsText).Text = StringManager.Rejection_Reasons;
            var reasonsGroup = form.FindViewById<RadioGroup>(Resource.Id.rejectionsRadioGroup);
            // LoadJob filled failReasons under the same non-US Assigned condition that leads here.
            foreach (var reason in failReasons)
                AddRadio(reasonsGroup, reason.Name, reason.ID);
            // Reason 0 is none of the listed ones; its text says what it was.
            AddRadio(reasonsGroup, StringManager.Visit_No_Fail_Reason_Radio, 0);

            var otherInput = form.FindViewById<EditText>(Resource.Id.otherInput);
            otherInput.Hint = StringManager.Visit_Other_Input_Hint;

            var submitButton = form.FindViewById<Button>(Resource.Id.visitDateButton);
            submitButton.Text = StringManager.Visit_Submit_Button;

            // The picks live in these locals, which update and the three handlers share. A fresh
            // form starts with nothing picked and the button disabled.
            bool? visited = null;
            DateRange date = null;
            int? reasonID = null;
            Action update = () =>
            {
                reasonsParent.Visibility = Shown(visited == false);
                otherInput.Visibility = Shown(visited == false && reasonID == 0);
                // Yes needs only a date. No needs a date and a reason. For example, No with a date
                // but no reason leaves the button disabled.
                submitButton.Enabled = visited != null && date != null && (visited == true || reasonID != null);
            };
            update();

            visitGroup.CheckedChange += (sender, e) =>
            {
                visited = (int)visitGroup.FindViewById(e.CheckedId).Tag == 1;
                update();
            };
            datesGroup.CheckedChange += (sender, e) =>
            {
                date = dates[(int)datesGroup.FindViewById(e.CheckedId).Tag];
                update();
            };
            reasonsGroup.CheckedChange += (sender, e) =>
            {
                reasonID = (int)reasonsGroup.FindViewById(e.CheckedId).Tag;
                update();
            };

            submitButton.Click += async (sender, e) =>
            {
                // The other text counts only while its input is visible, that is, on a no with
                // reason 0. It must then pass CheckForValidity before anything is sent.
                var other = otherInput.Visibility == ViewStates.Visible;
                if (other && !StaticHelper.CheckForValidity(this, otherInput.Text, StringManager.Visit_Other_Input_Hint))
                    return;

                // The enable rule in update means visited is set, and reasonID too when visited is
                // false, before the .Value reads. A yes always sends reason 0, even if a reason
                // was picked earlier.
                var request = new VisitDateRequest
                {
                    Success = visited.Value,
                    Reason = visited.Value ? 0 : reasonID.Value,
                    Description = other ? otherInput.Text : null,
                    Visitedon = date.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                };
                bool sent = false;
                if (!await this.RunBehindSpinner(async () => sent = await LeviathanManager.PostConfirmVisit(securityKey, jobID, locale, request)))
                    return;

                // On success the job reloads and ShowJob rebuilds the container from the new
                // status.
                if (sent)
                {
                    FeedbackHandler.ShowPopup(this, StringManager.VisitSubmitted, StringManager.Visit_Submit_Success_Message);
                    SetResult(Result.Ok);
                    await LoadJob();
                }
                else
                {
                    // On failure the form and its picks stay, so the shopper can send again.
                    StaticHelper.ShowToast(this, StringManager.Visit_Submit_Failed_Message);
                }
            };
        }

        /// <summary>
        /// Downloads the assignment's PDF and hands it to a viewer through the app's PdfProvider.
        /// </summary>
        private async void OpenAssignmentPdf()
        {
            // Mkdirs creates the documents folder if it is missing.
            var dir = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDocuments);
            dir.Mkdirs();
            // Named after the job, so each download replaces the last copy; File.WriteAllBytes
            // overwrites it.
            var file = new Java.IO.File(dir, jobID + ".pdf");
            var url = LeviathanManager.GetUSAssignmentPDFUrl(securityKey, userID, jobID, locale);
            // A failed download, as RunBehindSpinner reports it, ends here before any viewer is
            // asked.
            if (!await this.RunBehindSpinner(async () =>
            {
                using (var client = new HttpClient())
                    System.IO.File.WriteAllBytes(file.AbsolutePath, await client.GetByteArrayAsync(url));
            }))
                return;

            var intent = new Intent(Intent.ActionView);
            // The content URI is the provider prefix followed by the file's absolute path.
            intent.SetDataAndType(Android.Net.Uri.Parse(StaticHelper.PDF_PROVIDER + file.AbsolutePath), "application/pdf");
            try
            {
                // StartActivity throws ActivityNotFoundException when no installed app handles
                // PDFs, and the catch turns that into a popup.
                StartActivity(intent);
            }
            catch (ActivityNotFoundException)
            {
                FeedbackHandler.ShowPopup(this, StringManager.No_PDF_Viewer_Title, StringManager.No_PDF_Viewer_Message);
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            // Only the PDF request code is handled here. An empty grantResults, as from a
            // cancelled request, counts as a denial.
            if (requestCode == StaticHelper.PERMISSION_CODE_EXTERNAL_PDF)
            {
                if (grantResults != null && grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                    OpenAssignmentPdf();
                else
                    StaticHelper.ShowToast(this, StringManager.Permission_Error_PDF);
            }
        }

        protected override async void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A cancelled or non-Ok return changes nothing. Both request codes set Ok and reload,
            // so the list behind this screen also refreshes.
            if ((requestCode == STEP_ID || requestCode == FILE_EXPENSES_ID) && resultCode == Result.Ok)
            {
                // |= keeps the flag true once an expenses return has been seen; a later step
                // return does not clear it.
                expensesFiled |= requestCode == FILE_EXPENSES_ID;
                SetResult(Result.Ok);
                await LoadJob();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The toolbar's up arrow acts as the back button, so no result beyond those already
            // set is added.
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
