// Stand-in for the app-rating prompt AuditApp: it never prompts (there is no app store here); Run only counts the uses.
using System;
using Android.Content;

namespace AuditApp.Android
{
    public class AndroidPlaystoreAudit
    {
        public static AndroidPlaystoreAudit Instance { get; } = new AndroidPlaystoreAudit();

        public TimeSpan TimeUntilPrompt { get; set; }
        public int UsesUntilPrompt { get; set; }
        public int Uses { get; private set; }

        /// <summary>Never raised: the stand-in opens no store.</summary>
        public event EventHandler AppStoreNotFound;

        public void Run(Context context)
        {
            Uses++;
        }
    }
}

namespace AuditApp.Common
{
    // Only named by a using; the namespace needs a type to exist.
    internal static class CommonNamespace { }
}
