// Stand-in for the layout and menu inflation of Android.Views: builds views from the app's Resources/layout/*.axml and menu items from Resources/menu/*.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Util;

namespace Android.Views
{
    public class InflateException : Exception
    {
        public InflateException(string message) : base(message) { }
    }

    /// <summary>The attributes of one layout element, as written in the file.</summary>
    sealed class LayoutAttributes : Java.Lang.Object, IAttributeSet
    {
        readonly XAttribute[] attributes;
        public LayoutAttributes(XElement element) { attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToArray(); }
        public int AttributeCount => attributes.Length;
        public string GetAttributeName(int index) => attributes[index].Name.LocalName;
        public string GetAttributeValue(int index) => attributes[index].Value;
        public string GetAttributeValue(string namespaceUri, string name) =>
            attributes.FirstOrDefault(a => a.Name.LocalName == name && (namespaceUri == null || a.Name.NamespaceName == namespaceUri))?.Value;
    }

    static class LayoutFiles
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static Dictionary<string, int> ids;

        static string Folder(string kind) => Path.Combine(ResourceTable.BaseDirectory, "Resources", kind);

        static string NameOf(string kind, int resource) =>
            ResourceTable.NameOf(kind, resource) ?? throw new InflateException($"No Resource.{kind} constant has the value 0x{resource:x}");

        /// <summary>The value of the app's Resource.Id constant <paramref name="name"/>; an id the app doesn't know throws.</summary>
        public static int IdOf(string name)
        {
            lock (types)
            {
                if (ids == null)
                {
                    ids = new Dictionary<string, int>();
                    foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && a != typeof(View).Assembly))
                    {
                        Type[] all;
                        try { all = assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(t => t != null).ToArray(); }
                        foreach (var type in all.Where(t => t.Name == "Id" && t.DeclaringType?.Name == "Resource"))
                            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                                ids.TryAdd(field.Name, (int)field.GetValue(null));
                    }
                }
                return ids.TryGetValue(name, out var id) ? id : throw new InflateException($"The app has no Resource.Id.{name}");
            }
        }

        /// <summary>A resource reference such as @string/x resolved from Resources/values, or the text itself.</summary>
        static string Text(string value) =>
            value != null && value.StartsWith("@string/") ? ResourceTable.Value("string", value.Substring(8)) ?? value : value;

        public static View Inflate(Context context, int resource, ViewGroup root, bool attachToRoot)
        {
            var element = XDocument.Load(Path.Combine(Folder("layout"), NameOf("Layout", resource) + ".axml")).Root;
            var view = Build(context, element);
            var lp = Params(element);
            if (root != null && attachToRoot) { root.AddView(view, lp); return root; }
            if (root != null) view.LayoutParameters = root.CheckLayoutParams(lp);
            return view;
        }

        static ViewGroup.LayoutParams Params(XElement element)
        {
            // Only match_parent, fill_parent and wrap_content (or no attribute) are read. A size
            // such as 48dp becomes 0 here, where Android converts it to pixels.
            int Size(string name) => (string)element.Attribute(android + name) switch { "match_parent" or "fill_parent" => -1, null or "wrap_content" => -2, _ => 0 };
            return new ViewGroup.LayoutParams(Size("layout_width"), Size("layout_height"));
        }

        static void AddChildren(Context context, XElement element, ViewGroup parent)
        {
            foreach (var child in element.Elements())
                parent.AddView(Build(context, child), Params(child));
        }

        static View Build(Context context, XElement element)
        {
            var tag = element.Name.LocalName;
            View view;
            if (tag == "include")
            {
                var layout = (string)element.Attribute("layout");
                var included = XDocument.Load(Path.Combine(Folder("layout"), layout.Substring(layout.IndexOf('/') + 1) + ".axml")).Root;
                view = Build(context, included);
            }
            else
            {
                // A <fragment> becomes a plain View in this stub. On Android the tag is replaced
                // by the view the fragment itself creates.
                var type = tag == "fragment" ? typeof(View) : TypeOf(tag);
                var withAttributes = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
                view = (View)(withAttributes != null
                    ? withAttributes.Invoke(new object[] { context, new LayoutAttributes(element) })
                    : type.GetConstructor(new[] { typeof(Context) })?.Invoke(new object[] { context }) ?? throw new InflateException($"{type} has no (Context) or (Context, IAttributeSet) constructor"));
                if (element.HasElements)
                    AddChildren(context, element, view as ViewGroup ?? throw new InflateException($"<{tag}> is not a ViewGroup but has children"));
            }
            var id = (string)element.Attribute(android + "id");
            if (id != null) view.Id = IdOf(id.Substring(id.IndexOf('/') + 1));
            // A <fragment> names its class by its C# or Java name; the activity's fragment manager holds it under the tag's id.
            var fragmentClass = tag == "fragment" ? (string)element.Attribute("class") ?? (string)element.Attribute(android + "name") : null;
            if (fragmentClass != null && context is Android.App.Activity activity)
            {
                var type = Assemblies().SelectMany(a => a.GetTypes()).FirstOrDefault(t => typeof(Android.App.Fragment).IsAssignableFrom(t)
                    && (t.FullName == fragmentClass || t.GetCustomAttribute<Android.Runtime.RegisterAttribute>()?.Name == fragmentClass)) ?? throw new InflateException($"No fragment class {fragmentClass}");
                activity.FragmentManager.Add(view.Id, (Android.App.Fragment)Activator.CreateInstance(type), null);
            }
            switch ((string)element.Attribute(android + "visibility"))
            {
                case "gone": view.Visibility = ViewStates.Gone; break;
                case "invisible": view.Visibility = ViewStates.Invisible; break;
            }
            if (view is Android.Widget.TextView text)
            {
                if (element.Attribute(android + "text") is XAttribute t) text.Text = Text(t.Value);
                if (element.Attribute(android + "hint") is XAttribute h) text.Hint = Text(h.Value);
            }
            if (view is Android.Widget.CompoundButton button && (string)element.Attribute(android + "checked") == "true") button.Checked = true;
            return view;
        }

        /// <summary>The loaded assemblies and those they reference: a view library may not be loaded before its first layout.</summary>
        static List<Assembly> Assemblies()
        {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).ToList();
            assemblies.AddRange(assemblies.SelectMany(a => a.GetReferencedAssemblies()).Select(n => { try { return Assembly.Load(n); } catch (IOException) { return null; } }).Where(a => a != null).ToList());
            return assemblies;
        }

        /// <summary>The view class of a tag: a simple name in Android.Widget, Android.Views or Android.Webkit, a Java package name, or a full C# class name.</summary>
        static Type TypeOf(string tag)
        {
            lock (types)
            {
                if (types.TryGetValue(tag, out var found)) return found;
                var names = !tag.Contains('.') ? new[] { "Android.Widget." + tag, "Android.Views." + tag, "Android.Webkit." + tag }
                    : tag.StartsWith("android.") ? new[] { string.Join(".", tag.Split('.').Select(p => char.ToUpperInvariant(p[0]) + p.Substring(1))) }
                    : new[] { tag };
                found = names.SelectMany(n => Assemblies().Select(a => a.GetType(n))).FirstOrDefault(t => t != null && typeof(View).IsAssignableFrom(t));
                return types[tag] = found ?? throw new InflateException($"No view class for <{tag}>");
            }
        }

        public static void InflateMenu(int menuRes, IMenu menu)
        {
            var order = 0;
            // Descendants flattens nested <menu> elements, so submenu items land in the top menu
            // here, where Android builds a submenu for them.
            foreach (var item in XDocument.Load(Path.Combine(Folder("menu"), NameOf("Menu", menuRes) + ".xml")).Root.Descendants().Where(e => e.Name.LocalName == "item"))
            {
                var id = (string)item.Attribute(android + "id");
                // Only id and title are read. Every item goes in group 0, and attributes such as
                // android:icon, android:visible and android:checked are ignored, unlike Android.
                menu.Add(0, id == null ? 0 : IdOf(id.Substring(id.IndexOf('/') + 1)), order++, Text((string)item.Attribute(android + "title")));
            }
        }
    }
}
