/*
 * Forwards the boot-completed broadcast to MyIntentService through its wake-lock helper, then
 * reports an OK result.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;

namespace Leviathan.Droid
{
    [IntentFilter(new[] { "android.intent.action.BOOT_COMPLETED" })]
    [BroadcastReceiver]
    public class PushBootReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            MyIntentService.RunIntentInService(context, intent);

            SetResult(Result.Ok, null, null);
        }
    }
}
