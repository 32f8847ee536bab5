/*
 * Spinner adapter over items with string ids that shows a hint while nothing is chosen. The
 * constructor appends a hint item with ID "-1" to the end of the list it is given, and Count
 * leaves that item out, so the dropdown shows only the real items while position Count still
 * indexes the hint. GetView shows the hint item as hint text, and GetItemPosition falls back to
 * its position for unknown ids. Every row view that is handed out is recorded so Dispose can
 * release it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Widget;
using Android.Views;
using Android.Content;

namespace Leviathan.Droid
{
    public class SpinnerHintAdapterWithStringID : BaseAdapter, ISpinnerAdapter
    {
        readonly Context _context;
        readonly List<SpinnerItemStringID> _collectionViewModel;
        string Hint;

        /// <summary>
        /// Every view returned by GetView or GetDropDownView, kept so Dispose can release it.
        /// </summary>
        readonly IList<View> _views = new List<View>();
        public SpinnerHintAdapterWithStringID(Context context, List<SpinnerItemStringID> data, string Hint)
        {
            _context = context;
            this.Hint = Hint;
            _collectionViewModel = data;

            // The list passed in is itself extended, so the caller's list also contains this hint
            // item.
            _collectionViewModel.Add(new SpinnerItemStringID() { ID = "-1", Text = Hint});
        }

        public SpinnerItemStringID GetItemAtPosition(int position)
        {
            return _collectionViewModel[position];
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public string GetItemStringID(int position)
        {
            // An out-of-range position gives null instead of throwing; position Count gives the
            // hint's "-1".
            if (_collectionViewModel.Count > position)
                return _collectionViewModel[position].ID;

            return null;
        }

        public override long GetItemId(int id)
        {
            return id;
        }

        public int GetItemPosition(string id)
        {
            // With items A, B, C and the hint, Count is 3: id B returns 1, while an unknown id or
            // "-1" returns 3, the hint's index.
            int hint = Count;
            for (int i = 0; i < _collectionViewModel.Count; i++)
            {
                if (_collectionViewModel[i].ID == id)
                    return i;
            }
            return hint;
        }

        public override int Count {
            get {
                // Only the trailing hint item is excluded; the zero branch keeps the count from
                // going negative.
                if (_collectionViewModel.Count <= 0)
                {
                    return _collectionViewModel.Count;
                }
                else
                {
                    return _collectionViewModel.Count - 1;
                }
            } 
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            SpinnerItemStringID row = _collectionViewModel[position];

            // Use custom view
            LayoutInflater inflater = LayoutInflater.From(_context);
            View customView = convertView ?? inflater.Inflate(Resource.Layout.SpinnerItemDropdown, parent, false);

            // Set some values
            customView.FindViewById<TextView>(Resource.Id.textview_dropdown).Text = row.Text;

            // The Contains check stops recycled views from being recorded twice.
            if (!_views.Contains(customView))
                _views.Add(customView);

            return customView;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            SpinnerItemStringID row = _collectionViewModel[position];

            // Use custom view
            LayoutInflater inflater = LayoutInflater.From(_context);
            View customView = convertView ?? inflater.Inflate(Resource.Layout.SpinnerItemSelection, parent, false);

            // Set some values
            TextView _TextView = customView.FindViewById<TextView>(Resource.Id.textview_country);
            // Position equals Count only for the hint item, so its text is cleared and shown as a
            // hint.
            if (position == Count)
            {
                _TextView.Text = "";
                _TextView.Hint = row.Text;
            }
            else
            {
                _TextView.Text = row.Text;
            }

            if (!_views.Contains(customView))
                _views.Add(customView);

            return customView;
        }

        // Custom
        View GetCustomView(int position, View convertView, ViewGroup parent, bool dropdown)
        {
            SpinnerItemStringID row = _collectionViewModel[position];

            // Use custom view
            LayoutInflater inflater = LayoutInflater.From(_context);
            View customView = convertView ?? inflater.Inflate(dropdown ? Resource.Layout.SpinnerItemSelection : Resource.Layout.SpinnerItemSelection, parent, false);

            // Set some values
            customView.FindViewById<TextView>(Resource.Id.textview_dropdown).Text = row.Text;

            if (!_views.Contains(customView))
                _views.Add(customView);

            return customView;
        }

        // Custom    
        void ClearViews()
        {
            foreach (var customView in _views)
            {
                // Disposing releases each recorded view's handle before the list is emptied.
                customView.Dispose();
            }
            _views.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            // Recorded views are released before the base adapter is disposed.
            ClearViews();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Plain item: ID is what the adapter searches and returns, and Text is what the rows display.
    /// </summary>
    public class SpinnerItemStringID
    {
        public string ID;
        public string Text;
    }
}
