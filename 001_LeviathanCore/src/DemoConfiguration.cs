/*
 * Supplies demo server settings as constants behind IAppConfiguration; AppConfiguration uses
 * LiveConfiguration, not this class.
 */
namespace Leviathan.Core
{
	public class DemoConfiguration : IAppConfiguration
	{
		public string Base_Api_Url
		{
			get
			{
				return "http://demo.api.example:8080/leviathan/demo/";
			}
		}

        /// <summary>
        /// The three crash reporting keys have no setter or initializer, so they return null.
        /// </summary>
        public string Android_Crash_Reporting_Key { get; }

        public string iOS_Crash_Reporting_Key { get; }

        public string Windows_Crash_Reporting_Key { get; }

		public string GoogleAnalytics_TrackingID => "YOUR_TEST_GA_TRACKING_ID";

		public string AzureSASUrl => "https://storage.example/uploads?YOUR_SAS_TOKEN";

		public bool AVEnabled => true;

		public string FacebookAppId => "YOUR_DEMO_FACEBOOK_APP_ID";

		public string DalvirenBaseUrl => "http://partner-portal.example/";
	}
}
