// Stand-in for Xamarin.Insights: a crash and event reporter that keeps what it is told in memory.
using System;
using System.Collections.Generic;

namespace Xamarin
{
    public static class Insights
    {
        public enum Severity { Warning, Error }

        public static bool IsInitialized { get; private set; }
        public static string ApiKey { get; private set; }
        public static string UserId { get; private set; }
        public static readonly List<string> Tracked = new List<string>();
        public static readonly List<Exception> Reported = new List<Exception>();

        public static void Initialize(string apiKey, bool blockOnStartupCrashReporting = true)
        {
            ApiKey = apiKey;
            IsInitialized = true;
        }

        public static void Identify(string uid, IDictionary<string, string> table)
        {
            UserId = uid;
        }

        /// <summary>
        /// Only the identifier is kept; the table is dropped here, where Xamarin Insights sends it
        /// with the event.
        /// </summary>
        public static void Track(string trackIdentifier, IDictionary<string, string> table)
        {
            Tracked.Add(trackIdentifier);
        }

        public static void Track(string trackIdentifier, string key, string value)
        {
            Tracked.Add(trackIdentifier);
        }

        public static void Report(Exception exception, Severity warningLevel)
        {
            Reported.Add(exception);
        }

        public static void Report(Exception exception, string key, string value, Severity warningLevel)
        {
            Reported.Add(exception);
        }
    }
}
