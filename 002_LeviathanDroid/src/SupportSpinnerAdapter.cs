/*
 * Feeds a spinner of `ContactInfo` entries and adds a hint entry (Id -1) at the end of the list.
 * `Count` reports one less than the list size, so the hint is not counted among the entries but
 * can still show as a placeholder in the closed spinner at position `Count`. Every view handed out
 * is remembered and disposed with the adapter.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using Leviathan.Core.BL.Models;

namespace Leviathan.Droid
{
    public class SupportSpinnerAdapter : BaseAdapter, ISpinnerAdapter
    {
        private readonly Context _context;
        private readonly List<ContactInfo> _collectionViewModel;
        private readonly IList<View> _views = new List<View>();

        public SupportSpinnerAdapter(Context context, List<ContactInfo> data, string Hint)
        {
            _context = context;
            _collectionViewModel = data;
            // Appended to the list passed in, so the caller's list also gains the hint entry.
            _collectionViewModel.Add(new ContactInfo() { Id = -1, Description = Hint });
        }

        public ContactInfo GetItemAtPosition(int position)
        {
            return _collectionViewModel[position];
        }

        /// <summary>
        /// Returns no Java object; callers read entries through `GetItemAtPosition` or
        /// `GetItemForPosition` instead.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        /// <summary>
        /// Returns the contact's own `Id`, which is -1 for the hint.
        /// </summary>
        public override long GetItemId(int id)
        {
            return _collectionViewModel[id].Id;
        }

        public ContactInfo GetItemForPosition(int position)
        {
            return _collectionViewModel[position];
        }

        public override int Count
        {
            // With three contacts the list holds four entries and `Count` is 3, covering positions
            // 0 to 2; the hint sits at index 3. With no contacts, only the hint remains and
            // `Count` is 0.
            get { return _collectionViewModel.Count <= 0 ? _collectionViewModel.Count : _collectionViewModel.Count - 1; }
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            var item = _collectionViewModel[position];
            var inflater = LayoutInflater.From(_context);

            // A recycled view keeps its layout, and only its text is overwritten.
            var view = convertView ?? inflater.Inflate(Resource.Layout.support_spinner, parent, false);
            view.FindViewById<TextView>(Resource.Id.support_spinner_text).Text = item.Description;

            // Each distinct view is recorded once so `ClearViews` can dispose it.
            if (!_views.Contains(view))
                _views.Add(view);

            return view;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = _collectionViewModel[position];
            var inflater = LayoutInflater.From(_context);
            var view = convertView ?? inflater.Inflate(Resource.Layout.support_spinner_spinner_closed, parent, false);
            var textView = view.FindViewById<TextView>(Resource.Id.support_spinner_closed_text);
            // The trailing hint entry shows as a placeholder
            if (position == Count)
            {
                textView.Text = "";
                textView.Hint = item.Description;
            }
            else
            {
                textView.Text = item.Description;
            }

            if (!_views.Contains(view))
                _views.Add(view);

            return view;
        }

        private View GetCustomView(int position, View convertView, ViewGroup parent, bool dropdown)
        {
            var item = _collectionViewModel[position];
            var inflater = LayoutInflater.From(_context);
            var view = convertView ?? inflater.Inflate(Resource.Layout.support_spinner_spinner_closed, parent, false);
            view.FindViewById<TextView>(Resource.Id.support_spinner_text).Text = item.Description;

            if (!_views.Contains(view))
                _views.Add(view);

            return view;
        }

        private void ClearViews()
        {
            foreach (var view in _views)
            {
                view.Dispose();
            }
            _views.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            // Tracked views are disposed before the base adapter is disposed.
            ClearViews();
            base.Dispose(disposing);
        }
    }

}
