// Stand-in for the device's display: the top activity, its shown views by id, its menu, then dialogs and toasts, then the posted notifications, as text.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.Device
{
    public sealed partial class Device
    {
        static string Safe(System.Func<string> text)
        {
            try { return text(); } catch (System.Exception e) { return "(" + e.GetType().Name + ")"; }
        }

        static string Quote(string s) => "\"" + s?.Replace("\n", "\\n") + "\"";

        string Print()
        {
            var sb = new StringBuilder();
            if (Top is not Entry top) return "(no activity)\n" + Notifications();
            var activity = top.Activity;
            var title = ids.TryGetValue("tbtitle", out var tb) ? Roots().SelectMany(Shown).OfType<TextView>().FirstOrDefault(t => t.Id == tb)?.Text : null;
            title ??= activity.Title == activity.GetType().Name ? null : activity.Title;
            sb.Append("== ").Append(activity.GetType().Name).Append(title == null ? "" : " " + Quote(title)).AppendLine();
            if (activity.ContentView != null) Views(activity.ContentView, 1, sb);
            if (open is { } o) sb.Append("another app is open: ").Append(o.Intent.Action).Append(" (").Append(o.Answer).AppendLine(", or back)");
            var menu = Items(OptionsMenu(top)).Where(i => i.IsVisible).Select(MenuText).ToList();
            if (menu.Count > 0) sb.Append("menu: ").AppendLine(string.Join(" | ", menu));
            foreach (var item in Screen.Items) Overlay(item, sb);
            return sb.Append(Notifications()).ToString();
        }

        static string Notifications()
        {
            lock (NotificationManager.Posted)
                return string.Concat(NotificationManager.Posted.Select(p => $"notification {p.Key}: {Quote(p.Value.Title)} {Quote(p.Value.Text)}\n"));
        }

        string MenuText(IMenuItem i) => Name(i.ItemId) + " " + Quote(i.TitleFormatted?.ToString()) + (i.IsEnabled ? "" : " (disabled)") + (i.IsChecked ? " [x]" : "");

        void Views(View v, int depth, StringBuilder sb)
        {
            if (v.Visibility != ViewStates.Visible) return;
            if (names.ContainsKey(v.Id) || v is Button || v is EditText && v.Id > 0)
                sb.Append(' ', depth++ * 2).Append(names.TryGetValue(v.Id, out var name) ? name : v is EditText && v.Id > 0 ? "#" + v.Id : "-").Append(' ').Append(v.GetType().Name).Append(Content(v)).AppendLine();
            var drawn = Drawn(v)?.Items ?? new List<string>();
            for (int i = 0; i < drawn.Count; i++) sb.Append(' ', depth * 2).Append(i).Append(": ").AppendLine(drawn[i]);
            if (v is ListView l) foreach (var h in l.HeaderViews) Views(h, depth, sb);
            if (v is AdapterView list)
                foreach (var (label, row) in Rows(list)) sb.Append(' ', depth * 2).Append(label).Append(": ").AppendLine(RowText(row));
            else foreach (var c in Children(v)) Views(c, depth, sb);
            if (v is ListView f) foreach (var h in f.FooterViews) Views(h, depth, sb);
        }

        string Content(View v)
        {
            var s = "";
            if (v is TextView t)
            {
                s += " " + Quote(t.Text);
                if (!string.IsNullOrEmpty(t.Hint)) s += " hint " + Quote(t.Hint);
                if (v is CompoundButton c) s += c.Checked ? " [x]" : " [ ]";
            }
            else if (v is AbsSpinner spinner && spinner.Adapter is IAdapter a)
            {
                var n = spinner.SelectedItemPosition;
                s += " = " + (n >= 0 ? Quote(Safe(() => RowText(a.GetView(n, null, spinner)))) : "none");
                s += " (" + Safe(() => string.Join(" | ", Enumerable.Range(0, a.Count).Select(i => i + " " + RowText(a.GetView(i, null, spinner))))) + ")";
            }
            else if (v is Android.Webkit.WebView { Url: not null } web) s += " " + web.Url + (web.Title == null ? "" : " " + Quote(web.Title));
            return v.Enabled ? s : s + " (disabled)";
        }

        /// <summary>The texts of a row's shown text views, with the checked state of its check boxes and radio buttons.</summary>
        string RowText(View row) => row == null ? "" : string.Join(" | ", Shown(row).OfType<TextView>()
            .Select(t => (t is CompoundButton c ? (c.Checked ? "[x] " : "[ ] ") : "") + (string.IsNullOrEmpty(t.Text) ? t.Hint : t.Text)?.Replace("\n", "\\n"))
            .Where(s => !string.IsNullOrWhiteSpace(s)));

        void Overlay(object item, StringBuilder sb)
        {
            switch (item)
            {
                case Toast toast:
                    sb.Append("toast: ").AppendLine(toast.Text);
                    // A toast appears in one printed screen only and is then hidden, unlike
                    // Android, where a toast stays up for the duration it was shown with.
                    Screen.Hide(toast);
                    break;
                case PopupMenu popup:
                    sb.Append("popup: ").AppendLine(string.Join(" | ", Items(popup.Menu).Where(i => i.IsVisible).Select(MenuText)));
                    break;
                case ProgressDialog progress:
                    sb.Append("progress: ").AppendLine(Quote(progress.Message));
                    break;
                case AlertDialog alert:
                    sb.Append("dialog ").Append(Quote(alert.Title)).Append(": ").AppendLine(Quote(alert.Message));
                    var buttons = new[] { DialogButtonType.Positive, DialogButtonType.Negative, DialogButtonType.Neutral }
                        .Select((b, i) => alert.Buttons.TryGetValue(b, out var text) ? i + " " + text : null).Where(b => b != null).ToList();
                    if (buttons.Count > 0) sb.Append("  buttons: ").AppendLine(string.Join(" | ", buttons));
                    for (int i = 0; i < (alert.Items?.Length ?? 0); i++) sb.Append("  ").Append(i).Append(": ").AppendLine(alert.Items[i]);
                    if (alert.ContentView != null) Views(alert.ContentView, 1, sb);
                    break;
                case Dialog dialog:
                    sb.Append("dialog ").AppendLine(Quote(dialog.Title));
                    if (dialog.ContentView != null) Views(dialog.ContentView, 1, sb);
                    break;
                default:
                    sb.AppendLine(item.ToString());
                    break;
            }
        }
    }
}
