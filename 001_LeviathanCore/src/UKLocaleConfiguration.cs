/*
 * Fixed feature set for ELocale.UK, which is also the locale LocaleConfiguration starts with; it
 * turns on every drawer item and is the only variant with sign-up, job release and accreditation.
 */
namespace Leviathan.Core
{
	public class UKLocaleConfiguration : ILocaleConfiguration
	{
		public bool CanShowForgotPasswordButton => true;

		public bool CanShowSecretId => true;

		public bool CanShowSignupButton => true;

		public string UsernameKey => Leviathan.Core.BL.Managers.LeviathanManager.USERNAME_UK_KEY;

		public bool CanShowAuditControls => true;

		/// <summary>
		/// All four drawer items are on, so ShouldShowBigLogoInDrawer is false under UK.
		/// </summary>
		public bool CanShowUserProfileButton { get { return true; } }
		public bool CanShowCustomerSupportButton { get { return true; } }
		public bool CanShowPushNotificationSwitch { get { return true; } }
		public bool CanShowAreas { get { return true; } }
		public bool CanEditAreas { get { return true; } }

		public bool CanReleaseJob => true;

		public bool ShouldHaveAccreditation => true;

		/// <summary>
		/// Zoom 15 matches NY and DALVIREN; only US uses 3.
		/// </summary>
		public double DefaultMapLatitude => 52.820;
		public double DefaultMapLongitude => -1.600;
		public int DefaultMapZoomLevel => 15;

		public bool ShouldShowJobDesriptionOnDetails => false;

		public bool ShouldShowWebScriptLink => false;

		/// <summary>
		/// Do-not-email, phone and alternate mail and phone on the profile are shown only in UK.
		/// </summary>
		public bool ShouldShowDoNotEmail => true;

		public bool ShouldShowUserIdOnProfile => false;

		public bool ShouldShowCountryOnProfile => false;

		public bool ShouldShowPhoneOnProfile => true;

		public bool ShouldShowAlternateMailPhoneOnProfile => true;

		/// <summary>
		/// Compared with 0 in the US and DALVIREN variants and 244 in NY.
		/// </summary>
		public int DefaultCountryCode => 1;

		public bool ShouldShowCancelandReschedule => false;

		public bool ShouldSendLatLongOnCreateArea => false;

		public int CurrentLocationRadius => 1;

		public bool ShouldShowJobIdOnDetails => true;

		public bool ShouldShowJobTypeOnDetails => true;

		public bool ShouldShowSiteIdOnDetails => false;

		public bool ShouldShowDescriptionOnList => false;

		/// <summary>
		/// The geofencing warning is shown as in NY, while the icon stays off, as in every variant
		/// but US.
		/// </summary>
		public bool ShouldShowGeofencingWarning => true;

		public bool ShouldShowGeofencingIcon => false;
	}
}
