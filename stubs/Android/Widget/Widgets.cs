// Stand-in for Android.Widget: text views holding their text and raising their events, buttons, check boxes and radio groups, layouts, toasts and popup menus.
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class TextView : View
    {
        static readonly ICharSequence empty = new Java.Lang.String("");
        ICharSequence text = empty;
        IInputFilter[] filters = new IInputFilter[0];

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public string Text { get => text.ToString(); set => TextFormatted = new Java.Lang.String(value); }
        /// <summary>Setting the text runs the filters, then raises BeforeTextChanged, TextChanged and AfterTextChanged.</summary>
        public ICharSequence TextFormatted
        {
            get => text;
            set
            {
                value ??= empty;
                foreach (var f in filters) value = f.FilterFormatted(value, 0, value.Length(), new SpannableString(""), 0, 0) ?? value;
                var old = text;
                BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(old, 0, old.Length(), value.Length()));
                text = value;
                TextChanged?.Invoke(this, new TextChangedEventArgs(value, 0, old.Length(), value.Length()));
                // Handlers get a copy of the new text, so editing it in AfterTextChanged does not
                // change the view, while Android passes the view's own editable text.
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(new SpannableStringBuilder(value.ToString())));
            }
        }
        public string Hint { get; set; }
        /// <summary>
        /// Every text view starts with ClassText here; on Android only editable ones such as
        /// EditText do, and a plain text view or button starts with no input type.
        /// </summary>
        public InputTypes InputType { get; set; } = InputTypes.ClassText;
        public ImeAction ImeOptions { get; set; }
        public ITransformationMethod TransformationMethod { get; set; }
        public IMovementMethod MovementMethod { get; set; }
        public Typeface Typeface { get; set; }
        public Color TextColor { get; private set; }
        public void SetTextColor(Color color) => TextColor = color;
        /// <summary>
        /// Ignored here, as is SetLinkTextColor: neither color is kept.
        /// </summary>
        public void SetHintTextColor(Color color) { }
        public void SetLinkTextColor(Color color) { }
        public void SetFilters(IInputFilter[] filters) => this.filters = filters ?? new IInputFilter[0];

        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
    }

    public class EditText : TextView
    {
        /// <summary>An edit text has its frame as background, as on the platform.</summary>
        public EditText(Context context) : base(context) { Background = new Drawable(); }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Background = new Drawable(); }
        public int SelectionStart { get; private set; }
        /// <summary>
        /// Any index is taken here; on Android an index outside the text throws
        /// IndexOutOfBoundsException.
        /// </summary>
        public void SetSelection(int index) => SelectionStart = index;
        public void SetCursorVisible(bool visible) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public abstract class CompoundButton : Button
    {
        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }

        bool isChecked;
        protected CompoundButton(Context context) : base(context) { }
        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>Setting a new state raises CheckedChange (and tells a RadioGroup parent).</summary>
        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                if (value && this is RadioButton radio && Parent is RadioGroup group) group.ChildChecked(radio);
            }
        }
        public virtual void Toggle() => Checked = !Checked;
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>A radio button is only checked by a tap, never unchecked.</summary>
        public override void Toggle() { if (!Checked) Checked = true; }
    }

    public class LinearLayout : ViewGroup
    {
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
        }

        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// A child added without params gets full width and wrapped height here; on Android that
        /// holds only for a vertical LinearLayout, and the default horizontal one wraps the width
        /// too.
        /// </summary>
        internal override ViewGroup.LayoutParams CheckLayoutParams(ViewGroup.LayoutParams p) => p as LayoutParams ?? new LayoutParams(p ?? new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
    }

    /// <summary>Tracks which of its radio buttons is checked and raises CheckedChange.</summary>
    public class RadioGroup : LinearLayout
    {
        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
            public int CheckedId { get; }
        }

        static int nextId = 1;
        public RadioGroup(Context context) : base(context) { }
        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public int CheckedRadioButtonId { get; private set; } = -1;
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public override void AddView(View child, int index)
        {
            // Ids come from a counter of this class starting at 1, not from View.GenerateViewId as
            // on Android.
            if (child is RadioButton button && button.Id == -1) button.Id = nextId++;
            base.AddView(child, index);
            if (child is RadioButton b && b.Checked) ChildChecked(b);
        }

        internal void ChildChecked(RadioButton button)
        {
            if (CheckedRadioButtonId == button.Id) return;
            var old = CheckedRadioButtonId;
            CheckedRadioButtonId = button.Id;
            if (old != -1 && FindViewById(old) is RadioButton previous) previous.Checked = false;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(button.Id));
        }

        /// <summary>
        /// An id that names no radio button here does nothing, -1 included; on Android Check(-1)
        /// clears the check.
        /// </summary>
        public void Check(int id) { if (FindViewById(id) is RadioButton button) button.Checked = true; }

        public void ClearCheck()
        {
            var old = CheckedRadioButtonId;
            if (old == -1) return;
            CheckedRadioButtonId = -1;
            if (FindViewById(old) is RadioButton previous) previous.Checked = false;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(-1));
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
        }

        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        internal override ViewGroup.LayoutParams CheckLayoutParams(ViewGroup.LayoutParams p) => p as LayoutParams ?? new LayoutParams(p ?? new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent));
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Drawable Drawable { get; private set; }
        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;
        public void SetImageBitmap(Bitmap bm) => Drawable = bm == null ? null : new BitmapDrawable(bm);
        public void SetImageResource(int resId) => Drawable = new ResourceDrawable(resId);
    }

    public class ProgressBar : View
    {
        int progress;
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public bool Indeterminate { get; set; }
        /// <summary>
        /// Lowering Max here leaves a larger Progress as it is; Android clamps the progress to the
        /// new maximum.
        /// </summary>
        public int Max { get; set; } = 100;
        public int Progress { get => progress; set { var p = System.Math.Max(0, System.Math.Min(Max, value)); if (p == progress) return; progress = p; OnProgressChanged(p); } }
        private protected virtual void OnProgressChanged(int progress) { }
    }

    public class SeekBar : ProgressBar
    {
        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser) { SeekBar = seekBar; Progress = progress; FromUser = fromUser; }
            public SeekBar SeekBar { get; }
            public int Progress { get; }
            public bool FromUser { get; }
        }

        public SeekBar(Context context) : base(context) { }
        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        bool dragged;
        /// <summary>The user drags the thumb to <paramref name="progress"/>.</summary>
        public void Drag(int progress)
        {
            dragged = true;
            try { Progress = progress; } finally { dragged = false; }
        }
        private protected override void OnProgressChanged(int progress) => ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, progress, dragged));
    }

    /// <summary>Holds its query and raises QueryTextChange when it is set.</summary>
    public class SearchView : LinearLayout
    {
        public class QueryTextChangeEventArgs : EventArgs
        {
            public QueryTextChangeEventArgs(bool handled, string newText) { Handled = handled; NewText = newText; }
            public bool Handled { get; set; }
            public string NewText { get; }
        }

        public SearchView(Context context) : base(context) { }
        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public string Query { get; private set; } = "";
        public bool IconifiedByDefault { get; private set; } = true;
        public void SetIconifiedByDefault(bool iconified) => IconifiedByDefault = iconified;
        public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;
        /// <summary>
        /// submit is ignored here; on Android true also submits the query and raises
        /// QueryTextSubmit.
        /// </summary>
        public void SetQuery(string query, bool submit)
        {
            if (Query == (query ?? "")) return;
            Query = query ?? "";
            QueryTextChange?.Invoke(this, new QueryTextChangeEventArgs(false, Query));
        }
    }

    /// <summary>Records the video it was given and whether it plays.</summary>
    public class VideoView : SurfaceView
    {
        public VideoView(Context context) : base(context) { }
        public VideoView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public string VideoPath { get; private set; }
        public bool IsPlaying { get; private set; }
        public int CurrentPosition { get; private set; }
        public event EventHandler Completion;
        public void SetVideoPath(string path) { VideoPath = path; CurrentPosition = 0; }
        public void Start() => IsPlaying = VideoPath != null;
        public void Pause() => IsPlaying = false;
        public void SeekTo(int msec) => CurrentPosition = msec;
    }

    /// <summary>A toast shows on the device's screen until it is cancelled or the device has shown it.</summary>
    public class Toast : Java.Lang.Object
    {
        class ToastView : TextView
        {
            readonly Toast toast;
            public ToastView(Context context, Toast toast) : base(context) { this.toast = toast; }
            public override ViewStates Visibility { get => Android.App.Screen.Items.Contains(toast) ? ViewStates.Visible : ViewStates.Gone; set { } }
        }

        Toast(Context context, string text) { View = new ToastView(context, this) { Text = text }; }
        public View View { get; }
        public string Text => ((TextView)View).Text;
        /// <summary>
        /// The duration is not kept; Android hides the toast by itself after the short or long
        /// time.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context, text);
        public void Show() => Android.App.Screen.Show(this);
        public void Cancel() => Android.App.Screen.Hide(this);
    }

    /// <summary>A menu shown by a view; the device picks an item with <see cref="PerformItemClick"/>.</summary>
    public class PopupMenu : Java.Lang.Object
    {
        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; }
            public bool Handled { get; set; }
            public IMenuItem Item { get; }
        }
        public class DismissEventArgs : EventArgs
        {
            public DismissEventArgs(PopupMenu menu) { Menu = menu; }
            public PopupMenu Menu { get; }
        }

        readonly Context context;
        public PopupMenu(Context context, View anchor) { this.context = context; }
        public IMenu Menu { get; } = new Menu();
        public MenuInflater MenuInflater => new MenuInflater(context);
        public void Inflate(int menuRes) => MenuInflater.Inflate(menuRes, Menu);
        public void Show() => Android.App.Screen.Show(this);
        public void Dismiss()
        {
            if (!Android.App.Screen.Items.Contains(this)) return;
            Android.App.Screen.Hide(this);
            DismissEvent?.Invoke(this, new DismissEventArgs(this));
        }
        /// <summary>The user picks <paramref name="item"/>: raises MenuItemClick, then the menu closes.</summary>
        public bool PerformItemClick(IMenuItem item)
        {
            var e = new MenuItemClickEventArgs(true, item);
            MenuItemClick?.Invoke(this, e);
            Dismiss();
            return MenuItemClick != null && e.Handled;
        }
        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
        public event EventHandler<DismissEventArgs> DismissEvent;
    }

    /// <summary>Holds a date; the month counts from 0 as on the platform.</summary>
    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context) { var now = DateTime.Now; UpdateDate(now.Year, now.Month - 1, now.Day); }
        public int Year { get; private set; }
        public int Month { get; private set; }
        public int DayOfMonth { get; private set; }
        public void UpdateDate(int year, int month, int dayOfMonth) { Year = year; Month = month; DayOfMonth = dayOfMonth; }
    }
}
