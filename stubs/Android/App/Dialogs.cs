// Stand-in for Android.App dialogs: a dialog shows itself on the Screen list; alert buttons and items call their handlers.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    /// <summary>
    /// Imitates Android dialogs: the first Show runs OnCreate, and every Show puts the dialog on
    /// Screen, but ShowEvent is raised only when the dialog was not already showing. Dismiss does
    /// nothing unless the dialog is showing, and Cancel raises CancelEvent before dismissing.
    /// </summary>
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        Window window;
        bool created;

        public Dialog(Context context) { Context = context; }
        /// <summary>
        /// The theme resource is ignored in this stub, whereas Android applies it to the dialog.
        /// </summary>
        public Dialog(Context context, int themeResId) : this(context) { }

        public Context Context { get; }
        public Window Window => window ??= new Window(Context);
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; private set; } = true;
        public string Title { get; private set; }
        public View ContentView { get; private set; }
        public event EventHandler ShowEvent;
        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual void SetTitle(string title) => Title = title;
        public void SetTitle(int titleId) => SetTitle(Context.GetString(titleId));
        public void SetCancelable(bool flag) => Cancelable = flag;
        public void SetContentView(int layoutResID) => ContentView = LayoutInflater.From(Context).Inflate(layoutResID, null);
        public void SetContentView(View view) => ContentView = view;
        public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);

        public virtual void Show()
        {
            if (!created) { created = true; OnCreate(null); }
            Screen.Show(this); // again after Hide
            if (IsShowing) return;
            IsShowing = true;
            ShowEvent?.Invoke(this, EventArgs.Empty);
        }
        public void Hide() => Screen.Hide(this);
        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            Screen.Hide(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }
        public virtual void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }
    }

    public class AlertDialog : Dialog
    {
        readonly Dictionary<DialogButtonType, (string Text, EventHandler<DialogClickEventArgs> Handler)> buttons = new Dictionary<DialogButtonType, (string, EventHandler<DialogClickEventArgs>)>();
        EventHandler<DialogClickEventArgs> itemHandler;

        public AlertDialog(Context context) : base(context) { }
        public string Message { get; private set; }
        public string[] Items { get; private set; }
        public IReadOnlyDictionary<DialogButtonType, string> Buttons
        {
            get { var texts = new Dictionary<DialogButtonType, string>(); foreach (var b in buttons) texts[b.Key] = b.Value.Text; return texts; }
        }

        public void SetMessage(string message) => Message = message;
        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) => buttons[(DialogButtonType)whichButton] = (text, handler);
        public void SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { Items = items; itemHandler = handler; }

        /// <summary>Clicks a button (a DialogButtonType value) or an item (its index): calls its handler with this dialog as sender, then dismisses.</summary>
        public void PerformClick(int which)
        {
            var handler = which < 0 ? (buttons.TryGetValue((DialogButtonType)which, out var b) ? b.Handler : null) : itemHandler;
            handler?.Invoke(this, new DialogClickEventArgs(which));
            Dismiss();
        }
    }

    public enum ProgressDialogStyle { Spinner = 0, Horizontal = 1 }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }
        public bool Indeterminate { get; set; }
        public int Progress { get; set; }
        public int Max { get; set; } = 100;
        public ProgressDialogStyle Style { get; private set; }
        public void SetProgressStyle(ProgressDialogStyle style) => Style = style;
        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate = false, bool cancelable = false)
        {
            var dialog = new ProgressDialog(context) { Indeterminate = indeterminate };
            dialog.SetTitle(title); dialog.SetMessage(message); dialog.SetCancelable(cancelable);
            dialog.Show();
            return dialog;
        }
    }

    public class DatePickerDialog : AlertDialog
    {
        readonly IOnDateSetListener listener;

        /// <summary>Month runs from 0 to 11, as in Java.</summary>
        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            this.listener = listener;
            DatePicker = new Android.Widget.DatePicker(context);
            UpdateDate(year, monthOfYear, dayOfMonth);
            SetButton((int)DialogButtonType.Positive, "OK", (s, e) => listener?.OnDateSet(DatePicker, Year, Month, DayOfMonth));
            SetButton((int)DialogButtonType.Negative, "Cancel", null);
        }

        public Android.Widget.DatePicker DatePicker { get; }
        public int Year { get; private set; }
        public int Month { get; private set; }
        public int DayOfMonth { get; private set; }
        /// <summary>
        /// Only stores the date in these properties and leaves DatePicker unchanged, whereas
        /// Android's UpdateDate moves the picker; the OK handler reports these stored values.
        /// </summary>
        public void UpdateDate(int year, int monthOfYear, int dayOfMonth) { Year = year; Month = monthOfYear; DayOfMonth = dayOfMonth; }
        public void UpdateDate(DateTime date) => UpdateDate(date.Year, date.Month - 1, date.Day);

        public interface IOnDateSetListener : Android.Runtime.IJavaObject
        {
            void OnDateSet(Android.Widget.DatePicker view, int year, int month, int dayOfMonth);
        }
    }
}

namespace Android.Content
{
    public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

    public interface IDialogInterface : Android.Runtime.IJavaObject
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnClickListener : Android.Runtime.IJavaObject { void OnClick(IDialogInterface dialog, int which); }
    public interface IDialogInterfaceOnDismissListener : Android.Runtime.IJavaObject { void OnDismiss(IDialogInterface dialog); }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }
}
