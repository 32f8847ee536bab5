/*
 * Lets the user choose which cached guests belong to one stored audit job, with a cap on how many
 * can be selected. OnCreate loads the user's job list and cached guest list from files, marks the
 * job's current guests as Selected, and binds the guests to a GuestsAdapter. Taps, search text,
 * tab changes, deselect-all and pull-to-refresh each change the selection flags or the adapter's
 * originalData, then call UpdateListviewData to rebuild the visible list. Saving copies the
 * selected guests into the job and writes the whole job list back to file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Preferences;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Leviathan.Core;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using Newtonsoft.Json;

namespace Leviathan.Droid
{
    [Activity(Theme = "@style/Theme.Leviathan", ScreenOrientation = ScreenOrientation.Portrait, NoHistory = true, WindowSoftInputMode = SoftInput.AdjustPan)]
    public class EditGuestsActivity : AppCompatActivity
    {
        private string userID;
        private string securityKey;
        private int jobID;
        /// <summary>
        /// Most guests that may be selected at once; it defaults to 0 when the extra is missing,
        /// and then every attempt to select an unselected guest is refused.
        /// </summary>
        private int guestLimit;
        /// <summary>
        /// Whole job list from file; SaveChanges writes this list back, and jobData is the entry in
        /// it matched by ID.
        /// </summary>
        private List<CreatedAuditJob> allJobs;

        private CreatedAuditJob jobData;
        /// <summary>
        /// Kept so a new limit toast is shown only when the previous one is no longer on screen.
        /// </summary>
        private Toast maximumReachedToast;

        /// <summary>
        /// Bumped by each UpdateListviewData call so that a slower, older filter result can see it
        /// is stale and discard itself.
        /// </summary>
        private int currentNo = 0;

        protected override async void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);
            SetContentView(Resource.Layout.EditGuestsPage);            

            Android.Support.V7.Widget.Toolbar toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);

            SetSupportActionBar (toolbar);
        
            SupportActionBar.SetDisplayHomeAsUpEnabled (true);

            SupportActionBar.SetDisplayShowTitleEnabled (false);

            var prefs = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
            securityKey = prefs.GetString(LeviathanManager.SECURITY_KEY, "");
            userID = Intent.GetStringExtra (LeviathanManager.USERID_KEY);
            // Defaults to -1 when the intent carries no job ID.
            jobID = Intent.GetIntExtra(LeviathanManager.AUDIT_ID_KEY, -1);
            guestLimit = Intent.GetIntExtra(LeviathanManager.GUEST_LIMIT_KEY, 0);

            StaticHelper.SetActionBarTitle(this, StringManager.NavBarGuestsTitle);

            GAService.GetGASInstance ().Track_App_Page (AnalyticsManager.EditGuests);

            var progressBar = FindViewById<ProgressBar>(Resource.Id.edit_guests_progress_bar);
            progressBar.Visibility = ViewStates.Visible;

            try
            {
                // A corrupt jobs file shows an error and stops set-up here, before any handlers
                // are attached and with the progress bar still visible.
                allJobs = await FileManager.GetItem<List<CreatedAuditJob>>(LeviathanManager.GetAuditJobsFileName(userID));
            }
            catch (JsonReaderException)
            {
                FeedbackHandler.ShowCorruptFileError(this);
                return;
            }

            jobData = allJobs.Find(x => x.ID == jobID);

            List<Guest> guests;
            try
            {
                guests = await FileManager.GetItem<List<Guest>>(LeviathanManager.GetCachedGuestsFileName(userID));
            }
            catch (JsonReaderException)
            {
                FeedbackHandler.ShowCorruptFileError(this);
                return;
            }
            
            // Selection is carried onto the cached guests by Id; a job guest missing from the
            // cache is not marked, so saving without it drops that guest from the job.
            foreach (Guest guest in jobData.SelectedGuests)
            {
                var realGuest = guests.Find(x => x.Id == guest.Id);
                if (realGuest != null)
                {
                    realGuest.Selected = true;
                }
            }
            
            var refresher = FindViewById<SwipeRefreshLayout>(Resource.Id.guestsSwipeRefresh);
            refresher.SetColorSchemeResources(Resource.Color.accent);

            var listview = FindViewById<ListView>(Resource.Id.guests_listview);

            GuestsAdapter adapter = new GuestsAdapter(this, guests);

            listview.Adapter = adapter;

            listview.ItemClick += OnListviewItemClick;

            refresher.Enabled = true;
            refresher.Refresh += OnRefreshActivated;

            InvalidateOptionsMenu();

            FindViewById<TextView>(Resource.Id.guestsNoResult).Text = StringManager.CREATE_JOB_No_Result_Msg;

            var searchView = FindViewById<Android.Widget.SearchView>(Resource.Id.guestSearch);
            searchView.SetIconifiedByDefault(false);
            searchView.Visibility = ViewStates.Visible;
            // Every change to the query text refilters the list.
            searchView.QueryTextChange += (sender, e) =>
            {
                UpdateListviewData();
            };

            TabLayout tablayout = FindViewById<TabLayout>(Resource.Id.tabs);
            TabLayout.Tab invitedTab = tablayout.NewTab();
            TabLayout.Tab allTab = tablayout.NewTab();

            tablayout.AddTab(invitedTab);
            // Passing true selects the "all" tab, so the list starts unfiltered; TabSelected is
            // attached later and does not fire for this.
            tablayout.AddTab(allTab, true);

            invitedTab.SetCustomView(Resource.Layout.GuestsTabLayout);
            invitedTab.CustomView.FindViewById<TextView>(Resource.Id.guest_tab_text).Text = StringManager.Guest_Invited_Tab_Text;

            allTab.SetCustomView(Resource.Layout.GuestsTabLayout);
            allTab.CustomView.FindViewById<TextView>(Resource.Id.guest_tab_text).Text = StringManager.Guest_All_Tab_Text;

            tablayout.TabSelected += async (sender, e) =>
            {
                // The invited tab narrows the list to selected guests only.
                adapter.onlySelected = e.Tab == invitedTab;
                UpdateListviewData();
            };

            var createJobButton = FindViewById<Button>(Resource.Id.edit_guests_save);
            createJobButton.Text = StringManager.EditGuestSaveChangesButton;
            createJobButton.Visibility = ViewStates.Visible;
            createJobButton.Click += async (object sender, EventArgs e) =>
            {
                // Selected guests are taken from originalData rather than from the filtered view,
                // so selections hidden by the search or the invited tab are kept.
                jobData.SelectedGuests = adapter.originalData.FindAll(x => x.Selected);
                await SaveChanges();
                // The OK result is set before Finish so the calling screen receives it.
                FeedbackHandler.FinishWithOkayResultAction(this).Invoke();
                Finish();
            };

            FindViewById<ImageView>(Resource.Id.deselectAllButton).Click += (object sender, EventArgs e) => 
            {
                // Skips the rebuild when nothing is selected.
                if(adapter.originalData.Any(x => x.Selected))
                {
                    adapter.originalData.ForEach(x => x.Selected = false);
                    UpdateListviewData();
                }
            };

            progressBar.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Pull-to-refresh: fetches a fresh guest list and copies the current selection onto it by
        /// Id. Selected guests absent from the new list lose their selection. If the fetch fails
        /// (null), the old list stays. The spinner is stopped in both cases.
        /// </summary>
        async void OnRefreshActivated (object sender, EventArgs e)
        {
            ListView listview = FindViewById<ListView>(Resource.Id.guests_listview);
            var adapter = (GuestsAdapter)listview.Adapter;
            var guests = await CacheGuestsIfNecessary();

            if(guests!=null)
            {
                foreach (var selectedGuest in adapter.originalData.FindAll(x => x.Selected))
                {
                    var newGuest = guests.Find(x => x.Id == selectedGuest.Id);
                    if(newGuest!=null)
                    {
                        newGuest.Selected = true;
                    }
                }
                adapter.originalData = guests;
                UpdateListviewData();
            }

            FindViewById<SwipeRefreshLayout>(Resource.Id.guestsSwipeRefresh).Refreshing = false;
        }

        /// <summary>
        /// The tapped position indexes the filtered view, so the guest is looked up in originalData
        /// by Id to change the shared object. The limit is checked only when selecting: with
        /// guestLimit 3 and 3 selected, tapping an unselected guest shows the toast and returns,
        /// while tapping a selected one deselects it, leaving 2.
        /// </summary>
        private async void OnListviewItemClick (object sender, AdapterView.ItemClickEventArgs e)
        {
            var listview = FindViewById<ListView>(Resource.Id.guests_listview);
            var adapter = (GuestsAdapter)listview.Adapter;
            var alreadySelected = adapter.originalData.FindAll(x => x.Selected);
            var clickedItem = adapter[e.Position];
            var guest = adapter.originalData.Find(x => x.Id == clickedItem.Id);

            if (!guest.Selected && alreadySelected.Count >= guestLimit)
            {
                if(maximumReachedToast == null || maximumReachedToast.View == null || !maximumReachedToast.View.IsShown)
                {
                    var toastMsg = StringManager.GetGuestMaximumReachedToast(guestLimit);
                    maximumReachedToast = StaticHelper.ShowToast(this, toastMsg);
                }
                return;
            }

            guest.Selected = !guest.Selected;
            ((e.View.Tag as GuestsAdapter.GuestHolder).backgroundView).Selected = guest.Selected;
          
            UpdateListviewData();
        }

        public async System.Threading.Tasks.Task SaveChanges()
        {
            await FileManager.SaveItem(LeviathanManager.GetAuditJobsFileName(userID), allJobs);
        }

        /// <summary>
        /// Rebuilds the visible list: the invited-tab filter first, then the search filter.
        /// Example: typing "a" then "ab" starts calls 1 and 2; if call 1's search finishes after
        /// call 2 has started, currentNo is 2, not 1, so call 1 returns without touching the
        /// adapter.
        /// </summary>
        public async void UpdateListviewData()
        {
            currentNo++;
            var requestNo = currentNo;
            var listview = FindViewById<ListView>(Resource.Id.guests_listview);
            var adapter = (GuestsAdapter)listview.Adapter;
            var searchView = FindViewById<Android.Widget.SearchView>(Resource.Id.guestSearch);

            var newList = adapter.onlySelected ? adapter.originalData.FindAll(x => x.Selected) : adapter.originalData;
            if (!String.IsNullOrEmpty(searchView.Query))
            {
                newList = await LeviathanManager.FilterGuestsWithSearch(searchView.Query, newList);
            }

            if (currentNo != requestNo)
            {
                return; // a newer request has been fired
            }

            adapter.ChangeData(newList);

            var noResult = FindViewById<TextView>(Resource.Id.guestsNoResult);

            // Shows the no-result label when the filtered list is empty.
            if (newList.Count == 0)
            {
                noResult.Visibility = ViewStates.Visible;
            }
            else
            {
                noResult.Visibility = ViewStates.Gone;
            }
        }

        public override bool OnOptionsItemSelected (IMenuItem item)
        {
            switch (item.ItemId)
            {
                // The refresh item does nothing here and falls through to base handling.
                case Resource.Id.action_refresh:
                    break;
                case global::Android.Resource.Id.Home:
                    OnBackPressed ();
                    return true;
            }
            return base.OnOptionsItemSelected (item);
        }

        public override void OnBackPressed ()
        {
            Finish ();
            base.OnBackPressed ();
        }

        /// <summary>
        /// Always asks the server for the guest list using the security key and locale, overwrites
        /// the cache file, and returns the list. On any failure it shows a message and returns
        /// null, which OnRefreshActivated treats as "keep the current list". Authorization failures
        /// get their own handler; connection and other errors show the same toast.
        /// </summary>
        private async System.Threading.Tasks.Task<List<Guest>> CacheGuestsIfNecessary()
        {
            var guestsFileName = LeviathanManager.GetCachedGuestsFileName(userID);

            try
            {
                var guests = await LeviathanManager.GetAuditGuests(securityKey, StaticHelper.Locale);
                await FileManager.SaveItem(guestsFileName, guests);
                return guests;
            }
            catch (Core.SL.ConnectionException)
            {
                StaticHelper.ShowToast(this, StringManager.CouldNotContactServerToast);
                return null;
            }
            catch (Core.SL.AuthorizationException)
            {
                FeedbackHandler.ShowAuthorizationError(this);
                return null;
            }
            catch (Exception)
            {
                StaticHelper.ShowToast(this, StringManager.CouldNotContactServerToast);
                return null;
            }
        }
    }
}
