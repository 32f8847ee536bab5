// Stand-in for the Support library's views: pager, drawer, swipe-to-refresh, toolbar, popup menu, tabs and coordinator layout.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.View
{
    using View = Android.Views.View;

    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);
        public abstract Java.Lang.Object InstantiateItem(ViewGroup container, int position);
        public abstract void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object);
        /// <summary>
        /// Empty in this stub, so pages already made are kept and not rebuilt, unlike the real
        /// adapter, which makes its pager update.
        /// </summary>
        public virtual void NotifyDataSetChanged() { }
    }

    /// <summary>Shows one page at a time: the current page and its neighbours are made by the adapter and kept; only the current one is visible.</summary>
    public class ViewPager : ViewGroup
    {
        public interface IOnPageChangeListener : IJavaObject
        {
            void OnPageScrollStateChanged(int state);
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
        }

        readonly Dictionary<int, Java.Lang.Object> pages = new Dictionary<int, Java.Lang.Object>();
        readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener>();
        PagerAdapter adapter;
        int current;

        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public PagerAdapter Adapter
        {
            get => adapter;
            set { adapter = value; pages.Clear(); current = 0; Populate(); }
        }
        public int CurrentItem { get => current; set => SetCurrentItem(value, true); }
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            // An out-of-range item is ignored here and smoothScroll has no effect, whereas the
            // real pager clamps the item into range and can animate.
            if (adapter == null || item < 0 || item >= adapter.Count || item == current) return;
            current = item;
            Populate();
            foreach (var l in listeners.ToArray()) l.OnPageSelected(item);
        }
        public void AddOnPageChangeListener(IOnPageChangeListener listener) => listeners.Add(listener);

        void Populate()
        {
            if (adapter == null) return;
            // Pages are only added, never handed to DestroyItem, unlike the real pager, which
            // destroys pages beyond its offscreen limit.
            for (int p = Math.Max(0, current - 1); p <= Math.Min(adapter.Count - 1, current + 1); p++)
                if (!pages.ContainsKey(p)) pages[p] = adapter.InstantiateItem(this, p);
            for (int i = 0; i < ChildCount; i++)
                GetChildAt(i).Visibility = pages.TryGetValue(current, out var page) && adapter.IsViewFromObject(GetChildAt(i), page) ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}

namespace Android.Support.V4.Widget
{
    using View = Android.Views.View;

    /// <summary>The first child is the content; the others are the drawer, shown only while it is open.</summary>
    public class DrawerLayout : ViewGroup
    {
        public interface IDrawerListener : IJavaObject
        {
            void OnDrawerClosed(View drawerView);
            void OnDrawerOpened(View drawerView);
            void OnDrawerSlide(View drawerView, float slideOffset);
            void OnDrawerStateChanged(int newState);
        }

        IDrawerListener listener;
        bool open;

        public DrawerLayout(Context context) : base(context) { }
        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public override void AddView(View child, int index)
        {
            base.AddView(child, index);
            for (int i = 1; i < ChildCount; i++) GetChildAt(i).Visibility = open ? ViewStates.Visible : ViewStates.Gone;
        }
        public void SetDrawerListener(IDrawerListener listener) => this.listener = listener;
        public void SetDrawerShadow(int shadowDrawable, int gravity) { }
        public bool IsDrawerOpen(int drawerGravity) => open;
        /// <summary>
        /// The gravity is ignored and there is no animation; with no drawer child nothing happens,
        /// where the real layout throws.
        /// </summary>
        public void OpenDrawer(int gravity) => Set(true);
        public void CloseDrawer(int gravity) => Set(false);

        void Set(bool value)
        {
            if (open == value || ChildCount < 2) return;
            open = value;
            for (int i = 1; i < ChildCount; i++) GetChildAt(i).Visibility = open ? ViewStates.Visible : ViewStates.Gone;
            // Only the opened and closed callbacks are raised here; the real layout also reports
            // slide offsets and state changes.
            if (open) listener?.OnDrawerOpened(GetChildAt(1));
            else listener?.OnDrawerClosed(GetChildAt(1));
        }
    }

    /// <summary>Holds its refreshing state; <see cref="PerformRefresh"/> is the user's pull.</summary>
    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context) { }
        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public bool Refreshing { get; set; }
        public event EventHandler Refresh;
        public void SetColorSchemeResources(params int[] colorResIds) { }
        public void PerformRefresh()
        {
            if (!Enabled || Refreshing) return;
            Refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class PopupMenu : Android.Widget.PopupMenu
    {
        public PopupMenu(Context context, Android.Views.View anchor) : base(context, anchor) { }
    }
}

namespace Android.Support.Design.Widget
{
    using View = Android.Views.View;

    public class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context) { }
        public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    /// <summary>Tabs with their views as children; selecting one raises TabSelected.</summary>
    public class TabLayout : ViewGroup
    {
        public class Tab : Java.Lang.Object
        {
            internal TabLayout Parent;
            internal Android.Widget.LinearLayout TabView;
            public View CustomView { get; private set; }
            public int Position => Parent?.tabs.IndexOf(this) ?? -1;
            public bool IsSelected => Parent?.selected == this;
            public Tab SetCustomView(int layoutResId)
            {
                TabView.RemoveAllViews();
                CustomView = LayoutInflater.From(TabView.Context).Inflate(layoutResId, TabView, false);
                TabView.AddView(CustomView);
                SelectOnClick(CustomView);
                return this;
            }
            /// <summary>A tap anywhere in the tab's own view selects the tab, as the tab view takes the taps its children leave.</summary>
            void SelectOnClick(View view)
            {
                view.Click += (s, e) => Select();
                if (view is ViewGroup group)
                    for (int i = 0; i < group.ChildCount; i++) SelectOnClick(group.GetChildAt(i));
            }
            public void Select() => Parent?.SelectTab(this);
        }

        public class TabSelectedEventArgs : EventArgs
        {
            public TabSelectedEventArgs(Tab tab) { Tab = tab; }
            public Tab Tab { get; }
        }

        readonly List<Tab> tabs = new List<Tab>();
        Tab selected;
        public TabLayout(Context context) : base(context) { }
        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public int TabCount => tabs.Count;
        public Tab GetTabAt(int index) => index >= 0 && index < tabs.Count ? tabs[index] : null;
        public Tab NewTab()
        {
            var tab = new Tab { TabView = new Android.Widget.LinearLayout(Context) };
            tab.TabView.Click += (s, e) => tab.Select();
            return tab;
        }
        public void AddTab(Tab tab) => AddTab(tab, tabs.Count == 0);
        public void AddTab(Tab tab, bool setSelected)
        {
            tab.Parent = this;
            tabs.Add(tab);
            AddView(tab.TabView);
            if (setSelected) SelectTab(tab);
        }
        public event EventHandler<TabSelectedEventArgs> TabSelected;

        void SelectTab(Tab tab)
        {
            // Selecting the already-selected tab raises nothing here, where the real layout
            // reports it as reselected.
            if (selected == tab) return;
            selected = tab;
            TabSelected?.Invoke(this, new TabSelectedEventArgs(tab));
        }
    }
}
