/*
 * Sends a forgotten-password request for an entered email and swaps the form for a success view.
 * For the DALVIREN locale it works through a hidden `WebView` instead of the API. That path loads
 * a login page, injects a script once the page has loaded, and receives the outcome as a
 * JavaScript message through the chrome client. Every other locale calls
 * `LeviathanManager.ForgotPassword` and maps its answer to the success view or a toast. Both paths
 * share one progress dialog, which is created and hidden at start so the submit handler can show
 * it again.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using Leviathan.Core.BL.Models.Requests;
using Leviathan.Core.SL;
using Leviathan.Droid.Views;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;

namespace Leviathan.Droid
{
	[Activity(Theme = "@style/Theme.Leviathan", MainLauncher = false, ScreenOrientation = ScreenOrientation.Portrait)]

	public class ForgotPasswordActivity : Android.Support.V7.App.AppCompatActivity
	{
		private SignUpRequest signUpRequest = new SignUpRequest();
		/// <summary>
		/// Kept as a field because the submit handler reloads it on each DALVIREN submission.
		/// </summary>
		private WebView dalvirenWebView;

		protected override async void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.ActivityForgotPassword);

			GAService.GetGASInstance().Track_App_Page(AnalyticsManager.ForgottenPassword);

			var toolbar = this.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
			SetSupportActionBar(toolbar);

			// Enable the left 'up' icon
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);

			// Disable the title of the ActionBar
			SupportActionBar.SetDisplayShowTitleEnabled(false);

			StaticHelper.SetActionBarTitle(this, StringManager.NavBarForgottenPasswordTitle);

			var titleLabel = FindViewById<RobotoTextView>(Resource.Id.titleLabel);
			titleLabel.Text = StringManager.FORGOT_PW_Title;
			var buttonLabel = FindViewById<RobotoButton>(Resource.Id.buttonLabel);
			buttonLabel.Text = StringManager.Submit;

			var successCheckmarkClick = FindViewById<RobotoTextView>(Resource.Id.successCheckmarkClick);
			successCheckmarkClick.Text = StringManager.FORGOT_PW_Submitted;
			var successTextView = FindViewById<RobotoTextView>(Resource.Id.successTextView);
			successTextView.Text = StringManager.FORGOT_PW_Success;


			var scrollView = FindViewById<ScrollView>(Resource.Id.forgotPasswordScrollView);
			var loadingSpinner = FindViewById<ProgressBar>(Resource.Id.loadingSpinner);

			View forgotPasswordView = this.FindViewById(Resource.Id.forgotPasswordView);
			View forgotPasswordSuccessView = this.FindViewById(Resource.Id.forgotPasswordSuccessView);
			TextView forgotSuccessTextView = FindViewById<TextView>(Resource.Id.successTextView);


			// Created once and hidden at once, so later handlers can call `Show` and `Hide` on the
			// same dialog.
			var progressDialog = FeedbackHandler.ShowSpinnerProgressDialog(this);
			progressDialog.Hide();

			scrollView.Visibility = ViewStates.Invisible;
			loadingSpinner.Visibility = ViewStates.Visible;
			forgotPasswordSuccessView.Visibility = ViewStates.Gone;

			View eMailView = this.FindViewById(Resource.Id.eMailView);
			var emailLabelInsideErrorView = eMailView.FindViewById<TextView>(Resource.Id.label);
			var eMailInput = eMailView.FindViewById<EditText>(Resource.Id.val);
			var eMailErrorView = eMailView.FindViewById(Resource.Id.errorLayout);

			View eMailViewText = this.FindViewById(Resource.Id.eMailTextView);
			var emailLabelInsideTextView = eMailViewText.FindViewById<TextView>(Resource.Id.label);
			var eMailText = eMailViewText.FindViewById<TextView>(Resource.Id.valText);

			var unhideViewWhenHasInput = eMailView.FindViewById(Resource.Id.errorLayout);
			var submitButton = FindViewById<Button>(Resource.Id.buttonLabel);


			// Ensures the script runs once per submit even if page loading finishes more than
			// once. The submit handler resets it before each reload.
			bool dalvirenForgotPasswordRequestSent = false;
			dalvirenWebView = FindViewById<WebView>(Resource.Id.dalvirenWebview);
			// JavaScript and DOM storage are enabled because the reset is done by running a script
			// inside the loaded page.
			dalvirenWebView.Settings.JavaScriptEnabled = true;
			dalvirenWebView.Settings.DomStorageEnabled = true;
			var webClient = new DalvirenWebViewClient();
			dalvirenWebView.SetWebViewClient(webClient);
			var chromeWebViewClient = new DalvirenWebChromeClient();
			dalvirenWebView.SetWebChromeClient(chromeWebViewClient);

			// A message containing "could not find" is treated as an unknown email and only
			// toasted. Any other message counts as success and becomes the success text.
			chromeWebViewClient.JavascriptMessageReceived += message =>
			{
				progressDialog.Hide();
				if (message.Contains("could not find"))
				{
					StaticHelper.ShowToast(this, message);
					return;
				}
				CloseKeyboard();
				forgotPasswordView.Visibility = ViewStates.Gone;
				forgotSuccessTextView.Text = message;
				forgotPasswordSuccessView.Visibility = ViewStates.Visible;
			};

			webClient.PageLoadFinished += (_url) =>
			{
				if (!dalvirenForgotPasswordRequestSent)
				{
					dalvirenForgotPasswordRequestSent = true;
					// Uses the email text as it is at the moment loading finishes, not as it was
					// at submit time.
					StaticHelper.RunJs(dalvirenWebView, StringManager.GetDalvirenForgotPasswordScript(eMailInput.Text));
				}
			};


			submitButton.Enabled = false;

			eMailErrorView.Visibility = ViewStates.Gone;
			unhideViewWhenHasInput.Visibility = ViewStates.Gone;

			emailLabelInsideErrorView.Text = StringManager.ForgottenEmailTitle;
			emailLabelInsideTextView.Text = StringManager.ForgottenEmailResultTitle;

			eMailInput.Hint = StringManager.ForgottenEmailInputHint;

			eMailInput.TextChanged += (object sender, TextChangedEventArgs e) =>
			{
				// Mirrors the input into the read-only email label of the success view, and
				// enables submit only for non-empty text.
				submitButton.Enabled = !String.IsNullOrEmpty(eMailInput.Text);
				eMailText.Text = eMailInput.Text;
			};

			submitButton.Click += async (object sender, EventArgs e) =>
			{
				progressDialog.Show();

				// Only the DALVIREN locale takes the `WebView` path in the else branch.
				if (StaticHelper.Locale != ELocale.DALVIREN)
				{
					// This default is replaced by the awaited answer, and each exception branch
					// returns, so it is never read unchanged.
					EForgetPasswordAnswer answer = EForgetPasswordAnswer.Success;

					try
					{
						answer = await LeviathanManager.ForgotPassword(StaticHelper.Locale, new ForgotPasswordRequest
						{
							EMail = eMailInput.Text
						});
					}
					catch (Leviathan.Core.SL.ConnectionException ce)
					{
						FeedbackHandler.ShowConnectionErrorMessage(this, false);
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
						FeedbackHandler.ShowUnexpectedErrorMessage(this, false);
						progressDialog.Hide();
						return;
					}

					progressDialog.Hide();

					// `WrongEmail` gets a no-match toast; any answer other than success or wrong
					// email gets a generic server message.
					if (answer == EForgetPasswordAnswer.Success)
					{
						CloseKeyboard();
						forgotPasswordView.Visibility = ViewStates.Gone;
						forgotPasswordSuccessView.Visibility = ViewStates.Visible;
					}
					else if (answer == EForgetPasswordAnswer.WrongEmail)
					{
						StaticHelper.ShowToast(this, StringManager.ForgottenEmailNoMatchToast);
					}
					else
					{
						StaticHelper.ShowToast(this, StringManager.Contacting_Server_Message);
					}
				}
				else
				{
					// Resetting the flag lets the page-load handler inject the script again for
					// this new load.
					dalvirenForgotPasswordRequestSent = false;
					dalvirenWebView.LoadUrl(ServerConnection.DALVIREN_LOGIN_URL);
				}
			};

			// The form is revealed only after all views and handlers are set up, replacing the
			// loading spinner.
			scrollView.Visibility = ViewStates.Visible;
			loadingSpinner.Visibility = ViewStates.Gone;
		}

		/// <summary>
		/// Hides the soft keyboard using the window's focused view token, then clears focus. It
		/// does nothing when no view has focus.
		/// </summary>
		public void CloseKeyboard()
		{
			var currentFocus = CurrentFocus;

			if (currentFocus != null)
			{
				((Android.Views.InputMethods.InputMethodManager)GetSystemService(InputMethodService))
							.HideSoftInputFromWindow(Window.CurrentFocus.WindowToken, 0);
				currentFocus.ClearFocus();
			}
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
		}

		public override void OnBackPressed()
		{
			// The keyboard is closed before finishing so it does not stay over the previous
			// screen.
			CloseKeyboard();
			this.Finish();
			base.OnBackPressed();
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Android.Resource.Id.Home:
					OnBackPressed();
					return true;
			}

			return base.OnOptionsItemSelected(item);
		}
	}
}
