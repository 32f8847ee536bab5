/*
 * Read-only settings for each locale: flags that show or hide screens and controls, the default
 * map position and zoom, a default country code, a location radius and a username key. Every
 * member is a getter only, so each implementing class fixes its own values and callers can only
 * read them. Showing and editing areas are separate flags, so areas can be visible yet read-only.
 */
namespace Leviathan.Core
{
    public interface ILocaleConfiguration
    {
        string UsernameKey { get; }
        bool CanShowSignupButton { get; }
        bool CanShowForgotPasswordButton { get; }
        bool CanShowSecretId { get; }
        bool CanShowAuditControls { get; }
        bool CanShowUserProfileButton { get; }
        bool CanShowCustomerSupportButton { get; }
        bool CanShowPushNotificationSwitch { get; }
        bool CanShowAreas { get; }
        bool CanEditAreas { get; }
        bool CanReleaseJob { get; }
        bool ShouldHaveAccreditation { get; }
        /// <summary>
        /// Latitude and longitude are doubles that, together with DefaultMapZoomLevel, set the
        /// map's starting view.
        /// </summary>
        double DefaultMapLatitude { get; }
        double DefaultMapLongitude { get; }
        int DefaultMapZoomLevel { get; }
        bool ShouldShowJobDesriptionOnDetails { get; }
        bool ShouldShowWebScriptLink { get; }
        bool ShouldShowDoNotEmail { get; }
        bool ShouldShowUserIdOnProfile { get; }
        bool ShouldShowCountryOnProfile { get; }
        bool ShouldShowPhoneOnProfile { get; }
        bool ShouldShowAlternateMailPhoneOnProfile { get; }
        int DefaultCountryCode { get; }
        bool ShouldShowCancelandReschedule { get; }
        bool ShouldSendLatLongOnCreateArea { get; }
        int CurrentLocationRadius { get; }
        bool ShouldShowJobIdOnDetails { get; }
        bool ShouldShowJobTypeOnDetails { get; }
        bool ShouldShowSiteIdOnDetails { get; }
        bool ShouldShowDescriptionOnList { get; }
        bool ShouldShowGeofencingWarning { get; }
        bool ShouldShowGeofencingIcon { get; }
    }
}
