/*
 * Read-only application settings: a base API URL and a second base URL, crash reporting keys for
 * each platform, an analytics tracking ID, a storage SAS URL, a Facebook app ID and the AVEnabled
 * flag.
 */
using Leviathan.Core.SL;

namespace Leviathan.Core
{
    public interface IAppConfiguration
    {
        string Base_Api_Url { get; }
        string Android_Crash_Reporting_Key { get; }
        string iOS_Crash_Reporting_Key { get; }
        string Windows_Crash_Reporting_Key { get; }
        string GoogleAnalytics_TrackingID { get; }
        string AzureSASUrl { get; }
        bool AVEnabled { get; }
        string FacebookAppId{ get; }
        string DalvirenBaseUrl { get; }

    }
}
