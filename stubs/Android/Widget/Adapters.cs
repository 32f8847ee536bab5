// Stand-in for the adapters and adapter views of Android.Widget: lists, grids and spinners that hold their adapter and get their rows from it.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }
    public interface IListAdapter : IAdapter { }
    public interface ISpinnerAdapter : IAdapter { View GetDropDownView(int position, View convertView, ViewGroup parent); }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        /// <summary>How often the adapter has told of a change: a list that shows it gets its rows again after one.</summary>
        internal int Changes;
        public virtual void NotifyDataSetChanged() => Changes++;
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => Java.Lang.Boxed.Wrap(this[position]);
    }

    /// <summary>Shows each item's text in a row made from the given layout, whose root is a text view as on the platform.</summary>
    public class ArrayAdapter<T> : BaseAdapter<T>
    {
        readonly Context context;
        readonly int resource;
        readonly List<T> items = new List<T>();
        public ArrayAdapter(Context context, int resource) { this.context = context; this.resource = resource; }
        /// <summary>As on the platform (notifyOnChange), a change tells the lists.</summary>
        public void Clear() { items.Clear(); NotifyDataSetChanged(); }
        public void AddAll(ICollection<T> collection) { items.AddRange(collection); NotifyDataSetChanged(); }
        public override int Count => items.Count;
        public override T this[int position] => items[position];
        public override long GetItemId(int position) => position;
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var row = (TextView)(convertView ?? LayoutInflater.From(context).Inflate(resource, parent, false));
            row.Text = items[position]?.ToString();
            return row;
        }
    }

    public interface IExpandableListAdapter : IJavaObject
    {
        int GroupCount { get; }
        int GetChildrenCount(int groupPosition);
        View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        long GetChildId(int groupPosition, int childPosition);
        void OnGroupExpanded(int groupPosition);
        void OnGroupCollapsed(int groupPosition);
    }

    public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
    {
        public abstract int GroupCount { get; }
        public abstract int GetChildrenCount(int groupPosition);
        public abstract Java.Lang.Object GetGroup(int groupPosition);
        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
        public abstract long GetGroupId(int groupPosition);
        public abstract long GetChildId(int groupPosition, int childPosition);
        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        public abstract bool HasStableIds { get; }
        public abstract bool IsChildSelectable(int groupPosition, int childPosition);
        public virtual void OnGroupExpanded(int groupPosition) { }
        public virtual void OnGroupCollapsed(int groupPosition) { }
        internal int Changes;
        public virtual void NotifyDataSetChanged() => Changes++;
    }

    /// <summary>A view over an adapter; the device shows its rows with the adapter's GetView, keeps them until the adapter or the list changes, and taps one with PerformItemClick.</summary>
    public abstract class AdapterView : ViewGroup
    {
        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
        public class ItemSelectedEventArgs : ItemClickEventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { }
        }

        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public virtual IAdapter Adapter { get; set; }
        /// <summary>How often the list has dropped its row views (its groups opened or closed, its views invalidated).</summary>
        internal int Changes;
        public int Count => Adapter?.Count ?? 0;
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null) return false;
            ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }
        /// <summary>
        /// The view handed to ItemSelected is a fresh one from the adapter's GetView with no view
        /// to reuse, not the row on screen that Android passes.
        /// </summary>
        protected void OnItemSelected(int position) =>
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, Adapter.GetView(position, null, this), position, Adapter.GetItemId(position)));
    }

    public abstract class AbsListView : AdapterView
    {
        public class ScrollStateChangedEventArgs : EventArgs
        {
            public ScrollStateChangedEventArgs(AbsListView view, ScrollState scrollState) { View = view; ScrollState = scrollState; }
            public AbsListView View { get; }
            public ScrollState ScrollState { get; }
        }

        protected AbsListView(Context context) : base(context) { }
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// Never raised in this stub; Android raises it when the user starts, flings or stops
        /// scrolling the list.
        /// </summary>
        public event EventHandler<ScrollStateChangedEventArgs> ScrollStateChanged;
        /// <summary>
        /// Only counts the change here; Android also asks for a new layout and redraw of the list.
        /// </summary>
        public void InvalidateViews() => Changes++;
        /// <summary>
        /// Does nothing here; on Android the list smoothly scrolls until that position is visible.
        /// </summary>
        public void SmoothScrollToPosition(int position) { }
        /// <summary>
        /// Does nothing here; on a list view Android selects that row and brings it into view.
        /// </summary>
        public void SetSelection(int position) { }
    }

    public enum ScrollState { Idle = 0, TouchScroll = 1, Fling = 2 }

    public class ListView : AbsListView
    {
        readonly List<View> headers = new List<View>(), footers = new List<View>();
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public IReadOnlyList<View> HeaderViews => headers;
        public IReadOnlyList<View> FooterViews => footers;
        public void AddHeaderView(View v) => headers.Add(v);
        public void AddFooterView(View v) => footers.Add(v);
        /// <summary>
        /// Stores the adapter as given; on Android a list with header or footer views wraps it, so
        /// Adapter, Count and clicked positions there take those views into account.
        /// </summary>
        public void SetAdapter(IListAdapter adapter) => Adapter = adapter;
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }
        public GridView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    /// <summary>Groups with their children; expanding or collapsing a group tells the adapter.</summary>
    public class ExpandableListView : ListView
    {
        readonly HashSet<int> expanded = new HashSet<int>();
        public ExpandableListView(Context context) : base(context) { }
        public ExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public IExpandableListAdapter ExpandableListAdapter { get; private set; }
        /// <summary>
        /// Only this property takes the adapter and the list's Adapter stays as it was, while
        /// Android wraps the expandable adapter and sets it there, so on Android Count gives the
        /// visible group and child rows.
        /// </summary>
        public void SetAdapter(IExpandableListAdapter adapter) { ExpandableListAdapter = adapter; expanded.Clear(); Changes++; }
        public bool IsGroupExpanded(int groupPosition) => expanded.Contains(groupPosition);
        /// <summary>
        /// No group expand or collapse listener is called here, unlike Android, which tells one
        /// after the group opens or closes.
        /// </summary>
        public bool ExpandGroup(int groupPosition)
        {
            if (!expanded.Add(groupPosition)) return false;
            Changes++;
            ExpandableListAdapter?.OnGroupExpanded(groupPosition);
            return true;
        }
        public bool CollapseGroup(int groupPosition)
        {
            if (!expanded.Remove(groupPosition)) return false;
            Changes++;
            ExpandableListAdapter?.OnGroupCollapsed(groupPosition);
            return true;
        }
        /// <summary>Shows the child (there is nothing to scroll here), expanding its group when asked.</summary>
        public bool SetSelectedChild(int groupPosition, int childPosition, bool shouldExpandGroup)
        {
            if (shouldExpandGroup) ExpandGroup(groupPosition);
            return IsGroupExpanded(groupPosition);
        }
        public class ChildClickEventArgs : EventArgs
        {
            public ChildClickEventArgs(bool handled, ExpandableListView parent, View clickedView, int groupPosition, int childPosition, long id)
            { Handled = handled; Parent = parent; ClickedView = clickedView; GroupPosition = groupPosition; ChildPosition = childPosition; Id = id; }
            public bool Handled { get; set; }
            public ExpandableListView Parent { get; }
            public View ClickedView { get; }
            public int GroupPosition { get; }
            public int ChildPosition { get; }
            public long Id { get; }
        }
        public event EventHandler<ChildClickEventArgs> ChildClick;
        /// <summary>The user taps a group (<paramref name="childPosition"/> &lt; 0: it expands or collapses) or a child row (ChildClick).</summary>
        public new void Click(int groupPosition, int childPosition)
        {
            if (childPosition >= 0)
            {
                var a = ExpandableListAdapter;
                ChildClick?.Invoke(this, new ChildClickEventArgs(true, this, a.GetChildView(groupPosition, childPosition, false, null, this), groupPosition, childPosition, a.GetChildId(groupPosition, childPosition)));
                return;
            }
            if (!CollapseGroup(groupPosition)) ExpandGroup(groupPosition);
        }
    }

    public abstract class AbsSpinner : AdapterView
    {
        int notified = -1;
        protected AbsSpinner(Context context) : base(context) { }
        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public override IAdapter Adapter
        {
            get => base.Adapter;
            set { base.Adapter = value; notified = -1; SetSelection((value?.Count ?? 0) > 0 ? 0 : -1); }
        }
        public int SelectedItemPosition { get; private set; } = -1;
        /// <summary>Selects the row; as after the platform's next layout, ItemSelected follows on the UI thread when the selection differs from the last one reported.</summary>
        public void SetSelection(int position)
        {
            SelectedItemPosition = position;
            new Android.OS.Handler().Post(() =>
            {
                if (SelectedItemPosition == notified || SelectedItemPosition < 0 || Adapter == null) return;
                notified = SelectedItemPosition;
                OnItemSelected(notified);
            });
        }
    }

    public class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}
