// Stand-in for an Android device: starts the app's [Application] and launcher activity, keeps the activity stack and takes typed commands.
// It also stands in for the push service: it answers REGISTER with a REGISTRATION broadcast and delivers typed messages as RECEIVE broadcasts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.Device
{
    /// <summary>A fragment that a library draws (a map): the device lists its items under its view and taps one.</summary>
    public interface IShownItems
    {
        IReadOnlyList<string> Items { get; }
        void Tap(int n);
    }

    /// <summary>
    /// Runs an app on one UI thread. <see cref="Start"/> boots it, <see cref="Run(string)"/> runs one command
    /// (type, tap, pick, row, menu, dialog, marker, back, sign, start, push, notification, wait, screen) and returns the screen as text once the work it started has ended.
    /// </summary>
    public sealed partial class Device : IDisposable
    {
        /// <summary>How long a command's work may run before the device says so and reads the next command.</summary>
        public static TimeSpan Limit = TimeSpan.FromSeconds(20);

        class Entry
        {
            public Activity Activity;
            public Activity Caller;
            public int Request;
            public bool NoHistory, Resumed, Stopped;
            public IMenu Menu;
        }

        readonly Assembly app;
        readonly UiThread ui = new UiThread();
        readonly List<Entry> stack = new List<Entry>();
        readonly StringBuilder notes = new StringBuilder();
        readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        readonly Dictionary<int, string> names = new Dictionary<int, string>();
        readonly Dictionary<Type, Service> services = new Dictionary<Type, Service>();

        public Device(Assembly app)
        {
            this.app = app;
            foreach (var type in new[] { app, typeof(Device).Assembly }.SelectMany(Types).Where(t => t.Name == "Id" && t.DeclaringType?.Name == "Resource"))
                foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    var (name, value) = (f.Name, (int)f.GetValue(null));
                    if (type.Assembly != app) ids[char.ToLowerInvariant(name[0]) + name.Substring(1)] = value; // the platform's: home
                    else { ids.TryAdd(name, value); names.TryAdd(value, name); }
                }
            ui.Error = e => Note(Describe(e));
        }

        static IEnumerable<Type> Types(Assembly a)
        {
            try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        Entry Top => stack.LastOrDefault();
        /// <summary>The activity on top, or null when the app has closed.</summary>
        public Activity Current => Top?.Activity;

        void Note(string text) { lock (notes) notes.AppendLine(text); }

        static string Describe(Exception e)
        {
            if (e is TargetInvocationException { InnerException: { } inner }) e = inner;
            var at = e.StackTrace?.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => !l.StartsWith("at System.")) ?? "";
            return $"! {e.GetType().Name}: {e.Message} {at}".TrimEnd();
        }

        void Try(Action action)
        {
            try { action(); } catch (Exception e) { Note(Describe(e)); }
        }

        /// <summary>Creates the application, runs its OnCreate and starts the launcher activity; returns the first screen.</summary>
        public string Start()
        {
            Screen.Clear();
            lock (NotificationManager.Posted) NotificationManager.Posted.Clear();
            // The app's private files (its documents folder, which .NET finds only when it exists) live in the device's storage.
            var home = Android.OS.Environment.DataDirectory.AbsolutePath;
            System.Environment.SetEnvironmentVariable("HOME", home);
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(home, "Documents"));
            Android.OS.Looper.Context = ui;
            ActivityHost.OnStartActivity = (from, intent, request, options) => ui.Post(_ => Launch(from, intent, request), null);
            ActivityHost.OnFinish = activity => ui.Post(_ => Finish(activity), null);
            // The device has a camera app (see OtherApps.cs).
            var external = Android.Content.PM.PackageManager.ExternalActions;
            lock (external) if (!external.Contains(Android.Provider.MediaStore.ActionImageCapture)) external.Add(Android.Provider.MediaStore.ActionImageCapture);
            ActivityHost.OnStartService = (from, intent) => ui.Post(_ => Try(() => StartService(intent)), null);
            ui.Post(_ =>
            {
                var types = Types(app).ToList();
                var appType = types.FirstOrDefault(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
                var application = appType == null ? new Application() : (Application)Activator.CreateInstance(appType, IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
                Try(application.OnCreate);
                // BOOT_COMPLETED is sent on every start, right after the application's OnCreate.
                // Android sends it once, after the device boots.
                Try(() => application.SendBroadcast(new Intent("android.intent.action.BOOT_COMPLETED")));
                var main = types.FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
                if (main == null) Note("! no [Activity(MainLauncher = true)] in " + app.GetName().Name);
                else Launch(application, new Intent(application, main).SetAction(Intent.ActionMain), -1);
            }, null);
            return Settle();
        }

        void Launch(Context from, Intent intent, int request)
        {
            var type = intent.Component?.Type ?? (intent.Component == null ? null : app.GetType(intent.Component.ClassName));
            if (type == null && OpenOtherApp(from, intent, request)) return;
            if (type == null && intent.Action == Intent.ActionView && intent.Type == "application/pdf")
            {
                Note(ViewPdf(intent.Data));
                return;
            }
            if (type == null || !typeof(Activity).IsAssignableFrom(type))
            {
                // Android's startActivity throws ActivityNotFoundException when nothing handles
                // the intent. Here the intent only leaves a note, and a caller that asked for a
                // result gets Canceled with no data.
                Note($"(to another app: {intent.Action} {intent.Data})".Replace(" )", ")"));
                if (request >= 0 && from is Activity caller) Try(() => ActivityHost.CallOnActivityResult(caller, request, Result.Canceled, null));
                return;
            }
            var top = Top;
            var entry = new Entry
            {
                Activity = (Activity)Activator.CreateInstance(type),
                Caller = request >= 0 ? from as Activity : null,
                Request = request,
                NoHistory = type.GetCustomAttribute<ActivityAttribute>()?.NoHistory == true || intent.Flags.HasFlag(ActivityFlags.NoHistory),
            };
            var activity = entry.Activity;
            activity.Intent = intent;
            activity.OptionsMenuInvalidated += (s, e) => entry.Menu = null;
            if (top != null) Pause(top);
            stack.Add(entry);
            Try(() => ActivityHost.CallOnCreate(activity, null));
            if (!activity.IsFinishing) Resume(entry, false);
            if (top != null && stack.Contains(top))
            {
                Stop(top);
                if (top.NoHistory) Destroy(top);
            }
        }

        /// <summary>The PDF viewer, another app: it reads the file through the content provider of the URI's authority.</summary>
        string ViewPdf(Android.Net.Uri uri)
        {
            var providerType = Types(app).FirstOrDefault(t => t.GetCustomAttribute<ContentProviderAttribute>()?.Authorities.Contains(uri.Host) == true);
            if (providerType == null) return $"(PDF viewer: no provider for {uri})";
            var provider = (ContentProvider)Activator.CreateInstance(providerType);
            provider.Context = Application.Context;
            provider.OnCreate();
            var bytes = File.ReadAllBytes(provider.OpenFile(uri, "r").File.AbsolutePath);
            var head = Encoding.ASCII.GetString(bytes, 0, Math.Min(8, bytes.Length));
            return $"(PDF viewer: {Path.GetFileName(uri.Path)}, {provider.GetType(uri)}, {bytes.Length} bytes, {head})";
        }

        /// <summary>Starts one of the app's services (created once), or answers as the push service does.</summary>
        void StartService(Intent intent)
        {
            if (intent.Action == "com.google.android.c2dm.intent.REGISTER")
                Application.Context.SendBroadcast(new Intent("com.google.android.c2dm.intent.REGISTRATION").PutExtra("registration_id", Guid.NewGuid().ToString("N")));
            else if (intent.Component?.Type is Type type && typeof(Service).IsAssignableFrom(type))
            {
                if (!services.TryGetValue(type, out var service))
                {
                    services[type] = service = (Service)Activator.CreateInstance(type);
                    service.OnCreate();
                }
                // Flags and start id are always 0 here. Android gives each start a new start id.
                service.OnStartCommand(intent, 0, 0);
            }
            else Note($"(to another app: {intent.Action})");
        }

        void Resume(Entry e, bool restart)
        {
            if (restart) Try(() => ActivityHost.CallOnRestart(e.Activity));
            Try(() => ActivityHost.CallOnStart(e.Activity));
            Try(() => ActivityHost.CallOnResume(e.Activity));
            e.Resumed = true; e.Stopped = false;
            Try(() => e.Activity.OnWindowFocusChanged(true));
        }

        void Pause(Entry e)
        {
            if (!e.Resumed) return;
            e.Resumed = false;
            Try(() => e.Activity.OnWindowFocusChanged(false));
            Try(() => ActivityHost.CallOnPause(e.Activity));
        }

        void Stop(Entry e)
        {
            if (e.Stopped) return;
            e.Stopped = true;
            Try(() => ActivityHost.CallOnStop(e.Activity));
        }

        void Destroy(Entry e)
        {
            stack.Remove(e);
            Stop(e);
            Try(() => ActivityHost.CallOnDestroy(e.Activity));
        }

        /// <summary>Takes a finished activity off the stack; its caller gets the result and, if now on top, resumes.</summary>
        void Finish(Activity activity)
        {
            var entry = stack.FirstOrDefault(e => e.Activity == activity);
            if (entry == null) return;
            var wasTop = entry == Top;
            Pause(entry);
            stack.Remove(entry);
            if (entry.Caller != null && stack.Any(e => e.Activity == entry.Caller))
                Try(() => ActivityHost.CallOnActivityResult(entry.Caller, entry.Request, activity.ResultCode, activity.ResultData));
            if (wasTop && Top is Entry next && !next.Resumed && !next.Activity.IsFinishing) Resume(next, true);
            Destroy(entry);
            if (stack.Count == 0) Note("(the app has closed)");
        }

        /// <summary>Waits for the work in flight, lets the views lay out, and returns the screen with what happened on the way.</summary>
        string Settle()
        {
            if (!ui.WaitIdle(Limit)) Note($"! still busy after {Limit.TotalSeconds:0} s");
            else if (ui.Invoke(Layout, Limit) && !ui.WaitIdle(Limit)) Note($"! still busy after {Limit.TotalSeconds:0} s");
            string screen = null;
            try { if (!ui.Invoke(() => screen = Print(), Limit)) screen = "(the UI thread does not answer)\n"; }
            catch (Exception e) { screen = Describe(e) + "\n"; }
            lock (notes)
            {
                var text = notes + screen;
                notes.Clear();
                return text;
            }
        }

        /// <summary>Runs one command and returns the screen after it.</summary>
        public string Run(string command)
        {
            var words = (command ?? "").Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            var verb = words.FirstOrDefault() ?? "screen";
            var rest = words.Length > 1 ? words[1] : "";
            if (verb == "wait") Thread.Sleep(TimeSpan.FromSeconds(double.TryParse(rest, out var s) ? s : 1));
            else if (verb != "screen") ui.Post(_ =>
            {
                try { Do(verb, rest); }
                catch (CommandException e) { Note(e.Message); }
                catch (Exception e) { Note(Describe(e)); }
            }, null);
            return Settle();
        }

        /// <summary>Boots the app, then reads commands line by line until `quit` or the end, writing each command and the screen after it.</summary>
        public void Run(TextReader input, TextWriter output)
        {
            output.Write(Start());
            output.Flush();
            for (string line; (line = input.ReadLine()) != null;)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                output.WriteLine("> " + line);
                if (line == "quit") break;
                output.Write(Run(line));
                output.Flush();
            }
        }

        class CommandException : Exception { public CommandException(string message) : base(message) { } }

        static int Number(string[] args, int i, string usage) =>
            i < args.Length && int.TryParse(args[i], out var n) ? n : throw new CommandException("usage: " + usage);

        void Do(string verb, string rest)
        {
            var args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (verb)
            {
                case "type":
                    {
                        var parts = rest.Split(' ', 2);
                        var edit = Find(parts[0]) as EditText ?? throw new CommandException(parts[0] + " takes no text");
                        if (!edit.Focusable) throw new CommandException(parts[0] + " can't be typed in");
                        edit.RequestFocus();
                        edit.Text = parts.Length > 1 ? parts[1] : "";
                        break;
                    }
                case "tap": Tap(rest); break;
                case "pick": Pick(args.FirstOrDefault(), Number(args, 1, "pick <id> <n>")); break;
                case "row": Row(args.FirstOrDefault(), Number(args, 1, "row <id> <n> [<child>]"), args.Length > 2 ? Number(args, 2, "row <id> <group> <child>") : -1); break;
                case "menu": Menu(rest); break;
                case "dialog": Dialog(Number(args, 0, "dialog <n>")); break;
                case "marker": Marker(Number(args, 0, "marker <n>")); break;
                case "back": Back(); break;
                case "say": Say(rest); break;
                case "snap": Snap(); break;
                case "gallery": Gallery(rest); break;
                case "sign":
                    {
                        // A short stroke of touches, as a finger signing the pad.
                        var pad = Find(rest);
                        // Each point is sent as a separate Down event with no Move or Up events.
                        // On a device, a finger's stroke is one Down, a run of Move events and one
                        // Up.
                        foreach (var (x, y) in new[] { (10f, 30f), (20f, 10f), (30f, 30f), (40f, 10f) })
                            pad.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, x, y));
                        break;
                    }
                case "start":
                    {
                        var type = Types(app).FirstOrDefault(t => t.Name == rest && typeof(Activity).IsAssignableFrom(t)) ?? throw new CommandException("no activity " + rest);
                        Launch(Current ?? Application.Context, new Intent(Current ?? Application.Context, type), -1);
                        break;
                    }
                case "link":
                    if (!Roots().SelectMany(Shown).OfType<Android.Webkit.WebView>().Any(w => w.TapLink(rest))) throw new CommandException($"no link '{rest}' on screen");
                    break;
                case "push": Application.Context.SendBroadcast(new Intent("com.google.android.c2dm.intent.RECEIVE").PutExtra("alert", rest)); break;
                case "notification":
                    {
                        var id = Number(args, 0, "notification <n>");
                        Notification posted;
                        lock (NotificationManager.Posted)
                        {
                            if (!NotificationManager.Posted.TryGetValue(id, out posted)) throw new CommandException("no notification " + id);
                            if (posted.AutoCancel) NotificationManager.Posted.Remove(id);
                        }
                        posted.ContentIntent?.Send();
                        break;
                    }
                default: throw new CommandException($"unknown command '{verb}': type <id> <text>, tap <id>, pick <id> <n>, row <id> <n> [<c>], menu <id>, dialog <n>, marker <n>, link <text>, back, say <text>, snap, gallery <file>, sign <id>, start <Activity>, push <text>, notification <n>, wait [s], screen, quit");
            }
        }

        /// <summary>The roots a user can reach: the dialogs on top first, then the activity.</summary>
        IEnumerable<View> Roots()
        {
            foreach (var d in Screen.Items.OfType<Dialog>().Reverse()) if (d.ContentView != null) yield return d.ContentView;
            if (Current?.ContentView is View content) yield return content;
        }

        /// <summary>The first shown view named by a path of id names, shown texts (or their first lines) or content descriptions (a/b).</summary>
        View Find(string path)
        {
            if (string.IsNullOrEmpty(path)) throw new CommandException("which view?");
            IEnumerable<View> scope = Roots().ToList();
            foreach (var name in path.Split('/'))
            {
                // #n names a view by the id the code gave it.
                var byId = ids.TryGetValue(name, out var id) || name.StartsWith('#') && int.TryParse(name.Substring(1), out id);
                scope = scope.SelectMany(Shown).Where(byId ? v => v.Id == id : v => v is TextView t && (t.Text?.Trim() == name || t.Text?.Split('\n')[0] == name) || v.ContentDescription == name).Distinct().ToList();
            }
            return scope.FirstOrDefault() ?? throw new CommandException($"no '{path}' on screen");
        }

        /// <summary>The rows a list shows, kept as on a device until its adapter, the adapter's data or the list itself changes.</summary>
        readonly ConditionalWeakTable<AdapterView, Tuple<object, List<(string Label, View View)>>> rows = new ConditionalWeakTable<AdapterView, Tuple<object, List<(string, View)>>>();

        /// <summary>The rows of a list: a label and the row view.</summary>
        List<(string Label, View View)> Rows(AdapterView list)
        {
            object adapter = list is ExpandableListView t ? t.ExpandableListAdapter : list.Adapter;
            var stamp = (adapter, (adapter as BaseAdapter)?.Changes ?? (adapter as BaseExpandableListAdapter)?.Changes, list.Changes);
            if (rows.TryGetValue(list, out var kept) && kept.Item1.Equals(stamp)) return kept.Item2;
            var r = new List<(string, View)>();
            rows.AddOrUpdate(list, Tuple.Create<object, List<(string, View)>>(stamp, r));
            try
            {
                if (list is ExpandableListView tree && tree.ExpandableListAdapter is IExpandableListAdapter ea)
                    for (int g = 0; g < ea.GroupCount; g++)
                    {
                        var open = tree.IsGroupExpanded(g);
                        r.Add((g.ToString(), ea.GetGroupView(g, open, null, tree)));
                        for (int c = 0, n = ea.GetChildrenCount(g); open && c < n; c++) r.Add(($"  {g} {c}", ea.GetChildView(g, c, c == n - 1, null, tree)));
                    }
                else if (list is not AbsSpinner && list.Adapter is IAdapter a)
                    for (int i = 0; i < a.Count; i++) r.Add((i.ToString(), a.GetView(i, null, list)));
            }
            catch (Exception e) { Note(Describe(e)); }
            return r;
        }

        /// <summary>What the user sees inside a view: a list's headers, rows and footers, a group's children.</summary>
        IEnumerable<View> Children(View v) => v switch
        {
            ListView l => l.HeaderViews.Concat(Rows(l).Select(r => r.View)).Concat(l.FooterViews),
            AdapterView a => Rows(a).Select(r => r.View),
            ViewGroup g => Enumerable.Range(0, g.ChildCount).Select(g.GetChildAt),
            _ => Enumerable.Empty<View>(),
        };

        /// <summary>The view and its shown descendants, depth first.</summary>
        IEnumerable<View> Shown(View v) =>
            v == null || v.Visibility != ViewStates.Visible ? Enumerable.Empty<View>() : new[] { v }.Concat(Children(v).ToList().SelectMany(Shown));

        void Layout()
        {
            foreach (var root in Roots().ToList())
                foreach (var v in Shown(root).ToList()) v.ViewTreeObserver.DispatchOnGlobalLayout();
        }

        string Name(int id) => names.TryGetValue(id, out var n) ? n : "#" + id;

        void Tap(string path)
        {
            var v = Find(path);
            if (!v.Enabled) throw new CommandException(path + " is disabled");
            if (v is CompoundButton b) b.Toggle();
            if (!v.PerformClick() && v is not CompoundButton) TapRow(v);
        }

        /// <summary>A tap that the view doesn't take reaches the innermost list row that shows it.</summary>
        void TapRow(View v)
        {
            var (list, label, _, n) = Roots().SelectMany(Shown).OfType<AdapterView>().ToList()
                .SelectMany(l => Rows(l).Select((r, i) => (l, r.Label, r.View, i))).LastOrDefault(r => Shown(r.View).Contains(v));
            if (list == null) return;
            // An expandable list's rows are labelled "group" or "group child".
            var at = list is ExpandableListView ? label.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray() : new[] { n };
            ClickRow(list, "its list", at[0], at.Length > 1 ? at[1] : -1);
        }

        void Pick(string path, int n)
        {
            var v = Find(path);
            if (v is SeekBar bar)
            {
                if (n < 0 || n > bar.Max) throw new CommandException($"{path} goes from 0 to {bar.Max}");
                bar.Drag(n);
                return;
            }
            var spinner = v as AbsSpinner ?? throw new CommandException(path + " is not a spinner or a slider");
            if (n < 0 || n >= spinner.Count) throw new CommandException($"{path} has no row {n}");
            spinner.SetSelection(n);
        }

        void Row(string path, int n, int child) => ClickRow(Find(path), path, n, child);

        /// <summary>Taps row <paramref name="n"/> of a list, or a group (<paramref name="child"/> &lt; 0) or child row of an expandable list.</summary>
        void ClickRow(View v, string path, int n, int child)
        {
            if (v is ExpandableListView tree && tree.ExpandableListAdapter is IExpandableListAdapter ea)
            {
                if (n < 0 || n >= ea.GroupCount || child >= ea.GetChildrenCount(n)) throw new CommandException($"{path} has no row {n}{(child < 0 ? "" : " " + child)}");
                tree.Click(n, child);
            }
            else if (v is AdapterView list && v is not AbsSpinner && child < 0)
            {
                if (n < 0 || n >= list.Count) throw new CommandException($"{path} has no row {n}");
                list.PerformItemClick(Rows(list).ElementAtOrDefault(n).View ?? list.Adapter.GetView(n, null, list), n, list.Adapter.GetItemId(n));
            }
            else throw new CommandException(path + " is not a list");
        }

        IMenu OptionsMenu(Entry e)
        {
            if (e.Menu != null) return e.Menu;
            var menu = new Android.Views.Menu();
            e.Menu = menu;
            Try(() => { if (!(e.Activity.OnCreateOptionsMenu(menu) && e.Activity.OnPrepareOptionsMenu(menu))) menu.Clear(); });
            return menu;
        }

        static IEnumerable<IMenuItem> Items(IMenu menu) => Enumerable.Range(0, menu?.Size() ?? 0).Select(menu.GetItem);

        void Menu(string name)
        {
            if (!ids.TryGetValue(name, out var id)) throw new CommandException($"unknown id '{name}'");
            if (Screen.Items.OfType<PopupMenu>().LastOrDefault() is PopupMenu popup)
            {
                var pick = Items(popup.Menu).FirstOrDefault(i => i.ItemId == id && i.IsVisible) ?? throw new CommandException($"the popup has no {name}");
                popup.PerformItemClick(pick);
                return;
            }
            var entry = Top ?? throw new CommandException("no activity is shown");
            var item = name == "home" ? new Android.Views.MenuItem(0, id, 0, null) : Items(OptionsMenu(entry)).FirstOrDefault(i => i.ItemId == id && i.IsVisible) ?? throw new CommandException($"the menu has no {name}");
            if (!item.IsEnabled) throw new CommandException(name + " is disabled");
            entry.Activity.OnOptionsItemSelected(item);
        }

        /// <summary>The items a fragment draws in view <paramref name="v"/>, if any.</summary>
        IShownItems Drawn(View v) => Current?.FragmentManager.FindFragmentById(v.Id) as IShownItems;

        void Marker(int n)
        {
            var map = Roots().SelectMany(Shown).Select(Drawn).FirstOrDefault(d => d != null) ?? throw new CommandException("no map is shown");
            if (n < 0 || n >= map.Items.Count) throw new CommandException($"the map has no marker {n}");
            map.Tap(n);
        }

        void Dialog(int n)
        {
            var dialog = Screen.Items.OfType<AlertDialog>().LastOrDefault() ?? throw new CommandException("no dialog with buttons is shown");
            if (dialog.Items != null)
            {
                if (n < 0 || n >= dialog.Items.Length) throw new CommandException($"the dialog has no item {n}");
                dialog.PerformClick(n);
                return;
            }
            var which = n == 0 ? DialogButtonType.Positive : n == 1 ? DialogButtonType.Negative : DialogButtonType.Neutral;
            if (n < 0 || n > 2 || !dialog.Buttons.ContainsKey(which)) throw new CommandException($"the dialog has no button {n}");
            dialog.PerformClick((int)which);
        }

        void Back()
        {
            var shown = Screen.Items.LastOrDefault(i => i is Dialog || i is PopupMenu);
            if (open != null) Answer(open.Value.Answer.Split(' ')[0], null);
            else if (shown is PopupMenu popup) popup.Dismiss();
            else if (shown is Dialog dialog)
            {
                if (dialog.Cancelable) dialog.Cancel();
                else Note("(the dialog stays)");
            }
            else (Current ?? throw new CommandException("no activity is shown")).OnBackPressed();
        }

        public void Dispose()
        {
            ui.Dispose();
            if (Android.OS.Looper.Context == ui) Android.OS.Looper.Context = null;
            ActivityHost.OnStartActivity = null;
            ActivityHost.OnFinish = null;
            ActivityHost.OnStartService = null;
            Screen.Clear();
        }
    }
}
