using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Leviathan.Droid
{
    public class SpinnerHintAdapter : BaseAdapter, ISpinnerAdapter
    {
        readonly Context _context;
        readonly List<SpinnerItem> _collectionViewModel;
        private string Hint;

        // We have to hold on to the adapter dynamic view as we progress through the fragment life cycle so we can properly release its resources.
        readonly IList<View> _views = new List<View>();

        public SpinnerHintAdapter(Context context, List<SpinnerItem> data, string Hint)
        {
            _context = context;
            this.Hint = Hint;
            _collectionViewModel = data;

            // The hint is appended to the caller's own list, so that list grows by one. The hint
            // always sits at the last index, with ID -1.
            _collectionViewModel.Add(new SpinnerItem()
            {
                ID = -1,
                Text = Hint,
            });
        }

        public SpinnerItem GetItemAtPosition(int position)
        {
           // This returns the hint when position equals Count. Positions outside the list throw.
           return _collectionViewModel[position];
        }

        /// <summary>
        /// Callers use GetItemAtPosition for typed access, since this returns no Java object.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {

            return null;
        }

        public string GetItemString(int id)
        {
            if (id <= _collectionViewModel.Count)
                return _collectionViewModel[id].Text;
            else
                return _collectionViewModel[0].Text;
        }

        public override long GetItemId(int id)
        {

            if (id > _collectionViewModel.Count)
                return _collectionViewModel[0].ID;
            else
                return _collectionViewModel[id].ID;
        }

        public int GetItemPosition(int id)
        {
            // If no entry has the id, the loop falls through to Count, which is the hint's index,
            // so the spinner shows the hint.
            var count = Count;
            for(var x = 0; x < _collectionViewModel.Count;x++)
            {
                if(_collectionViewModel[x].ID == id)
                {
                    return x;
                }
            }

            return count;
        }

        // The hint item at the end is not counted as a selectable entry.
        public override int Count
        {
            get
            {
                // This guards an empty list: it returns 0 rather than -1. After the constructor
                // has run, the list holds at least the hint, so this path returns Count - 1.
                if (_collectionViewModel.Count <= 0)
                    return _collectionViewModel.Count;
                return _collectionViewModel.Count - 1;
            }
        }

        // You must override this method to display the items within the Spinner.
        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {

            // Get the data item for this position.
            SpinnerItem item = _collectionViewModel[position];

            // We want a custom layout, so inflate it.
            LayoutInflater inflater = LayoutInflater.From(_context);
            // Mangage the view yourself so ListView doesnt have to figure out what do with it.
            View view = convertView ?? inflater.Inflate(Resource.Layout.simple_spinner_item, parent, false);

            TextView txtview = view.FindViewById<TextView>(Resource.Id.txtSpinnerItem);
            txtview.Text = item.Text;

            // keep track of this view for memory managment later.
            if (!_views.Contains(view))
                _views.Add(view);

            return view;
        }

        // You must override this method to display the items within the Spinner.
        public override View GetView(int position, View convertView, ViewGroup parent)
        {

            // Get the data item for this position.
            SpinnerItem item = _collectionViewModel[position];

            // We want a custom layout, so inflate it.
            LayoutInflater inflater = LayoutInflater.From(_context);
            // Mangage the view yourself so ListView doesnt have to figure out what do with it.
            View view = convertView ?? inflater.Inflate(Resource.Layout.default_spinner_dropdown_item_customer, parent, false);

            // Append item labels.
            TextView txtview = view.FindViewById<TextView>(Resource.Id.textView1);

            // Only the hint row lands here, because Count excludes the hint. Text is cleared so
            // the greyed Hint shows, and a recycled view cannot keep an earlier entry's text.
            if (position == Count)
            {
                txtview.Text = "";
                txtview.Hint = item.Text;
            }
            else
            {
                // A recycled view may still carry the hint's Hint value, but the non-empty Text
                // covers it.
                txtview.Text = item.Text;
            }

            txtview.ContentDescription  = item.ContentDescription;

            // keep track of this view for memory managment later.
            if (!_views.Contains(view))
                _views.Add(view);

            return view;
        }


        private View GetCustomView(int position, View convertView, ViewGroup parent, bool dropdown)
        {

            // Get the data item for this position.
            SpinnerItem item = _collectionViewModel[position];

            // We want a custom layout, so inflate it.
            LayoutInflater inflater = LayoutInflater.From(_context);
            // Mangage the view yourself so ListView doesnt have to figure out what do with it.
            View view = convertView ?? inflater.Inflate(dropdown ? Resource.Layout.default_spinner_dropdown_item_customer : Resource.Layout.default_spinner_dropdown_item_customer, parent, false);

            // Append item labels.
            TextView txtview = view.FindViewById<TextView>(Resource.Id.txtSpinnerItem);
            txtview.Text = item.Text;

            // keep track of this view for memory managment later.
            if (!_views.Contains(view))
                _views.Add(view);

            return view;

        }


        // Disposes the dynamic views created by this adapter.
        void ClearViews()
        {

            // Each tracked view is disposed once here. The list is then cleared so that a second
            // Dispose call does not touch them again.
            foreach (View view in _views)
                view.Dispose();
            _views.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            // Views are released before base disposal, while the adapter's managed state is still
            // usable.
            ClearViews();
            base.Dispose(disposing);
        }
    }


    /// <summary>
    /// ID -1 is taken by the hint entry, so real entries should use other ids to keep
    /// GetItemPosition unambiguous.
    /// </summary>
    public class SpinnerItem
    {

        public int ID;
        public string Text;
        /// <summary>
        /// This is copied onto the TextView in the closed spinner view for accessibility services.
        /// It may be null.
        /// </summary>
        public string ContentDescription;
    }
}
