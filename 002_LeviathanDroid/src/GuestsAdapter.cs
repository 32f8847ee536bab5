using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using Leviathan.Core.BL.Models;

namespace Leviathan.Droid
{
	/// <summary>
	/// Shows guests by name in the date-row layout, the row background selected when the guest
	/// is. originalData is the full list whose objects carry the selection; items is the list
	/// shown, which ChangeData replaces with a filtered one. onlySelected is kept for the caller.
	/// </summary>
	public class GuestsAdapter : BaseAdapter<Guest>
	{
		public List<Guest> originalData;
		public List<Guest> items;
		public bool onlySelected;
		LayoutInflater inflater;

		/// <summary>
		/// Both lists start as the given list, by reference.
		/// </summary>
		public GuestsAdapter(Context context, List<Guest> guests)
		{
			originalData = guests;
			items = guests;
			inflater = LayoutInflater.FromContext(context);
		}

		public void ChangeData(List<Guest> items)
		{
			this.items = items;
			NotifyDataSetChanged();
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override Guest this[int index]
		{
			get { return items[index]; }
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			GuestHolder holder = null;

			var view = convertView;
			if (view != null)
				holder = view.Tag as GuestHolder;

			if (holder == null)
			{
				holder = new GuestHolder();
				view = inflater.Inflate(Resource.Layout.Adapter_SelectedDateWithSeperator, null);
				holder.nameText = view.FindViewById<TextView>(Resource.Id.dateText);
				holder.backgroundView = view.FindViewById<RelativeLayout>(Resource.Id.dateParent);
				view.Tag = holder;
			}

			var item = items[position];
			holder.nameText.Text = item.Name;
			holder.backgroundView.Selected = item.Selected;
			return view;
		}

		public override int Count
		{
			get { return items.Count; }
		}

		public class GuestHolder : Java.Lang.Object
		{
			public View backgroundView;
			public TextView nameText;
		}
	}
}
