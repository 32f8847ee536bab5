// Stand-in for Android.Content shared preferences and Android.Preferences: each preferences file is a JSON object in <data>/shared_prefs/<name>.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Android.Content
{
    /// <summary>
    /// Stores preferences as JSON values: ints and longs go in as longs, floats as doubles and
    /// string sets as lists. An editor collects puts, removals and a clear, which Commit applies in
    /// the order clear, removals, puts.
    /// </summary>
    public interface ISharedPreferences : Android.Runtime.IJavaObject
    {
        IDictionary<string, object> All { get; }
        bool Contains(string key);
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        float GetFloat(string key, float defValue);
        bool GetBoolean(string key, bool defValue);
        ICollection<string> GetStringSet(string key, ICollection<string> defValues);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        bool Commit();
        void Apply();
    }

    /// <summary>One instance per file; reads the file when first opened and writes it whole on Commit or Apply.</summary>
    sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
        readonly string path;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        SharedPreferences(string path)
        {
            this.path = path;
            if (!File.Exists(path)) return;
            foreach (var p in JsonDocument.Parse(File.ReadAllText(path)).RootElement.EnumerateObject())
                values[p.Name] = p.Value.ValueKind switch
                {
                    JsonValueKind.String => p.Value.GetString(),
                    JsonValueKind.True => true,
                    JsonValueKind.False => false,
                    JsonValueKind.Array => p.Value.EnumerateArray().Select(e => e.GetString()).ToList(),
                    JsonValueKind.Number => p.Value.TryGetInt64(out var l) ? l : (object)p.Value.GetDouble(),
                    _ => null,
                };
        }

        internal static SharedPreferences Open(string name)
        {
            var path = Path.Combine(Android.OS.Environment.DataDirectory.AbsolutePath, "shared_prefs", name + ".json");
            lock (open) return open.TryGetValue(path, out var prefs) ? prefs : open[path] = new SharedPreferences(path);
        }

        T Get<T>(string key, T defValue, Func<object, T> convert)
        {
            lock (values) return values.TryGetValue(key, out var v) && v != null ? convert(v) : defValue;
        }

        public IDictionary<string, object> All { get { lock (values) return new Dictionary<string, object>(values); } }
        public bool Contains(string key) { lock (values) return values.ContainsKey(key); }
        public string GetString(string key, string defValue) => Get(key, defValue, v => (string)v);
        /// <summary>
        /// Any stored number converts here, so GetInt reads a value put by PutLong or PutFloat,
        /// where Android throws ClassCastException for a value of another type.
        /// </summary>
        public int GetInt(string key, int defValue) => Get(key, defValue, Convert.ToInt32);
        public long GetLong(string key, long defValue) => Get(key, defValue, Convert.ToInt64);
        public float GetFloat(string key, float defValue) => Get(key, defValue, Convert.ToSingle);
        public bool GetBoolean(string key, bool defValue) => Get(key, defValue, v => (bool)v);
        public ICollection<string> GetStringSet(string key, ICollection<string> defValues) => Get(key, defValues, v => (ICollection<string>)v);
        public ISharedPreferencesEditor Edit() => new Editor(this);

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences prefs;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            readonly HashSet<string> removed = new HashSet<string>();
            bool clear;
            public Editor(SharedPreferences prefs) { this.prefs = prefs; }

            ISharedPreferencesEditor Put(string key, object value) { changes[key] = value; removed.Remove(key); return this; }
            public ISharedPreferencesEditor PutString(string key, string value) => value == null ? Remove(key) : Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, (long)value);
            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
            public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, (double)value);
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor PutStringSet(string key, ICollection<string> values) => values == null ? Remove(key) : Put(key, values.ToList());
            public ISharedPreferencesEditor Remove(string key) { removed.Add(key); changes.Remove(key); return this; }
            public ISharedPreferencesEditor Clear() { clear = true; return this; }

            public bool Commit()
            {
                lock (prefs.values)
                {
                    if (clear) prefs.values.Clear();
                    foreach (var key in removed) prefs.values.Remove(key);
                    foreach (var kv in changes) prefs.values[kv.Key] = kv.Value;
                    Directory.CreateDirectory(Path.GetDirectoryName(prefs.path));
                    File.WriteAllText(prefs.path, JsonSerializer.Serialize(prefs.values));
                }
                clear = false; removed.Clear(); changes.Clear();
                // Always true here, as a failed write throws; Android returns false when the write
                // fails.
                return true;
            }

            /// <summary>
            /// Writes the file before returning here, whereas Android's Apply updates memory at
            /// once and writes the file in the background.
            /// </summary>
            public void Apply() => Commit();
        }
    }
}

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        public static Android.Content.ISharedPreferences GetDefaultSharedPreferences(Android.Content.Context context) =>
            context.GetSharedPreferences(context.PackageName + "_preferences", Android.Content.FileCreationMode.Private);
    }
}
