/*
 * Fixed feature set for ELocale.US; it hides most login, drawer and profile features but keeps the
 * push notification switch, so unlike DALVIREN it does not get the big drawer logo.
 */
namespace Leviathan.Core
{
	public class USLocaleConfiguration : ILocaleConfiguration
	{
		public bool CanShowForgotPasswordButton => false;

		public bool CanShowSecretId => false;

		public bool CanShowSignupButton => false;

		public string UsernameKey => Leviathan.Core.BL.Managers.LeviathanManager.USERNAME_US_KEY;

		public bool CanShowAuditControls => false;

		public bool CanShowUserProfileButton { get { return false; } }
		public bool CanShowCustomerSupportButton { get { return false; } }
		/// <summary>
		/// The only drawer item on here; with it true, the big-logo check in LocaleConfiguration
		/// yields false.
		/// </summary>
		public bool CanShowPushNotificationSwitch { get { return true; } }
		public bool CanShowAreas { get { return false; } }
		public bool CanEditAreas { get { return false; } }

		public bool CanReleaseJob => false;

		public bool ShouldHaveAccreditation => false;

		public double DefaultMapLatitude => 39.820;
		public double DefaultMapLongitude => -98.570;
		/// <summary>
		/// Zoom 3, against 15 in the other three variants.
		/// </summary>
		public int DefaultMapZoomLevel => 3;

		public bool ShouldShowJobDesriptionOnDetails => false;

		public bool ShouldShowWebScriptLink => false;

		public bool ShouldShowDoNotEmail => false;

		public bool ShouldShowUserIdOnProfile => false;

		public bool ShouldShowCountryOnProfile => false;

		public bool ShouldShowPhoneOnProfile => false;

		public bool ShouldShowAlternateMailPhoneOnProfile => false;

		/// <summary>
		/// Set to 0 here, as in DALVIREN, where UK uses 1 and NY uses 244.
		/// </summary>
		public int DefaultCountryCode => 0;

		public bool ShouldShowCancelandReschedule => false;

		public bool ShouldSendLatLongOnCreateArea => false;

		public int CurrentLocationRadius => 1;

		/// <summary>
		/// Job id and job type on details match UK, the only other variant showing them.
		/// </summary>
		public bool ShouldShowJobIdOnDetails => true;

		public bool ShouldShowJobTypeOnDetails => true;

		public bool ShouldShowSiteIdOnDetails => false;

		public bool ShouldShowDescriptionOnList => false;

		/// <summary>
		/// Geofencing is the reverse of UK and NY: no warning, but the icon, which only US shows.
		/// </summary>
		public bool ShouldShowGeofencingWarning => false;

		public bool ShouldShowGeofencingIcon => true;
	}
}
