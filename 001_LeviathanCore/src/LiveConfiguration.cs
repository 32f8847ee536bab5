/*
 * Supplies the live server settings that AppConfiguration always wraps; of the three server
 * classes, only this one gives an HTTPS API URL.
 */
namespace Leviathan.Core
{
    public class LiveConfiguration : IAppConfiguration
    {
        public string Base_Api_Url
        {
            get
            {
                return "https://api.example/live/";
            }
        }

        /// <summary>
        /// Never assigned, so null; AppConfiguration returns its own keys instead.
        /// </summary>
        public string Android_Crash_Reporting_Key { get; }

        public string iOS_Crash_Reporting_Key { get; }

        public string Windows_Crash_Reporting_Key { get; }

		/// <summary>
		/// AppConfiguration passes this tracking id through with no environment override.
		/// </summary>
		public string GoogleAnalytics_TrackingID => "YOUR_LIVE_GA_TRACKING_ID";

		public string AzureSASUrl => "https://storage.example/uploads?YOUR_SAS_TOKEN";

		public bool AVEnabled => true;

		public string FacebookAppId => "YOUR_LIVE_FACEBOOK_APP_ID";

		/// <summary>
		/// Same partner host as dev and demo, over HTTPS.
		/// </summary>
		public string DalvirenBaseUrl => "https://partner-portal.example/";
	}
}
