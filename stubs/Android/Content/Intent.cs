// Stand-in for Android.Content intents: action, data, type, target class and extras that travel with the intent.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    /// <summary>
    /// Holds an intent's action, data, type, target class and flags, with extras kept in a Bundle
    /// made on the first PutExtra. Chooser intents carry the target and title as extras.
    /// </summary>
    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        Bundle extras;

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { Component = new ComponentName(packageContext, type); }
        public Intent(Intent other)
        {
            Action = other.Action; Data = other.Data; Type = other.Type; Component = other.Component; Flags = other.Flags; Package = other.Package; ClipData = other.ClipData;
            if (other.extras != null) extras = new Bundle(other.extras);
        }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public string Package { get; set; }
        public ComponentName Component { get; set; }
        public ActivityFlags Flags { get; set; }
        public ClipData ClipData { get; set; }
        public Bundle Extras => extras == null || extras.IsEmpty ? null : new Bundle(extras);

        Intent Put(string name, object value) { (extras ??= new Bundle()).Put(name, value); return this; }
        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, long value) => Put(name, value);
        public Intent PutExtra(string name, bool value) => Put(name, value);
        public Intent PutExtra(string name, IParcelable value) => Put(name, value);
        public Intent PutExtra(string name, Java.IO.ISerializable value) => Put(name, value);
        public Intent PutStringArrayListExtra(string name, IList<string> value) => Put(name, value);

        public string GetStringExtra(string name) => extras?.GetValue<string>(name, null);
        public int GetIntExtra(string name, int defaultValue) => extras == null ? defaultValue : extras.GetValue(name, defaultValue);
        public bool GetBooleanExtra(string name, bool defaultValue) => extras == null ? defaultValue : extras.GetValue(name, defaultValue);
        public Java.IO.ISerializable GetSerializableExtra(string name) => extras?.GetValue<Java.IO.ISerializable>(name, null);
        public IList<string> GetStringArrayListExtra(string name) => extras?.GetValue<IList<string>>(name, null);

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetType(string type) { Type = type; Data = null; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; Type = null; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetPackage(string packageName) { Package = packageName; return this; }
        public Intent SetClass(Context packageContext, Type type) { Component = new ComponentName(packageContext, type); return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }

        public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);
        public static Intent CreateChooser(Intent target, Java.Lang.ICharSequence title) => CreateChooser(target, title?.ToString());

        public override string ToString() => $"Intent {{ act={Action} dat={Data} typ={Type} cmp={Component} }}";
    }

    [Flags]
    public enum ActivityFlags
    {
        NoHistory = 0x40000000, SingleTop = 0x20000000, NewTask = 0x10000000, MultipleTask = 0x08000000,
        ClearTop = 0x04000000, ForwardResult = 0x02000000, BroughtToFront = 0x00400000, ClearWhenTaskReset = 0x00080000,
        NoAnimation = 0x00010000, ClearTask = 0x00008000, TaskOnHome = 0x00004000,
        GrantReadUriPermission = 0x00000001, GrantWriteUriPermission = 0x00000002,
    }

    public class ComponentName : Java.Lang.Object, IParcelable
    {
        public ComponentName(string packageName, string className) { PackageName = packageName; ClassName = className; }
        public ComponentName(Context context, Type type) : this(context?.PackageName, type.FullName) { Type = type; }
        public string PackageName { get; }
        public string ClassName { get; }
        /// <summary>The class named, when given by type.</summary>
        public Type Type { get; }
        public override string ToString() => PackageName + "/" + ClassName;
    }

    public class IntentFilter : Java.Lang.Object
    {
        public IntentFilter() { }
        public IntentFilter(string action) { AddAction(action); }
        public List<string> Actions { get; } = new List<string>();
        public void AddAction(string action) => Actions.Add(action);
        public bool HasAction(string action) => Actions.Contains(action);
    }

    public class ClipData : Java.Lang.Object, IParcelable
    {
        readonly List<Item> items = new List<Item>();
        /// <summary>
        /// The MIME types are ignored here, whereas Android keeps them in the clip's description.
        /// </summary>
        public ClipData(string label, string[] mimeTypes, Item item) { Label = label; items.Add(item); }
        public string Label { get; }
        public int ItemCount => items.Count;
        public Item GetItemAt(int index) => items[index];

        public class Item : Java.Lang.Object
        {
            public Item(string text) { Text = text; }
            public Item(Android.Net.Uri uri) { Uri = uri; }
            public string Text { get; }
            public Android.Net.Uri Uri { get; }
        }
    }
}
