/*
 * Supplies audit profiles to a single-level list in the same way as the locations adapter. Each
 * row shows the profile's report description in the shared row layout with its holder. ChangeData
 * swaps the backing list and triggers a redraw, and positions serve as both ids and indexes.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using Leviathan.Core.BL.Models;

namespace Leviathan.Droid
{
	public class ProfilesAdapter : BaseAdapter<AuditProfile>
	{
		public List<AuditProfile> items;
		LayoutInflater inflater;
		Context context;

		public ProfilesAdapter(Context context, List<AuditProfile> profiles)
		{
			this.items = profiles;
			inflater = LayoutInflater.FromContext(context);
			this.context = context;
		}

		/// <summary>
		/// This overload leaves context null; it is not read anywhere in this class.
		/// </summary>
		public ProfilesAdapter(Context context)
		{
			items = new List<AuditProfile>();
			inflater = LayoutInflater.FromContext(context);
		}

		/// <summary>
		/// Swaps in the caller's list by reference and notifies the view so rows are rebuilt from
		/// it.
		/// </summary>
		public void ChangeData(List<AuditProfile> items)
		{
			this.items = items;
			NotifyDataSetChanged();
		}

		public List<AuditProfile> GetData()
		{
			return items;
		}

		public override long GetItemId(int position)
		{
			return position;
		}
			

		public override AuditProfile this[int index]
		{
			get { return items[index]; }
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			DatePickerHolder holder = null;

			var view = convertView;
			if (view != null)
				holder = view.Tag as DatePickerHolder;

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
			// Reads Description through item.Report, so each profile must have a non-null Report.
			holder.dateText.Text = item.Report.Description;
			return view;
		}

		public override int Count
		{
			get { return items.Count; }
		}
	}
}
