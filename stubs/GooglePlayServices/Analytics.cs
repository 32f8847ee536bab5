// Stand-in for Google Play services Analytics: trackers that keep every hit sent to them instead of dispatching it.
using System.Collections.Generic;
using Android.Content;

namespace Android.Gms.Analytics
{
    public class GoogleAnalytics
    {
        static GoogleAnalytics instance;

        public static GoogleAnalytics GetInstance(Context context) => instance ??= new GoogleAnalytics { IsInitialized = true };

        public bool IsInitialized { get; private set; }
        public int LocalDispatchPeriod { get; private set; }
        public readonly List<Tracker> Trackers = new List<Tracker>();

        public void SetLocalDispatchPeriod(int seconds)
        {
            LocalDispatchPeriod = seconds;
        }

        public Tracker NewTracker(string trackingId)
        {
            var tracker = new Tracker(trackingId);
            Trackers.Add(tracker);
            return tracker;
        }
    }

    public class Tracker
    {
        internal Tracker(string trackingId)
        {
            TrackingId = trackingId;
        }

        public string TrackingId { get; }
        public bool ExceptionReporting { get; private set; }
        public bool AdvertisingIdCollection { get; private set; }
        public bool AutoActivityTracking { get; private set; }
        public string ScreenName { get; private set; }
        public readonly List<IDictionary<string, string>> Sent = new List<IDictionary<string, string>>();

        public void EnableExceptionReporting(bool enabled) => ExceptionReporting = enabled;
        public void EnableAdvertisingIdCollection(bool enabled) => AdvertisingIdCollection = enabled;
        public void EnableAutoActivityTracking(bool enabled) => AutoActivityTracking = enabled;
        public void SetScreenName(string screenName) => ScreenName = screenName;

        /// <summary>Each hit is kept with the screen name that was current when it was sent.</summary>
        public void Send(IDictionary<string, string> hit)
        {
            Sent.Add(new Dictionary<string, string>(hit) { ["screen"] = ScreenName });
        }
    }
}

namespace Android.Gms.Analytics.HitBuilders
{
    public class ScreenViewBuilder
    {
        /// <summary>
        /// The hit's keys here are plain names ("type", and in EventBuilder "category", "action",
        /// "label", "value"), unlike the real HitBuilders, whose maps use Measurement Protocol
        /// parameters such as "&amp;t", "&amp;ec" and "&amp;ea".
        /// </summary>
        public IDictionary<string, string> Build() => new Dictionary<string, string> { ["type"] = "screenview" };
    }

    public class EventBuilder
    {
        readonly Dictionary<string, string> hit = new Dictionary<string, string> { ["type"] = "event" };

        public EventBuilder SetCategory(string category) { hit["category"] = category; return this; }
        public EventBuilder SetAction(string action) { hit["action"] = action; return this; }
        public EventBuilder SetLabel(string label) { hit["label"] = label; return this; }
        public EventBuilder SetValue(long value) { hit["value"] = value.ToString(); return this; }
        public IDictionary<string, string> Build() => new Dictionary<string, string>(hit);
    }
}
