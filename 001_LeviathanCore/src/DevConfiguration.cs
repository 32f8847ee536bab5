/*
 * Supplies dev server settings as constants behind IAppConfiguration, matching DemoConfiguration
 * except for the API URL and the Facebook app id.
 */
namespace Leviathan.Core
{
    public class DevConfiguration : IAppConfiguration
    {
        public string Base_Api_Url
        {
            get
            {
                return "http://dev.api.example:8080/leviathan/dev/";
            }
        }

        /// <summary>
        /// With no setter or initializer these keys stay null; AppConfiguration returns its own
        /// fixed keys instead of reading them.
        /// </summary>
        public string Android_Crash_Reporting_Key { get; }

        public string iOS_Crash_Reporting_Key { get; }

        public string Windows_Crash_Reporting_Key { get; }

        public string GoogleAnalytics_TrackingID => "YOUR_TEST_GA_TRACKING_ID";

        public string AzureSASUrl => "https://storage.example/uploads?YOUR_SAS_TOKEN";

		public bool AVEnabled => true;

		public string FacebookAppId => "YOUR_DEV_FACEBOOK_APP_ID";

		public string DalvirenBaseUrl => "http://partner-portal.example/";
	}
}
