/*
 * Binds a list of date ranges to recycled list rows that show each range's formatted date. GetView
 * reuses the holder kept in a recycled row's Tag or inflates a new row. It then points the holder
 * at the current DateRange so that code holding the row view can reach its item. ChangeData swaps
 * the list and refreshes the view.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Widget;
using Android.Views;
using Leviathan.Core;
using Android.Graphics;
using Android.Graphics.Drawables;
using Leviathan.Core.BL;

namespace Leviathan.Droid
{
	public class DatePickerAdapter : BaseAdapter<DateRange>
	{
		public List<DateRange> items;

		LayoutInflater inflater;
		Context context;

		public DatePickerAdapter(Context context, List<DateRange> dates) : base()
		{
			items = dates;
			inflater = LayoutInflater.FromContext(context);
			this.context = context;
		}

		/// <summary>
		/// Stores the caller's list reference, so later changes to that list are what the adapter
		/// reads.
		/// </summary>
		public void ChangeData(List<DateRange> items)
		{
			this.items = items;
			this.NotifyDataSetChanged();
		}

		public List<DateRange> GetData()
		{
			return items;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override DateRange this[int index]
		{
			get { return items[index]; }
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			DatePickerHolder holder = null;

			View view = convertView;
			if (view != null)
			{
				holder = view.Tag as DatePickerHolder;
			}

			if (holder == null)
			{
				holder = new DatePickerHolder();
				view = inflater.Inflate(Resource.Layout.list_row_datepicker, null);
				holder.dateText = view.FindViewById<TextView>(Resource.Id.dateText);
			    holder.dateParent = view.FindViewById<RelativeLayout>(Resource.Id.dateParentLayout);

				view.Tag = holder;
			}

            var dateRange = items[position];
		    // Reassigned on every bind because a recycled row may have shown another range before.
		    holder.dateRange = dateRange;

			holder.dateText.Text = items[position].FormattedDate;

			return view;
		}

		public override int Count
		{
			get { return items.Count; }
		}
	}

	class DatePickerHolder : Java.Lang.Object
	{
	    public View dateParent;
        public TextView dateText;
		public View seperatorView;
        public DateRange dateRange;
	}
}
