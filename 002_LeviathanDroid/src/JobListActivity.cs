/*
 * Runs the job list screen shown after log-in, for one of two kinds of user chosen by a flag
 * stored in shared preferences. OnCreate reads the stored session, wires the buttons, lists and
 * map, and then calls LoadJobs, which takes either the shopper path or the auditor path. On the
 * shopper path the two job fields feed both the list adapters and the map pins. On the auditor
 * path, jobs created on the device are combined with server data in an expandable adapter, whose
 * createdJobs list holds the selection and delete-mode state that the title, upload button and
 * menu all read; ShowAuditSelection must run after any change to that state. Screens opened for a
 * result report back through OnActivityResult, which redraws the texts or reloads the jobs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Net;
using Android.OS;
using Android.Preferences;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Leviathan.Core;
using Leviathan.Core.BL;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using Leviathan.Core.SL;
using Newtonsoft.Json;

namespace Leviathan.Droid
{
    /// <summary>
    /// Main screen after log-in. Shoppers see their available and active jobs; auditors see the
    /// jobs made on the device, the uploaded ones and the waves. The menu leads to the profile,
    /// support, language, push notification and log-out; a shopper's jobs can also be shown on a
    /// map, where a tapped pin opens its job.
    /// </summary>
    [Activity(Theme = "@style/Theme.Leviathan", ScreenOrientation = ScreenOrientation.Portrait)]
    public class JobListActivity : AppCompatActivity, IOnMapReadyCallback
    {
        /// <summary>
        /// Request code that ties the LanguageActivity result back to this screen.
        /// </summary>
        private const int LANGUAGE_ID = 1675;

        /// <summary>
        /// Request code of the job details; an OK result means a job was taken there.
        /// </summary>
        private const int JOB_DETAIL_ID = 1676;

        /// <summary>
        /// Request code of the active job screen; an Ok result means the job changed.
        /// </summary>
        private const int ACTIVE_JOB_ID = 1677;

        /// <summary>
        /// Session values read from the default shared preferences in OnCreate and passed as extras
        /// to every screen opened from here; they are empty strings when nothing is stored.
        /// </summary>
        private string userID;
        private string securityKey;
        /// <summary>
        /// Decides which of the two layouts is visible, which loader LoadJobs runs, and whether the
        /// map menu item is shown.
        /// </summary>
        private bool isAuditor;
        /// <summary>
        /// Mirrors the server's push setting and drives the checked state of the menu checkbox; it
        /// is only fetched when the locale allows the switch, and otherwise stays false.
        /// </summary>
        private bool notificationsEnabled;

        /// <summary>
        /// Stays null until LoadAuditJobs has run, so it stays null for shoppers; OnRestart and
        /// OnCreateOptionsMenu check for null before using it.
        /// </summary>
        private ExpandableAuditAdapter auditAdapter;

        /// <summary>
        /// Null until OnMapReady runs; ShowPins does nothing while it is null.
        /// </summary>
        private GoogleMap map;
        private bool showMap;
        /// <summary>
        /// Replaced as whole lists by LoadShopperJobs. The list click handlers index into these
        /// fields, so they must be the same lists the adapters were built from.
        /// </summary>
        private List<Job> availableJobs = new List<Job>();
        private List<Job> activeJobs = new List<Job>();
        /// <summary>
        /// Maps each marker's Id to its job so that a marker tap can find the job; ShowPins
        /// rebuilds it along with the markers.
        /// </summary>
        private Dictionary<string, Job> pinnedJobs = new Dictionary<string, Job>();

        /// <summary>
        /// Lifecycle overrides can't return a Task, so this is async void, and each await resumes
        /// on the UI thread.
        /// </summary>
        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.activity_job_list);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            // Missing preferences give empty strings and false, so a device with no stored session
            // runs as a shopper with an empty key.
            var prefs = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
            securityKey = prefs.GetString(LeviathanManager.SECURITY_KEY, "");
            userID = prefs.GetString(LeviathanManager.USERID_KEY, "");
            isAuditor = prefs.GetBoolean(LeviathanManager.ISAUDITOR_KEY, false);

            if (isAuditor)
            {
                // The client labels come with the audit settings saved at log-in.
                try
                {
                    // A settings file that can't be parsed is ignored, and the auditor
                    // configuration is left as it was.
                    var auditSettings = await FileManager.GetAuditSettings(userID);
                    if (auditSettings != null)
                        AuditorConfiguration.Set(auditSettings);
                }
                catch (JsonReaderException)
                { }

                GAService.GetGASInstance().Track_App_Page(AnalyticsManager.ForAuditor(AnalyticsManager.JobList));
            }
            else
            {
                GAService.GetGASInstance().Track_App_Page(AnalyticsManager.WithLocale(AnalyticsManager.JobList, StaticHelper.Locale));
            }

            // Both layouts live in the same content view, and each role sees only its own.
            FindViewById(Resource.Id.listContentView).Visibility = isAuditor ? ViewStates.Gone : ViewStates.Visible;
            FindViewById(Resource.Id.auditExpandableListViewWrapper).Visibility = isAuditor ? ViewStates.Visible : ViewStates.Gone;

            FindViewById<Button>(Resource.Id.createJobButton).Click += (sender, e) =>
            {
                Intent intent = new Intent(this, typeof(CreateJobActivity));
                intent.PutExtra("securityKey", securityKey);
                intent.PutExtra("userID", userID);
                StartActivity(intent);
            };
            // Uploading and row taps both act on auditAdapter, so these handlers rely on
            // LoadAuditJobs having set it.
            FindViewById<Button>(Resource.Id.uploadButton).Click += (sender, e) => UploadSelectedJobs();
            FindViewById<ExpandableListView>(Resource.Id.auditExpandableListView).ChildClick += OnAuditJobClick;

            // e.Position indexes the field, which LoadShopperJobs sets to the same list it hands
            // to that ListView's adapter.
            FindViewById<ListView>(Resource.Id.active_jobs_listview).ItemClick += (sender, e) => OpenActiveJobDetails(activeJobs[e.Position]);
            FindViewById<ListView>(Resource.Id.available_jobs_listview).ItemClick += (sender, e) => OpenJobDetails(availableJobs[e.Position]);
            ((MapFragment)FragmentManager.FindFragmentById(Resource.Id.map)).GetMapAsync(this);

            // Labels are set before the first load, so they show while jobs are still loading.
            SetTexts();

            var refresher = FindViewById<SwipeRefreshLayout>(Resource.Id.job_list_refresh);
            refresher.SetColorSchemeResources(Resource.Color.primary);
            // LoadJobs catches every exception, so the refresh spinner is always switched off,
            // even when loading fails.
            refresher.Refresh += async (sender, e) =>
            {
                await LoadJobs();
                refresher.Refreshing = false;
            };

            // The notification setting is only asked for after the first job load has finished.
            await LoadJobs();

            if (LocaleConfiguration.Get.CanShowPushNotificationSwitch)
            {
                var notificationSettings = await LeviathanManager.GetNotificationSettings(userID, securityKey, StaticHelper.Locale);
                // A failed connection and a false response both leave the switch off;
                // InvalidateOptionsMenu rebuilds the menu so the checkbox shows the new value.
                notificationsEnabled = notificationSettings.CouldConnect && notificationSettings.Response;
                InvalidateOptionsMenu();
            }
        }

        /// <summary>
        /// Texts that follow the chosen language; run again after the language changes.
        /// </summary>
        private void SetTexts()
        {
            StaticHelper.SetActionBarTitle(this, StringManager.GetListNavBarTitle(isAuditor));
            FindViewById<TextView>(Resource.Id.available_jobs_title).Text = StringManager.GetAvailableJobsName(StaticHelper.Locale, false);
            FindViewById<TextView>(Resource.Id.noJobsTextView).Text = StringManager.GetListNoAvailableJobsWarningText(StaticHelper.Locale);
            FindViewById<TextView>(Resource.Id.active_jobs_title).Text = StringManager.GetActiveJobsName(StaticHelper.Locale, false);
            FindViewById<TextView>(Resource.Id.no_active_jobs_text).Text = StringManager.GetListNoActiveJobsWarningText(StaticHelper.Locale);
            FindViewById<Button>(Resource.Id.createJobButton).Text = StringManager.Create_Job_Button;
            FindViewById<TextView>(Resource.Id.newJobsToUploadText).Text = StringManager.AuditJobsToUploadText;
            FindViewById<Button>(Resource.Id.uploadButton).Text = StringManager.AuditUploadJobsButtonTitle;
        }

        /// <summary>
        /// Sends the work to the loader for the role and turns failures into messages. The specific
        /// catch clauses come before the general one, which would otherwise take them. No exception
        /// leaves this method, so its callers (OnCreate, pull-to-refresh, upload and activity
        /// results) need no handling of their own.
        /// </summary>
        private async Task LoadJobs()
        {
            try
            {
                if (isAuditor)
                    await LoadAuditJobs();
                else
                    await LoadShopperJobs();
            }
            catch (ConnectionException)
            {
                FeedbackHandler.ShowConnectionErrorMessage(this, false);
            }
            catch (AuthorizationException)
            {
                FeedbackHandler.ShowAuthorizationError(this);
            }
            catch (Exception)
            {
                FeedbackHandler.ShowUnexpectedErrorMessage(this, false);
            }
        }

        /// <summary>
        /// The available jobs are asked for the shopper's areas; the home area, or else the first
        /// one, gives the position the distances are measured from.
        /// </summary>
        private async Task LoadShopperJobs()
        {
            var locale = StaticHelper.Locale;
            var areas = await LeviathanManager.GetAreas(securityKey, userID, locale);
            // When the area list is empty, FirstOrDefault gives null and the coordinates stay
            // unset.
            var area = areas.Find(x => x.IsHome) ?? areas.FirstOrDefault();

            // Both coordinates stay null unless an area exists and both of its strings parse. For
            // example, "52.37" parses to 52.37 on any device, while "52,37" fails and leaves both
            // values null.
            double? latitude = null;
            double? longitude = null;
            double lat, lng;
            // The invariant culture makes '.' the decimal separator whatever the device's
            // language.
            if (area != null &&
                double.TryParse(area.Latitude, NumberStyles.Float, CultureInfo.InvariantCulture, out lat) &&
                double.TryParse(area.Longitude, NumberStyles.Float, CultureInfo.InvariantCulture, out lng))
            {
                latitude = lat;
                longitude = lng;
            }

            // The IDs of all the shopper's areas are sent, not only the area that supplied the
            // position.
            var available = await LeviathanManager.GetListData(securityKey, userID, locale, latitude, longitude, null, areas.Select(x => x.ID).ToList());
            var active = await LeviathanManager.GetActiveJobs(securityKey, userID, locale, latitude, longitude);

            // The fields are set before ShowPins, because the pins are drawn from them.
            availableJobs = available.JobList;
            activeJobs = active.JobList;
            ShowJobs(Resource.Id.available_jobs_listview, Resource.Id.noJobsTextView, available.JobList, false);
            ShowJobs(Resource.Id.active_jobs_listview, Resource.Id.no_active_jobs_text, active.JobList, true);
            ShowPins();
        }

        /// <summary>
        /// A new adapter is built on every load, and the empty-list text shows only when the count
        /// is 0.
        /// </summary>
        private void ShowJobs(int listID, int emptyTextID, List<Job> jobs, bool active)
        {
            FindViewById<ListView>(listID).Adapter = new JobsAdapter(this, jobs, active);
            FindViewById(emptyTextID).Visibility = jobs.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
        }

        private void OpenJobDetails(Job job)
        {
            Intent intent = new Intent(this, typeof(JobDetailActivity));
            intent.PutExtra(LeviathanManager.SECURITY_KEY, securityKey);
            intent.PutExtra(LeviathanManager.USERID_KEY, userID);
            intent.PutExtra("jobID", job.JobId);
            // JOB_DETAIL_ID lets OnActivityResult reload the lists when the details screen returns
            // OK.
            StartActivityForResult(intent, JOB_DETAIL_ID);
        }

        private void OpenActiveJobDetails(Job job)
        {
            Intent intent = new Intent(this, typeof(ActiveJobDetailActivity));
            intent.PutExtra("securityKey", securityKey);
            intent.PutExtra("userID", userID);
            intent.PutExtra("jobID", job.JobId);
            StartActivityForResult(intent, ACTIVE_JOB_ID);
        }

        /// <summary>
        /// GetMapAsync may call back before or after the first load finishes, so this calls
        /// ShowPins itself, as LoadShopperJobs does; whichever runs last draws the pins.
        /// </summary>
        public void OnMapReady(GoogleMap googleMap)
        {
            map = googleMap;
            map.MarkerClick += (sender, e) =>
            {
                var job = pinnedJobs[e.Marker.Id];
                // A pinned job that is not in availableJobs is treated as an active job.
                if (availableJobs.Contains(job))
                    OpenJobDetails(job);
                else
                    OpenActiveJobDetails(job);
                // Marking the tap handled stops the map's default marker behaviour, so only the
                // job screen opens.
                e.Handled = true;
            };
            ShowPins();
        }

        /// <summary>
        /// Available jobs get the pin of their type, active jobs its green pin; a pin opens its job.
        /// </summary>
        private void ShowPins()
        {
            if (map == null)
                return;
            // All markers and their lookup entries are removed before redrawing, so no stale
            // marker Id stays mapped to a job.
            map.Clear();
            pinnedJobs.Clear();
            var locale = StaticHelper.Locale;
            // A job is pinned only when it has both coordinates; available jobs come first in the
            // sequence.
            foreach (var job in availableJobs.Concat(activeJobs).Where(x => x.Latitude.HasValue && x.Longitude.HasValue))
            {
                var available = availableJobs.Contains(job);
                // The drawable is looked up from "Pin" plus the job's icon name, in the normal set
                // for available jobs and in the green set for active ones.
                var pin = "Pin" + job.GetIconName(locale);
                var marker = map.AddMarker(new MarkerOptions()
                    .SetPosition(new LatLng(job.Latitude.Value, job.Longitude.Value))
                    .SetTitle(available ? job.GetListHeaderText(locale) : job.GetActiveJobListHeaderText(locale))
                    .SetIcon(BitmapDescriptorFactory.FromResource(available ? StaticHelper.GetPinDrawableIDByIconName(pin) : StaticHelper.GetGreenPinDrawableIDByIconName(pin))));
                pinnedJobs[marker.Id] = job;
            }
        }

        /// <summary>
        /// Offline, only the jobs made on the device are listed. Online, the uploaded jobs and the
        /// waves are loaded, and the locations, profiles and guests that making a job needs are
        /// cached for offline use.
        /// </summary>
        private async Task LoadAuditJobs()
        {
            // Null means the created jobs file could not be parsed; the error has already been
            // shown, and nothing else is loaded.
            var createdJobs = await LoadCreatedJobs();
            if (createdJobs == null)
                return;

            var auditListView = FindViewById<ExpandableListView>(Resource.Id.auditExpandableListView);
            var wavesListView = FindViewById<ExpandableListView>(Resource.Id.audit_waves_listview);

            ConnectivityManager cm = (ConnectivityManager)GetSystemService(Context.ConnectivityService);
            NetworkInfo activeNetwork = cm.ActiveNetworkInfo;
            // With no network, or a network that is not connected, the adapter is built in its
            // offline form with the created jobs only, and the waves list is hidden.
            if (activeNetwork == null || !activeNetwork.IsConnected)
            {
                auditAdapter = new ExpandableAuditAdapter(this, true);
                auditAdapter.createdJobs = createdJobs;
                wavesListView.Visibility = ViewStates.Gone;
            }
            else
            {
                var locale = StaticHelper.Locale;
                var pulledJobs = await LeviathanManager.GetAuditJobs(securityKey, locale);

                // Locations, profiles and guests are saved under file names derived from userID,
                // so each user's cache is kept separate on a shared device.
                await FileManager.SaveItem(LeviathanManager.GetCachedLocationsFileName(userID), await LeviathanManager.GetAuditLocations(securityKey, locale));
                var profiles = await LeviathanManager.GetAuditProfiles(securityKey, locale);
                await FileManager.SaveItem(LeviathanManager.GetCachedProfilesFileName(userID), profiles);
                await FileManager.SaveItem(LeviathanManager.GetCachedGuestsFileName(userID), await LeviathanManager.GetAuditGuests(securityKey, locale));

                var waves = new List<AuditWaveGroup>();
                // Waves are requested once per distinct scheme among the profiles. For example,
                // three profiles with schemes A, A and B make two calls.
                foreach (var schemeID in profiles.Select(x => x.Scheme.Id).Distinct())
                {
                    waves.AddRange(await LeviathanManager.GetAuditWaves(securityKey, locale, schemeID));
                }

                // Here the adapter gets both the created jobs and the jobs pulled from the server.
                auditAdapter = new ExpandableAuditAdapter(this, createdJobs, pulledJobs);
                wavesListView.SetAdapter(new ExpandableWavesAdapter(this, waves, wavesListView));
                wavesListView.Visibility = ViewStates.Visible;
            }

            auditListView.SetAdapter(auditAdapter);
            // Every group is expanded once the adapter is set, so all rows are visible without a
            // tap.
            for (int i = 0; i < auditAdapter.GroupCount; i++)
            {
                auditListView.ExpandGroup(i);
            }
            // Refreshes the title, the upload button and the menu for the newly built adapter.
            ShowAuditSelection();
        }

        /// <summary>
        /// Null when the jobs file is unreadable, after the corrupt-file error is shown.
        /// </summary>
        private async Task<List<CreatedAuditJob>> LoadCreatedJobs()
        {
            try
            {
                // A missing file, which reads as null, becomes an empty list, so null is kept to
                // mean only a parse failure.
                return await FileManager.GetAllCreatedJobs(userID) ?? new List<CreatedAuditJob>();
            }
            catch (JsonReaderException)
            {
                FeedbackHandler.ShowCorruptFileError(this);
                return null;
            }
        }

        /// <summary>
        /// A job made meanwhile is listed on return.
        /// </summary>
        protected override async void OnRestart()
        {
            base.OnRestart();
            // auditAdapter is set only by the auditor path, so shoppers skip this. Only the
            // created jobs are read again here; the server data is not.
            if (auditAdapter != null)
                await ShowCreatedJobs();
        }

        private async Task ShowCreatedJobs()
        {
            var createdJobs = await LoadCreatedJobs();
            // When the file is corrupt, LoadCreatedJobs has already shown the error and the
            // current list is left as it is.
            if (createdJobs != null)
            {
                auditAdapter.createdJobs = createdJobs;
                ShowAuditSelection();
            }
        }

        /// <summary>
        /// A created job's row opens its details; while jobs are picked (one is selected, or delete
        /// mode is on) a tap selects or deselects it instead.
        /// </summary>
        private void OnAuditJobClick(object sender, ExpandableListView.ChildClickEventArgs e)
        {
            // Group 0 holds the created jobs, and ChildPosition indexes them; taps in any other
            // group do nothing here.
            if (e.GroupPosition != 0 || auditAdapter.createdJobs.Count == 0)
                return;

            var job = auditAdapter.createdJobs[e.ChildPosition];
            // While picking, a tap toggles the job's Selected flag and opens nothing.
            if (auditAdapter.isDeleteModeOn || auditAdapter.createdJobs.Any(x => x.Selected))
            {
                job.Selected = !job.Selected;
                ShowAuditSelection();
                return;
            }
            Intent intent = new Intent(this, typeof(AuditJobDetailActivity));
            intent.PutExtra(LeviathanManager.USERID_KEY, userID);
            intent.PutExtra(LeviathanManager.AUDIT_ID_KEY, job.ID);
            intent.PutExtra(LeviathanManager.SECURITY_KEY, securityKey);
            StartActivity(intent);
        }

        /// <summary>
        /// While jobs are picked the title counts the selected ones; the upload button shows while
        /// there are jobs to upload, outside delete mode.
        /// </summary>
        private void ShowAuditSelection()
        {
            int selectedCount = auditAdapter.createdJobs.Count(x => x.Selected);
            bool picking = auditAdapter.isDeleteModeOn || selectedCount > 0;
            // For example, two selected jobs give a title of "2 " followed by the Selected text.
            StaticHelper.SetActionBarTitle(this, picking ? selectedCount + " " + StringManager.Selected : StringManager.GetListNavBarTitle(isAuditor));
            FindViewById(Resource.Id.uploadParentLayout).Visibility = auditAdapter.createdJobs.Count > 0 && !auditAdapter.isDeleteModeOn ? ViewStates.Visible : ViewStates.Gone;
            // Rows are redrawn to show the selection, and the menu is rebuilt so the select-all
            // title and the delete items follow it.
            auditAdapter.NotifyDataSetChanged();
            InvalidateOptionsMenu();
        }

        /// <summary>
        /// The first tap turns delete mode on, where the uploaded jobs hide and jobs are picked; the
        /// next deletes the picked jobs once the user confirms, or leaves delete mode if none is.
        /// </summary>
        private void DeleteSelectedJobs()
        {
            var selectedJobs = auditAdapter.createdJobs.FindAll(x => x.Selected);
            // With delete mode off, a tap only turns it on, even if jobs are already selected.
            // With delete mode on and nothing selected, a tap turns it off. Only delete mode with
            // at least one selected job reaches the dialog.
            if (!auditAdapter.isDeleteModeOn || selectedJobs.Count == 0)
            {
                auditAdapter.isDeleteModeOn = !auditAdapter.isDeleteModeOn;
                ShowAuditSelection();
                return;
            }
            new Android.Support.V7.App.AlertDialog.Builder(this)
                .SetTitle(StringManager.Delete)
                .SetMessage(selectedJobs.Count + " " + StringManager.Selected)
                .SetNegativeButton(StringManager.Cancel, (sender, e) => { })
                .SetPositiveButton(StringManager.Delete, async (sender, e) =>
                {
                    // The spinner blocks the screen while the files are deleted. Delete mode is
                    // turned off before the reload, so ShowAuditSelection brings the upload button
                    // back.
                    var progressDialog = this.ShowSpinnerProgressDialog(false, StringManager.AuditDeletingMessage);
                    await FileManager.DeleteJobs(userID, selectedJobs);
                    progressDialog.Dismiss();
                    auditAdapter.isDeleteModeOn = false;
                    await ShowCreatedJobs();
                })
                .Create()
                .Show();
        }

        /// <summary>
        /// Uploads the selected jobs that are ready (report and expenses), one after another; the
        /// toast then tells how many of the selected jobs were uploaded, and the list shows them with
        /// the uploaded jobs from the server.
        /// </summary>
        private async void UploadSelectedJobs()
        {
            // Only the IDs are taken from the adapter; the jobs themselves are read again from the
            // stored file, so the upload works on the saved copies.
            var selectedIDs = auditAdapter.createdJobs.FindAll(x => x.Selected).Select(x => x.ID).ToList();
            if (selectedIDs.Count == 0)
                return;

            var progressDialog = this.ShowSpinnerProgressDialog(false, StringManager.AuditUploadPreparingJobsMessage);
            List<CreatedAuditJob> allJobs;
            try
            {
                allJobs = await FileManager.GetAllCreatedJobs(userID) ?? new List<CreatedAuditJob>();
            }
            catch (JsonReaderException)
            {
                // The unreadable file is deleted as it is read.
                progressDialog.Dismiss();
                FeedbackHandler.ShowCorruptFileWarning(this);
                await ShowCreatedJobs();
                return;
            }

            int uploadedCount = 0;
            // Selected jobs whose report or expenses are not ready are skipped, but they still
            // count in the total. For example, with 3 selected, 1 of them not ready and 2
            // uploaded, the toast reports 2 of 3.
            foreach (var job in allJobs.FindAll(x => selectedIDs.Contains(x.ID) && x.ReportReady && x.ExpensesReady))
            {
                try
                {
                    // allJobs is passed along so that DeleteJob can work on the stored list as
                    // each job is removed.
                    if (await UploadJob(job, allJobs, progressDialog))
                        uploadedCount++;
                }
                catch (AuthorizationException)
                {
                    // A rejected session stops the whole loop; the jobs that were not uploaded
                    // stay on the device, and the user is logged out.
                    progressDialog.Dismiss();
                    StaticHelper.ShowToast(this, StringManager.AuditNetworkChangedInvalidSessionToast);
                    Logout();
                    return;
                }
                catch (Exception)
                {
                    // The job stays on the device and can be uploaded again.
                }
            }
            progressDialog.Dismiss();
            // The toast names full success only when every selected ID was uploaded.
            StaticHelper.ShowToast(this, uploadedCount == selectedIDs.Count ? StringManager.AuditAllUploadedSuccessfullyToast : StringManager.GetAuditSomeUploadedSuccessfullyToast(uploadedCount, selectedIDs.Count));
            // A full reload, rather than ShowCreatedJobs, also brings in the server's list, where
            // the uploaded jobs now appear.
            await LoadJobs();
        }

        /// <summary>
        /// Makes the job on the server, then sends its images, its videos (through the blob
        /// storage, whose address the server gets in place of the image data), its answers and its
        /// expenses, and deletes its files from the device. False when one of its files can't be
        /// read or a video doesn't reach the blob storage.
        /// </summary>
        private async Task<bool> UploadJob(CreatedAuditJob job, List<CreatedAuditJob> allJobs, ProgressDialog progressDialog)
        {
            progressDialog.SetMessage(StringManager.GetAuditUploadPreparingJobMessage(job.ID));
            var images = new List<ImageUploadRequest>();
            AnswersRequest answers;
            JobExpenseRequest expenses;
            try
            {
                // A null list of names is treated as empty, and an image file that reads as null
                // is skipped.
                foreach (var fileName in job.imageFileNames ?? new List<string>())
                {
                    var image = await FileManager.GetItem<ImageUploadRequest>(fileName);
                    if (image != null)
                        images.Add(image);
                }
                // Answers or expenses that read as null are simply not sent later.
                answers = await FileManager.GetItem<AnswersRequest>(LeviathanManager.GetSavedReportAnswersFileName(userID, job.ID.ToString()));
                expenses = await FileManager.GetItem<JobExpenseRequest>(LeviathanManager.GetFileExpenseAnswersFileName(userID, job.ID.ToString()));
            }
            catch (JsonReaderException)
            {
                FeedbackHandler.ShowCorruptFileCantUploadWarning(this);
                return false;
            }

            progressDialog.SetMessage(StringManager.GetAuditUploadUploadingJobMessage(job.ID));
            var locale = StaticHelper.Locale;
            // The server's new job ID, not the local job.ID, is the target of every later post.
            string jobID = (await LeviathanManager.SubmitCreateJob(securityKey, locale, job)).CreatedJobID;

            // An entry with no video path is a photo; the others are videos. The message counters
            // are 1-based, so the first photo shows as 1.
            var photos = images.FindAll(x => string.IsNullOrEmpty(x.VideoFilePath));
            for (int i = 0; i < photos.Count; i++)
            {
                progressDialog.SetMessage(StringManager.GetAuditUploadUploadingImagesMessage(job.ID, i + 1));
                await LeviathanManager.PostImage(securityKey, jobID, locale, photos[i]);
            }
            var videos = images.FindAll(x => !string.IsNullOrEmpty(x.VideoFilePath));
            for (int i = 0; i < videos.Count; i++)
            {
                progressDialog.SetMessage(StringManager.GetAuditUploadUploadingVideosMessage(job.ID, i + 1));
                // ImageData is overwritten with the storage result before posting. A null result
                // returns false before the answers, the expenses or the deletion, so the job's
                // files stay on the device.
                videos[i].ImageData = await StaticHelper.UploadVideoToAzure(videos[i].VideoFilePath, videos[i].FileName);
                if (videos[i].ImageData == null)
                    return false;
                await LeviathanManager.PostImage(securityKey, jobID, locale, videos[i]);
            }

            progressDialog.SetMessage(StringManager.GetAuditUploadUploadingJobMessage(job.ID));
            if (answers != null)
                await LeviathanManager.SubmitReport(securityKey, jobID, locale, answers);
            if (expenses != null)
                await LeviathanManager.SubmitJobExpenses(securityKey, jobID, locale, expenses);

            // Local files are deleted last, only after every send has completed. Exceptions from
            // the server calls propagate to UploadSelectedJobs instead.
            await FileManager.DeleteJob(job.ID.ToString(), userID, allJobs);
            return true;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The menu is built again on each InvalidateOptionsMenu, with visibility taken from
            // the locale configuration flags.
            MenuInflater.Inflate(Resource.Menu.job_list_menu, menu);

            menu.FindItem(Resource.Id.drawer_profile_button).SetTitle(StringManager.User_Profile).SetVisible(LocaleConfiguration.Get.CanShowUserProfileButton);
            menu.FindItem(Resource.Id.drawer_support_button).SetTitle(StringManager.DrawerSupport).SetVisible(LocaleConfiguration.Get.CanShowCustomerSupportButton);
            menu.FindItem(Resource.Id.drawer_language_button).SetTitle(StringManager.Language);
            menu.FindItem(Resource.Id.drawer_pushnotification_checkbox).SetTitle(StringManager.DrawerPushNotification).SetChecked(notificationsEnabled).SetVisible(LocaleConfiguration.Get.CanShowPushNotificationSwitch);
            menu.FindItem(Resource.Id.drawerLogoutButton).SetTitle(StringManager.DrawerLogout);
            MenuInflater.Inflate(Resource.Menu.action_map, menu);
            // The title names the view the tap switches to: List while the map is shown, Map
            // otherwise. Auditors never see this item.
            menu.FindItem(Resource.Id.action_map_item).SetTitle(showMap ? StringManager.List : StringManager.Map).SetVisible(!isAuditor);

            // Delete and select items appear only when there are created jobs, which also keeps
            // the select handler off a null adapter.
            if (auditAdapter != null && auditAdapter.createdJobs.Count > 0)
            {
                MenuInflater.Inflate(Resource.Menu.action_delete, menu);
                MenuInflater.Inflate(Resource.Menu.action_deselect, menu);
                menu.FindItem(Resource.Id.action_delete_item).SetTitle(StringManager.Delete);
                // Shows Deselect_All when any job is selected, and All otherwise.
                menu.FindItem(Resource.Id.action_select_item).SetTitle(auditAdapter.createdJobs.Any(x => x.Selected) ? StringManager.Deselect_All : StringManager.All);
            }

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.drawer_profile_button:
                    Intent intent = new Intent(this, typeof(UserProfileActivity));
                    intent.PutExtra("securityKey", securityKey);
                    intent.PutExtra("userID", userID);
                    StartActivity(intent);
                    return true;

                case Resource.Id.drawer_support_button:
                    Intent supportIntent = new Intent(this, typeof(SupportActivity));
                    supportIntent.PutExtra(LeviathanManager.USERID_KEY, userID);
                    supportIntent.PutExtra(LeviathanManager.SECURITY_KEY, securityKey);
                    StartActivity(supportIntent);
                    return true;

                case Resource.Id.drawer_language_button:
                    StartActivityForResult(typeof(LanguageActivity), LANGUAGE_ID);
                    return true;

                case Resource.Id.drawer_pushnotification_checkbox:
                    ToggleNotifications();
                    return true;

                case Resource.Id.drawerLogoutButton:
                    Logout();
                    return true;

                case Resource.Id.action_delete_item:
                    DeleteSelectedJobs();
                    return true;

                case Resource.Id.action_select_item:
                    // If any job is selected, all are deselected; otherwise all are selected.
                    bool select = !auditAdapter.createdJobs.Any(x => x.Selected);
                    auditAdapter.createdJobs.ForEach(x => x.Selected = select);
                    ShowAuditSelection();
                    return true;

                case Resource.Id.action_map_item:
                    // Swaps the list and the map containers, and rebuilds the menu so the item's
                    // title flips.
                    showMap = !showMap;
                    FindViewById(Resource.Id.listContentView).Visibility = showMap ? ViewStates.Gone : ViewStates.Visible;
                    FindViewById(Resource.Id.mapParent).Visibility = showMap ? ViewStates.Visible : ViewStates.Gone;
                    InvalidateOptionsMenu();
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        private async void ToggleNotifications()
        {
            // Sends the opposite of the current value; the local flag flips only when the server
            // reports success, and a failure shows the connection error.
            if (await LeviathanManager.SetNotificationSettings(userID, !notificationsEnabled, securityKey, StaticHelper.Locale))
            {
                notificationsEnabled = !notificationsEnabled;
                InvalidateOptionsMenu();
            }
            else
            {
                FeedbackHandler.ShowConnectionErrorMessage(this, false);
            }
        }

        /// <summary>
        /// Clears the stored session, as the web portal's log-out does, and goes back to log-in.
        /// </summary>
        private void Logout()
        {
            StaticHelper.ClearCookies();
            var editor = PreferenceManager.GetDefaultSharedPreferences(Application.Context).Edit();
            // Only the key and the user ID are blanked; the auditor flag is left stored.
            editor.PutString(LeviathanManager.SECURITY_KEY, "");
            editor.PutString(LeviathanManager.USERID_KEY, "");
            editor.Apply();
            // Finish removes this screen, so going back from the log-in screen does not return
            // here.
            StartActivity(typeof(LoginActivity));
            Finish();
        }

        protected override async void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // After a language change, the texts and menu titles are rebuilt from the new locale.
            // An OK from either job screen reloads the jobs. Any other result is ignored.
            if (requestCode == LANGUAGE_ID && resultCode == Result.Ok)
            {
                SetTexts();
                InvalidateOptionsMenu();
            }
            else if ((requestCode == JOB_DETAIL_ID || requestCode == ACTIVE_JOB_ID) && resultCode == Result.Ok)
            {
                await LoadJobs();
            }
        }

        /// <summary>
        /// One row per job: name, date, address, distance and fee as the Job model formats them.
        /// </summary>
        public class JobsAdapter : BaseAdapter<Job>
        {
            /// <summary>
            /// Holds the list that was passed in, without copying it.
            /// </summary>
            List<Job> items;
            LayoutInflater inflater;
            bool active;
            string dateFormat;

            public JobsAdapter(Context context, List<Job> jobs, bool active)
            {
                items = jobs;
                inflater = LayoutInflater.FromContext(context);
                this.active = active;
                // The date format is read once, when the adapter is built, rather than once per
                // row.
                dateFormat = StaticHelper.GetDateFormat(context);
            }

            public override Job this[int index] => items[index];

            public override int Count => items.Count;

            public override long GetItemId(int position)
            {
                // The row position serves as the item ID.
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                // A recycled view is reused when offered; new rows are inflated without a parent.
                var view = convertView ?? inflater.Inflate(Resource.Layout.job_list_row, null);
                var job = items[position];
                var locale = StaticHelper.Locale;

                // The active flag chooses the header text that matches the list the row is in.
                view.FindViewById<TextView>(Resource.Id.item_text_name).Text = active ? job.GetActiveJobListHeaderText(locale) : job.GetListHeaderText(locale);
                view.FindViewById<TextView>(Resource.Id.item_dateText).Text = job.GetJobDate(dateFormat);
                view.FindViewById<TextView>(Resource.Id.item_address1).Text = LeviathanManager.CombineAddressTexts(job.GetListAddressText1(locale), job.GetListAddressText2(locale), null);
                view.FindViewById<TextView>(Resource.Id.item_text_distance).Text = job.CalculatedDistance;
                view.FindViewById<TextView>(Resource.Id.item_text_price).Text = job.GetFeeText(locale);
                return view;
            }
        }
    }
}
