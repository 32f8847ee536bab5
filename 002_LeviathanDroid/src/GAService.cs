/*
 * Keeps one lazily created analytics service that wraps a single Google Analytics tracker for the
 * configured tracking ID and sends screen views and events through it. GetGASInstance creates the
 * service and runs Initialize once; the analytics instance and tracker live in static fields
 * shared across the process. Both tracking methods call Initialize again when the instance or
 * tracker is missing or not initialized, and only then build and send the hit.
 */
namespace Leviathan.Droid
{
    using System;

    using Android.App;

    using Android.Gms.Analytics;
    using Android.Gms.Analytics.HitBuilders;

    using Leviathan.Core.BL.Managers;

    public class GAService
    {
        /// <summary>
        /// Read from the app configuration when an instance is created; Initialize creates the
        /// tracker with it.
        /// </summary>
        public string TrackingId = Core.AppConfiguration.Get.GoogleAnalytics_TrackingID;

        private static GoogleAnalytics GAInstance;
        private static Tracker GATracker;
        private static GAService thisRef;

        public static GAService GetGASInstance()
        {

            // Only the first call creates and initializes the service; later calls return the same
            // object.
            if (thisRef == null)
            {
                thisRef = new GAService();
                thisRef.Initialize();
            }
            return thisRef;
        }

        public void Initialize()
        {
            GAInstance = GoogleAnalytics.GetInstance(Application.Context);
            // Queued hits are dispatched every 10 seconds.
            GAInstance.SetLocalDispatchPeriod(10);

            GATracker = GAInstance.NewTracker(this.TrackingId);
            // Automatic activity tracking is off, so screens are recorded only when Track_App_Page
            // is called.
            GATracker.EnableExceptionReporting(false);
            GATracker.EnableAdvertisingIdCollection(true);
            GATracker.EnableAutoActivityTracking(false);
        }

        public void Track_App_Page(string pageName)
        {
            if (GAInstance == null ||
                GATracker == null ||
                !GAInstance.IsInitialized)
            {
                this.Initialize();
            }

            // The screen name stays set on the tracker, so the screen view built next is
            // attributed to it.
            GATracker?.SetScreenName(pageName);

            // page view builder
            GATracker?.Send(new ScreenViewBuilder().Build());
        }

        public void Track_App_Event(AnalyticEvent _event)
        {
            if (GAInstance == null ||
                GATracker == null ||
                !GAInstance.IsInitialized)
            {
                this.Initialize();
            }

            EventBuilder eventBuilder = new EventBuilder();
            eventBuilder.SetCategory(_event.Category);
            eventBuilder.SetAction(_event.Action);
            
            // Label and value are optional; any that are unset are left off the hit.
            if(_event.Label != null)
            {
                eventBuilder.SetLabel(_event.Label);
            }

            if (_event.Value.HasValue)
            {
                eventBuilder.SetValue(_event.Value.Value);
            }

            GATracker?.Send(eventBuilder.Build());
        }
    }
}
