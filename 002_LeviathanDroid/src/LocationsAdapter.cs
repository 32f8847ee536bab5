/*
 * Supplies company locations to a single-level list, showing each location's name in a reused row
 * layout. The backing list is replaced through ChangeData, which also tells the list view to
 * redraw. Positions are used directly as item ids and list indexes.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using Leviathan.Core.BL.Models;

namespace Leviathan.Droid
{
	public class LocationsAdapter : BaseAdapter<CompanyLocation>
	{
		public List<CompanyLocation> items;
		LayoutInflater inflater;
		Context context;

		public LocationsAdapter(Context context, List<CompanyLocation> locations)
		{
			SetItems(locations);
			inflater = LayoutInflater.FromContext(context);
			this.context = context;
		}

		void SetItems(List<CompanyLocation> locations)
		{
			items = locations;
		}

		/// <summary>
		/// This overload leaves context null; the class's shown code never reads it.
		/// </summary>
		public LocationsAdapter(Context context)
		{
			items = new List<CompanyLocation>();
			inflater = LayoutInflater.FromContext(context);
		}

		/// <summary>
		/// Replaces the list reference, not its contents, so later changes to the caller's list
		/// show up once the view next redraws.
		/// </summary>
		public void ChangeData(List<CompanyLocation> _items)
		{
			SetItems(_items);
			NotifyDataSetChanged();
		}

		public List<CompanyLocation> GetData()
		{
			return items;
		}

		public override long GetItemId(int position)
		{
			return position;
		}


		public override CompanyLocation this[int index]
		{
			get { return items[index]; }
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			DatePickerHolder holder = null;

			var view = convertView;
			if (view != null)
				holder = view.Tag as DatePickerHolder;

			// Only the date text and parent are looked up, because the separator is not used by
			// this adapter.
			if (holder == null)
			{
				holder = new DatePickerHolder();
				view = inflater.Inflate(Resource.Layout.Adapter_SelectedDateWithSeperator, null);
				holder.dateText = view.FindViewById<TextView>(Resource.Id.dateText);
				holder.dateParent = view.FindViewById<RelativeLayout>(Resource.Id.dateParent);
				view.Tag = holder;
			}

			//fill in your items
			var item = items[position];
			holder.dateText.Text = item.Name;
			return view;
		}

		public override int Count
		{
			get { return items.Count; }
		}
	}
}
