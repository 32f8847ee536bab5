/*
 * Hosts a multi-page registration flow in a `ViewPager`, with one indicator view per page. Country
 * and default state lists are fetched before the pager is built, and the activity closes if either
 * fetch fails. Pages share `signUpRequest`, the cached lists and `userID`, and move forward
 * through `FinishPage`. `OnPageSelected` updates the title, analytics, indicators and the
 * comprehension help menu item. That item is created in `OnCreateOptionsMenu`, which must have run
 * before any page change reaches `OnPageSelected`. Server field errors are mapped onto the input
 * fields of the first two pages by `OnErrorOccured`.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.View;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using Leviathan.Core.BL.Models.Requests;
using Leviathan.Droid;

namespace Leviathan.Droid
{
	[Activity(Theme = "@style/Theme.Leviathan", MainLauncher = false, ScreenOrientation = ScreenOrientation.Portrait)]
	public class RegisterActivity : Android.Support.V7.App.AppCompatActivity, ViewPager.IOnPageChangeListener
	{
		/// <summary>
		/// Public so the pages can fill one shared request as the user advances.
		/// </summary>
		public SignUpRequest signUpRequest = new SignUpRequest();

		private ViewPager mPager;
		private RegisterPagerAdapter mPagerAdapter;

		/// <summary>
		/// Makes `ForceFinishActivity` finish only on its first call.
		/// </summary>
		private bool forceFinishRequested = false;

		public List<UserCountry> countries; // Cached

		public List<UserState> defaultStates; // Cached

		public string userID;

		private List<View> indicatorViews = new List<View>();

		/// <summary>
		/// Assigned in `OnCreateOptionsMenu`; `OnPageSelected` dereferences it without a null
		/// check.
		/// </summary>
		public IMenuItem comprehensionMenuButton;


		protected override async void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			SetContentView(Resource.Layout.ActivityRegister);
			var toolbar = this.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
			SetSupportActionBar(toolbar);

			// Enable the left 'up' icon
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);

			// Disable the title of the ActionBar
			SupportActionBar.SetDisplayShowTitleEnabled(false);

			StaticHelper.SetActionBarTitle(this, StringManager.Registration);

			var loadingSpinner = this.FindViewById<ProgressBar>(Resource.Id.loadingSpinner);
			// Starts with country ID -1 and gender Female until a page sets them.
			signUpRequest.CountryID = -1;
			signUpRequest.Gender = Core.BL.Models.Requests.Gender.Female;

			try
			{
				// Both lists must load before the pager is built. Any exception shows a toast and
				// closes the activity.
				countries = await LeviathanManager.GetUkCountries(StaticHelper.Locale);
				defaultStates = await LeviathanManager.GetUkCounties("1", StaticHelper.Locale);
			}
			catch (Exception)
			{
				StaticHelper.ShowToast(this, StringManager.CouldNotContactServerToast);
				Finish();
				return;
			}

			mPager = this.FindViewById<ViewPager>(Resource.Id.pager);
			mPagerAdapter = new RegisterPagerAdapter(this.SupportFragmentManager);

			mPager.Adapter = mPagerAdapter;

			GAService.GetGASInstance().Track_App_Page(AnalyticsManager.RegisterAboutYou);

			mPager.AddOnPageChangeListener(this);

			StaticHelper.SetActionBarTitle(this, StringManager.GetNavBarRegisterTitleByPageNumber(0));

			// Six indicators, one per page index 0–5 handled in `OnPageSelected`; only the first
			// starts selected.
			indicatorViews.Add(this.FindViewById(Resource.Id.indicatorOne));
			indicatorViews.Add(this.FindViewById(Resource.Id.indicatorTwo));
			indicatorViews.Add(this.FindViewById(Resource.Id.indicatorThree));
			indicatorViews.Add(this.FindViewById(Resource.Id.indicatorFour));
			indicatorViews.Add(this.FindViewById(Resource.Id.indicatorFive));
			indicatorViews.Add(this.FindViewById(Resource.Id.indicatorSix));

			indicatorViews[0].Selected = true;

			loadingSpinner.Visibility = ViewStates.Gone;
		}

		/// <summary>
		/// Moves to the next page, or finishes when the next index is not below the adapter's
		/// `Count`. For example, with six pages, finishing page 5 gives 6, and 6 is not below 6, so
		/// the activity closes.
		/// </summary>
		public void FinishPage(int finishedPageNumber)
		{
			StaticHelper.CloseKeyboard(this);
			int newPage = finishedPageNumber + 1;

			if (mPagerAdapter.Count <= newPage)
			{
				this.Finish();
				return;
			}

			mPager.SetCurrentItem(newPage, true);
		}

		public void ForceFinishActivity()
		{
			if (forceFinishRequested)
				return;

			forceFinishRequested = true;

			this.Finish();
		}

		public void OnPageScrollStateChanged(int state)
		{
			
		}

		public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
		{
			
		}

		public void OnPageSelected(int position)
		{
			StaticHelper.SetActionBarTitle(this, StringManager.GetNavBarRegisterTitleByPageNumber(position));

			switch (position)
			{
				case 0:
					GAService.GetGASInstance().Track_App_Page(AnalyticsManager.RegisterAboutYou);
					break;
				case 1:
					GAService.GetGASInstance().Track_App_Page(AnalyticsManager.RegisterAboutYou2);
					break;
				case 2:
					GAService.GetGASInstance().Track_App_Page(AnalyticsManager.RegisterSpelling);
					break;
				case 3:
					GAService.GetGASInstance().Track_App_Page(AnalyticsManager.RegisterGrammar);
					break;
				case 4:
					GAService.GetGASInstance().Track_App_Page(AnalyticsManager.RegisterComprehension);
					break;
				case 5:
					GAService.GetGASInstance().Track_App_Page(AnalyticsManager.RegisterSuccess);
					break;
			}

			if (position == 4)
			{
				// The comprehension help item is shown only on page 4, the page
				// `OnOptionsItemSelected` reads help text from.
				comprehensionMenuButton.SetVisible(true);
			}
			else
			{
				comprehensionMenuButton.SetVisible(false);
			}

			for (int i = 0; i < indicatorViews.Count; ++i)
			{
				// Every indicator up to and including the current page is selected, showing
				// progress. For example, position 2 selects indicators 0, 1 and 2.
				if (i <= position)
				{
					indicatorViews[i].Selected = true;
				}
				else
				{
					indicatorViews[i].Selected = false;
				}
			}
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
		}

		/// <summary>
		/// Keys are lowercased before matching. "email" or "e-mail" must match exactly, while
		/// post/zip and phone/tele match as substrings. Matching fields get their background tinted
		/// with the primary color. Other keys are ignored, as are pages whose view does not exist
		/// yet.
		/// </summary>
		public void OnErrorOccured(System.Collections.Generic.Dictionary<string, List<string>> messages)
		{
			if (messages != null && messages.Count > 0)
			{
				var firstPage = mPagerAdapter.GetItem(0) as RegisterFragment1;
				var secondPage = mPagerAdapter.GetItem(1) as RegisterFragment2;

				foreach (var message in messages)
				{
					var key = message.Key.ToLowerInvariant();

					if (key == "email" || key == "e-mail")
					{
						if (firstPage != null && firstPage.View != null)
						{
							var emailView = firstPage.View.FindViewById(Resource.Id.register_email);
							emailView.FindViewById<EditText>(Resource.Id.inputView)
							         .Background.SetColorFilter(this.Resources.GetColor(Resource.Color.primary), PorterDuff.Mode.SrcIn);
						}
					}
					else if (key.Contains("post") || key.Contains("zip"))
					{
						if (firstPage != null && firstPage.View != null)
						{
							var postView = firstPage.View.FindViewById(Resource.Id.register_postcode);
							postView.FindViewById<EditText>(Resource.Id.inputView)
							         .Background.SetColorFilter(this.Resources.GetColor(Resource.Color.primary), PorterDuff.Mode.SrcIn);
						}
					}
					else if (key.Contains("phone") || key.Contains("tele"))
					{
						if (secondPage != null && secondPage.View != null)
						{
							var teleView = secondPage.View.FindViewById(Resource.Id.register_phone);
							teleView.FindViewById<EditText>(Resource.Id.inputView)
							        .Background.SetColorFilter(this.Resources.GetColor(Resource.Color.primary), PorterDuff.Mode.SrcIn);
						}
					}
				}
			}
		}

		public override void OnBackPressed()
		{
			StaticHelper.CloseKeyboard(this);

			// Back on page 1 returns to page 0. Any other page asks for confirmation before
			// leaving registration.
			if (mPager != null && mPager.CurrentItem == 1)
			{
				mPager.SetCurrentItem(0, true);
			}
			else
			{
				new Android.Support.V7.App.AlertDialog.Builder(this)
						  .SetMessage(StringManager.Leave_Register_Message)
						  .SetNegativeButton(StringManager.Cancel, (sender2, e2) => (sender2 as Android.Support.V7.App.AlertDialog).Dismiss())
						  .SetPositiveButton(StringManager.Leave_Register_Leave_Button, (sender, e) =>
						  {
							  (sender as Android.Support.V7.App.AlertDialog).Dismiss();
							  // Leaving runs the default back handling and then finishes
							  // explicitly.
							  base.OnBackPressed();
							  this.Finish();
						  })
						  .Create().Show();
			}
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item.ItemId == Android.Resource.Id.Home)
			{
				OnBackPressed();
				return true;
			}

			if(item.ItemId == Resource.Id.action_comprehensionhelp)
			{
				// Reads help text from the page-4 fragment and shows it as HTML in a popup. When
				// the fragment or the parsed text is missing, the default handling runs instead.
				var pagerFragment = mPagerAdapter.GetItem(4) as RegisterFragmentQuestionBase;
				if (pagerFragment != null)
				{
					var comprehensionText = Html.FromHtml(pagerFragment.TryGetComprehansionText());
					if (comprehensionText != null)
					{
						FeedbackHandler.ShowPopup(this, null, comprehensionText);
						return true;
					}
				}
			}

			return base.OnOptionsItemSelected(item);
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.actionbar_menu, menu);
			// Takes the menu's first item as the comprehension help button and hides it until page
			// 4 is selected.
			comprehensionMenuButton = menu.GetItem(0);
			comprehensionMenuButton.SetVisible(false);
			return base.OnCreateOptionsMenu(menu);
		}

	}
}
