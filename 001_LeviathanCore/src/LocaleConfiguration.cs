/*
 * Exposes locale-dependent UI and map settings through one shared instance, which forwards each
 * read to one of four fixed variant classes chosen by ELocale. The instance starts as UK, and
 * SetLocale swaps it for a new one. A reference kept from before SetLocale therefore still returns
 * the old locale's values, so reads should go through Get. Apart from the big-logo flag, every
 * property is a plain pass-through to the chosen variant.
 */
using Leviathan.Core.BL.Managers;

namespace Leviathan.Core
{
	public class LocaleConfiguration : ILocaleConfiguration
	{
		/// <summary>
		/// Created during type initialization, so UK applies until SetLocale is first called.
		/// </summary>
		private static LocaleConfiguration _instance = new LocaleConfiguration(ELocale.UK);

		public static LocaleConfiguration Get => _instance;

		/// <summary>
		/// Fixed once in the constructor; the wrapper adds no caching, so each property read goes
		/// through to the variant.
		/// </summary>
		private readonly ILocaleConfiguration Configuration;

		/// <summary>
		/// Builds a fresh wrapper rather than changing the current one, so values read from Get
		/// change only once this has run.
		/// </summary>
		public static void SetLocale(ELocale locale)
		{
			_instance = new LocaleConfiguration(locale);
		}

		public LocaleConfiguration(ELocale locale)
		{
			// Each listed ELocale maps to exactly one variant; for example, ELocale.NY gives
			// NYLocaleConfiguration, whose CurrentLocationRadius is 15.
			switch (locale)
			{
				case ELocale.US:
					Configuration = new USLocaleConfiguration();
					break;
				case ELocale.UK:
					Configuration = new UKLocaleConfiguration();
					break;
				case ELocale.NY:
					Configuration = new NYLocaleConfiguration();
					break;
				case ELocale.DALVIREN:
					Configuration = new DALVIRENLocaleConfiguration();
					break;
				default:
					break;
			}
		}

        /// <summary>
        /// True under the default UK locale, and UK is the only variant where it is true.
        /// </summary>
        public bool CanShowSignupButton => Configuration.CanShowSignupButton;

        public bool CanShowForgotPasswordButton => Configuration.CanShowForgotPasswordButton;

        public string UsernameKey => Configuration.UsernameKey;

        public bool CanShowSecretId => Configuration.CanShowSecretId;

        public bool CanShowAuditControls => Configuration.CanShowAuditControls;

        public bool CanShowUserProfileButton => Configuration.CanShowUserProfileButton;

        public bool CanShowCustomerSupportButton => Configuration.CanShowCustomerSupportButton;

        public bool CanShowPushNotificationSwitch => Configuration.CanShowPushNotificationSwitch;

        public bool CanShowAreas => Configuration.CanShowAreas;

        /// <summary>
        /// CanEditAreas is not one of the flags the big-logo check below tests.
        /// </summary>
        public bool CanEditAreas => Configuration.CanEditAreas;

        /// <summary>
        /// The big drawer logo is shown only when none of the four drawer items is shown. With the
        /// values here, only DALVIREN has all four off, so only it gets the big logo.
        /// </summary>
        public bool ShouldShowBigLogoInDrawer => !Configuration.CanShowPushNotificationSwitch
                    && !Configuration.CanShowUserProfileButton
                    && !Configuration.CanShowCustomerSupportButton
                    && !Configuration.CanShowAreas;

        public bool CanReleaseJob => Configuration.CanReleaseJob;

        public bool ShouldHaveAccreditation => Configuration.ShouldHaveAccreditation;

        /// <summary>
        /// Worked example: under the default UK locale these three give 52.820, -1.600 and 15;
        /// after SetLocale(ELocale.US) they give 39.820, -98.570 and 3.
        /// </summary>
        public double DefaultMapLatitude => Configuration.DefaultMapLatitude;

        public double DefaultMapLongitude => Configuration.DefaultMapLongitude;

        public int DefaultMapZoomLevel => Configuration.DefaultMapZoomLevel;

        public bool ShouldShowJobDesriptionOnDetails => Configuration.ShouldShowJobDesriptionOnDetails;

        public bool ShouldShowWebScriptLink => Configuration.ShouldShowWebScriptLink;

        public bool ShouldShowDoNotEmail => Configuration.ShouldShowDoNotEmail;

        public bool ShouldShowUserIdOnProfile => Configuration.ShouldShowUserIdOnProfile;

        public bool ShouldShowCountryOnProfile => Configuration.ShouldShowCountryOnProfile;

        public bool ShouldShowPhoneOnProfile => Configuration.ShouldShowPhoneOnProfile;

        public bool ShouldShowAlternateMailPhoneOnProfile => Configuration.ShouldShowAlternateMailPhoneOnProfile;

        public int DefaultCountryCode => Configuration.DefaultCountryCode;

        public bool ShouldShowCancelandReschedule => Configuration.ShouldShowCancelandReschedule;

        public bool ShouldSendLatLongOnCreateArea => Configuration.ShouldSendLatLongOnCreateArea;

        public int CurrentLocationRadius => Configuration.CurrentLocationRadius;

        public bool ShouldShowJobIdOnDetails => Configuration.ShouldShowJobIdOnDetails;

        public bool ShouldShowJobTypeOnDetails => Configuration.ShouldShowJobTypeOnDetails;

        public bool ShouldShowSiteIdOnDetails => Configuration.ShouldShowSiteIdOnDetails;

        public bool ShouldShowDescriptionOnList => Configuration.ShouldShowDescriptionOnList;

        public bool ShouldShowGeofencingWarning => Configuration.ShouldShowGeofencingWarning;

        public bool ShouldShowGeofencingIcon => Configuration.ShouldShowGeofencingIcon;
    }
}
