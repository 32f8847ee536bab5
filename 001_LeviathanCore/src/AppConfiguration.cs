/*
 * Serves app settings through one shared instance that always reads from LiveConfiguration, except
 * that three URLs can be overridden by environment variables. The crash reporting keys are fixed
 * here rather than taken from LiveConfiguration.
 */
namespace Leviathan.Core
{
	public class AppConfiguration : IAppConfiguration
	{
		private static readonly AppConfiguration _instance = new AppConfiguration();

		public static AppConfiguration Get => _instance;

		private readonly IAppConfiguration Configuration;

		public AppConfiguration()
		{
            Configuration = new LiveConfiguration();
		}

		/// <summary>
		/// The variable is read on every access, so a value set after start-up takes effect on the
		/// next read; when it is unset the call gives null and the live value is used.
		/// </summary>
		public string Base_Api_Url => System.Environment.GetEnvironmentVariable("LEVIATHAN_API_URL") ?? Configuration.Base_Api_Url;

		public string Android_Crash_Reporting_Key => "YOUR_ANDROID_CRASH_REPORTING_KEY";

		public string iOS_Crash_Reporting_Key => "YOUR_IOS_CRASH_REPORTING_KEY";

		public string Windows_Crash_Reporting_Key => "YOUR_WINDOWS_CRASH_REPORTING_KEY";

		public string GoogleAnalytics_TrackingID => Configuration.GoogleAnalytics_TrackingID;

		public string AzureSASUrl => System.Environment.GetEnvironmentVariable("LEVIATHAN_AZURE_SAS_URL") ?? Configuration.AzureSASUrl;

		public bool AVEnabled => Configuration.AVEnabled;

		public string FacebookAppId => Configuration.FacebookAppId;

		public string DalvirenBaseUrl => System.Environment.GetEnvironmentVariable("LEVIATHAN_PORTAL_URL") ?? Configuration.DalvirenBaseUrl;
	}
}
