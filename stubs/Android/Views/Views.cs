// Stand-in for Android.Views: views holding their state and children, raising their events, the window and the menus.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public interface IViewParent : IJavaObject { }

    public class View : Java.Lang.Object
    {
        public interface IOnClickListener : IJavaObject { void OnClick(View v); }
        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }
        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }
        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }

        IOnClickListener clickListener;
        ViewTreeObserver observer;
        bool focused;

        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { }

        public Context Context { get; }
        public Android.Content.Res.Resources Resources => Context?.Resources ?? Android.App.Application.Context.Resources;
        public int Id { get; set; } = -1;
        public Java.Lang.Object Tag { get; set; }
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public virtual bool Selected { get; set; }
        public virtual bool Activated { get; set; }
        public bool Clickable { get; set; }
        public bool Focusable { get; set; } = true;
        public bool FocusableInTouchMode { get; set; }
        public int NextFocusDownId { get; set; }
        public string ContentDescription { get; set; }
        public IViewParent Parent { get; internal set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public Drawable Background { get; set; }
        public int Height { get; set; }
        public int Top { get; set; }
        public float TranslationY { get; set; }
        /// <summary>
        /// Gives the activity's window even when the view is not attached to it. On Android a
        /// detached view has a null window token.
        /// </summary>
        public Android.OS.IBinder WindowToken => (Context as Android.App.Activity)?.Window;
        /// <summary>
        /// A view with no parent counts as shown when it is visible. Android's IsShown is false for
        /// a view that is not attached to a window.
        /// </summary>
        public bool IsShown => Visibility == ViewStates.Visible && (Parent == null || ((View)Parent).IsShown);
        public View RootView => Parent is View parent ? parent.RootView : this;
        public ViewTreeObserver ViewTreeObserver => observer ??= new ViewTreeObserver();
        /// <summary>The animation last started on the view.</summary>
        public Android.Views.Animations.Animation Animation { get; private set; }

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        /// <summary>Hands a touch to the Touch handlers; false when there are none.</summary>
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            // Only the Touch handlers see the event. Android falls back to the view's own
            // OnTouchEvent when no listener handles it.
            if (Touch == null) return false;
            var args = new TouchEventArgs(true, e);
            Touch(this, args);
            return args.Handled;
        }

        /// <summary>The listener and the Click handlers share one slot: setting a listener drops the handlers.</summary>
        public void SetOnClickListener(IOnClickListener listener) { clickListener = listener; Click = null; }
        /// <summary>Taps the view: raises Click and calls the click listener; nothing when disabled.</summary>
        public virtual bool PerformClick()
        {
            // A disabled view takes no click here, whereas Android's PerformClick calls the
            // listener whatever the enabled state.
            if (!Enabled) return false;
            clickListener?.OnClick(this);
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null || clickListener != null;
        }
        public bool RequestFocus()
        {
            // Focus is granted without checking Focusable or Visibility. On Android, RequestFocus
            // returns false for a view that cannot take focus.
            if (focused) return true;
            if (Context is Android.App.Activity activity && activity.Window.CurrentFocus is View old && old != this) old.ClearFocus();
            focused = true;
            if (Context is Android.App.Activity a) a.Window.CurrentFocus = this;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
            return true;
        }
        public void ClearFocus()
        {
            if (!focused) return;
            focused = false;
            if (Context is Android.App.Activity activity && activity.Window.CurrentFocus == this) activity.Window.CurrentFocus = null;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(false));
        }

        public View FindViewById(int id) => FindViewTraversal(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewTraversal(id);
        internal virtual View FindViewTraversal(int id) => id == Id && id != -1 ? this : null;

        public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root);

        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        public void SetBackgroundResource(int resid) => Background = new ResourceDrawable(resid);
        /// <summary>
        /// The animation is only recorded. It never runs or changes the view, unlike Android.
        /// </summary>
        public void StartAnimation(Android.Views.Animations.Animation animation) => Animation = animation;
        public void Invalidate() { }
        public int ScrollY { get; private set; }
        /// <summary>
        /// The x offset is dropped, while Android scrolls on both axes.
        /// </summary>
        public void ScrollTo(int x, int y) => ScrollY = y;
    }

    public class ViewGroup : View, IViewParent
    {
        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1, FillParent = -1, WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public LayoutParams(LayoutParams source) : this(source.Width, source.Height) { }
            public int Width { get; set; }
            public int Height { get; set; }
        }
        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(LayoutParams source) : base(source) { }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }

        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        public void AddView(View child) => AddView(child, -1);
        public void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);
        public void AddView(View child, int index, LayoutParams @params) { child.LayoutParameters = @params; AddView(child, index); }
        public virtual void AddView(View child, int index)
        {
            if (child.Parent != null) throw new Java.Lang.IllegalStateException("The specified child already has a parent.");
            child.Parent = this;
            child.LayoutParameters = CheckLayoutParams(child.LayoutParameters);
            // An index past the end appends here. Android throws IndexOutOfBoundsException for an
            // index above ChildCount.
            children.Insert(index < 0 || index > children.Count ? children.Count : index, child);
        }
        public void RemoveView(View view) { if (children.Remove(view)) view.Parent = null; }
        public void RemoveAllViews() { foreach (var child in children) child.Parent = null; children.Clear(); }

        /// <summary>The params a child of this group holds, made from <paramref name="p"/> (as a generic group, these are margin params).</summary>
        internal virtual LayoutParams CheckLayoutParams(LayoutParams p) => p as MarginLayoutParams ?? new MarginLayoutParams(p ?? new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent));

        internal override View FindViewTraversal(int id)
        {
            if (id == -1) return null;
            if (id == Id) return this;
            foreach (var child in children.ToArray())
                if (child.FindViewTraversal(id) is View found) return found;
            return null;
        }
    }

    public enum GravityFlags { Start = 8388611 }

    public class ViewTreeObserver : Java.Lang.Object
    {
        public interface IOnGlobalLayoutListener : IJavaObject { void OnGlobalLayout(); }
        readonly List<IOnGlobalLayoutListener> listeners = new List<IOnGlobalLayoutListener>();
        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener) => listeners.Add(listener);
        /// <summary>Called by the device after it lays out the screen.</summary>
        public void DispatchOnGlobalLayout()
        {
            foreach (var l in listeners.ToArray()) l.OnGlobalLayout();
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        protected LayoutInflater(Context context) { Context = context; }
        public Context Context { get; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);
        public static LayoutInflater FromContext(Context context) => new LayoutInflater(context);
        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot) => LayoutFiles.Inflate(Context, resource, root, attachToRoot);
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        Java.Lang.ICharSequence TitleFormatted { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        bool IsChecked { get; }
        IMenuItem SetTitle(string title);
        IMenuItem SetTitle(Java.Lang.ICharSequence title);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetChecked(bool isChecked);
        IMenuItem SetIcon(int iconRes);
    }

    public interface IMenu : IJavaObject
    {
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem FindItem(int id);
        IMenuItem GetItem(int index);
        int Size();
        void Clear();
    }

    /// <summary>A menu holding its items in order.</summary>
    public class Menu : Java.Lang.Object, IMenu
    {
        readonly List<IMenuItem> items = new List<IMenuItem>();
        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            // Group and order are ignored, so items stay in the order Add was called. Android
            // sorts them by their order value.
            var item = new MenuItem(groupId, itemId, order, title);
            items.Add(item);
            return item;
        }
        public IMenuItem FindItem(int id) => items.FirstOrDefault(i => i.ItemId == id);
        public IMenuItem GetItem(int index) => items[index];
        public int Size() => items.Count;
        public void Clear() => items.Clear();
    }

    public class MenuItem : Java.Lang.Object, IMenuItem
    {
        public MenuItem(int groupId, int itemId, int order, string title) { ItemId = itemId; SetTitle(title); }
        public int ItemId { get; }
        public Java.Lang.ICharSequence TitleFormatted { get; private set; }
        public bool IsVisible { get; private set; } = true;
        /// <summary>
        /// Always true in this stub, which has no way to disable an item.
        /// </summary>
        public bool IsEnabled => true;
        public bool IsChecked { get; private set; }
        public int IconRes { get; private set; }
        public IMenuItem SetTitle(string title) => SetTitle(title == null ? null : new Java.Lang.String(title));
        public IMenuItem SetTitle(Java.Lang.ICharSequence title) { TitleFormatted = title; return this; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetChecked(bool isChecked) { IsChecked = isChecked; return this; }
        public IMenuItem SetIcon(int iconRes) { IconRes = iconRes; return this; }
        public override string ToString() => TitleFormatted?.ToString();
    }

    public class MenuInflater : Java.Lang.Object
    {
        public MenuInflater(Context context) { }
        public void Inflate(int menuRes, IMenu menu) => LayoutFiles.InflateMenu(menuRes, menu);
    }

    public enum MotionEventActions { Down = 0, Up = 1, Cancel = 3 }

    public class MotionEvent : Java.Lang.Object
    {
        public MotionEvent(MotionEventActions action, float x, float y) { Action = action; this.x = x; this.y = y; }
        public MotionEventActions Action { get; }
        readonly float x, y;
        public float GetX() => x;
        public float GetY() => y;
    }

    [Flags] public enum WindowManagerFlags { KeepScreenOn = 128, Fullscreen = 1024 }
    [Flags] public enum SoftInput { StateHidden = 2, AdjustPan = 32 }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
        public WindowManagerFlags Flags { get; set; }
    }

    public class Window : Java.Lang.Object, Android.OS.IBinder
    {
        public Window(Context context) { }
        public View CurrentFocus { get; set; }
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
        public void AddFlags(WindowManagerFlags flags) => Attributes.Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Attributes.Flags &= ~flags;
    }

    public class Surface : Java.Lang.Object { }

    public interface ISurfaceHolderCallback : IJavaObject
    {
        void SurfaceChanged(ISurfaceHolder holder, Format format, int width, int height);
        void SurfaceCreated(ISurfaceHolder holder);
        void SurfaceDestroyed(ISurfaceHolder holder);
    }

    public interface ISurfaceHolder : IJavaObject
    {
        Surface Surface { get; }
        void AddCallback(ISurfaceHolderCallback callback);
        void RemoveCallback(ISurfaceHolderCallback callback);
    }

    /// <summary>Its surface exists while it is on screen: a callback added is told so on the next turn of the UI thread.</summary>
    public class SurfaceView : View
    {
        class Holder_ : Java.Lang.Object, ISurfaceHolder
        {
            readonly List<ISurfaceHolderCallback> callbacks = new List<ISurfaceHolderCallback>();
            public Surface Surface { get; } = new Surface();
            public void AddCallback(ISurfaceHolderCallback callback)
            {
                callbacks.Add(callback);
                // Only SurfaceCreated is ever called. Android also calls SurfaceChanged with the
                // size, and SurfaceDestroyed when the surface goes away.
                new Android.OS.Handler().Post(() => { if (callbacks.Contains(callback)) callback.SurfaceCreated(this); });
            }
            public void RemoveCallback(ISurfaceHolderCallback callback) => callbacks.Remove(callback);
        }

        public SurfaceView(Context context) : base(context) { }
        public SurfaceView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ISurfaceHolder Holder { get; } = new Holder_();
    }
}
