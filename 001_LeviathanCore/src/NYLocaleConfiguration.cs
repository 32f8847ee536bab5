/*
 * Fixed feature set for ELocale.NY; it shares the DALVIREN map defaults but turns on areas, the
 * secret id and the audit controls.
 */
namespace Leviathan.Core
{
	public class NYLocaleConfiguration : ILocaleConfiguration
	{
		/// <summary>
		/// Neither forgot-password nor sign-up is shown; UK shows both, and DALVIREN shows only
		/// forgot-password.
		/// </summary>
		public bool CanShowForgotPasswordButton => false;

		public bool CanShowSecretId => true;

		public bool CanShowSignupButton => false;

		public string UsernameKey => Leviathan.Core.BL.Managers.LeviathanManager.USERNAME_NY_KEY;

		public bool CanShowAuditControls => true;

		/// <summary>
		/// Profile on with push off keeps ShouldShowBigLogoInDrawer false here.
		/// </summary>
		public bool CanShowUserProfileButton { get { return true; } }
		public bool CanShowCustomerSupportButton { get { return false; } }
		public bool CanShowPushNotificationSwitch { get { return false; } }
		public bool CanShowAreas { get { return true; } }
		public bool CanEditAreas { get { return true; } }

		public bool CanReleaseJob => false;

		public bool ShouldHaveAccreditation => false;

		public double DefaultMapLatitude => 40.720;
		public double DefaultMapLongitude => -74.000;
		public int DefaultMapZoomLevel => 15;

		/// <summary>
		/// Several flags are on only in this variant: job description, web script link, user id,
		/// country, cancel and reschedule, lat-long on area creation, site id, and description on
		/// list.
		/// </summary>
		public bool ShouldShowJobDesriptionOnDetails => true;

		public bool ShouldShowWebScriptLink => true;

		public bool ShouldShowDoNotEmail => false;

		public bool ShouldShowUserIdOnProfile => true;

		public bool ShouldShowCountryOnProfile => true;

		public bool ShouldShowPhoneOnProfile => false;

		public bool ShouldShowAlternateMailPhoneOnProfile => false;

		public int DefaultCountryCode => 244;

		public bool ShouldShowCancelandReschedule => true;

		public bool ShouldSendLatLongOnCreateArea => true;

		/// <summary>
		/// Largest radius of all variants, against 1 for UK and US and 0 for DALVIREN.
		/// </summary>
		public int CurrentLocationRadius => 15;

		/// <summary>
		/// Job id and job type are off here but on in UK and US.
		/// </summary>
		public bool ShouldShowJobIdOnDetails => false;

		public bool ShouldShowJobTypeOnDetails => false;

		public bool ShouldShowSiteIdOnDetails => true;

		public bool ShouldShowDescriptionOnList => true;

		public bool ShouldShowGeofencingWarning => true;

		public bool ShouldShowGeofencingIcon => false;
	}
}
