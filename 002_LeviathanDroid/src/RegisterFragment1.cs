/*
 * Drives the first registration page. Name, email, postcode, address, town, county and country
 * inputs are bound onto the SignUpRequest held by the hosting RegisterActivity, so each edit or
 * spinner choice is written straight into that shared object. The activity must already hold a
 * country list and a default county list before the view is built. The county spinner starts from
 * that default list and is rebuilt whenever a different country is picked, fetching that country's
 * counties from the server. CurrentStates tracks the county list on screen, and the Next button
 * passes its emptiness to the page validator before handing control back to the activity.
 */
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using Leviathan.Core.BL.Models.Requests;
using Leviathan.Core.SL;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Authentication;
using System.Threading.Tasks;

namespace Leviathan.Droid
{
    /// <summary>
    /// First page of the registration flow, hosted by RegisterActivity, which owns the request and
    /// the preloaded country and county data this page reads.
    /// </summary>
    public class RegisterFragment1 : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Index of this page, matching the value the Next handler passes to
        /// RegisterActivity.FinishPage.
        /// </summary>
        private const int PageNumber = 0;
        /// <summary>
        /// Country id whose counties come preloaded in the activity's defaultStates. It is the
        /// initial spinner selection and the only id for which no server fetch is made.
        /// </summary>
        private const int Default_Country_ID = 1;

        /// <summary>
        /// Taken from the hosting RegisterActivity in OnCreateView; every input callback on this
        /// page writes into it.
        /// </summary>
        private SignUpRequest signUpRequest = null;
        /// <summary>
        /// County list currently displayed. HandleCountyInput and UpdateCountyInput replace it, and
        /// the Next handler reads its count.
        /// </summary>
        private List<UserState> CurrentStates = null;

        //page title
        string PageTitle = StringManager.NavBarRegisterPage1Title;

        public RegisterFragment1()
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        
        /// <summary>
        /// Builds the page and wires it to the activity's request. It returns null, showing no
        /// page, when the activity has no country or default county list.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View fragmentView = inflater.Inflate(Resource.Layout.page_register_first, container, false);

            ScrollView ScrollView_Form = fragmentView.FindViewById<ScrollView>(Resource.Id.ScrollView_Form);
            ProgressBar PB = fragmentView.FindViewById<ProgressBar>(Resource.Id.login_progress);

            RobotoTextView persona_title = fragmentView.FindViewById<RobotoTextView>(Resource.Id.register_address_title);
            persona_title.Text = StringManager.AddressTitle;

            RobotoButton btn_next = fragmentView.FindViewById<RobotoButton>(Resource.Id.btn_next);
            btn_next.Text = StringManager.Next;

            //set loading screen
            ScrollView_Form.Visibility = ViewStates.Invisible;
            PB.Visibility = ViewStates.Visible;

            //get activity and signup request
            RegisterActivity registerActivity = Activity as RegisterActivity;
            // If the host is not a RegisterActivity, signUpRequest stays null.
            if (registerActivity != null)
                signUpRequest = registerActivity.signUpRequest;

            //handle if counties and states cannot be loaded
            if (registerActivity.countries == null || registerActivity.defaultStates == null)
                return null;

            // Must run after signUpRequest is assigned, because every input callback it attaches
            // writes into that object.
            HandleFormInputs(fragmentView);

            //next button
            Button nextButton = fragmentView.FindViewById<Button>(Resource.Id.btn_next);
            nextButton.Click += (sender, e) =>
            {
                string resErrorString;
                // CurrentStates.Count > 0 tells the validator whether a county can be chosen at
                // all; for a country with no counties this is false.
                bool pageValidated = RegisterManager.CheckFirstPageValidity(signUpRequest, CurrentStates.Count > 0, out resErrorString);

                //check fields valid
                if (!pageValidated)
                {
                    // Shows the validator's message and stays on the page without touching the
                    // activity.
                    StaticHelper.ShowToast(Activity, resErrorString);
                    return;
                }

                // Reports this page (index 0) as done so the activity can move on.
                if (registerActivity != null)
                    registerActivity.FinishPage(0);
            };

            ScrollView_Form.Visibility = ViewStates.Visible;
            PB.Visibility = ViewStates.Gone;

            return fragmentView;
        }

        public override void OnStart()
        {
            base.OnStart();
        }

        /// <summary>
        /// Finishes the whole registration activity when the fragment has been resumed without a
        /// view, instead of showing an empty page.
        /// </summary>
        public override void OnResume()
        {
            //sort out bug with viewpager fragments not getting reattached when a fragmentactivity gets resumed (i.e if it is paused and a dialog pops up it stops the fragment from appearing)
            if (this.View == null)
                (Activity as RegisterActivity).ForceFinishActivity();

            base.OnResume();
        }

        /// <summary>
        /// Fetches the counties for countryID in the device locale. On any exception it shows a
        /// toast, finishes the activity and returns an empty list, so the caller still gets a list.
        /// A null from the service itself is returned unchanged.
        /// </summary>
        private async Task<List<UserState>> GetNewCounties(string countryID)
        {
            List<UserState> states = null;
            try
            {
                states = await LeviathanManager.GetUkCounties(countryID, StaticHelper.Locale);
            }
            catch (Exception)
            {
                StaticHelper.ShowToast(Activity, StringManager.CouldNotContactServerToast);
                Activity.Finish();

                return new List<UserState>();
            }

            return states;
        }

        /// <summary>
        /// Wires each text field to its SignUpRequest property through
        /// StaticHelper.HandleTitleInputPair, giving title, hint, update callback, a flag and the
        /// keyboard input type. Only the email field passes true for the flag and adds the
        /// web-email input variation.
        /// </summary>
        private void HandleFormInputs(View fragmentView)
        {
            //firstname
            StaticHelper.HandleTitleInputPair(fragmentView, 
                Resource.Id.register_first_name, 
                StringManager.RegisterFirstNameTitle, 
                StringManager.RegisterFirstNameHint, 
                (string newInput) => { signUpRequest.FirstName = newInput; }, 
                false, 
                Android.Text.InputTypes.ClassText);

            //lastname
            StaticHelper.HandleTitleInputPair(fragmentView, 
                Resource.Id.register_last_name,
                StringManager.RegisterLastNameTitle, 
                StringManager.RegisterLastNameHint, 
                (string newInput) => { signUpRequest.LastName = newInput; }, 
                false, 
                Android.Text.InputTypes.ClassText);

            //email
            StaticHelper.HandleTitleInputPair(fragmentView, 
                Resource.Id.register_email,
                StringManager.RegisterEmailTitle, 
                StringManager.RegisterEmailHint, 
                (string newInput) => { signUpRequest.EMail = newInput; }, 
                true, 
                Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationWebEmailAddress);

            //postcode
            StaticHelper.HandleTitleInputPair(fragmentView, 
                Resource.Id.register_postcode, 
                StringManager.RegisterPostCodeTitle, 
                StringManager.RegisterPostCodeHint, 
                (string newInput) => { signUpRequest.PostCode = newInput; }, 
                false, 
                Android.Text.InputTypes.ClassText);

            //address
            HandleAddressInput(fragmentView);

            //town
            StaticHelper.HandleTitleInputPair(fragmentView, 
                Resource.Id.register_town, 
                StringManager.RegisterTownTitle, 
                StringManager.RegisterTownHint, 
                (string newInput) => { signUpRequest.City = newInput; }, 
                false, 
                Android.Text.InputTypes.ClassText);

            //county
            RegisterActivity activity = Activity as RegisterActivity;
            // The county spinner is first filled from the activity's counties for the default
            // country, before the country spinner is set up.
            HandleCountyInput(fragmentView, activity.defaultStates);

            //country
            HandleCountryInput(fragmentView);
        }

        /// <summary>
        /// Address has one title over two text boxes, so it is wired by hand instead of through the
        /// title/input pair helper.
        /// </summary>
        private void HandleAddressInput(View fragmentView)
        {
            TextView titleView = fragmentView.FindViewById<TextView>(Resource.Id.register_address_title);
            TextView address1View = (TextView)fragmentView.FindViewById<EditText>(Resource.Id.register_address1_input);
            TextView address2View = (TextView)fragmentView.FindViewById<EditText>(Resource.Id.register_address2_input);

            titleView.Text = StringManager.RegisterAddressTitle;
            address1View.Hint = StringManager.RegisterAddress1Hint;
            address2View.Hint = StringManager.RegisterAddress2Hint;

            // Each change overwrites the property with the box's full current text, so the request
            // always mirrors what is on screen.
            address1View.TextChanged += (sender, e) => { signUpRequest.Address1 = e.Text.ToString(); };
            address2View.TextChanged += (sender, e) => { signUpRequest.Address2 = e.Text.ToString(); };
        }

        /// <summary>
        /// Fills the country spinner from the activity's country list and reloads the county
        /// spinner whenever a country is chosen.
        /// </summary>
        private void HandleCountryInput(View fragmentview)
        {
            View parentView = fragmentview.FindViewById<View>(Resource.Id.register_country_view);
            TextView titleView = parentView.FindViewById<TextView>(Resource.Id.persona_title);
            Spinner optionsView = parentView.FindViewById<Spinner>(Resource.Id.register_options);

            View countySpinnerView = fragmentview.FindViewById<View>(Resource.Id.register_county_view);
            Spinner countySpinner = countySpinnerView.FindViewById<Spinner>(Resource.Id.register_options);

            titleView.Text = StringManager.RegisterCountryTitle;
            
            //populate table
            RegisterActivity activity = Activity as RegisterActivity;
            List<UserCountry> countries = activity.countries;

            // Each country becomes a SpinnerItem keyed by its integer Id, which the selection
            // handler later reads back as the country id.
            List<SpinnerItem> options = new List<SpinnerItem>(countries.Count);
            foreach (UserCountry country in countries)
                options.Add(new SpinnerItem { ID = country.Id, Text = country.Name });

            SpinnerHintAdapter spinnerAdapter = new SpinnerHintAdapter(Activity, options, StringManager.RegisterCountryHint);

            optionsView.Adapter = spinnerAdapter;
            // Looks up the default country's position by id in the adapter instead of assuming a
            // fixed index.
            optionsView.SetSelection(spinnerAdapter.GetItemPosition(Default_Country_ID));

            //handle click
            optionsView.ItemSelected += async (sender, e) =>
            {
                // A negative id is not a country; the request is left as it is.
                int id = (int)spinnerAdapter.GetItemId(e.Position);
                if (id < 0)
                    return;

                // The progress dialog covers the possible server fetch and is hidden only after
                // the county spinner has been rebuilt.
                ProgressDialog pDialog = FeedbackHandler.ShowSpinnerProgressDialog(Activity, false, StringManager.Register_Getting_Counties_Message);

                signUpRequest.CountryID = id;
                // A county from the previous country cannot stay selected, so State is cleared
                // before the new list is loaded.
                signUpRequest.State = null;

                List<UserState> states;
                // The default country reuses the cached defaultStates; any other country is
                // fetched through GetNewCounties.
                if (id == Default_Country_ID)
                    states = activity.defaultStates;
                else
                    states = await GetNewCounties(id.ToString());

                // Rebuilds the county spinner inside the fragment's View property, not the
                // fragmentview argument.
                UpdateCountyInput(View, states);

                pDialog.Hide();
            };
        }

        /// <summary>
        /// Swaps the county spinner's contents for a new list after a country change. An empty list
        /// hides the spinner and shows a no-county message; otherwise a fresh adapter is built, the
        /// selection is reset and State is cleared.
        /// </summary>
        private void UpdateCountyInput(View fragmentview, List<UserState> states)
        {
            View countySpinnerView = fragmentview.FindViewById<View>(Resource.Id.register_county_view);
            TextView titleView = countySpinnerView.FindViewById<TextView>(Resource.Id.persona_title);
            Spinner optionsView = countySpinnerView.FindViewById<Spinner>(Resource.Id.register_options);
            
            TextView emptyView = countySpinnerView.FindViewById<TextView>(Resource.Id.register_empty_options);

            // Stored even when empty, so the Next handler's count check matches what is shown.
            CurrentStates = states;

            // Setup Options
            if (states.Count == 0)
            {
                emptyView.Text = StringManager.RegisterNoCountyHint;
                emptyView.Visibility = ViewStates.Visible;
                optionsView.Visibility = ViewStates.Gone;
            }
            else
            {
                emptyView.Visibility = ViewStates.Gone;
                optionsView.Visibility = ViewStates.Visible;

                List<SpinnerItemStringID> options = new List<SpinnerItemStringID>(states.Count);
                foreach (UserState state in states)
                    options.Add(new SpinnerItemStringID { ID = state.Id.ToString(), Text = state.Name });

                SpinnerHintAdapterWithStringID spinnerAdapter = new SpinnerHintAdapterWithStringID(Activity, options, StringManager.RegisterCountyHint);

                optionsView.Adapter = spinnerAdapter;

                // Selects the position equal to the number of options (three counties gives
                // position 3), not any county's index in options.
                optionsView.SetSelection(spinnerAdapter.Count);

                signUpRequest.State = null;
            }
        }

        /// <summary>
        /// Sets up the county spinner once with its initial list and attaches the one selection
        /// handler. A null list leaves the spinner and CurrentStates untouched.
        /// </summary>
        private void HandleCountyInput(View fragmentview, List<UserState> states)
        {
            if (states == null)
                return;

            // Setup View
            View parentView = fragmentview.FindViewById<View>(Resource.Id.register_county_view);
            TextView titleView = parentView.FindViewById<TextView>(Resource.Id.persona_title);
            Spinner optionsView = parentView.FindViewById<Spinner>(Resource.Id.register_options);
            TextView emptyView = parentView.FindViewById<TextView>(Resource.Id.register_empty_options); 

            titleView.Text = StringManager.RegisterCountyTitle;

            // setup dynamic variables
            CurrentStates = states;

            // Setup Options
            List<SpinnerItemStringID> options = new List<SpinnerItemStringID>(states.Count);
            foreach (UserState state in states)
                options.Add(new SpinnerItemStringID { ID = state.Id.ToString(), Text = state.Name });

            SpinnerHintAdapterWithStringID spinnerAdapter = new SpinnerHintAdapterWithStringID(Activity, options, StringManager.RegisterCountyHint);

            optionsView.Adapter = spinnerAdapter;

            // Same reset as in UpdateCountyInput: position equal to the option count, with State
            // cleared so no county counts as chosen yet.
            optionsView.SetSelection(spinnerAdapter.Count);

            signUpRequest.State = null;

            // Reads the adapter from the spinner each time instead of using the local
            // spinnerAdapter, so it follows adapters later swapped in by UpdateCountyInput.
            optionsView.ItemSelected += (sender, e) =>
            {
                SpinnerHintAdapterWithStringID spinnerAdapter2 = optionsView.Adapter as SpinnerHintAdapterWithStringID;

                if (spinnerAdapter2 == null)
                {
                    signUpRequest.State = null;
                    return;
                }

                string itemStringID = spinnerAdapter2.GetItemStringID(e.Position);
                // The string id "-1" means no county and leaves State null; any other id is stored
                // as the chosen county.
                if (itemStringID == "-1")
                    signUpRequest.State = null;
                else
                    signUpRequest.State = itemStringID;
            };
        }
    }
}
