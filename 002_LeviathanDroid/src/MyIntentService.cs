/*
 * Handles push intents on an IntentService worker. RunIntentInService takes a shared partial wake
 * lock and starts the service with the incoming intent. OnHandleIntent dispatches on the action:
 * it stores a registration id or posts a notification for a received message. It releases the lock
 * in a finally block. Registration ids and a dump of the last message's extras are kept in the
 * default shared preferences.
 */
using System;
using System.Text;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Preferences;
using Android.Util;
using Leviathan.Core;
using Leviathan.Core.BL.Managers;

namespace Leviathan.Droid
{
    [Service]
    public class MyIntentService : IntentService
    {
        /// <summary>
        /// Shared by every call and created lazily under LOCK; each Acquire in RunIntentInService
        /// is matched by one Release at the end of OnHandleIntent.
        /// </summary>
        static PowerManager.WakeLock sWakeLock;
        static object LOCK = new object();
        const string TAG = "GCMBaseIntentService";
        
        /// <summary>
        /// Takes the lock before the service starts so the device stays awake until the intent is
        /// handled. It then retargets the intent to this service, keeping its action and extras.
        /// </summary>
        public static void RunIntentInService(Context context, Intent intent)
        {
            lock (LOCK)
            {
                if (sWakeLock == null)
                {
                    // This is called from BroadcastReceiver, there is no init.
                    var pm = PowerManager.FromContext(context);
                    sWakeLock = pm.NewWakeLock(WakeLockFlags.Partial, "LeviathanWakeLock");
                }
            }

            // Only creation is guarded by LOCK, so two first callers cannot each create a separate
            // wake lock.
            sWakeLock.Acquire();
            intent.SetClass(context, typeof(MyIntentService));
            context.StartService(intent);
        }

        /// <summary>
        /// Runs on the IntentService worker thread, one intent at a time. Actions other than the
        /// two checked here, such as the boot broadcast forwarded by PushBootReceiver, do nothing
        /// except release the wake lock.
        /// </summary>
        protected override void OnHandleIntent(Intent intent)
        {
            try
            {
                Context context = this.ApplicationContext;
                string action = intent.Action;

                Console.WriteLine("Handling intent action is : " + action);

                if (action.Equals("com.google.android.c2dm.intent.REGISTRATION"))
                {
                    HandleRegistration(context, intent);
                }
                else if (action.Equals("com.google.android.c2dm.intent.RECEIVE"))
                {
                    string message = intent.GetStringExtra("message_type");

                    // A message_type extra marks a service notice rather than a payload; only
                    // deleted_messages is recognised, and its total_deleted count is just logged.
                    if (message != null)
                    {
                        if (message.Equals("deleted_messages"))
                        {
                            string total = intent.GetStringExtra("total_deleted");

                            if (!string.IsNullOrEmpty(total))
                            {
                                int count = 0;

                                if (Int32.TryParse(total, out count))
                                {
                                    Android.Util.Log.Verbose(TAG, "Received deleted messages notification: " + count);
                                }
                                else
                                {
                                    Android.Util.Log.Error(TAG, "GCM returned invalid number of deleted messages: " + total);
                                }
                            }


                        }
                        else
                            Android.Util.Log.Error(TAG, "Received unknown special message: " + message);
                    }
                    else
                    {
                        // No message_type means an ordinary message, which is stored and shown.
                        HandleMessage(context, intent);
                    }
                }
            }
            finally
            {
                // Release the power lock, so phone can get back to sleep.
                // The lock is reference counted by default, so multiple 
                // messages are ok.

                // If OnMessage() needs to spawn a thread or do something else,
                // it should use it's own lock.
                lock (LOCK)
                {
                    // Sanity check for null as this is a public method
                    if (sWakeLock != null)
                        sWakeLock.Release();
                }

            }
        }

        void HandleRegistration(Context context, Intent intent)
        {
            // A registration intent without registration_id leaves the stored id unchanged.
            string registrationId = intent.GetStringExtra("registration_id");

            if (registrationId != null)
            {
                var prefs = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);

                var prefEditor = prefs.Edit();
                // Commit writes synchronously on this worker thread before returning.
                prefEditor.PutString(LeviathanManager.DEVICE_NOTIFICATON_ID_KEY, registrationId);
                prefEditor.Commit();
            }
        }

        /// <summary>
        /// Saves every extra as key=value lines under last_msg, replacing the previous dump, then
        /// shows the alert extra as notification text.
        /// </summary>
        void HandleMessage(Context context, Intent intent)
        {
            StringBuilder builder = new StringBuilder();

            if (intent != null && intent.Extras != null)
            {
                foreach (string key in intent.Extras.KeySet())
                {
                    builder.AppendLine(key + "=" + intent.Extras.Get(key).ToString());
                }
            }

            var prefEditor = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).Edit();
            prefEditor.PutString("last_msg", builder.ToString());
            prefEditor.Commit();

            string message = intent.GetStringExtra("alert");

            CreateNotification("ZALMENIX-Shop", message);
        }

        /// <summary>
        /// Posts a notification that opens MainActivity when tapped and then removes itself. Notify
        /// uses the fixed id 0, so each new message replaces a notification still showing instead
        /// of stacking.
        /// </summary>
        void CreateNotification(string title, string desc)
        {
            //Create notification
            var notificationManager = GetSystemService(Context.NotificationService) as NotificationManager;

            //Create an intent to show UI
            var uiIntent = new Intent(this, typeof(MainActivity));

            //Create the PendingIntent
            var pendingIntent = PendingIntent.GetActivity(this, 0, uiIntent, 0);

            //Create the notification and set the floowing properties:
            var notification = new Notification.Builder(this)
                .SetContentTitle(title)
                .SetContentText(desc)
                .SetSmallIcon(Resource.Drawable.transparanticon18)
                .SetDefaults(NotificationDefaults.All)
                .SetStyle(new Notification.BigTextStyle().BigText(desc))
                .SetContentIntent(pendingIntent)
                .SetAutoCancel(true)
                .Build();

            //Display the notification
            notificationManager.Notify(0, notification);
        }
    }
}
