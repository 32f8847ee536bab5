/*
 * One of four fixed feature sets that LocaleConfiguration picks by ELocale; every member is a
 * constant, so the class holds no state.
 */
namespace Leviathan.Core
{
	/// <summary>
	/// DALVIREN variant: everything is off except password reset, so with all four drawer items off
	/// the drawer shows the big logo.
	/// </summary>
	public class DALVIRENLocaleConfiguration : ILocaleConfiguration
	{
		public bool CanShowForgotPasswordButton => true;

		public bool CanShowSecretId => false;

		public bool CanShowSignupButton => false;

		/// <summary>
		/// Each variant points at a different username key constant on LeviathanManager.
		/// </summary>
		public string UsernameKey => Leviathan.Core.BL.Managers.LeviathanManager.USERNAME_DALVIREN_KEY;

		public bool CanShowAuditControls => false;

		public bool CanShowUserProfileButton { get { return false; } }
		public bool CanShowCustomerSupportButton { get { return false; } }
		public bool CanShowPushNotificationSwitch { get { return false; } }
		public bool CanShowAreas { get { return false; } }
		/// <summary>
		/// CanEditAreas plays no part in the big-logo check in LocaleConfiguration.
		/// </summary>
		public bool CanEditAreas { get { return false; } }

		/// <summary>
		/// CanReleaseJob and ShouldHaveAccreditation are on only in UK.
		/// </summary>
		public bool CanReleaseJob => false;

		public bool ShouldHaveAccreditation => false;

		/// <summary>
		/// Same map centre and zoom as NY; UK also uses zoom 15, and US uses 3.
		/// </summary>
		public double DefaultMapLatitude => 40.720;
		public double DefaultMapLongitude => -74.000;
		public int DefaultMapZoomLevel => 15;

		public bool ShouldShowJobDesriptionOnDetails => false;

		public bool ShouldShowWebScriptLink => false;

		public bool ShouldShowDoNotEmail => false;

		public bool ShouldShowUserIdOnProfile => false;

		public bool ShouldShowCountryOnProfile => false;

		public bool ShouldShowPhoneOnProfile => false;

		public bool ShouldShowAlternateMailPhoneOnProfile => false;

		public int DefaultCountryCode => 0;

		public bool ShouldShowCancelandReschedule => false;

		public bool ShouldSendLatLongOnCreateArea => false;

		public int CurrentLocationRadius => 0;

		public bool ShouldShowJobIdOnDetails => false;

		public bool ShouldShowJobTypeOnDetails => false;

		public bool ShouldShowSiteIdOnDetails => false;

		public bool ShouldShowDescriptionOnList => false;

		/// <summary>
		/// Both geofencing flags are off only here; NY and UK show the warning, and US shows the
		/// icon.
		/// </summary>
		public bool ShouldShowGeofencingWarning => false;

		public bool ShouldShowGeofencingIcon => false;
	}
}
