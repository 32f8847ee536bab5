// Stand-in for Android.OS: bundles, build info, handlers on the UI thread, the storage folders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Android.OS
{
    public interface IParcelable : Android.Runtime.IJavaObject { }

    public class Bundle : Java.Lang.Object, IParcelable
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Bundle() { }
        public Bundle(Bundle other) { if (other != null) foreach (var kv in other.values) values[kv.Key] = kv.Value; }

        public void Put(string key, object value) => values[key] = value;
        public T GetValue<T>(string key, T defaultValue) => values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
        public bool ContainsKey(string key) => values.ContainsKey(key);
        public void Remove(string key) => values.Remove(key);
        public bool IsEmpty => values.Count == 0;
        public int Size() => values.Count;
        public ICollection<string> KeySet() => values.Keys.ToList();
        public Java.Lang.Object Get(string key) => Java.Lang.Boxed.Wrap(values.TryGetValue(key, out var v) ? v : null);

        public void PutString(string key, string value) => Put(key, value);
        public string GetString(string key) => GetValue<string>(key, null);
        public string GetString(string key, string defaultValue) => GetValue(key, defaultValue);
        public void PutInt(string key, int value) => Put(key, value);
        public int GetInt(string key) => GetValue(key, 0);
        public int GetInt(string key, int defaultValue) => GetValue(key, defaultValue);
        public void PutLong(string key, long value) => Put(key, value);
        public long GetLong(string key) => GetValue(key, 0L);
        public void PutBoolean(string key, bool value) => Put(key, value);
        public bool GetBoolean(string key) => GetValue(key, false);
        public bool GetBoolean(string key, bool defaultValue) => GetValue(key, defaultValue);
    }

    public enum BuildVersionCodes { Base = 1, Honeycomb = 11, IceCreamSandwich = 14, JellyBean = 16, Kitkat = 19, Lollipop = 21, M = 23, N = 24, O = 26, P = 28, Q = 29 }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Always reports API level 28, whatever machine runs it; on a device this is the
            /// platform's own level.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }

    /// <summary>The UI thread's loop: the device sets <see cref="Context"/>; without one, posted work runs inline.</summary>
    public class Looper : Java.Lang.Object
    {
        static readonly Looper main = new Looper();
        public static Looper MainLooper => main;
        public static SynchronizationContext Context;
        internal static void Post(Action action)
        {
            var context = Context ?? SynchronizationContext.Current;
            if (context == null) action();
            else context.Post(_ => action(), null);
        }
    }

    public class Handler : Java.Lang.Object
    {
        public Handler() { }
        /// <summary>
        /// The looper is ignored: work goes to Looper.Context or the caller's synchronization
        /// context, not to the given looper's thread as on Android.
        /// </summary>
        public Handler(Looper looper) { }
        public bool Post(Action action) { Looper.Post(action); return true; }
        public bool Post(Java.Lang.IRunnable runnable) => Post(runnable.Run);
        public bool PostDelayed(Action action, long delayMillis)
        {
            var context = Looper.Context ?? SynchronizationContext.Current;
            System.Threading.Tasks.Task.Delay(TimeSpan.FromMilliseconds(delayMillis)).ContinueWith(_ => { if (context == null) action(); else context.Post(__ => action(), null); });
            return true;
        }
        public bool PostDelayed(Java.Lang.IRunnable runnable, long delayMillis) => PostDelayed(runnable.Run, delayMillis);
    }

    public static class Environment
    {
        public static string DirectoryPictures = "Pictures";
        public static string DirectoryDocuments = "Documents";
        /// <summary>The device's storage: the folder in ANDROID_DATA_DIR, else a folder in the temp folder.</summary>
        public static Java.IO.File DataDirectory
        {
            get
            {
                var dir = System.Environment.GetEnvironmentVariable("ANDROID_DATA_DIR");
                return new Java.IO.File(string.IsNullOrEmpty(dir) ? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "android-data") : dir);
            }
        }
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => Java.IO.File.Under(System.IO.Path.Combine("sdcard", type));
    }
}

namespace Android.OS
{
    public interface IBinder : Android.Runtime.IJavaObject { }

    /// <summary>Free space of the file system that holds a path.</summary>
    public class StatFs : Java.Lang.Object
    {
        readonly System.IO.DriveInfo drive;
        public StatFs(string path) { drive = new System.IO.DriveInfo(System.IO.Path.GetFullPath(path)); }
        /// <summary>
        /// A fixed 4096-byte block, where Android reports the file system's own block size;
        /// available blocks are the free bytes divided by it.
        /// </summary>
        public long BlockSizeLong => 4096;
        public long AvailableBlocksLong => drive.AvailableFreeSpace / BlockSizeLong;
    }

    public class Message : Java.Lang.Object
    {
        public int What { get; set; }
    }

    [Flags] public enum WakeLockFlags { Partial = 1, ScreenDim = 6, ScreenBright = 10, Full = 26 }

    public class PowerManager : Java.Lang.Object
    {
        public static PowerManager FromContext(Android.Content.Context context) => new PowerManager();
        public WakeLock NewWakeLock(WakeLockFlags levelAndFlags, string tag) => new WakeLock();

        /// <summary>Counts acquires and releases; the stand-in device never sleeps.</summary>
        public class WakeLock : Java.Lang.Object
        {
            int count;
            public void Acquire() { lock (this) count++; }
            public void Release() { lock (this) { if (count == 0) throw new Java.Lang.RuntimeException("WakeLock under-locked"); count--; } }
        }
    }

    public enum ParcelFileMode { ReadOnly = 0x10000000, WriteOnly = 0x20000000, ReadWrite = 0x30000000 }

    public class ParcelFileDescriptor : Java.Lang.Object
    {
        ParcelFileDescriptor(Java.IO.File file, ParcelFileMode mode) { File = file; Mode = mode; }
        public Java.IO.File File { get; }
        public ParcelFileMode Mode { get; }
        public static ParcelFileDescriptor Open(Java.IO.File file, ParcelFileMode mode)
        {
            // Only a read-only open of a missing file fails here, and no descriptor is opened; on
            // Android other modes also fail on a missing file unless a create flag is given.
            if (mode == ParcelFileMode.ReadOnly && !file.Exists()) throw new Java.IO.FileNotFoundException(file.Path);
            return new ParcelFileDescriptor(file, mode);
        }
    }
}
