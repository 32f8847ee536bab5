/*
 * Runs the login screen. OnCreate finds the views, subscribes a locale-change handler, wires the
 * locale picker and the login button, and then raises the handler once for the current locale. The
 * handler sets USER_KEY, PASSWORD_KEY and REMEMBER_PASSWORD_KEY, and DoLogin later reads them, so
 * a locale must be applied before any login. The login button sends the DALVIREN locale to a
 * script injected into the web view, whose page-load callback decides the outcome; every other
 * locale goes to DoLogin. OnWindowFocusChanged animates the robot image and reveals the form, and
 * OnGlobalLayout moves the form when the soft keyboard appears or disappears.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Content;
using Android.Widget;
using Android.Graphics;
using Leviathan.Core;
using Leviathan.Core.SL;
using Newtonsoft.Json;
using System.Linq;

using Leviathan.Core.BL.Models;
using Leviathan.Core.BL.Managers;
using AuditApp.Common;
using AuditApp.Android;
using Leviathan.Core.BL;
using Leviathan.Droid.Views;
using Android.Preferences;
using Android.Webkit;
using System.Threading.Tasks;
using Android.Views.Animations;
using Android.Animation;
using static Android.Widget.PopupMenu;
using Android.Text.Style;
using Android.Text;
using Android.Runtime;

namespace Leviathan.Droid
{
	/// <summary>
	/// Portrait only, and AdjustPan makes the window pan under the soft keyboard instead of
	/// resizing it; OnGlobalLayout relies on measuring the resulting height difference.
	/// </summary>
	[Activity (Theme = "@style/Theme.NoActionBar", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode =SoftInput.AdjustPan)]
	public class LoginActivity : Activity, ViewTreeObserver.IOnGlobalLayoutListener
	{
		/// <summary>
		/// Read once when the activity is constructed. Values above 1 shrink the robot image and
		/// the dp offsets by division; for example, at 1.25 the 278 dp form margin becomes 222.4
		/// dp.
		/// </summary>
		private float fontScale = Android.Content.Res.Resources.System.Configuration.FontScale;

		/// <summary>
		/// OnCreate subscribes the handler that rebuilds the form for a locale. The picker's item
		/// clicks and one direct call at the end of OnCreate raise it.
		/// </summary>
		public event Action<ELocale> LocaleChangedEvent;

		private LinearLayout inputLayout;
		private ImageView localeSpinner;

		/// <summary>
		/// Chooses between the client and plain UK credentials under the UK locale, and which
		/// picker entry is highlighted.
		/// </summary>
		private bool isClient = false;

		/// <summary>
		/// These preference keys hold the remembered credentials. Every locale change resets them
		/// to null, and the handler then sets them only for UK client and NY. DoLogin skips writing
		/// a password or flag whose key is null or empty.
		/// </summary>
		private string USER_KEY;
		private string PASSWORD_KEY;
		private string REMEMBER_PASSWORD_KEY;

        /// <summary>
        /// Loads the DALVIREN login page on create; DALVIREN logins run as injected script in this
        /// view instead of through DoLogin.
        /// </summary>
        private WebView dalvirenWebView;

        private EditText usernameInput;
        private EditText passwordInput;

        private DalvirenWebViewClient dalvirenWebViewClient;

        /// <summary>
        /// Set while the keyboard is considered open, so OnGlobalLayout restores the closed layout
        /// only on the first pass after it hides.
        /// </summary>
        private bool isKeyboardOn;

        /// <summary>
        /// Captured before the form's top margin is changed; its left, right and bottom margins are
        /// written back alongside each new top margin.
        /// </summary>
        private RelativeLayout.LayoutParams inputLayoutDefaultParams;

        /// <summary>
        /// Set after the login script runs. PageLoadFinished acts only while it is true and clears
        /// it, so later navigations do not repeat a success or failure.
        /// </summary>
        private bool dalvirenLoginRequestSent;

        protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			SetContentView (Resource.Layout.login_layout);

			// Records a page view tagged with the locale active at startup; the locale handler
			// records it again after each change.
			GAService.GetGASInstance().Track_App_Page(AnalyticsManager.WithLocale(AnalyticsManager.Login, StaticHelper.Locale));

			AndroidPlaystoreAudit audit = AndroidPlaystoreAudit.Instance;

			// Thresholds of three days and three uses, set before Run(this) so the run sees them.
			audit.TimeUntilPrompt = new TimeSpan(3, 0, 0, 0);
			audit.UsesUntilPrompt = 3;

			audit.AppStoreNotFound += (object sender, EventArgs e) => {new List<string>().Add(StringManager.Rate);};

			audit.Run(this);

			FindViewById<RobotoTextView>(Resource.Id.forgotPasswordText).Text = StringManager.LOGIN_Forgot_Text;
			FindViewById<RobotoCheckBox>(Resource.Id.rememeberPasswordCheckbox).Text = StringManager.LOGIN_Remember_Text;
			FindViewById<RobotoButton>(Resource.Id.logintBtn).Text = StringManager.LOGIN_Login_Button_Text;
			FindViewById<TextView>(Resource.Id.signUpText).Text = StringManager.LOGIN_Signup_Text;

			inputLayout = FindViewById<LinearLayout> (Resource.Id.inputLayout);
			Button button = FindViewById<Button> (Resource.Id.logintBtn);
			usernameInput = FindViewById<EditText> (Resource.Id.usernameInput);
			passwordInput = FindViewById<EditText> (Resource.Id.passwordInput);
			TextView forgotPasswordText = FindViewById<TextView> (Resource.Id.forgotPasswordText);
			CheckBox rememeberPasswordCheckbox = FindViewById<RobotoCheckBox> (Resource.Id.rememeberPasswordCheckbox);
			TextView signupText = FindViewById<TextView> (Resource.Id.signUpText);

			TextView alertTextView = FindViewById<TextView> (Resource.Id.alertTextView);

			ImageView robotImg = FindViewById<ImageView> (Resource.Id.robotImage);

			// Shrinks the robot image in proportion to enlarged system fonts, e.g. a 200 px width
			// at scale 1.25 becomes 160 px.
			if (fontScale > 1) {
				ViewGroup.LayoutParams layoutParams = robotImg.LayoutParameters;
				layoutParams.Width = (int)(layoutParams.Width / fontScale);
				layoutParams.Height = (int)(layoutParams.Height / fontScale);
				robotImg.LayoutParameters = layoutParams;
			}

			RelativeLayout relativeLayout = FindViewById<RelativeLayout> (Resource.Id.rootLayout);

			localeSpinner = FindViewById<ImageView> (Resource.Id.localeSpinner);

			var versionText = FindViewById<TextView>(Resource.Id.versionText);
			versionText.Text = "v1.4.13";

			passwordInput.Hint = StringManager.Password;

			// Default shared preferences captured by the closures below, including the locale
			// handler, the web view callback and the button.
			ISharedPreferences prefs = PreferenceManager.GetDefaultSharedPreferences (Application.Context);

			// Cookies are cleared before the web view below loads the DALVIREN login URL.
			StaticHelper.ClearCookies ();

			dalvirenWebView = FindViewById<WebView> (Resource.Id.dalvirenWebview);
			// JavaScript must be enabled for DoLoginViaWebView's script to run in this view.
			dalvirenWebView.Settings.JavaScriptEnabled = true;
			dalvirenWebView.Settings.DomStorageEnabled = true;

			dalvirenWebViewClient = new DalvirenWebViewClient ();
			dalvirenWebView.SetWebViewClient (dalvirenWebViewClient);
			dalvirenWebView.LoadUrl (ServerConnection.DALVIREN_LOGIN_URL);

			// Only the URL path is compared, so host and query differences are ignored. Once a
			// login script has been sent, leaving the login path counts as success: the username
			// and password are stored, DalvirenActivity starts and this activity finishes. Landing
			// back on the login path counts as a failed login.
			dalvirenWebViewClient.PageLoadFinished += _url => {
				ISharedPreferencesEditor editor = prefs.Edit ();

				Uri loginUri = new Uri (ServerConnection.DALVIREN_LOGIN_URL);
				Uri urlUri = new Uri (_url);

				if (urlUri.AbsolutePath != loginUri.AbsolutePath) {
					if (dalvirenLoginRequestSent) {
						editor.PutString (LocaleConfiguration.Get.UsernameKey, usernameInput.Text);
						editor.PutString (LeviathanManager.PASSWORD_DALVIREN_KEY, passwordInput.Text);
						editor.Apply ();

						dalvirenLoginRequestSent = false;

						StartActivity (typeof(DalvirenActivity));
						Finish ();
					}
				}
				else if (dalvirenLoginRequestSent && urlUri.AbsolutePath == loginUri.AbsolutePath) {
					dalvirenLoginRequestSent = false;

					ShowErrorMessage (StringManager.Login_Failed_Message (StaticHelper.Username_Value));
				}
			};

			// The form, alert, sign-up link and checkbox start hidden; the focus animation and the
			// locale handler reveal what applies.
			inputLayout.Visibility = ViewStates.Gone;
			alertTextView.Visibility = ViewStates.Gone;
			signupText.Visibility = ViewStates.Gone;
			rememeberPasswordCheckbox.Visibility = ViewStates.Gone;

			HideSecretLayout ();

			// If CLIENT is the only enabled picker option, the user is always treated as a client.
			// Otherwise the stored auditor flag decides, provided CLIENT is enabled at all.
			if (LeviathanApplication.EnabledPickerOptions.Count == 1 &&
				LeviathanApplication.EnabledPickerOptions.Contains (EPickerOption.CLIENT)) {
				isClient = true;
			}
			else {
				isClient = prefs.GetBoolean (LeviathanManager.ISAUDITOR_KEY, false) &&
					LeviathanApplication.EnabledPickerOptions.Contains (EPickerOption.CLIENT);
			}

			string text = StringManager.LoginRegisterLinkTextTwoLines;

			signupText.Text = text;

			signupText.Click += (object sender, EventArgs e) => {
				StartActivity(typeof(RegisterActivity));
			};

			forgotPasswordText.Click += (object sender, EventArgs e) => {
				StartActivity(typeof(ForgotPasswordActivity));
			};

			// Rebuilds the form for the chosen locale. It hides the alert and checkbox, stores the
			// locale, and loads the default username from the locale configuration's key. The
			// branches below may override it with a locale-specific saved username, input type and
			// credential keys.
			LocaleChangedEvent += (obj) => {
				alertTextView.Visibility = ViewStates.Gone;
				rememeberPasswordCheckbox.Visibility = ViewStates.Gone;

				StaticHelper.Locale = obj;

				GAService.GetGASInstance().Track_App_Event(AnalyticsManager.RegionChangedEvent(StaticHelper.Locale));

				usernameInput.Text = prefs.GetString (LocaleConfiguration.Get.UsernameKey, "");

				// Cleared so keys from a previous locale are not reused; only the UK client and NY
				// branches set them again.
				USER_KEY = null;
				PASSWORD_KEY = null;
				REMEMBER_PASSWORD_KEY = null;

				// Visibility of the sign-up and forgot-password links comes from the per-locale
				// configuration.
				signupText.Visibility = LocaleConfiguration.Get.CanShowSignupButton ? ViewStates.Visible : ViewStates.Gone;
				forgotPasswordText.Visibility = LocaleConfiguration.Get.CanShowForgotPasswordButton ? ViewStates.Visible : ViewStates.Gone;

				// UK reads the saved username from the client key or the UK key, depending on
				// isClient. Only clients get the remember-password checkbox and credential keys.
				if (StaticHelper.Locale == ELocale.UK) {

					usernameInput.Text = isClient ? prefs.GetString (LeviathanManager.USERNAME_CLIENT_KEY, "") : prefs.GetString (LeviathanManager.USERNAME_UK_KEY, "");
					usernameInput.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationWebEmailAddress;

					if (isClient) {
						rememeberPasswordCheckbox.Visibility = ViewStates.Visible;
						rememeberPasswordCheckbox.Visibility = ViewStates.Visible;
						USER_KEY = LeviathanManager.USERNAME_CLIENT_KEY;
						PASSWORD_KEY = LeviathanManager.PASSWORD_CLIENT_KEY;
						REMEMBER_PASSWORD_KEY = LeviathanManager.REMEMBER_PASSWORD_CLIENT_KEY;
					}
				}
				else if (StaticHelper.Locale == ELocale.NY) {
					usernameInput.Text = prefs.GetString (LeviathanManager.USERNAME_NY_KEY, "");
					usernameInput.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationWebEmailAddress;
					rememeberPasswordCheckbox.Visibility = ViewStates.Visible;

					USER_KEY = LeviathanManager.USERNAME_NY_KEY;
					PASSWORD_KEY = LeviathanManager.PASSWORD_NY_KEY;
					REMEMBER_PASSWORD_KEY = LeviathanManager.REMEMBER_PASSWORD_NY_KEY;
				}
				else if (StaticHelper.Locale == ELocale.US) {
					usernameInput.Text = prefs.GetString (LeviathanManager.USERNAME_US_KEY, "");
					usernameInput.InputType = Android.Text.InputTypes.ClassText;
				}
				else if (StaticHelper.Locale == ELocale.DALVIREN) {
					usernameInput.Text = prefs.GetString (LeviathanManager.USERNAME_DALVIREN_KEY, "");
					usernameInput.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationWebEmailAddress;
				}

				GAService.GetGASInstance ().Track_App_Page (AnalyticsManager.WithLocale (AnalyticsManager.Login, StaticHelper.Locale));

				// The password box is emptied first and refilled only when the current locale has
				// a password key, so a password from one locale never shows under another.
				usernameInput.Hint = StaticHelper.Username_Value;
				passwordInput.Text = "";

				if (!String.IsNullOrEmpty (PASSWORD_KEY)) {
					passwordInput.Text = prefs.GetString (PASSWORD_KEY, "");
				}
				if (!String.IsNullOrEmpty (REMEMBER_PASSWORD_KEY)) {
					rememeberPasswordCheckbox.Checked = prefs.GetBoolean (REMEMBER_PASSWORD_KEY, false);
				}

				// HideSecretLayout also clears the secret id text, so a secret id never carries
				// across a locale change into DoLogin.
				HideSecretLayout ();
			};

			// Rejects empty fields with a shake and a message before any request. It then routes
			// DALVIREN to the web view script and every other locale to DoLogin, which alone
			// receives the checkbox state.
			button.Click += (object sender, EventArgs e) => {
				string enteredUsername = usernameInput.Text;
				string enteredPassword = passwordInput.Text;

				//Check if Fields are empty
				if (enteredUsername == "") {
					ShowErrorMessage (StringManager.Enter_Username_Message (StaticHelper.Username_Value));
					return;
				}

				if (enteredPassword == "") {
					ShowErrorMessage (StringManager.Enter_Password);
					return;
				}

				if (StaticHelper.Locale != ELocale.DALVIREN)
				{
					DoLogin(prefs, enteredUsername, enteredPassword, rememeberPasswordCheckbox.Checked);
				}
				else
				{
					DoLoginViaWebView(prefs, enteredUsername, enteredPassword);
				}
			};

			//Fire Event to Set up Layout for enabled Locale
			LocaleChangedEvent(StaticHelper.Locale);

			// Builds the locale popup on each tap. Each enabled picker option sets the title of
			// its menu item and makes it visible. The item for the current locale is then
			// recoloured with the accent colour, e.g. UK with isClient true highlights the client
			// entry.
			localeSpinner.Click += (sender, e) => {

				PopupMenu popup = new PopupMenu(this, localeSpinner);

				popup.Inflate(Resource.Menu.localepopup);

				foreach (var item in LeviathanApplication.EnabledPickerOptions)
				{
					int resource_id = 0;
					string title = "";

					switch (item)
					{
						case EPickerOption.UK:
							resource_id = Resource.Id.loginuk;
							title = "UK " + StringManager.Shopper;
							break;

						case EPickerOption.US:
							resource_id = Resource.Id.loginus;
							title = "US " + StringManager.Shopper;
							break;

						case EPickerOption.CLIENT:
							resource_id = Resource.Id.loginusclient;
							title = StringManager.ClientNameTitle;
							break;

						case EPickerOption.NY:
							resource_id = Resource.Id.loginintl;
							title = "US CFA";
							break;

						case EPickerOption.DALVIREN:
							resource_id = Resource.Id.loginkfw;
							title = "DALVIREN";
							break;
					}

					popup.Menu.FindItem(resource_id).SetTitle(title);
					popup.Menu.FindItem(resource_id).SetVisible(true);
				}

				// Locales not matched below fall back to highlighting the UK entry.
				int id = Resource.Id.loginuk;

				switch(StaticHelper.Locale)
				{
					case ELocale.US:
						id = Resource.Id.loginus;
						break;
					case ELocale.UK:
						id = isClient ? Resource.Id.loginusclient : Resource.Id.loginuk;
						break;
					case ELocale.NY:
						id = Resource.Id.loginintl;
						break;
					case ELocale.DALVIREN:
						id = Resource.Id.loginkfw;
						break;
					default:
						break;
				}

				var menuItem = popup.Menu.FindItem(id);
				var spannableText = new SpannableString(menuItem.TitleFormatted);

				spannableText.SetSpan(new ForegroundColorSpan(Resources.GetColor(Resource.Color.accentColor)), 0,
					spannableText.Length(), 0);

				menuItem.SetTitle(spannableText);

				// Each choice hides the checkbox and resets isClient before raising the locale
				// event. The client entry sets isClient back to true first, so the handler loads
				// the UK client username and keys.
				popup.MenuItemClick += (sender2, e2) => {

					rememeberPasswordCheckbox.Visibility = ViewStates.Gone;

					isClient = false;

					switch(e2.Item.ItemId)
					{
						case Resource.Id.loginuk:
							// Choosing plain UK removes the stored auditor flag.
							prefs.Edit().Remove (LeviathanManager.ISAUDITOR_KEY).Apply ();
							LocaleChangedEvent?.Invoke(ELocale.UK);

							if (isClient)
							{
								rememeberPasswordCheckbox.Visibility = ViewStates.Visible;
								USER_KEY = LeviathanManager.USERNAME_CLIENT_KEY;
								PASSWORD_KEY = LeviathanManager.PASSWORD_CLIENT_KEY;
								REMEMBER_PASSWORD_KEY = LeviathanManager.REMEMBER_PASSWORD_CLIENT_KEY;
							}

							break;

						case Resource.Id.loginusclient:
							isClient = true;
							LocaleChangedEvent?.Invoke(ELocale.UK);
							break;

						case Resource.Id.loginus:
							LocaleChangedEvent?.Invoke(ELocale.US);
							break;

						case Resource.Id.loginintl:
							LocaleChangedEvent?.Invoke(ELocale.NY);
							rememeberPasswordCheckbox.Visibility = ViewStates.Visible;

							USER_KEY = LeviathanManager.USERNAME_NY_KEY;
							PASSWORD_KEY = LeviathanManager.PASSWORD_NY_KEY;
							REMEMBER_PASSWORD_KEY = LeviathanManager.REMEMBER_PASSWORD_NY_KEY;

							break;

						case Resource.Id.loginkfw:
							LocaleChangedEvent?.Invoke(ELocale.DALVIREN);
							break;

						default:
							break;
					}
				};

				popup.DismissEvent += (sender3, e3) => { };
				popup.Show();
			};

			//ROBOT Pressed State

			var pressing = false;

			// Holding the robot image for 5000 ms toggles the secret-id field when the locale
			// allows it. A Down posts the delayed check, and an Up or Cancel clears pressing so
			// the check does nothing.
			robotImg.Touch += (object sender, View.TouchEventArgs e) => {
				if (e.Event.Action == MotionEventActions.Down)
				{
					pressing = true;

					new Handler().PostDelayed(() => {
						if (pressing && LocaleConfiguration.Get.CanShowSecretId)
						{
							ToggleSecretLayout();
						}
					}, 1000 * 5);
				}
				else if (e.Event.Action == MotionEventActions.Up || e.Event.Action == MotionEventActions.Cancel)
				{
					pressing = false;
				}
			};

			// Registers this activity as the global layout listener so OnGlobalLayout can detect
			// the soft keyboard.
			relativeLayout.ViewTreeObserver.AddOnGlobalLayoutListener (this);

			inputLayout.Visibility = ViewStates.Gone;
			OverridePendingTransition (Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out);
		}

		/// <summary>
		/// Uses the separator's visibility as the toggle state, since HideSecretLayout and
		/// ShowSecretLayout always set it together with the secret layout.
		/// </summary>
		public void ToggleSecretLayout()
		{
			View usernameSeparator = FindViewById<View>(Resource.Id.usernameSeparator);

			if (usernameSeparator.Visibility == ViewStates.Visible)
			{
				HideSecretLayout();
			}
			else
			{
				ShowSecretLayout();
			}
		}

		/// <summary>
		/// Clearing the text matters because DoLogin replaces the stored user id with any non-empty
		/// secret id.
		/// </summary>
		public void HideSecretLayout()
		{
			View secretLayout = FindViewById<View>(Resource.Id.secretLayout);
			View usernameSeparator = FindViewById<View>(Resource.Id.usernameSeparator);
			EditText secretIdEditText = FindViewById<EditText>(Resource.Id.secretInput);

			secretLayout.Visibility = ViewStates.Gone;
			usernameSeparator.Visibility = ViewStates.Gone;
			secretIdEditText.Text = "";
		}

		/// <summary>
		/// Shows the secret-id row and separator, with a fully opaque white hint colour.
		/// </summary>
		public void ShowSecretLayout()
		{
			View secretLayout = FindViewById<View>(Resource.Id.secretLayout);
			View usernameSeparator = FindViewById<View>(Resource.Id.usernameSeparator);

			EditText secretIdEditText = FindViewById<EditText>(Resource.Id.secretInput);

			secretIdEditText.SetHintTextColor(Color.Argb(255, 255, 255, 255));

			secretLayout.Visibility = ViewStates.Visible;
			usernameSeparator.Visibility = ViewStates.Visible;
		}

		/// <summary>
		/// Quintic ease-in-out: slow start, fast middle, slow finish. Both interface methods use
		/// the same formula, so either call path gives the same curve. Traced: t=0 gives 0, t=0.25
		/// gives 0.015625, t=0.5 gives 0.5, t=0.75 gives 0.984375, and t=1 gives 1.
		/// </summary>
		public class EaseInOutInterpolator : Java.Lang.Object, IInterpolator, ITimeInterpolator
		{
			public float GetInterpolation (float t)
			{
				var x = t * 2.0f;
				if (t < 0.5f) return 0.5f * x * x * x * x * x;
				x = (t - 0.5f) * 2.0f - 1.0f;
				return 0.5f * x * x * x * x * x + 1.0f;
			}
			float ITimeInterpolator.GetInterpolation (float t)
			{
				var x = t * 2.0f;
				if (t < 0.5f) return 0.5f * x * x * x * x * x;
				x = (t - 0.5f) * 2.0f - 1.0f;
				return 0.5f * x * x * x * x * x + 1.0f;
			}
		}

		/// <summary>
		/// Runs whenever focus is gained, but returns once the form is visible, so the intro
		/// animation plays only until the first reveal. The form's top margin is set to 278 dp, and
		/// the robot is translated so its top lands at 93 dp. The 1000 ms animation starts after a
		/// 500 ms wait. When it ends, the form appears, the sign-up link follows the locale
		/// configuration, and the picker shows only when more than one option is enabled.
		/// </summary>
		public override async void OnWindowFocusChanged (bool hasFocus)
		{
			base.OnWindowFocusChanged (hasFocus);

			if (hasFocus) {
				if (inputLayout.Visibility == ViewStates.Visible) {
					return;
				}

				// This field and lp refer to the same LayoutParameters object, so only the top
				// margin actually changes.
				inputLayoutDefaultParams =(RelativeLayout.LayoutParams) inputLayout.LayoutParameters;

				var lp = (RelativeLayout.LayoutParams) inputLayout.LayoutParameters;
				ViewGroup.MarginLayoutParams param = (ViewGroup.MarginLayoutParams)lp;

				param.SetMargins (inputLayoutDefaultParams.LeftMargin,
					(int)StaticHelper.ConvertDPtoPixel (this, fontScale <= 1 ? 278 : 278 / fontScale),
					inputLayoutDefaultParams.RightMargin, inputLayoutDefaultParams.BottomMargin);

				inputLayout.LayoutParameters = lp;

				ImageView robotImg = FindViewById<ImageView>(Resource.Id.robotImage);
				TextView signupText = FindViewById<TextView> (Resource.Id.signUpText);

				signupText.Visibility = ViewStates.Gone;
								
				int robotTop = robotImg.Top;
				// Translation is relative to the current top, e.g. 93 dp = 279 px at 3x density
				// with robotTop 600 gives toY = -321.
				float toY = StaticHelper.ConvertDPtoPixel (this, fontScale <= 1 ? 93 : 93 / fontScale) - robotTop;
				ObjectAnimator robotAnim = ObjectAnimator.OfFloat (robotImg, "translationY", toY);
				robotAnim.SetInterpolator(new EaseInOutInterpolator ());
				robotAnim.SetDuration (1000);


				AnimatorSet animSetLogo = new AnimatorSet ();
				animSetLogo.Play (robotAnim);
				await Task.Delay (500);
				animSetLogo.Start ();

				animSetLogo.AnimationEnd += (object sender, EventArgs e) => {
					signupText.Visibility = LocaleConfiguration.Get.CanShowSignupButton ? ViewStates.Visible : ViewStates.Gone;
					inputLayout.Visibility = ViewStates.Visible;
					localeSpinner.Visibility = LeviathanApplication.EnabledPickerOptions.Count > 1 ? ViewStates.Visible : ViewStates.Gone;
				};
			}
		}

		/// <summary>
		/// Treats a gap above 100 px between the root view height and the root layout height as an
		/// open keyboard. For example, 1920 minus 1180 gives 740, so the keyboard counts as on.
		/// While open, the robot and tvUserInfo are hidden and the form's top margin is set to 93
		/// dp. The first pass after closing shows them again and restores the 278 dp margin.
		/// </summary>
		public void OnGlobalLayout()
		{
			RelativeLayout relativeLayout = FindViewById<RelativeLayout>(Resource.Id.rootLayout);

			int heightDiff = relativeLayout.RootView.Height - relativeLayout.Height;

			int contentViewTop = Resources.DisplayMetrics.HeightPixels;

			if (heightDiff > 100)
			{//KEYBOARD ON
				isKeyboardOn = true;
				
				ImageView robotImg = FindViewById<ImageView>(Resource.Id.robotImage);

				robotImg.Visibility = ViewStates.Gone;

				View signupText = FindViewById<View>(Resource.Id.tvUserInfo);
				signupText.Visibility = ViewStates.Gone;

				LinearLayout inputLayout = FindViewById<LinearLayout>(Resource.Id.inputLayout);

				Button loginbtn = FindViewById<Button>(Resource.Id.logintBtn);

				inputLayoutDefaultParams = (RelativeLayout.LayoutParams)inputLayout.LayoutParameters;

				((RelativeLayout.LayoutParams)inputLayout.LayoutParameters).SetMargins(inputLayoutDefaultParams.LeftMargin,
						(int)StaticHelper.ConvertDPtoPixel(this, fontScale <= 1 ? 93 : 93 / fontScale),
						inputLayoutDefaultParams.RightMargin, inputLayoutDefaultParams.BottomMargin);

				return;
			}

			if (isKeyboardOn)
			{//KEYBOARD OFF

				isKeyboardOn = false;
				ImageView robotImg = FindViewById<ImageView>(Resource.Id.robotImage);

				robotImg.Visibility = ViewStates.Visible;

				View signupText = FindViewById<View>(Resource.Id.tvUserInfo);
				signupText.Visibility = ViewStates.Visible;

				LinearLayout inputLayout = FindViewById<LinearLayout>(Resource.Id.inputLayout);

				Button loginbtn = FindViewById<Button>(Resource.Id.logintBtn);

				var lp = (RelativeLayout.LayoutParams)inputLayout.LayoutParameters;
				ViewGroup.MarginLayoutParams param = (ViewGroup.MarginLayoutParams)lp;

				param.SetMargins(inputLayoutDefaultParams.LeftMargin,
					(int)StaticHelper.ConvertDPtoPixel(this, fontScale <= 1 ? 278 : 278 / fontScale),
					inputLayoutDefaultParams.RightMargin, inputLayoutDefaultParams.BottomMargin);

				inputLayout.LayoutParameters = lp;
			}
		}

		/// <summary>
		/// Logs in through LeviathanManager with the stored notification id, which is null if none
		/// is stored. On success it writes the username, miles, security key, user id and auditor
		/// flag, and saves audit settings when present. It then applies the edits, opens
		/// JobListActivity and finishes. Apply is reached only on success, so any thrown exception
		/// leaves preferences untouched.
		/// </summary>
		private async void DoLogin(ISharedPreferences sharedPrefs, string username, string password,
			bool rememeberPw)
		{
			string deviceNotificationId = sharedPrefs.GetString (LeviathanManager.DEVICE_NOTIFICATON_ID_KEY, null);

			if (sharedPrefs == null)
				sharedPrefs = PreferenceManager.GetDefaultSharedPreferences (Application.Context);

			try {
				LoginResult result = await LeviathanManager.Login (username, password, "ANDROID", deviceNotificationId, 
					StaticHelper.Locale);

				ISharedPreferencesEditor editor = sharedPrefs.Edit ();

				// UK saves the username under the client or UK key based on the server's auditor
				// flag, not the picker choice.
				if (StaticHelper.Locale == ELocale.UK) {
					editor.PutString (result.IsAuditor
									  ? LeviathanManager.USERNAME_CLIENT_KEY
									  : LeviathanManager.USERNAME_UK_KEY, username);
				}
				else {
					editor.PutString (LocaleConfiguration.Get.UsernameKey, username);
				}

				editor.PutFloat (LeviathanManager.AUDITOR_ZOOM_MILES_KEY, (float)result.Miles);
				editor.PutString (LeviathanManager.SECURITY_KEY, result.SecurityKey);
				editor.PutString (LeviathanManager.USERID_KEY, result.UserId);
				editor.PutBoolean (LeviathanManager.ISAUDITOR_KEY, result.IsAuditor);

				if (result.AuditSettings != null)
				{
					await FileManager.SaveAuditSettings(result.UserId, result.AuditSettings);
				}

				editor.PutBoolean(LeviathanManager.US_EXPENSES_WARNING_KEY, result.ExpensesWarningEnabled);

				// A non-empty secret id is written after the server values, so it replaces the
				// user id and forces the auditor flag to false.
				if (LocaleConfiguration.Get.CanShowSecretId)
				{
					string secretId = FindViewById<EditText>(Resource.Id.secretInput).Text;

					if (!String.IsNullOrEmpty(secretId)) 
					{
						editor.PutString (LeviathanManager.USERID_KEY, secretId);
						editor.PutBoolean (LeviathanManager.ISAUDITOR_KEY, false);
					}
				}

				// US logins remove four preference flags stored under fixed names.
				if (StaticHelper.Locale == ELocale.US) {

					editor.Remove ("availableShopsShopperLevelUpgradeClosed");
					editor.Remove ("assignmentsShopperLevelUpgradeClosed");
					editor.Remove ("assignmentsMaxShopperLevelClosed");
					editor.Remove ("availableShopsPendingSsnClosed");
				}

				// Remembered credentials apply only to UK auditors and NY. When the box is
				// checked, the password, flag and username are stored under the locale's keys;
				// otherwise the password is removed and the flag set to false.
				if ((StaticHelper.Locale == ELocale.UK && result.IsAuditor == true) || (StaticHelper.Locale == ELocale.NY)) {

					if (rememeberPw) {
						if (!String.IsNullOrEmpty (PASSWORD_KEY)) {
							editor.PutString (PASSWORD_KEY, passwordInput.Text);
						}
						if (!String.IsNullOrEmpty (REMEMBER_PASSWORD_KEY)) {
							editor.PutBoolean (REMEMBER_PASSWORD_KEY, rememeberPw);
						}

						editor.PutString (USER_KEY, usernameInput.Text);

					} else {
						editor.Remove (PASSWORD_KEY);

						if (!String.IsNullOrEmpty (REMEMBER_PASSWORD_KEY)) {
							editor.PutBoolean (REMEMBER_PASSWORD_KEY, false);
						}
					}
				}

				editor.Apply ();

				StartActivity (typeof (JobListActivity));
				Finish ();
			}
			catch (ConnectionException) {
				ShowErrorMessage (StringManager.Connection_Problem);
				List<string> pagesToReload = new List<string> ();
				pagesToReload.Add (StringManager.Login);
			}
			catch (AuthorizationException) {

				GAService.GetGASInstance ().Track_App_Event (AnalyticsManager.WrongLoginEvent(StaticHelper.Locale, username));

				ShowErrorMessage (
					StringManager.Login_Failed_Message (
						StaticHelper.Username_Value
					)
				);
			}
			catch (Exception) {
				ShowErrorMessage (StringManager.Connection_Problem);
				List<string> pagesToReload = new List<string> ();
				pagesToReload.Add (StringManager.Login);
			}
		}

        /// <summary>
        /// Fire-and-forget: the script runs in the web view and the flag is raised, and
        /// PageLoadFinished later decides success or failure.
        /// </summary>
        private void DoLoginViaWebView(ISharedPreferences sharedPrefs, string username, string password)
        {
			string script = StringManager.GetDalvirenLoginScript(username, password);

			StaticHelper.RunJs(dalvirenWebView, script);

			dalvirenLoginRequestSent = true;
		}

		/// <summary>
		/// Sends the task to the background instead of finishing the login activity, because the
		/// base method is not called.
		/// </summary>
		public override void OnBackPressed ()
		{

			MoveTaskToBack (true);
		}

		/// <summary>
		/// Shakes the form and shows the message. In the code here, only the locale handler and
		/// OnCreate's startup hide the alert again.
		/// </summary>
		public void ShowErrorMessage (string errorText)
		{
			Animation animation = AnimationUtils.LoadAnimation (this, Resource.Animation.shake);
			inputLayout.StartAnimation (animation);

			TextView alertTextView = FindViewById<TextView> (Resource.Id.alertTextView);
			Button loginbtn = FindViewById<Button> (Resource.Id.logintBtn);

			alertTextView.Text = errorText;
			alertTextView.Visibility = ViewStates.Visible;
		}
	}
}
