/*
 * Shows and edits the user's profile. It loads the profile, the optional country list and the
 * counties for the user's country, then fills the form, the saved-areas list and the save button.
 * Every editor writes its new value into profileRequest, which is seeded from the loaded profile,
 * and raises inputChanged, whose only subscriber enables the save button. Saving posts
 * profileRequest, and server field errors tint the matching inputs red until they are edited
 * again. Changing the country clears the county, refetches the counties and rebuilds the county
 * spinner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using Leviathan.Core;
using Leviathan.Core.BL;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using Leviathan.Core.BL.Models.Requests;
using Leviathan.Core.SL;
using AlertDialog = Android.Support.V7.App.AlertDialog;
using Uri = Android.Net.Uri;

namespace Leviathan.Droid
{
	[Activity(Theme = "@style/Theme.Leviathan", MainLauncher = false, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class UserProfileActivity : AppCompatActivity
    {
		/// <summary>
		/// Holds the values sent on save; it is seeded from the loaded profile in OnCreate and then
		/// changed field by field by the input handlers.
		/// </summary>
		private SaveUserDetailsRequest profileRequest = new SaveUserDetailsRequest();

		/// <summary>
		/// Counties for the selected country; this list is replaced when the country spinner
		/// changes and is read by HandleCountyInput to build its list.
		/// </summary>
		List<UserState> states = new List<UserState>();

        List<UserCountry> countries = new List<UserCountry>();

        /// <summary>
        /// Kept so HandleCountyInput can unsubscribe its previous handler when it rebuilds the
        /// county spinner; otherwise each rebuild would add another handler.
        /// </summary>
        private EventHandler<AdapterView.ItemSelectedEventArgs> countySelectedHandler;

        private string securityKey;
        private string userID;
        private UserDetails profileData;
        /// <summary>
        /// Set on the first back press with unsaved changes, so the warning dialog appears at most
        /// once; the next back press leaves directly.
        /// </summary>
        private bool askedConfirmation = false;

        /// <summary>
        /// Raised by every editor when a value changes. It has no subscribers until the end of
        /// OnCreate, so changes raised while the form is being filled do nothing.
        /// </summary>
        private event Action inputChanged;

        /// <summary>
        /// Because OnCreate is async void, it returns to the framework at the first await; the rest
        /// of the method, including wiring every button, runs once the loads complete.
        /// </summary>
        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.AppBarHeaderUserProfileLayout);

            Android.Support.V7.Widget.Toolbar toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

			FindViewById<RobotoTextView>(Resource.Id.user_profile_activity_address_head_title).Text = StringManager.AddressTitle;
			FindViewById<RobotoTextView>(Resource.Id.user_profile_activity_my_areas_head_title).Text = StringManager.Areas;

			// Both extras are passed to every server call and to AddAreaActivity.
			securityKey = Intent.GetStringExtra("securityKey");
            userID = Intent.GetStringExtra("userID");

            this.SetActionBarTitle(StringManager.User_Profile);

            GAService.GetGASInstance().Track_App_Page(AnalyticsManager.UserProfile);

			var mainScrollView = FindViewById<ScrollView>(Resource.Id.user_profile_activity_main_scrollview);
			var loadingSpinner = FindViewById<ProgressBar>(Resource.Id.user_profile_activity_loading_spinner);

			// The form stays hidden behind the spinner until loading succeeds; the error paths
			// below return without revealing it.
			mainScrollView.Visibility = ViewStates.Invisible;
			loadingSpinner.Visibility = ViewStates.Visible;

			try
            {
                profileData = await LeviathanManager.GetUserProfile(securityKey, userID, StaticHelper.Locale);
                profileRequest.PopulateFromUserDetails(profileData);
                // A missing country falls back to the configured default here, before counties are
                // fetched for it and before the add-area intent reads it.
                if (profileData.CountryId == null)
				{
                    profileData.CountryId = LocaleConfiguration.Get.DefaultCountryCode;
				}
                if (LocaleConfiguration.Get.ShouldShowCountryOnProfile)
                {
					// Countries are fetched only when the country field is shown; otherwise the
					// list stays empty.
					countries = await LeviathanManager.GetUkCountries(StaticHelper.Locale);
				}
				// Counties always follow profileData.CountryId, which the fallback above has
				// already filled.
				states = await LeviathanManager.GetUkCounties(profileData.CountryId.ToString(), StaticHelper.Locale);
            }
            catch (ConnectionException)
            {
                this.ShowConnectionErrorMessage(true);
                return;
            }
            catch (AuthorizationException)
            {
                this.ShowAuthorizationError();
                return;
            }
            catch
            {
                this.ShowUnexpectedErrorMessage(true);
                return;
            }

            // Fields are filled before inputChanged gains its subscriber at the end of OnCreate,
            // so the save button starts out disabled.
            HandleFormInputs();
            HandleMyAreas();
            if (LocaleConfiguration.Get.CanEditAreas)
            {
                Button addAreaButton = FindViewById<Button>(Resource.Id.user_profile_activity_add_area_button);
                addAreaButton.Text = StringManager.Add_New_Area.ToUpper();
                // Request code 1 is answered in OnActivityResult, which reloads the area list when
                // the add succeeds.
                addAreaButton.Click += (sender, e) =>
                {
                    Intent intent = new Intent(this, typeof(AddAreaActivity));
                    intent.PutExtra("userID", userID);
                    intent.PutExtra("securityKey", securityKey);
                    intent.PutExtra("countryID", profileData.CountryId.ToString());
                    StartActivityForResult(intent, 1);
                };
            }

            Button submitButton = FindViewById<Button>(Resource.Id.user_profile_activity_submit_button);
            submitButton.Text = StringManager.Save;
            // The button stays disabled until some editor raises inputChanged; its enabled state
            // also drives the unsaved-changes check in OnBackPressed.
            submitButton.Enabled = false;
            submitButton.Click += async (sender, e) =>
            {
                // Each path below dismisses this dialog before finishing.
                var progressDialog = this.ShowSpinnerProgressDialog(false);

                SignupResponse response;
                try
                {
					response = await LeviathanManager.SaveUserProfile(securityKey, userID, StaticHelper.Locale, profileRequest);
				}
                catch (ConnectionException)
                {
                    this.ShowConnectionErrorMessage(false);
                    progressDialog.Dismiss();
                    return;
                }
                catch (AuthorizationException)
                {
                    this.ShowAuthorizationError();
                    progressDialog.Dismiss();
                    return;
                }
                catch
                {
                    this.ShowUnexpectedErrorMessage(false);
                    progressDialog.Dismiss();
                    return;
                }

                progressDialog.Dismiss();

                // A failed save stays on the screen: the server messages are shown as a toast and
                // passed to OnErrorOccured to mark the fields they name.
                if (response.Success)
                {

                    GAService.GetGASInstance().Track_App_Page(AnalyticsManager.WithSubmit(AnalyticsManager.UserProfile));

                    this.ShowToast(StringManager.Saved);
                    Finish();
                }
                else
                {
                    this.ShowToast(response.GetMessagesToast(true));
					OnErrorOccured(response.Messages);
                }
            };

            // This is the only subscriber. Any later change enables saving, and nothing disables
            // the button again for the life of the activity.
            inputChanged += () => submitButton.Enabled = true;

            mainScrollView.Visibility = ViewStates.Visible;
            loadingSpinner.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Keys are compared in lower case. An email key must equal email or e-mail, while postcode
        /// and phone keys match by substring, so PostCode becomes postcode, contains post, and
        /// tints the postcode field. Keys matching none of these are ignored, and a null or empty
        /// dictionary does nothing. The red tint is cleared by HandleTitleInputPair's text handler
        /// once the field is edited.
        /// </summary>
        public void OnErrorOccured(Dictionary<string, List<string>> messages)
        {
            if (messages != null && messages.Count > 0)
            {
                foreach (KeyValuePair<string, List<string>> error in messages)
                {
                    var key = error.Key.ToLowerInvariant();
                    if (key == "email" || key == "e-mail")
                    {
                        var emailParent = FindViewById(Resource.Id.user_profile_activity_email_clickable);
                        emailParent.FindViewById<EditText>(Resource.Id.field_title_text_input_text_input)
                                   .Background.SetColorFilter(Resources.GetColor(Resource.Color.LeviathanMainWarningRed), PorterDuff.Mode.SrcIn);
                    }
                    else if (key.Contains("post") || key.Contains("zip"))
                    {
                        var postcodeParent = FindViewById(Resource.Id.user_profile_activity_postcode_clickable);
                        postcodeParent.FindViewById<EditText>(Resource.Id.field_title_text_input_text_input)
                                      .Background.SetColorFilter(Resources.GetColor(Resource.Color.LeviathanMainWarningRed), PorterDuff.Mode.SrcIn);
                    }
                    else if (key.Contains("phone") || key.Contains("tele"))
                    {
                        var telephoneParent = FindViewById(Resource.Id.user_profile_activity_telephone_clickable);
                        telephoneParent.FindViewById<EditText>(Resource.Id.field_title_text_input_text_input)
                                       .Background.SetColorFilter(Resources.GetColor(Resource.Color.LeviathanMainWarningRed), PorterDuff.Mode.SrcIn);
                    }
                }
            }
        }

        /// <summary>
        /// Any request that ends with Ok reloads the areas; the only request started here is the
        /// add-area one.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode == Result.Ok)
            {
                HandleMyAreas();
            }
        }

        /// <summary>
        /// Rebuilds the saved-areas list from the server each time it runs, clearing the old rows
        /// first so that a reload after adding an area does not duplicate them. A failed fetch and
        /// an empty list each show a warning text instead of rows.
        /// </summary>
        private async void HandleMyAreas()
        {
            // When areas cannot be edited, the whole section is hidden and nothing is fetched.
            if (!LocaleConfiguration.Get.CanEditAreas)
            {
                FindViewById<LinearLayout>(Resource.Id.user_profile_activity_my_areas_layout).Visibility = ViewStates.Gone;
                return;
            }

            var progressBar = FindViewById<ProgressBar>(Resource.Id.user_profile_activity_area_edit_progress_bar);
            var areasContentLayout = FindViewById<LinearLayout>(Resource.Id.user_profile_activity_edit_area_layout);
            var areaWarningText = FindViewById<TextView>(Resource.Id.user_profile_activity_warning_text);

            progressBar.Visibility = ViewStates.Visible;
            areasContentLayout.RemoveAllViews();
            areasContentLayout.Visibility = ViewStates.Gone;
            areaWarningText.Visibility = ViewStates.Gone;

            List<Area> userAreas;
			try
			{
				userAreas = await LeviathanManager.GetAreas(securityKey, userID, StaticHelper.Locale);
			}
			catch
			{
                userAreas = null;
                this.ShowToast(StringManager.Connection_Prob_Areas_Cant_Be_Loaded);
			}

            progressBar.Visibility = ViewStates.Gone;

            if (userAreas == null)
            {
                areaWarningText.Text = StringManager.Areas_Cant_Be_Loaded;
                areaWarningText.Visibility = ViewStates.Visible;
            }
            else if (userAreas.Count == 0)
            {
                areaWarningText.Text = StringManager.No_Saved_Areas;
                areaWarningText.Visibility = ViewStates.Visible;
            }
            else
            {
                for (int i = 0; i < userAreas.Count; i++)
                {
                    // areaData is declared inside the loop, so each row's long-click handler
                    // deletes its own area.
                    Area areaData = userAreas[i];

					View areaItemParent = LayoutInflater.Inflate(Resource.Layout.MyAreaItemWithBinLayout, null);
					TextView postCodeText = areaItemParent.FindViewById<TextView>(Resource.Id.my_area_item_post_code);
					var areaNameText = areaItemParent.FindViewById<TextView>(Resource.Id.my_area_item_area_name);
					areaNameText.Text = areaData.Name;
					postCodeText.Text = areaData.PostCode;

					areasContentLayout.AddView(areaItemParent);

                    areaItemParent.LongClick += (sender, e) =>
					{
						var options = new string[] { StringManager.Delete, StringManager.Cancel };
						new AlertDialog.Builder(this)
							.SetItems(options, async (sender2, e2) =>
							{
                                // Index 0 is Delete, the first entry of options; any other choice
                                // only closes the dialog.
                                if (e2.Which == 0)
                                {
                                    bool deletionResponse = false;
                                    try
                                    {
                                        deletionResponse = await LeviathanManager.DeleteArea(securityKey, userID, areaData.ID, StaticHelper.Locale);
									}
                                    catch (ConnectionException)
                                    {
                                        this.ShowConnectionErrorMessage(false);
                                        return;
                                    }
                                    catch (AuthorizationException)
                                    {
                                        this.ShowAuthorizationError();
                                        return;
                                    }
                                    catch
                                    {
                                        this.ShowUnexpectedErrorMessage(false);
                                        return;
                                    }

                                    // Only the deleted row is removed. The list is not refetched,
                                    // so removing the last row leaves the section empty without
                                    // the no-areas text.
                                    if (deletionResponse)
                                    {
                                        areasContentLayout.RemoveView(areaItemParent);
                                    }
                                    else
                                    {
                                        this.ShowToast(StringManager.DeletingFailedToast);
                                    }

                                    (sender2 as AlertDialog).Dismiss();
                                }
                                else
                                {
                                    (sender2 as AlertDialog).Dismiss();
                                }
                            })
							.SetTitle(StringManager.Choose_Action)
							.Create()
							.Show();
                    };
                }
                areasContentLayout.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Handle all the field inputs with data and click events
        ///</summary>
        private void HandleFormInputs()
        {
            // Each field controlled by LocaleConfiguration is either filled or hidden, so every
            // optional field view ends up in a defined state.
            if (LocaleConfiguration.Get.ShouldShowUserIdOnProfile)
            {
                // The user ID is display only and is never copied into profileRequest.
                HandleTitleTextPair(Resource.Id.user_profile_activity_user_id_clickable_field,
                                    "QUAREBEX ID",
                                    profileData.UserID.ToString());
            }
            else
            {
                FindViewById(Resource.Id.user_profile_activity_user_id_clickable_field).Visibility = ViewStates.Gone;
            }

            HandleTitleTextPair(Resource.Id.user_profile_activity_fullname_clickable,
                                StringManager.Name,
                                profileData.FullName);

            HandleAddressInput();

            // Each editable field gets a callback that writes the new text to the matching
            // profileRequest property.
            HandleTitleInputPair(Resource.Id.user_profile_activity_town_clickable_field,
                                 StringManager.GetTownTitle(StaticHelper.Locale),
                                 profileData.Town, (newInput) => { profileRequest.Town = newInput; });

            HandleCountryInput();

            HandleCountyInput();

            HandleTitleInputPair(Resource.Id.user_profile_activity_postcode_clickable,
                                 StringManager.GetPostcodeTitle(StaticHelper.Locale),
                                 profileData.Zip, (newInput) => { profileRequest.Zip = newInput; });

            if (LocaleConfiguration.Get.ShouldShowPhoneOnProfile)
            {
                HandleTitleInputPair(Resource.Id.user_profile_activity_telephone_clickable,
                                     StringManager.Telephone,
                                     profileData.PrimaryPhone1, (newInput) => { profileRequest.PrimaryPhone = newInput; });
            }
            else
            {
                FindViewById(Resource.Id.user_profile_activity_telephone_clickable).Visibility = ViewStates.Gone;
            }

            HandleTitleInputPair(Resource.Id.user_profile_activity_email_clickable,
                                 StringManager.Email,
                                 profileData.Email, (newInput) => { profileRequest.Email = newInput; });

            if (LocaleConfiguration.Get.ShouldShowAlternateMailPhoneOnProfile)
			{
                HandleTitleInputPair(Resource.Id.user_profile_activity_email_clickable_second,
                                     StringManager.Alternate_Email,
                                     profileData.Email2, (newInput) => { profileRequest.Email2 = newInput; });
			}
			else
			{
                FindViewById(Resource.Id.user_profile_activity_email_clickable_second).Visibility = ViewStates.Gone;
			}

            HandleDoNotInputCheckBox();
        }

        /// <summary>
        /// Fills a read-only title and value pair inside the given parent layout; nothing here
        /// feeds back into profileRequest.
        /// </summary>
        private void HandleTitleTextPair(int parentID, string title, string text)
        {
            View parentView = FindViewById<View>(parentID);

            var titleView = parentView.FindViewById<TextView>(Resource.Id.field_title_text_name);
            var inputView = parentView.FindViewById<TextView>(Resource.Id.field_title_text_name_text);

            titleView.Text = title;

            inputView.Text = text;
        }

        /// <summary>
        /// Fills a title and editable text pair inside the given parent layout. The text is set
        /// before the change handler is attached, so loading the value neither writes to
        /// profileRequest nor enables saving.
        /// </summary>
        private void HandleTitleInputPair(int parentID, string title, string inputData, Action<string> changedAction)
        {
            View parentView = FindViewById<View>(parentID);

            var titleView = parentView.FindViewById<TextView>(Resource.Id.field_title_text_name);
            var inputView = parentView.FindViewById<EditText>(Resource.Id.field_title_text_input_text_input);

            titleView.Text = title;

			inputView.Text = inputData;

            inputView.TextChanged += (sender, e) =>
            {
                // Compared with the value loaded into the field, not with the last typed value.
                // Typing a field back to its loaded text records that text but does not raise
                // inputChanged.
                changedAction(e.Text.ToString());
                if (e.Text.ToString() != inputData)
                {
                    inputChanged?.Invoke();
                }
                // Removes the red warning tint that OnErrorOccured may have placed on this field.
                inputView.Background.ClearColorFilter();
            };
        }

        private void HandleDoNotInputCheckBox()
		{
            if (LocaleConfiguration.Get.ShouldShowDoNotEmail == false)
			{
                FindViewById<LinearLayout>(Resource.Id.user_profile_activity_noemail_clickable_field).Visibility = ViewStates.Gone;
                return;
			}

            var noEmailCheckbox = FindViewById<CheckBox>(Resource.Id.user_profile_activity_noemail_clickable_field_checkbox);
            noEmailCheckbox.Text = StringManager.Do_Not_Email;
            // A null or zero NoEmail shows as unchecked, and any positive value shows as checked.
            // The state is set before CheckedChange is subscribed, so the initial value raises
            // nothing; after a toggle the request stores 1 or 0.
            noEmailCheckbox.Checked = profileData.NoEmail.GetValueOrDefault() > 0;

            noEmailCheckbox.CheckedChange += (sender, e) =>
            {
                profileRequest.NoEmail = e.IsChecked ? 1 : 0;
                inputChanged?.Invoke();
            };
        }

        /// <summary>
        /// Builds the country spinner once from the countries list. Its selection handler clears
        /// the county, fetches the counties for the new country behind a progress dialog, and
        /// rebuilds the county spinner.
        /// </summary>
        private void HandleCountryInput()
        {
            if (!LocaleConfiguration.Get.ShouldShowCountryOnProfile)
            {
                FindViewById<View>(Resource.Id.user_profile_activity_country_clickable).Visibility = ViewStates.Gone;
                return;
            }

            var countryInput = FindViewById<View>(Resource.Id.user_profile_activity_country_clickable);
            var countryTextTitle = countryInput.FindViewById<TextView>(Resource.Id.field_title_text_name);
            var countrySpinner = countryInput.FindViewById<Spinner>(Resource.Id.field_spinner_spinner);

            countryTextTitle.Text = StringManager.RegisterCountryTitle;

            // Convert resource objects to spinner objects
            List<SpinnerItem> spinnerItems = new List<SpinnerItem>(countries.Count);
			foreach (var country in countries)
			{
                spinnerItems.Add(new SpinnerItem { ID = country.Id, Text = (country.Name) });
			}

			//Adding Hint Text To Spinner List
			SpinnerHintAdapter spinnerAdapter = new SpinnerHintAdapter(this, spinnerItems, StringManager.RegisterCountryHint);

			//HintSpinner Adapter must be set after adapter of the spinner
			countrySpinner.Adapter = spinnerAdapter;
			// The position equal to the adapter's Count is selected first; it stays selected when
			// no country matches the profile's country.
			countrySpinner.SetSelection(spinnerAdapter.Count);

			//Check Previous Selection
			var checkID = profileData.CountryId ?? LocaleConfiguration.Get.DefaultCountryCode;
			if (spinnerItems.Any(x => x.ID == checkID))
			{
				var selectionIndex = spinnerItems.FindIndex(x => x.ID == checkID);
				if (selectionIndex >= 0)
					countrySpinner.SetSelection(selectionIndex);
			}

			// previousType starts at the restored country, so the spinner re-reporting that
			// country does not count as a change.
			int previousType = checkID;
			countrySpinner.ItemSelected += async (sender, e) =>
			{
				int selectedID = (int)spinnerAdapter.GetItemId(e.Position);
				// Negative item IDs are ignored and change nothing in the request.
				if (selectedID < 0)
					return;
				//Set SelectedItem For Next Call
				if (previousType != selectedID)
				{
					previousType = (int)spinnerAdapter.GetItemId(e.Position);
					profileRequest.CountryId = previousType;
					// The old county belongs to the previous country, so it is cleared and must be
					// chosen again.
					profileRequest.State = null;
					// A failure while fetching counties closes the progress dialog and shows an
					// error message.
					if (!await this.RunBehindSpinner(async () => states = await LeviathanManager.GetUkCounties(profileRequest.CountryId.ToString(), StaticHelper.Locale), message: StringManager.Register_Getting_Counties_Message))
						return;

					// With State now null, TryParse yields 0, so no county is preselected unless
					// one has ID 0.
					HandleCountyInput();

					inputChanged?.Invoke();
				}
			};
		}

		/// <summary>
		/// Rebuilds the county spinner from states and preselects the county stored in
		/// profileRequest.State. It runs once during setup and again after every country change,
		/// each time replacing the adapter and the selection handler.
		/// </summary>
		private void HandleCountyInput()
        {
			View countyInput = FindViewById<View>(Resource.Id.user_profile_activity_county_clickable);
			var countyTextTitle = countyInput.FindViewById<TextView>(Resource.Id.field_title_text_name);
			var countySpinner = countyInput.FindViewById<Spinner>(Resource.Id.field_spinner_spinner);

			countyTextTitle.Text = StringManager.GetCountyTitle(StaticHelper.Locale);



			//Convert User States to spinner object
			List<SpinnerItem> spinnerItems = new List<SpinnerItem>(states.Count);
			foreach (var state in states)
			{
				spinnerItems.Add(new SpinnerItem { ID = state.Id, Text = state.Name });
			}

			//Adding Hint Text To Spinner List
			SpinnerHintAdapter spinnerAdapter = new SpinnerHintAdapter(this, spinnerItems, StringManager.GetCountyHint(StaticHelper.Locale));

			//HintSpinner Adapter must be set after adapter of the spinner
			countySpinner.Adapter = spinnerAdapter;
			countySpinner.SetSelection(spinnerAdapter.Count);

			//Check Previous Selection
			int.TryParse(profileRequest.State, out var checkState);
			// profileRequest.State is a string, so it is parsed first: "12" gives 12, while null
			// or non-numeric text gives 0, which matches only a county whose ID is 0.
			if (spinnerItems.Any(x => x.ID == checkState))
			{
				var selectionIndex = spinnerItems.FindIndex(x => x.ID == checkState);
				if (selectionIndex >= 0)
					countySpinner.SetSelection(selectionIndex);
			}

			int previousType = checkState;
			// Removes the handler from the previous build so that a single county handler stays
			// attached.
			if (countySelectedHandler != null)
				countySpinner.ItemSelected -= countySelectedHandler;
			countySelectedHandler = (sender, e) =>
			{
				int selectedID = (int)spinnerAdapter.GetItemId(e.Position);
				if (selectedID < 0)
					return;
				//Set SelectedItem For Next Call
				if (previousType != selectedID)
				{
					previousType = (int)spinnerAdapter.GetItemId(e.Position);
					// Stored back as text because the request keeps the county as a string.
					profileRequest.State = previousType.ToString();
					inputChanged?.Invoke();
				}
			};
			countySpinner.ItemSelected += countySelectedHandler;
		}

		/// <summary>
		/// Address lines write every change into profileRequest and raise inputChanged. Unlike
		/// HandleTitleInputPair, there is no comparison with the loaded text, so editing back to it
		/// still counts as a change.
		/// </summary>
		private void HandleAddressInput()
        {
            var address1Input = FindViewById<EditText>(Resource.Id.user_profile_activity_address1_clickable);
            var address2Input = FindViewById<EditText>(Resource.Id.user_profile_activity_address2_clickable);

            address1Input.Text = profileData.Address1;
            address2Input.Text = profileData.Address2;

            address1Input.TextChanged += (sender, e) =>
            {
                profileRequest.Address1 = e.Text.ToString();
                inputChanged?.Invoke();
            };
            address2Input.TextChanged += (sender, e) =>
            {
                profileRequest.Address2 = e.Text.ToString();
                inputChanged?.Invoke();
            };
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Drops all subscribers, so callbacks that raise inputChanged after destruction no
            // longer touch the save button.
            inputChanged = null;
        }

        /// <summary>
        /// An enabled save button marks unsaved changes. The first back press with changes shows
        /// the warning and returns. Choosing leave calls OnBackPressed again, which now skips the
        /// check because askedConfirmation is set, and finishes.
        /// </summary>
        public override void OnBackPressed()
        {
            var submitButton = FindViewById<Button>(Resource.Id.user_profile_activity_submit_button);
            if (submitButton.Enabled == true && askedConfirmation == false)
            {
                askedConfirmation = true;
                new AlertDialog.Builder(this)
                               .SetMessage(StringManager.Unsaved_Changes_Warning)
                               .SetNegativeButton(StringManager.Cancel, (sender2, e2) =>
                               {
                                   (sender2 as AlertDialog).Dismiss();
                               })
                               .SetPositiveButton(StringManager.Leave_Register_Leave_Button, (sender, e) =>
                               {
                                   OnBackPressed();
                                   (sender as AlertDialog).Dismiss();
                               })
                               .SetTitle(Core.BL.Managers.StringManager.Warning)
                               .Create()
                               .Show();
                return;
            }
            Finish();
            base.OnBackPressed();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The up arrow enabled in OnCreate goes through OnBackPressed, so it gets the same
            // unsaved-changes warning.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }
            else
            {
                return base.OnOptionsItemSelected(item);
            }
        }
    }
}
