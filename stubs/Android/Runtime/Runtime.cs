// Stand-in for Android.Runtime: the binding plumbing (handles, registration attributes, casts).
using System;

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    public interface IJavaObject : IDisposable { IntPtr Handle { get; } }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        /// <summary>
        /// The real attribute keeps signature and connector as properties; here they are dropped.
        /// </summary>
        public RegisterAttribute(string name, string signature, string connector) { Name = name; }
        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public sealed class PreserveAttribute : Attribute { public bool AllMembers { get; set; } }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    /// <summary>Refreshes library resource ids; the app links no resource library here, so there is nothing to update.</summary>
    public static class ResourceIdManager { public static void UpdateIdValues() { } }

    public static class Extensions
    {
        /// <summary>
        /// A plain .NET cast; the real JavaCast checks the Java-side type and can wrap the handle
        /// in a new instance of the target type.
        /// </summary>
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject => (TResult)instance;
    }
}

namespace Android
{
    /// <summary>The platform's own resource ids.</summary>
    public sealed class Resource
    {
        public sealed class Id { public const int Home = 16908332; }
    }

    /// <summary>The permission names the app asks for.</summary>
    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string Camera = "android.permission.CAMERA";
            public const string RecordAudio = "android.permission.RECORD_AUDIO";
        }
    }
}
