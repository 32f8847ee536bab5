/*
 * Static wrapper that forwards initialization, event tracking and error reports to the Xamarin
 * Insights library, so callers work through one class. Initialize should run before any Track or
 * Report call, and each of those passes its arguments straight to the matching Insights call.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Android.Content;

using Xamarin;

namespace Leviathan.Droid
{
    public static class HCAnalytics
    {
        public static void Initialize(string key, Context context)
        {
            Insights.Initialize(key, false);
        }

        public static void Identify(string uniqueID, string username, string value)
        {
        }

        /// <summary>
        /// Each dictionary entry is sent as a property of the named event.
        /// </summary>
        public static void Track(string trackIdentifier, IDictionary<string, string> table)
        {
            Insights.Track(trackIdentifier, table);
        }

        /// <summary>
        /// Sends a single key and value pair with the named event.
        /// </summary>
        public static void Track(string trackIdentifier, string key, string value)
        {
            Insights.Track(trackIdentifier, key, value);
        }

        public static void Report(Exception exception, IDictionary extraData, Insights.Severity warningLevel = Insights.Severity.Error)
        {
            Insights.Report(exception, Insights.Severity.Warning);
        }

        public static void Report(Exception exception, string key, string value, Insights.Severity warningLevel = Insights.Severity.Error)
        {
            // Key and value are attached to the report as extra data, together with the given
            // severity.
            Insights.Report(exception, key, value, warningLevel);
        }

        /// <summary>
        /// Both parameters are optional, so a bare call sends a report with Error severity.
        /// </summary>
        public static void Report(Exception exception = null, Insights.Severity warningLevel = Insights.Severity.Error)
        {
            Insights.Report(exception, warningLevel);
        }

    }
}
