// Stand-in for Android.Content.Res and Android.Content.PM: resources read from the app's Resources/values files, assets from Assets/, package data from Properties/AndroidManifest.xml, all beside the app's binaries.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.OS;
using Android.Util;

namespace Android.Content.Res
{
    /// <summary>Maps the app's Resource constants to their names by reflection, and reads the resource files.</summary>
    public static class ResourceTable
    {
        static readonly Dictionary<(string Kind, int Id), string> names = new Dictionary<(string, int), string>();
        static Dictionary<(string Kind, string Name), string> values;

        public static string BaseDirectory => AppContext.BaseDirectory;

        /// <summary>The name of the constant <paramref name="id"/> in the app's nested Resource class <paramref name="kind"/> (Layout, Id, Color, String, Menu, Attribute…), or null.</summary>
        public static string NameOf(string kind, int id)
        {
            lock (names)
            {
                if (names.TryGetValue((kind, id), out var name)) return name;
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
                {
                    Type[] types;
                    try { types = assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                    foreach (var type in types.Where(t => t.Name == kind && t.DeclaringType?.Name == "Resource"))
                        name ??= type.GetFields(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(f => f.FieldType == typeof(int) && (int)f.GetValue(null) == id)?.Name;
                }
                return names[(kind, id)] = name;
            }
        }

        /// <summary>A value of Resources/values/*.xml by element kind (color, string…) and name, or null.</summary>
        public static string Value(string kind, string name)
        {
            lock (names)
            {
                if (values == null)
                {
                    values = new Dictionary<(string, string), string>();
                    var folder = Path.Combine(BaseDirectory, "Resources", "values");
                    if (Directory.Exists(folder))
                        foreach (var file in Directory.GetFiles(folder, "*.xml"))
                            foreach (var e in XDocument.Load(file).Root.Elements())
                                values[(e.Name.LocalName, (string)e.Attribute("name"))] = e.Value;
                }
                if (name == null || !values.TryGetValue((kind, name), out var value)) return null;
                return value.StartsWith("@") ? Value(value.Substring(1, value.IndexOf('/') - 1), value.Substring(value.IndexOf('/') + 1)) : value;
            }
        }
    }

    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();
        /// <summary>
        /// Gives back the same instance as the app's resources, so the app's own colors and strings
        /// are found through it. On Android, the system resources hold only the platform's own
        /// resources.
        /// </summary>
        public static Resources System => Instance;
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
        public Configuration Configuration { get; } = new Configuration();
        public AssetManager Assets { get; } = new AssetManager();

        string Find(string kind, int id)
        {
            var name = ResourceTable.NameOf(kind == "color" ? "Color" : "String", id);
            return ResourceTable.Value(kind, name) ?? throw new NotFoundException($"{kind} resource 0x{id:x8} ({name})");
        }
        public Android.Graphics.Color GetColor(int id) => Android.Graphics.Color.ParseColor(Find("color", id));
        /// <summary>
        /// This stub ignores the theme. Android uses it to resolve theme attributes inside the
        /// color.
        /// </summary>
        public Android.Graphics.Color GetColor(int id, Theme theme) => GetColor(id);
        public string GetString(int id) => Find("string", id);
        public string GetString(int id, params object[] formatArgs) => string.Format(GetString(id), formatArgs);

        public class Theme : Java.Lang.Object { }
        public class NotFoundException : Java.Lang.Exception { public NotFoundException(string message) : base(message) { } }
    }

    public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2 }

    public class Configuration : Java.Lang.Object
    {
        public Configuration() { }
        public Configuration(Configuration other) { SetTo(other); }
        public float FontScale { get; set; } = 1f;
        public Java.Util.Locale Locale { get; set; } = Java.Util.Locale.Default;
        public Orientation Orientation { get; set; } = Orientation.Portrait;
        public void SetLocale(Java.Util.Locale locale) => Locale = locale;
        public void SetTo(Configuration other) { FontScale = other.FontScale; Locale = other.Locale; Orientation = other.Orientation; }
    }

    public class AssetManager : Java.Lang.Object
    {
        string Full(string path) => Path.Combine(ResourceTable.BaseDirectory, "Assets", path);
        public Stream Open(string fileName)
        {
            var path = Full(fileName);
            if (!File.Exists(path)) throw new Java.IO.FileNotFoundException(fileName);
            return File.OpenRead(path);
        }
        public string[] List(string path) => Directory.Exists(Full(path)) ? Directory.GetFileSystemEntries(Full(path)).Select(Path.GetFileName).ToArray() : new string[0];
    }

    /// <summary>Attributes of a styleable read from an attribute set: index i stands for the attribute whose id is styleable[i].</summary>
    public class TypedArray : Java.Lang.Object
    {
        readonly List<int> indexes = new List<int>();
        readonly Dictionary<int, string> found = new Dictionary<int, string>();

        public TypedArray(IAttributeSet set, int[] styleable)
        {
            for (int i = 0; set != null && styleable != null && i < styleable.Length; i++)
            {
                var name = ResourceTable.NameOf("Attribute", styleable[i]);
                for (int a = 0; name != null && a < set.AttributeCount; a++)
                {
                    var attribute = set.GetAttributeName(a);
                    if (attribute.Substring(attribute.IndexOf(':') + 1) != name) continue;
                    indexes.Add(i);
                    // The raw attribute string is kept, so a reference such as @string/name is not
                    // resolved. Android's TypedArray resolves resource references.
                    found[i] = set.GetAttributeValue(a);
                    break;
                }
            }
        }

        public int IndexCount => indexes.Count;
        public int GetIndex(int at) => indexes[at];
        public bool HasValue(int index) => found.ContainsKey(index);
        public string GetString(int index) => found.TryGetValue(index, out var v) ? v : null;
        public bool GetBoolean(int index, bool defValue) => found.TryGetValue(index, out var v) ? bool.Parse(v) : defValue;
        public int GetInt(int index, int defValue) => found.TryGetValue(index, out var v) ? int.Parse(v) : defValue;
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Behind = 3, Sensor = 4, Nosensor = 5, SensorLandscape = 6, SensorPortrait = 7, FullSensor = 10 }

    [Flags]
    public enum ConfigChanges { Mcc = 1, Mnc = 2, Locale = 4, Touchscreen = 8, Keyboard = 16, KeyboardHidden = 32, Navigation = 64, Orientation = 128, ScreenLayout = 256, UiMode = 512, ScreenSize = 1024, SmallestScreenSize = 2048, FontScale = 1073741824 }

    [Flags]
    public enum PackageInfoFlags { Activities = 1, MetaData = 128, MatchDefaultOnly = 65536 }

    public enum Permission { Denied = -1, Granted = 0 }

    /// <summary>The parts of Properties/AndroidManifest.xml the app reads: the package name, version, application meta-data and receivers.</summary>
    static class Manifest
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        static XElement root;
        static bool loaded;

        static XElement Root
        {
            get
            {
                if (!loaded)
                {
                    loaded = true;
                    var path = Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml");
                    if (File.Exists(path)) root = XDocument.Load(path).Root;
                }
                return root;
            }
        }

        public static string PackageName => (string)Root?.Attribute("package") ?? Android.App.Application.Context.GetType().Namespace?.ToLowerInvariant();
        public static string VersionName => (string)Root?.Attribute(android + "versionName");
        public static int VersionCode => (int?)Root?.Attribute(android + "versionCode") ?? 0;

        public static Bundle MetaData()
        {
            var bundle = new Bundle();
            foreach (var e in Root?.Element("application")?.Elements("meta-data") ?? Enumerable.Empty<XElement>())
                bundle.PutString((string)e.Attribute(android + "name"), (string)e.Attribute(android + "value"));
            return bundle;
        }

        /// <summary>The class names of the receivers declared for the action.</summary>
        public static IEnumerable<string> Receivers(string action) =>
            (Root?.Element("application")?.Elements("receiver") ?? Enumerable.Empty<XElement>())
                .Where(r => r.Descendants("action").Any(a => (string)a.Attribute(android + "name") == action)).Select(r => (string)r.Attribute(android + "name")).ToList();
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public Bundle MetaData { get; set; }
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
    }

    public class ResolveInfo : Java.Lang.Object
    {
        public string Action { get; set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();
        /// <summary>Actions that an app outside this one handles on the device (for example a camera); the device fills it.</summary>
        public static readonly List<string> ExternalActions = new List<string>();

        public class NameNotFoundException : Java.Lang.Exception { public NameNotFoundException(string name) : base(name) { } }

        /// <summary>
        /// Only the app's own package is found here: the name from the manifest, or else the
        /// lower-cased namespace of the application class. Android answers for every installed
        /// package.
        /// </summary>
        void Check(string packageName) { if (packageName != Manifest.PackageName) throw new NameNotFoundException(packageName); }

        public ApplicationInfo GetApplicationInfo(string packageName, PackageInfoFlags flags)
        {
            Check(packageName);
            return new ApplicationInfo { PackageName = packageName, MetaData = flags.HasFlag(PackageInfoFlags.MetaData) ? Manifest.MetaData() : null };
        }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            Check(packageName);
            // This stub ignores the flags, so no activity list is filled in even when Activities
            // is asked for, unlike Android.
            return new PackageInfo { PackageName = packageName, VersionName = Manifest.VersionName, VersionCode = Manifest.VersionCode };
        }

        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            // An intent matches only an action listed in ExternalActions, compared by action
            // alone. The app's own activities, categories and data types take no part, unlike
            // Android's intent resolution.
            lock (ExternalActions) return ExternalActions.Where(a => a == intent.Action).Select(a => new ResolveInfo { Action = a }).ToList();
        }
    }
}
