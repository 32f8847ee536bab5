/*
 * Walks the user through creating an audit job on one screen: pick a location, pick a profile,
 * optionally pick guests, then enter date, time and a description. The three list steps each read
 * a per-user cached file and bind it to the shared list view. A choice fills a field of the shared
 * request and raises StepFinishedEvent, which appends a summary row. A list with exactly one entry
 * is chosen automatically, and a location id passed in the intent skips step one when it is found
 * in the cache. Pull-to-refresh refetches whichever list is bound and rewrites its cache, and
 * submitting appends the request to the locally saved job list and opens its detail screen.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Preferences;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;
using Leviathan.Core;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using Leviathan.Core.SL;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Leviathan.Droid
{
    /// <summary>
    /// NoHistory keeps this activity out of the back stack once the user leaves it. AdjustPan and
    /// StateHidden keep the keyboard closed at start and pan rather than resize the layout when it
    /// opens.
    /// </summary>
    [Activity(WindowSoftInputMode = SoftInput.AdjustPan | SoftInput.StateHidden, Theme = "@style/Theme.Leviathan", ScreenOrientation = ScreenOrientation.Portrait, NoHistory = true)]
    public class CreateJobActivity : AppCompatActivity
    {
        /// <summary>
        /// Arguments are a step title and the chosen value's display text. It is raised by
        /// SetLocation, SetProfile and the preselected-location path in OnCreate, and each raise
        /// adds one summary row.
        /// </summary>
        public event Action<string, string> StepFinishedEvent;
        /// <summary>
        /// Always receives the full list of currently selected guests, not a change set, so the
        /// handler can rebuild the guest summary from it alone.
        /// </summary>
        public event Action<List<Guest>> GuestSelectionChangedEvent;

        private string userID = null;
        private string securityKey = null;
        private string preSelectedLocationID;
        /// <summary>
        /// Copied from the chosen profile in SetProfile before step three starts; the guest click
        /// handler compares the selection count against it.
        /// </summary>
        private int guestLimit;
        /// <summary>
        /// Assigned in OnCreate before any step runs, because both event handlers inflate rows with
        /// it and the preselected path raises StepFinishedEvent straight away.
        /// </summary>
        private LayoutInflater inflater;

        /// <summary>
        /// Collects the choices of every step and is saved whole by CreateNewJob on submit.
        /// </summary>
        private CreatedAuditJob request;
        /// <summary>
        /// Full, unfiltered location list; the search handler and refresh filter from this rather
        /// than from the adapter's current items.
        /// </summary>
        private List<CompanyLocation> locations;
        /// <summary>
        /// Full guest list. Selection state lives on these objects, so the same instances are kept
        /// in the adapter's originalData.
        /// </summary>
        private List<Guest> guests;

        /// <summary>
        /// Kept so that a new limit toast is only created when the previous one is no longer on
        /// screen.
        /// </summary>
        private Toast maximumReachedToast = null;

        /// <summary>
        /// Runs as async void. It sets labels and handlers first, then picks the starting step, and
        /// enables refresh only after that step has finished loading or advancing.
        /// </summary>
        protected async override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.requests_create);
            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            var listViewRefreshControl = FindViewById<SwipeRefreshLayout>(Resource.Id.create_job_refreshcontrol);
            listViewRefreshControl.SetColorSchemeResources(new int[] { Resource.Color.primary });
            var listView = FindViewById<ListView>(Resource.Id.create_job_data_listview);
            // Refresh stays off while the first step loads so a pull cannot run before any adapter
            // is bound; it is re-enabled at the end of this method.
            listViewRefreshControl.Enabled = false;

            securityKey = Intent.GetStringExtra("securityKey");
            userID = Intent.GetStringExtra("userID");
            preSelectedLocationID = Intent.GetStringExtra("locationID");

            var preferences = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
            StaticHelper.SetActionBarTitle(this, StringManager.NavBarCreateJobTitle);

            var selectionLayout = FindViewById<LinearLayout>(Resource.Id.master_selection_layout);

            var categoryTitleLabel = FindViewById<TextView>(Resource.Id.master_selection_category_title);
            categoryTitleLabel.Text = StringManager.Category;

            var noMatchTextView = FindViewById<TextView>(Resource.Id.master_selection_create_no_match_message);
            noMatchTextView.Text = StringManager.CREATE_JOB_No_Result_Msg;

            var nextButton = FindViewById<TextView>(Resource.Id.master_selection_next_button);
            nextButton.Text = StringManager.Next;

            var dateTitle = FindViewById<TextView>(Resource.Id.create_date_title);
            dateTitle.Text = StringManager.CREATE_JOB_Date_Title;
            var dateSubtitle = FindViewById<TextView>(Resource.Id.create_date_description);
            dateSubtitle.Text = StringManager.CREATE_JOB_Date_Hint;

            var timeTitle = FindViewById<TextView>(Resource.Id.create_time_title);
            timeTitle.Text = StringManager.CREATE_JOB_Time_Title;
            var timeSubtitle = FindViewById<TextView>(Resource.Id.create_time_description);
            timeSubtitle.Text = StringManager.CREATE_JOB_Time_Format_Caption;

            var commentTitle = FindViewById<TextView>(Resource.Id.create_job_description_title);
            commentTitle.Text = StringManager.CREATE_JOB_Description_Title;

            var createButton = FindViewById<TextView>(Resource.Id.create_job_submit_button);
            createButton.Text = StringManager.CREATE_JOB_Create_Job_Button;

            // Each finished step inflates a fresh title/value row and appends it, so rows stack in
            // the order steps complete. For example, the location and then the profile give two
            // rows, with the location first.
            StepFinishedEvent += (arg1, arg2) =>
            {
                var requestDetailItem = inflater.Inflate(Resource.Layout.app_information_system_item, null);
                var categoryNameDisplay = requestDetailItem.FindViewById<TextView>(Resource.Id.category_name_display);
                var valueDisplay = requestDetailItem.FindViewById<TextView>(Resource.Id.value);

                categoryNameDisplay.Text = arg1;
                valueDisplay.Text = arg2;

                selectionLayout.AddView(requestDetailItem);
            };

            // Captured by the handler below and kept between calls, so the guest row is inflated
            // once and then reused until the selection becomes empty.
            View guestView = null;
            TextView guestTitleTextView = null;
            ShowMoreTextView guestSelectionTextView = null;
            GuestSelectionChangedEvent += (List<Guest> selectedGuests) =>
            {
                // An empty selection removes and disposes the row. Resetting guestView to null
                // makes the next non-empty selection inflate a new row and attach a new count
                // handler.
                if (selectedGuests.Count == 0)
                {
                    if (guestView != null)
                    {
                        selectionLayout.RemoveView(guestView);
                        guestView.Dispose();
                        guestView = null;
                    }
                }
                else
                {
                    if (guestView == null)
                    {
                        guestView = inflater.Inflate(Resource.Layout.app_information_show_more_item, null);
                        guestTitleTextView = guestView.FindViewById<TextView>(Resource.Id.category_name_display);
                        guestSelectionTextView = guestView.FindViewById<ShowMoreTextView>(Resource.Id.value);
                        guestTitleTextView.Text = StringManager.CreateJobGuestSelectionTitle;
                        // Attached once per inflated row. A positive count shows the more-label
                        // with text built from that count; zero or less hides the label.
                        guestSelectionTextView.LeftItemAmountChanged += (obj) => {

                            var moreTextView = guestView.FindViewById<TextView>(Resource.Id.value_more);

                            if (obj > 0)
                            {
                                moreTextView.Text = StringManager.GetGuestSelectionMoreText(obj);
                                moreTextView.Visibility = ViewStates.Visible;
                            }
                            else
                            {
                                moreTextView.Visibility = ViewStates.Gone;
                            }
                        };

                        selectionLayout.AddView(guestView);
                    }

                    // Runs for both a new and an existing row, so the shown names always match the
                    // latest selection.
                    guestSelectionTextView?.UpdateText(selectedGuests);
                }
            };


            //Initial Variable setup
            request = new CreatedAuditJob();

            // The image file name list starts empty rather than null.
            request.imageFileNames = new List<string>();

            inflater = LayoutInflater.FromContext(this);

            //Create the steps
            if (string.IsNullOrEmpty(preSelectedLocationID))
            {
                await CreateStepOne();
            }
            else
            {
                // The preselected path reads the cached locations itself. On a corrupt file it
                // shows an error and returns before refresh is enabled.
                List<CompanyLocation> loocations;
                try
                {
                    loocations = await FileManager.GetItem<List<CompanyLocation>>(LeviathanManager.GetCachedLocationsFileName(userID));
                }
                catch (JsonReaderException)
                {
                    FeedbackHandler.ShowCorruptFileError(this);
                    return;
                }
                // Matches by comparing each Id's string form with the intent extra.
                var prefilledLocation = loocations.Find(x => x.Id.ToString() == preSelectedLocationID);

                // If the locations do not conrain the prefilled location, return to normal flow
                if (prefilledLocation == null)
                {
                    await CreateStepOne();
                }
                else
                {
                    // Copies the same fields as SetLocation, so later steps see the same request
                    // shape. No list row is highlighted because the location list is never shown.
                    request.CompanyLocationId = prefilledLocation.Id;
                    request.LocationName = prefilledLocation.Name;
                    request.LocationAddress = prefilledLocation.Address;
                    request.LocationDescription = prefilledLocation.Description;
                    request.LocationLatitude = prefilledLocation.Latitude;
                    request.LocationLongitude = prefilledLocation.Longitude;
                    if (StepFinishedEvent != null)
                        StepFinishedEvent(StringManager.SelectionLocationTitle, prefilledLocation.Name);

                    await CreateStepTwo();

                }
            }

            // Refresh is attached only here, after the starting step and any automatic advance
            // have completed.
            listViewRefreshControl.Enabled = true;
            listViewRefreshControl.Refresh += OnRefreshActivated;
        }

        /// <summary>
        /// A menu item whose id equals this fixed value is routed to OnBackPressed and reported as
        /// handled. Every other item goes to the base class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == 16908332)
            {
                OnBackPressed();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Dispatches on the bound adapter's type, so a pull reloads whichever step is showing.
        /// Each Cache method returns null on failure, and the list then keeps its old data. The
        /// spinner is stopped at the end in every case.
        /// </summary>
        private async void OnRefreshActivated(object sender, EventArgs e)
        {
            var listView = FindViewById<ListView>(Resource.Id.create_job_data_listview);

            if (listView.Adapter is LocationsAdapter)
            {
                LocationsAdapter adapter = (LocationsAdapter)listView.Adapter;
                var updatedLocations = await CacheLocationsIfNecessary();
                if (updatedLocations != null)
                {
                    locations = updatedLocations;

                    // When a query is active the fresh list is filtered with it, so the view keeps
                    // matching the search box instead of jumping back to the full list.
                    var searchField = FindViewById<SearchView>(Resource.Id.master_selection_search_bar);
                    if (!String.IsNullOrEmpty(searchField.Query))
                    {
                        var filteredLocations = await LeviathanManager.FilterLocationsWithSearch(searchField.Query, locations);

                        adapter.ChangeData(filteredLocations);

                        var noMatchTextView = FindViewById<TextView>(Resource.Id.master_selection_create_no_match_message);
                        if (filteredLocations.Count == 0)
                        {
                            noMatchTextView.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            noMatchTextView.Visibility = ViewStates.Gone;
                        }
                    }
                    else
                    {
                        adapter.ChangeData(locations);
                    }
                }
            }
            else if (listView.Adapter is ProfilesAdapter)
            {
                ProfilesAdapter adapter = (ProfilesAdapter)listView.Adapter;
                var profiles = await CacheProfilesIfNecessary();
                if (profiles != null)
                {
                    adapter.ChangeData(profiles);
                }
            }
            else if (listView.Adapter is GuestsAdapter)
            {
                GuestsAdapter adapter = (GuestsAdapter)listView.Adapter;
                var updateGuests = await CacheGuestsIfNecessary();
                if (updateGuests != null)
                {
                    // Selection flags live on the guest objects, and the refetched list is made of
                    // new objects. Selected ids are therefore copied onto the new objects before
                    // the swap. For example, with guests 3 and 7 selected and a refreshed list
                    // that has 3 but not 7, only 3 stays selected.
                    var selectedItems = adapter.originalData.FindAll(x => x.Selected == true);
                    foreach (var selectedGuest in selectedItems)
                    {
                        var foundGuestInNewData = updateGuests.Find(x => { return x.Id == selectedGuest.Id; });
                        if (foundGuestInNewData != null)
                            foundGuestInNewData.Selected = true;
                    }
                    guests = updateGuests;
                    // Replacing originalData makes later clicks and the Next button read the new
                    // objects, not the old ones.
                    adapter.originalData = guests;
                    var searchField = FindViewById<SearchView>(Resource.Id.master_selection_search_bar);
                    if (!String.IsNullOrEmpty(searchField.Query))
                    {
                        var filteredGuests = await LeviathanManager.FilterGuestsWithSearch(searchField.Query, guests);

                        adapter.ChangeData(filteredGuests);

                        var noMatchTextView = FindViewById<TextView>(Resource.Id.master_selection_create_no_match_message);
                        if (filteredGuests.Count == 0)
                        {
                            noMatchTextView.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            noMatchTextView.Visibility = ViewStates.Gone;
                        }
                    }
                    else
                    {
                        adapter.ChangeData(guests);
                    }


                    // Raised after the swap so the summary row drops any selected guest that no
                    // longer exists in the refetched list.
                    if (GuestSelectionChangedEvent != null)
                        GuestSelectionChangedEvent(adapter.originalData.FindAll(x => x.Selected == true));

                }
            }

            // Reached from every branch, including failed fetches and adapters that match no
            // branch.
            FindViewById<SwipeRefreshLayout>(Resource.Id.create_job_refreshcontrol).Refreshing = false;
        }

        /// <summary>
        /// The location and profile branches detach this handler before awaiting, so a second tap
        /// cannot start another step. The next list step re-attaches it after binding its adapter.
        /// The guest branch keeps it attached to allow multiple selections.
        /// </summary>
        private async void OnListviewItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            var listView = FindViewById<ListView>(Resource.Id.create_job_data_listview);

            if (listView.Adapter is LocationsAdapter)
            {
                listView.ItemClick -= OnListviewItemClick;
                // e.Position indexes the adapter's current, possibly filtered, items.
                CompanyLocation selectedItem = ((LocationsAdapter)listView.Adapter)[e.Position];
                var holder = e.View.Tag as DatePickerHolder;
                await SetLocation(holder, selectedItem);
            }
            else if (listView.Adapter is ProfilesAdapter)
            {
                listView.ItemClick -= OnListviewItemClick;
                AuditProfile item = ((ProfilesAdapter)listView.Adapter)[e.Position];
                var holder = e.View.Tag as DatePickerHolder;
                await SetProfile(holder, item);
            }
            else if (listView.Adapter is GuestsAdapter)
            {
                GuestsAdapter adapter = (GuestsAdapter)listView.Adapter;

                //Check if currently at selection limit. 
                var clickedItems = adapter.originalData.FindAll(x => x.Selected == true);

                var item = adapter[e.Position];               //The listview item containing the gueset
                var selectedItem = adapter.originalData.Find(x => { return x.Id == item.Id; }); //The guest object that is referenced inside the contex. Do not change to item.

                // Only adding is blocked at the limit, and deselecting is always allowed. For
                // example, with guestLimit 2 and two guests selected, tapping a third shows the
                // toast while tapping a selected one clears it.
                if (!selectedItem.Selected && clickedItems.Count >= guestLimit)
                {
                    // A new toast is made only if none exists or the last one is no longer shown,
                    // so repeated taps do not queue toasts.
                    if (maximumReachedToast == null || maximumReachedToast.View == null || !maximumReachedToast.View.IsShown)
                    {
                        var text = StringManager.GetGuestMaximumReachedToast(guestLimit);
                        maximumReachedToast = StaticHelper.ShowToast(this, text);
                    }
                }
                else
                {
                    // Toggles the object held in originalData, so the state survives filtering and
                    // refresh.
                    selectedItem.Selected = !selectedItem.Selected;
                    //Give the user visual feedback that the select has happened, since the user may be scrolled down.
                    var holder = e.View.Tag as GuestsAdapter.GuestHolder;
                    holder.backgroundView.Selected = selectedItem.Selected;

                    if (GuestSelectionChangedEvent != null)
                        GuestSelectionChangedEvent(adapter.originalData.FindAll(x => x.Selected == true));
                }
            }
        }

        /// <summary>
        /// Highlights the tapped row, then stores the profile, its scheme and its guest limit in
        /// the request and raises the step event. It continues to guest selection when guests are
        /// allowed, and otherwise goes straight to the details step.
        /// </summary>
        private async Task SetProfile(DatePickerHolder selectedView, AuditProfile item)
        {
            //Select view for animation
            selectedView.dateParent.SetBackgroundColor(Resources.GetColor(Resource.Color.selected_date));
            selectedView.dateText.SetTextColor(Resources.GetColor(Resource.Color.item_selected));

            //Set data and Call step finished event
            request.ProfileId = item.Report.ProfileHisID;
            request.ProfileName = item.Report.Description;
            request.Profile = item;

            request.SchemeID = item.Scheme.Id;
            request.SchemeName = item.Scheme.Name;

            if (StepFinishedEvent != null)
                StepFinishedEvent(StringManager.SelectionProfileTitle, item.Report.Description);

            // Must be set before CreateStepThree binds the guest list, because the click handler
            // reads it.
            guestLimit = item.GuestLimit;

            //Check if guests selection should be displayed
            if (item.GuestLimit > 0)
            {
                await CreateStepThree();
            }
            else
            {
                // When the profile allows no guests, the request gets an empty guest list rather
                // than null.
                request.SelectedGuests = new List<Guest>();
                CreateStepFour();
            }
        }

        /// <summary>
        /// Highlights the tapped row, copies the location fields into the request, adds the summary
        /// row and moves on to the profile step.
        /// </summary>
        private async Task SetLocation(DatePickerHolder selectedView, CompanyLocation item)
        {
            //Select view for animation
            selectedView.dateParent.SetBackgroundColor(Resources.GetColor(Resource.Color.selected_date));
            selectedView.dateText.SetTextColor(Resources.GetColor(Resource.Color.item_selected));

            //Set data and Call step finished event
            request.CompanyLocationId = item.Id;
            request.LocationName = item.Name;
            request.LocationAddress = item.Address;
            request.LocationDescription = item.Description;
            request.LocationLatitude = item.Latitude;
            request.LocationLongitude = item.Longitude;

            if (StepFinishedEvent != null)
                StepFinishedEvent(StringManager.SelectionLocationTitle, item.Name);

            await CreateStepTwo();

        }

        /// <summary>
        /// Shows the spinner, loads cached locations and binds them. One location is picked
        /// automatically; otherwise the search field is set up and the list is shown.
        /// </summary>
        public async Task CreateStepOne()
        {
            GAService.GetGASInstance().Track_App_Page(AnalyticsManager.CreateJobLocation);

            HideViews();

            FindViewById<TextView>(Resource.Id.master_selection_category_title).Text = StringManager.Step1LocationTitle;

            try
            {
                locations = await FileManager.GetItem<List<CompanyLocation>>(LeviathanManager.GetCachedLocationsFileName(userID));
            }
            catch (JsonReaderException)
            {
                FeedbackHandler.ShowCorruptFileError(this);
                return;
            }

            var listView = FindViewById<ListView>(Resource.Id.create_job_data_listview);

            LocationsAdapter adapter = new LocationsAdapter(this, locations);
            listView.Adapter = adapter;
            listView.ItemClick += OnListviewItemClick;

            //If there is a single location, automtically continue to next step
            if (listView.Adapter.Count == 1)
            {
                listView.ItemClick -= OnListviewItemClick;
                CompanyLocation selectedLocation = locations.FirstOrDefault();
                var tmp = adapter.GetView(0, null, listView);
                var holder = tmp.Tag as DatePickerHolder;
                await SetLocation(holder, selectedLocation);
                return;
            }

            var noMatchTextView = FindViewById<TextView>(Resource.Id.master_selection_create_no_match_message);

            var searchField = FindViewById<SearchView>(Resource.Id.master_selection_search_bar);
            searchField.SetIconifiedByDefault(false);
            searchField.Visibility = ViewStates.Visible;

            // Search state for this step, captured by the handler below: the last accepted query
            // and a counter of started searches.
            string oldQuery = "";
            int currentNo = 0;
            searchField.QueryTextChange += async (sender, e) =>
            {
                // The handler stays on the shared search field after later steps bind other
                // adapters, so it acts only while the location adapter is bound.
                if (listView.Adapter is LocationsAdapter)
                {
                    // Each text change takes a higher number. After the await, the result is
                    // dropped if a newer change has started since. For example, typing "a" then
                    // "ab" quickly starts searches 1 and 2; if search 1 finishes last, currentNo
                    // is 2 and its result is discarded.
                    int requestNo = ++currentNo;
                    List<CompanyLocation> filteredLocations;
                    // When the new text extends the last accepted query, the adapter's current
                    // items are filtered instead of the full list. For example, "lon" to "lond"
                    // filters adapter.items, while "lond" to "lon" filters from locations.
                    if (e.NewText.Length > oldQuery.Length && e.NewText.StartsWith(oldQuery))
                    {
                        filteredLocations = await LeviathanManager.FilterLocationsWithSearch(e.NewText, adapter.items);
                    }
                    else {
                        filteredLocations = await LeviathanManager.FilterLocationsWithSearch(e.NewText, locations);

                    }
                    if (currentNo != requestNo)
                        return;
                    // Updated only for an accepted result, so the extend check always compares
                    // against what the adapter is showing.
                    oldQuery = e.NewText;

                    adapter.ChangeData(filteredLocations);

                    if (filteredLocations.Count == 0)
                    {
                        noMatchTextView.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        noMatchTextView.Visibility = ViewStates.Gone;
                    }
                }
            };
            ShowListView();
        }

        /// <summary>
        /// Loads cached profiles and binds them without a search field; a single profile is picked
        /// automatically through SetProfile.
        /// </summary>
        public async Task CreateStepTwo()
        {
            GAService.GetGASInstance().Track_App_Page(AnalyticsManager.CreateJobProfile);

            HideViews();
            FindViewById<TextView>(Resource.Id.master_selection_category_title).Text = StringManager.Step2ProfileTitle;

            List<AuditProfile> profiles;
            try
            {
                profiles = await FileManager.GetItem<List<AuditProfile>>(LeviathanManager.GetCachedProfilesFileName(userID));
            }
            catch (JsonReaderException)
            {
                FeedbackHandler.ShowCorruptFileError(this);
                return;
            }

            var listView = FindViewById<ListView>(Resource.Id.create_job_data_listview);

            ProfilesAdapter adapter = new ProfilesAdapter(this, profiles);
            listView.Adapter = adapter;
            listView.ItemClick += OnListviewItemClick;

            //If there is a single profile, automtically continue to next step
            if (listView.Adapter.Count == 1)
            {
                listView.ItemClick -= OnListviewItemClick;
                AuditProfile selectedItem = profiles.FirstOrDefault();
                var tmp = adapter.GetView(0, null, listView);
                var holder = tmp.Tag as DatePickerHolder;
                await SetProfile(holder, selectedItem);
                return;
            }

            ShowListView();
        }

        /// <summary>
        /// Loads cached guests, binds them and sets up search and the Next button. Unlike the other
        /// lists, tapping a row toggles a selection instead of advancing, so moving on requires
        /// Next.
        /// </summary>
        public async Task CreateStepThree()
        {
            GAService.GetGASInstance().Track_App_Page(AnalyticsManager.CreateJobGuests);

            HideViews();
            FindViewById<TextView>(Resource.Id.master_selection_category_title).Text = StringManager.Step3GuestsTitle;

            try
            {
                guests = await FileManager.GetItem<List<Guest>>(LeviathanManager.GetCachedGuestsFileName(userID));
            }
            catch (JsonReaderException)
            {
                FeedbackHandler.ShowFileBrokenError(this);
                return;
            }

            var listView = FindViewById<ListView>(Resource.Id.create_job_data_listview);

            GuestsAdapter adapter = new GuestsAdapter(this, guests);
            listView.Adapter = adapter;
            listView.ItemClick += OnListviewItemClick;

            var noMatchTextView = FindViewById<TextView>(Resource.Id.master_selection_create_no_match_message);

            var searchField = FindViewById<SearchView>(Resource.Id.master_selection_search_bar);
            searchField.SetIconifiedByDefault(false);
            searchField.Visibility = ViewStates.Visible;

            string oldQuery = "";
            int currentNo = 0;
            // Uses the same numbering and extend-the-query narrowing as the location search, but
            // without an adapter type check.
            searchField.QueryTextChange += async (sender, e) =>
            {

                int requestNo = ++currentNo;
                List<Guest> filteredLocations;
                if (e.NewText.Length > oldQuery.Length && e.NewText.StartsWith(oldQuery))
                {
                    filteredLocations = await LeviathanManager.FilterGuestsWithSearch(e.NewText, adapter.items);
                }
                else {
                    filteredLocations = await LeviathanManager.FilterGuestsWithSearch(e.NewText, guests);

                }
                if (currentNo != requestNo)
                    return;
                oldQuery = e.NewText;

                adapter.ChangeData(filteredLocations);

                if (filteredLocations.Count == 0)
                {
                    noMatchTextView.Visibility = ViewStates.Visible;
                }
                else
                {
                    noMatchTextView.Visibility = ViewStates.Gone;
                }


            };

            var nextButton = FindViewById<Button>(Resource.Id.master_selection_next_button);
            nextButton.Text = StringManager.AuditCreateJobGuestsNextButton;
            nextButton.Visibility = ViewStates.Visible;
            nextButton.Click += (object sender, EventArgs e) =>
            {
                // Reads originalData so guests hidden by the current search are still submitted.
                // The click handler is detached before the input step replaces the list.
                request.SelectedGuests = adapter.originalData.FindAll(x => x.Selected == true);
                listView.ItemClick -= OnListviewItemClick;
                CreateStepFour();

            };
            ShowListView();
        }

        /// <summary>
        /// Sets up the final input form. It keeps one set of date and time layouts for the chosen
        /// format, prefills the current date and time, and may lock them. It also attaches the
        /// submit handler that validates, saves and opens the new job.
        /// </summary>
        public void CreateStepFour()
        {
            GAService.GetGASInstance().Track_App_Page(AnalyticsManager.CreateJobDescription);

            HideViews();
            var layoutStepTitle = FindViewById<TextView>(Resource.Id.master_selection_category_title);
            layoutStepTitle.Text = StringManager.StepDescriptionTitle;

            var layoutDateTitle = FindViewById<TextView>(Resource.Id.create_date_title);
            layoutDateTitle.Text = StringManager.Step4DateTitle;

            var layoutTimeTitle = FindViewById<TextView>(Resource.Id.create_time_title);
            layoutTimeTitle.Text = StringManager.Step4TimeTitle;

            var layoutDescriptionTitle = FindViewById<TextView>(Resource.Id.create_job_description_title);
            layoutDescriptionTitle.Text = StringManager.Step4DescriptionTitle;

            // This flag is true only for the UK locale with a "UK" date format setting, and
            // that case maps to the UK subtitles. Every other case uses the US ones.
            bool ukDateFormat = StaticHelper.Locale == ELocale.UK && AuditorConfiguration.Get.DateFormat == "UK";
            ELocale effectiveLocale = ukDateFormat ? ELocale.UK : ELocale.US;

            var layoutDateSubtitle = FindViewById<TextView>(Resource.Id.create_date_description);
            layoutDateSubtitle.Text = StringManager.Step4DateSubtitle(effectiveLocale);

            var layoutTimeSubtitle = FindViewById<TextView>(Resource.Id.create_time_description);
            layoutTimeSubtitle.Text = StringManager.Step4TimeSubtitle(effectiveLocale);

            // Removes one of the two day-picker layouts: linear_day_picker when ukDateFormat is
            // true, otherwise create_adjust_date_layout. The time pickers below follow the same
            // rule.
            var layoutDayPicker = FindViewById<LinearLayout>(Resource.Id.create_adjust_date_layout);
            if (ukDateFormat)
            {
                layoutDayPicker = FindViewById<LinearLayout>(Resource.Id.linear_day_picker);
            }
            ((ViewGroup)layoutDayPicker.Parent).RemoveView(layoutDayPicker);

            var layoutTimePicker = FindViewById<LinearLayout>(Resource.Id.create_adjust_time_layout);
            if (ukDateFormat)
            {
                layoutTimePicker = FindViewById<LinearLayout>(Resource.Id.linear_time_picker);
            }
            ((ViewGroup)layoutTimePicker.Parent).RemoveView(layoutTimePicker);

            var dayInput = FindViewById<EditText>(Resource.Id.day_edittext);
            var monthInput = FindViewById<EditText>(Resource.Id.month_edittext);
            var yearInput = FindViewById<EditText>(Resource.Id.year_edittext);

            var hourInput = FindViewById<EditText>(Resource.Id.hour_edittext);
            var minuteInput = FindViewById<EditText>(Resource.Id.minute_edittext);

            var commentText = FindViewById<EditText>(Resource.Id.editJobDescription);
            var amPmToggle = FindViewById<Button>(Resource.Id.AMPMToggle);

            var submitButton = FindViewById<Button>(Resource.Id.create_job_submit_button);
            submitButton.Text = StringManager.CreateAuditJob;

            commentText.Hint = StringManager.DescriptionHint;

            DateTime now = DateTime.Now;

            dayInput.Text = now.Day.ToString();
            monthInput.Text = now.Month.ToString();
            yearInput.Text = now.Year.ToString();

            // The hour is shown through From24HourWithLocale with the format flag, while the AM/PM
            // toggle is set from the raw 24-hour value.
            hourInput.Text = LeviathanManager.From24HourWithLocale(now.Hour, ukDateFormat).ToString();
            minuteInput.Text = now.Minute.ToString();

            // The toggle is optional in the layout, so its setup is skipped when it is not found.
            if (amPmToggle != null)
            {
                amPmToggle.Text = now.Hour >= 12 ? "PM" : "AM";
                amPmToggle.Click += (object sender, EventArgs e) =>
                {
                    amPmToggle.Text = amPmToggle.Text == "AM" ? "PM" : "AM";
                };
            }

            // ForceDate set to true disables every date and time input, so the prefilled current
            // time is what gets submitted. A null or false value leaves them editable.
            if (AuditorConfiguration.Get.ForceDate.HasValue && AuditorConfiguration.Get.ForceDate.Value)
            {
                dayInput.Enabled = false;
                monthInput.Enabled = false;
                yearInput.Enabled = false;

                hourInput.Enabled = false;
                minuteInput.Enabled = false;

                if (amPmToggle != null)
                    amPmToggle.Enabled = false;
            }

            submitButton.Click += async (object sender, EventArgs e) => {
                // Disabled at once so a second tap cannot submit twice. Every validation or parse
                // failure below re-enables it before returning.
                submitButton.Enabled = false;
                request.Description = commentText.Text;

                try
                {

                    // Parse values
                    var hourParsed = ukDateFormat ? int.Parse(hourInput.Text) :
                        amPmToggle.Text == "AM" ? (int.Parse(hourInput.Text) == 12 ? 0 : int.Parse(hourInput.Text)) :
                        (int.Parse(hourInput.Text) == 12 ? 12 : int.Parse(hourInput.Text) + 12);

                    // Non-numeric text or an impossible date such as day 31 of month 2 throws
                    // here. The catch below then shows the invalid-date toast.
                    DateTime auditDate = new DateTime(int.Parse(yearInput.Text), int.Parse(monthInput.Text), int.Parse(dayInput.Text), hourParsed, int.Parse(minuteInput.Text), 0);

                    // Uses the local zone's offset at the entered time rather than at the current
                    // time, so the offset matches the daylight-saving state of that date.
                    DateTimeOffset auditDateOffset = new DateTimeOffset(auditDate, TimeZoneInfo.Local.GetUtcOffset(auditDate));

                    string validationMessage = "";
                    // If validation fails, display validation message
                    if (!LeviathanManager.ValidateAuditJobDate(auditDateOffset, request.Profile.Dates, out validationMessage))
                    {
                        StaticHelper.ShowToast(this, validationMessage);
                        submitButton.Enabled = true;
                        return;
                    }

                    // The "o" format writes a round-trip ISO 8601 string that includes the offset.
                    request.ShopperDate = auditDateOffset.ToString("o");

                    DateTimeOffset createdDate = new DateTimeOffset(DateTime.Now, TimeZoneInfo.Local.GetUtcOffset(DateTime.Now));
                    request.CreatedDate = createdDate.ToString("o");
                }
                catch (Exception)
                {
                    StaticHelper.ShowToast(this, StringManager.InvalidDateToast);
                    submitButton.Enabled = true;
                    return;
                }

                GAService.GetGASInstance().Track_App_Page(AnalyticsManager.CreateJobSuccess);

                // Saving first assigns the job ID that OpenAuditDetailPage reads from the same
                // request object.
                await CreateNewJob(request);

                StaticHelper.ShowToast(this, StringManager.CreateJobSuccessToast);

                OpenAuditDetailPage(request);
                this.Finish();
            };
            ShowInputLayout();
        }

        /// <summary>
        /// Passes the user id, the new job's ID and the security key to the detail screen, started
        /// with request code 500.
        /// </summary>
        private void OpenAuditDetailPage(CreatedAuditJob auditJobData)
        {
            Intent intent = new Intent(this, typeof(AuditJobDetailActivity));
            intent.PutExtra(LeviathanManager.USERID_KEY, userID);
            intent.PutExtra(LeviathanManager.AUDIT_ID_KEY, auditJobData.ID);

            intent.PutExtra(LeviathanManager.SECURITY_KEY, securityKey);

            this.StartActivityForResult(intent, 500);

        }

        /// <summary>
        /// Loads the saved job list, or starts a new one when the file yields null or fails to
        /// parse as JSON. It assigns the next ID from that list, appends the job and writes the
        /// whole list back.
        /// </summary>
        public async Task CreateNewJob(CreatedAuditJob newJob)
        {
            string filename = LeviathanManager.GetAuditJobsFileName(userID);

            List<CreatedAuditJob> localJobs;
            try
            {
                localJobs = await FileManager.GetItem<List<CreatedAuditJob>>(filename);
            }
            catch (JsonReaderException)
            {
                localJobs = null;
            }

            if (localJobs == null)
                localJobs = new List<CreatedAuditJob>();

            // The ID is taken from the existing jobs before the new one is added, so GetNextID
            // never sees the job it is numbering.
            newJob.ID = FileManager.GetNextID(localJobs);
            localJobs.Add(newJob);

            await FileManager.SaveItem<List<CreatedAuditJob>>(filename, localJobs);

        }

        /// <summary>
        /// Called first by every step: it shows the spinner and hides all step-specific views. Each
        /// step then reveals only what it needs with ShowListView, ShowInputLayout or its own
        /// search and Next setup.
        /// </summary>
        public void HideViews()
        {
            var progressBar = FindViewById<ProgressBar>(Resource.Id.master_selection_progress_bar);
            var listViewRefreshControl = this.FindViewById(Resource.Id.create_job_refreshcontrol);
            var inputLayout = FindViewById(Resource.Id.create_job_input_container);
            var searchField = FindViewById<SearchView>(Resource.Id.master_selection_search_bar);
            var noMatchTextView = FindViewById<TextView>(Resource.Id.master_selection_create_no_match_message);
            var nextButton = FindViewById<Button>(Resource.Id.master_selection_next_button);

            progressBar.Visibility = ViewStates.Visible;
            listViewRefreshControl.Visibility = ViewStates.Gone;
            inputLayout.Visibility = ViewStates.Gone;
            searchField.Visibility = ViewStates.Gone;
            noMatchTextView.Visibility = ViewStates.Gone;
            nextButton.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Reveals only the list area. The search field and Next button stay as the step set them.
        /// </summary>
        public void ShowListView()
        {
            var progressBar = FindViewById<ProgressBar>(Resource.Id.master_selection_progress_bar);
            var listViewRefreshControl = this.FindViewById(Resource.Id.create_job_refreshcontrol);

            progressBar.Visibility = ViewStates.Gone;
            listViewRefreshControl.Visibility = ViewStates.Visible;

        }

        public void ShowInputLayout()
        {
            var progressBar = FindViewById<ProgressBar>(Resource.Id.master_selection_progress_bar);
            var inputLayout = FindViewById(Resource.Id.create_job_input_container);
            progressBar.Visibility = ViewStates.Gone;
            inputLayout.Visibility = ViewStates.Visible;
        }

        public override void OnBackPressed()
        {
            // The activity is finished before the base back handling runs.
            this.Finish();
            base.OnBackPressed();
        }

        /// <summary>
        /// Fetches locations from the server on every call and overwrites the cached file, so later
        /// steps read the fresh data. An authorization failure shows its own error, while
        /// connection and all other failures show the same toast. Every failure returns null.
        /// </summary>
        private async Task<List<CompanyLocation>> CacheLocationsIfNecessary()
        {
            string locationFileName = LeviathanManager.GetCachedLocationsFileName(userID);
            try
            {
                var locations = await LeviathanManager.GetAuditLocations(securityKey, StaticHelper.Locale);
                await FileManager.SaveItem(locationFileName, locations);
                return locations;
            }
            catch (ConnectionException)
            {
                StaticHelper.ShowToast(this, StringManager.CouldNotContactServerToast);
                return null;
            }
            catch (AuthorizationException)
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

        /// <summary>
        /// Same fetch-save-return pattern for profiles, with the same error handling and the same
        /// null result on failure.
        /// </summary>
        private async Task<List<AuditProfile>> CacheProfilesIfNecessary()
        {
            string profileFileName = LeviathanManager.GetCachedProfilesFileName(userID);

            try
            {
                var profiles = await LeviathanManager.GetAuditProfiles(securityKey, StaticHelper.Locale);
                await FileManager.SaveItem(profileFileName, profiles);
                return profiles;
            }
            catch (ConnectionException)
            {
                StaticHelper.ShowToast(this, StringManager.CouldNotContactServerToast);
                return null;
            }
            catch (AuthorizationException)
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

        /// <summary>
        /// Same fetch-save-return pattern for guests. The returned objects are new, which is why
        /// the refresh handler copies selection flags onto them.
        /// </summary>
        private async Task<List<Guest>> CacheGuestsIfNecessary()
        {
            string guestsFileName = LeviathanManager.GetCachedGuestsFileName(userID);

            try
            {
                var guests = await LeviathanManager.GetAuditGuests(securityKey, StaticHelper.Locale);
                await FileManager.SaveItem(guestsFileName, guests);
                return guests;
            }
            catch (ConnectionException)
            {
                StaticHelper.ShowToast(this, StringManager.CouldNotContactServerToast);
                return null;
            }
            catch (AuthorizationException)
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
