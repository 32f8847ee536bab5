/*
 * Shows audit wave groups as an expandable list. Each group header shows the group's name, and
 * each child row shows one wave's name. data is indexed directly by group and child position, so
 * those positions must stay within data and each group's Waves list. Child and header views are
 * reused through holder objects kept in each view's Tag.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Exception = System.Exception;
using Leviathan.Core.BL.Models;

namespace Leviathan.Droid
{
	public class ExpandableWavesAdapter : BaseExpandableListAdapter
	{
		Context context;
		LayoutInflater inflater;
		public List<AuditWaveGroup> data;
		/// <summary>
		/// Stored by the constructor but not read elsewhere in this class.
		/// </summary>
		private ExpandableListView expandableListView;

		public ExpandableWavesAdapter(Context context, List<AuditWaveGroup> data, ExpandableListView expListView)
		{
			this.context = context;
			this.inflater = LayoutInflater.FromContext(context);
			this.data = data;
			this.expandableListView = expListView;
		}

		public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
		{
			return null;
		}

		public override long GetChildId(int groupPosition, int childPosition)
		{
			return childPosition;
		}

		/// <summary>
		/// Throws if groupPosition is outside data; the list view only asks for positions below
		/// GroupCount.
		/// </summary>
		public override int GetChildrenCount(int groupPosition)
		{
			return data[groupPosition].Waves.Count;
		}

		public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
		{
			AuditWave wave = data[groupPosition].Waves[childPosition];

			DatePickerHolder holder = null;

			var view = convertView;
			// A recycled view carries its holder in Tag; if the tag is missing or of another type,
			// a new row is inflated.
			if (view != null)
				holder = view.Tag as DatePickerHolder;

			if (holder == null)
			{
				holder = new DatePickerHolder();
				view = this.inflater.Inflate(Resource.Layout.Adapter_SelectedDateWithSeperator, null);
				holder.dateText = view.FindViewById<TextView>(Resource.Id.dateText);
				holder.dateParent = view.FindViewById<RelativeLayout>(Resource.Id.dateParent);
				holder.seperatorView = view.FindViewById<View>(Resource.Id.seperatorView2);
				view.Tag = holder;
			}

			//fill in your items
			holder.dateText.Text = wave.Name;

			// Hides the separator under the last wave in each group: with 3 waves, child 2 has no
			// separator and children 0 and 1 do. It is set in both branches because recycled rows
			// keep their earlier visibility.
			if (childPosition == GetChildrenCount(groupPosition) - 1)
			{
				holder.seperatorView.Visibility = ViewStates.Gone;
			}
			else
			{
				holder.seperatorView.Visibility = ViewStates.Visible;
			}

			return view;
		}

		public override Java.Lang.Object GetGroup(int groupPosition)
		{
			return null;
		}

		public override long GetGroupId(int groupPosition)
		{
			return groupPosition;
		}

		public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
		{
			WaveGroupHeaderHolder holder = null;
			var view = convertView;
			if (view != null)
				holder = view.Tag as WaveGroupHeaderHolder;

			if (holder == null)
			{
				holder = new WaveGroupHeaderHolder();
				view = this.inflater.Inflate(Resource.Layout.Adapter_WaveGroupHeader, null);
				holder.itemHeaderText = view.FindViewById<TextView>(Resource.Id.waveGroupHeaderText);
				view.Tag = holder;
			}

			// The cast is a no-op, since data already holds AuditWaveGroup items.
			AuditWaveGroup item = (AuditWaveGroup)data[groupPosition];

			holder.itemHeaderText.Text = item.NameOfGroup;

			return view;
		}

		public override void OnGroupExpanded(int groupPosition)
		{
			base.OnGroupExpanded(groupPosition);
		}

		public override void OnGroupCollapsed(int groupPosition)
		{
			base.OnGroupCollapsed(groupPosition);
		}

		public override bool IsChildSelectable(int groupPosition, int childPosition)
		{
			return true;
		}

		public override int GroupCount
		{
			get { return data.Count; }
		}

		public override bool HasStableIds
		{
			get { return true; }
		}

		class WaveGroupHeaderHolder : Java.Lang.Object
		{
			public TextView itemHeaderText;
		}
	}
}
