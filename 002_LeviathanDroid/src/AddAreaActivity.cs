/*
 * Lets the user add a named area by entering a postcode and choosing a distance, then sends it to
 * the server with `LeviathanManager.AddArea`. Typing a postcode geocodes it with the Android
 * `Geocoder`. A result whose postal code matches the text exactly is drawn on the Google map as a
 * marker and a circle. The map fragment loads asynchronously, and `OnMapReady` stores it in `Map`,
 * so postcode lookups do nothing until the map exists. The save button is enabled only when a
 * name, a postcode, a geocoded location and a distance above zero are all present.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Leviathan.Core;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using Leviathan.Core.BL.Models.Requests;
using Leviathan.Core.SL;
using Leviathan.Droid;
using Leviathan.Droid.Views;

namespace Leviathan.Droid
{
	[Activity(Theme = "@style/Theme.Leviathan", MainLauncher = false, ScreenOrientation = ScreenOrientation.Portrait)]
	public class AddAreaActivity : Android.Support.V7.App.AppCompatActivity, IOnMapReadyCallback
	{
		/// <summary>
		/// Read from the intent extras in `OnCreate` and passed unchanged into the add-area
		/// request.
		/// </summary>
		string securityKey;
		string userID;
		string countryID;
		EditText postalCodeEditText;
		private const float DEFAULT_ZOOM_LEVEL = 7f;
		/// <summary>
		/// Null until `OnMapReady` runs; the postcode handler returns early while it is null, so
		/// nothing is geocoded before then.
		/// </summary>
		GoogleMap Map;
		/// <summary>
		/// The circle and marker for the current geocoded postcode. Both are removed and nulled
		/// before each new lookup, so at most one pair is on the map.
		/// </summary>
		Circle circle;
		Marker marker;
		/// <summary>
		/// Stays zero until a distance item is chosen, and zero keeps the save button disabled.
		/// </summary>
		int currentRadius;

		protected override async void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			SetContentView(Resource.Layout.AddAreaLayout);
			var toolbar = this.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
			SetSupportActionBar(toolbar);

			// Enable the left 'up' icon
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);

			// Disable the title of the ActionBar
			SupportActionBar.SetDisplayShowTitleEnabled(false);

			securityKey = Intent.GetStringExtra("securityKey");
			userID = Intent.GetStringExtra("userID");
			countryID = Intent.GetStringExtra("countryID");

			StaticHelper.SetActionBarTitle(this, StringManager.NavBarAddAreaTitle);

			GAService.GetGASInstance().Track_App_Page(AnalyticsManager.CreateArea);

			MapFragment mapFragment = (MapFragment)FragmentManager.FindFragmentById(Resource.Id.map);
			mapFragment.GetMapAsync(this);

			EditText nameEditText = this.FindViewById<EditText>(Resource.Id.etNameInput);
			postalCodeEditText = this.FindViewById<EditText>(Resource.Id.etPostalInput);
			Spinner distanceInput = this.FindViewById<Spinner>(Resource.Id.add_area_distance_spinner);
			Button saveButton = this.FindViewById<Button>(Resource.Id.btnSave);
			View mapWrapper = this.FindViewById<View>(Resource.Id.map_wrapper);

			// Stays hidden until `OnMapReady` makes it visible.
			mapWrapper.Visibility = ViewStates.Gone;

			saveButton.Text = StringManager.Add_New_Area;

			postalCodeEditText.Selected = true;
			// Uppercasing the input matters because the geocoder's returned postal code is later
			// compared to this text exactly.
			postalCodeEditText.SetFilters(new IInputFilter[] { new InputFilterAllCaps() });
			postalCodeEditText.InputType = Android.Text.InputTypes.TextFlagCapCharacters;

			postalCodeEditText.Hint = StringManager.GetAddAreaPostcodeTitle(StaticHelper.Locale);

			saveButton.Enabled = false;

			// These locals are captured by the lambdas below, so the postcode, focus, distance and
			// save handlers all read and write the same location and town.
			LatLng addressLocation = null;
			string town = null;

			// Recomputes the save button state from scratch each time. Every handler that changes
			// an input or the location calls it.
			Action checkAddButtonEnabled = () =>
			{
				saveButton.Enabled = false;

				bool areEditTextsFilled = !string.IsNullOrEmpty(nameEditText.Text)
				&& !string.IsNullOrEmpty(postalCodeEditText.Text)
				&& currentRadius > 0;

				saveButton.Enabled = areEditTextsFilled && addressLocation != null;
			};

			// `HandleDistanceInput` sets `currentRadius` before invoking this callback. Resizing
			// an existing circle therefore keeps the drawn area in step with the spinner.
			HandleDistanceInput(distanceInput, newValue =>
			{
				checkAddButtonEnabled();

				if (circle != null)
				{
					circle.Radius = currentRadius;
				}

			});


			nameEditText.TextChanged += (object sender, Android.Text.TextChangedEventArgs e) =>
			{
				checkAddButtonEnabled();
			};

			// Runs on every text change, so each keystroke clears the overlay and starts a new
			// lookup limited to one result.
			postalCodeEditText.TextChanged += async (object sender, Android.Text.TextChangedEventArgs e) =>
				{
					if (Map == null)
					{
						return;
					}

					if (circle != null)
					{
						circle.Remove();
						circle = null;
					}

					if (marker != null)
					{
						marker.Remove();
						marker = null;
					}

					Geocoder geocoder = new Geocoder(this);
					IList<Address> returnedAddress = null;

					try
					{
						// The query is the typed text followed by a locale-dependent country
						// string from `StringManager`.
						returnedAddress = await geocoder.GetFromLocationNameAsync(postalCodeEditText.Text + StringManager.GetCountryForAddress(StaticHelper.Locale, postalCodeEditText.Text), 1);
					}
					catch (Exception)
					{
						// After a failed lookup `returnedAddress` stays null, so the branch below
						// also clears the location and disables save.
						StaticHelper.ShowToast(this, StringManager.Postal_Code_Search_Failed_Toast(StaticHelper.Locale));
					}

					if (returnedAddress == null || returnedAddress.Count == 0)
					{
						addressLocation = null;
						town = null;
						checkAddButtonEnabled();
						return;
					}

					Address returnedAddressFirstSearchResult = returnedAddress.ToList()[0];

					// Only an exact match is accepted. For example, a partial postcode whose best
					// result carries a longer full postcode is rejected, and the location stays
					// null.
					if (returnedAddressFirstSearchResult.PostalCode == postalCodeEditText.Text)
					{
						addressLocation = new LatLng(returnedAddressFirstSearchResult.Latitude, returnedAddressFirstSearchResult.Longitude);
						town = returnedAddressFirstSearchResult.Locality;

						// The radius is whatever `currentRadius` holds now, possibly zero. A later
						// spinner change resizes this circle through the distance callback.
						circle = Map.AddCircle(
							new CircleOptions().InvokeCenter(addressLocation)
											   .InvokeRadius(currentRadius)
											   .InvokeFillColor(Resource.Color.primary));

						marker = Map.AddMarker(
							new MarkerOptions().SetPosition(addressLocation));

						Map.AnimateCamera(
							CameraUpdateFactory.NewLatLngZoom(addressLocation, DEFAULT_ZOOM_LEVEL));

						checkAddButtonEnabled();
					}
					else
					{
						addressLocation = null;
						town = null;
						checkAddButtonEnabled();
					}
				};


			// When the field loses focus without a geocoded location, a toast reports the failed
			// search. Gaining focus is ignored.
			postalCodeEditText.FocusChange += (object sender, View.FocusChangeEventArgs args) =>
				{
					if (args.HasFocus)
					{
						return;
					}

					if (addressLocation == null)
					{
						StaticHelper.ShowToast(this, StringManager.Postal_Code_Search_Failed_Toast(StaticHelper.Locale));
					}

					checkAddButtonEnabled();
				};

			saveButton.Click += async (object sender, EventArgs e) =>
			{
				// Every exit path below hides this dialog, including all three exception branches.
				var progressDialog = FeedbackHandler.ShowSpinnerProgressDialog(this);

				AddAreaResponse response = null;

				var newAreaRequest = new CreateAreaRequest();
				newAreaRequest.Postcode = postalCodeEditText.Text;
				newAreaRequest.LocationName = nameEditText.Text;
				// Sends the map radius, not the mile count. For example, the 1-mile item gives ID
				// 160, radius 1600, and the string "1600".
				newAreaRequest.MaxDistance = currentRadius.ToString();
				newAreaRequest.CountryId = countryID;

				// Coordinates and town are added only when the locale configuration asks for them
				// and a geocoded result with a non-empty locality exists.
				if (LocaleConfiguration.Get.ShouldSendLatLongOnCreateArea && addressLocation != null && !string.IsNullOrEmpty(town))
				{
					// "N6" gives six decimal places, e.g. 51.5 becomes "51.500000"; the format
					// uses the invariant culture's separators.
					newAreaRequest.Lat = addressLocation.Latitude.ToString("N6", CultureInfo.InvariantCulture);
					newAreaRequest.Lon = addressLocation.Longitude.ToString("N6", CultureInfo.InvariantCulture);
					newAreaRequest.Town = town;
				}

				try
				{
					// Connection, authorization and other failures each show their own message and
					// return without finishing the activity.
					response = await LeviathanManager.AddArea(securityKey, userID, StaticHelper.Locale, newAreaRequest);
				}
				catch (Leviathan.Core.SL.ConnectionException ce)
				{
					FeedbackHandler.ShowConnectionErrorMessage(this, true);
					progressDialog.Hide();
					return;
				}
				catch (Leviathan.Core.SL.AuthorizationException ae)
				{
					FeedbackHandler.ShowAuthorizationError(this);
					progressDialog.Hide();
					return;
				}
				catch (Exception ee)
				{
					FeedbackHandler.ShowUnexpectedErrorMessage(this, true);
					progressDialog.Hide();
					return;
				}

				progressDialog.Hide();

				if (response.Success)
				{
					GAService.GetGASInstance().Track_App_Page(AnalyticsManager.WithSubmit(AnalyticsManager.CreateArea));

					StaticHelper.ShowToast(this, StringManager.Saved);
					// On success the activity finishes with an OK result, so the caller can tell
					// an area was added.
					FeedbackHandler.FinishWithOkayResultAction(this).Invoke();
				}
				else
				{
					// A failed response shows the server's message, or a generic save-failed text
					// when that message is empty.
					var errorMessage = response.Message;
					if (string.IsNullOrEmpty(errorMessage))
					{
						errorMessage = StringManager.Area_Save_Failed_Toast;
					}

					StaticHelper.ShowToast(this, errorMessage);
				}
			};
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
		}

		public override void OnBackPressed()
		{
			Finish();
			base.OnBackPressed();
		}

		/// <summary>
		/// Called once the map fragment is ready. It centers the camera on the locale's default
		/// coordinates and reveals the map wrapper hidden in `OnCreate`.
		/// </summary>
		public void OnMapReady(GoogleMap googleMap)
		{
			Map = googleMap;

			Map.AnimateCamera(
							CameraUpdateFactory.NewLatLngZoom(new LatLng(LocaleConfiguration.Get.DefaultMapLatitude, LocaleConfiguration.Get.DefaultMapLongitude), DEFAULT_ZOOM_LEVEL));

			var mapWrapper = this.FindViewById<View>(Resource.Id.map_wrapper);
			mapWrapper.Visibility = ViewStates.Visible;
		}

		/// <summary>
		/// Fills the spinner with seven fixed distances, whose IDs are the values the item handler
		/// multiplies into `currentRadius`. It wires selection so that each valid pick updates the
		/// radius before calling `changedAction`.
		/// </summary>
		void HandleDistanceInput(Spinner typeView, Action<int> changedAction)
		{
			var distances = new List<SpinnerItem>(2)
			{
				new SpinnerItem
				{
					ID = 160, Text = 1 + " " + StringManager.Mile
				},
				new SpinnerItem
				{
					ID = 500, Text = 3 + " " + StringManager.Mile_Plural
				},
				new SpinnerItem
				{
					ID = 800, Text = 5 + " " + StringManager.Mile_Plural
				},
				new SpinnerItem
				{
					ID = 1600, Text = 10 + " " + StringManager.Mile_Plural
				},
				new SpinnerItem
				{
					ID = 2400, Text = 15 + " " + StringManager.Mile_Plural
				},
				new SpinnerItem
				{
					ID = 3200, Text = 20 + " " + StringManager.Mile_Plural
				},
				new SpinnerItem
				{
					ID = 8000, Text = 50 + " " + StringManager.Mile_Plural
				}
			};

			var spinnerAdapter = new SpinnerHintAdapter(this, distances, StringManager.RegisterDistanceHint);
			typeView.Adapter = spinnerAdapter;
			// Selects the position equal to the adapter's `Count` rather than one of the listed
			// distances.
			typeView.SetSelection(spinnerAdapter.Count);
			typeView.ItemSelected += delegate (object sender, Android.Widget.AdapterView.ItemSelectedEventArgs e)
			{
				// Clearing the postcode focus triggers its focus handler, which may show the
				// failed-search toast.
				postalCodeEditText.ClearFocus();
				var id = (int)spinnerAdapter.GetItemId(e.Position);
				// Only non-negative IDs change the radius or call back; other positions leave
				// `currentRadius` as it was.
				if (id >= 0)
				{
					// For example, the 10-mile item has ID 1600, so `currentRadius` becomes 16000.
					currentRadius = id * 10; // Map radius = selected distance * 10
					changedAction(id);
				}
			};
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Android.Resource.Id.Home:
					// The toolbar up icon behaves exactly like the back button.
					OnBackPressed();
					return true;
			}

			return base.OnOptionsItemSelected(item);
		}
	}
}
