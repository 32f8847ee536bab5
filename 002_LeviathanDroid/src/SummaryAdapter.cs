/*
 * Binds the sections of a report summary to list rows, each showing the section title and a badge.
 * A valid section's badge reads StringManager.OK with Enabled and Selected on. An invalid
 * section's badge shows its number of invalid questions with both off. Rows are recycled through a
 * SummaryHolder kept in each view's Tag. The indexer, GetData and Count all read data.Sections, so
 * replacing the data changes what later calls return.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;

namespace Leviathan.Droid
{
    public class SummaryAdapter : BaseAdapter<UsSectionSummary>
    {
        public UsReportSummary data;
        LayoutInflater inflater;
        Context context;

        public SummaryAdapter(Context context, UsReportSummary data)
        {
            this.data = data;
            inflater = LayoutInflater.FromContext(context);
            this.context = context;
        }

        public override long GetItemId(int position)
        {
            // The row ID is just the position, so IDs are not stable if the sections change.
            return position;
        }

        public override UsSectionSummary this[int index]
        {
            get
            {
                return data.Sections[index];
            }
        }

        public UsSectionSummary GetData(int position)
        {
            return data.Sections[position];
        }

        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            SummaryHolder holder = null;
            var item_view = convertView;

            if (item_view != null)
            {
                // The Tag is read with "as", so a recycled view without a SummaryHolder is
                // replaced by a freshly inflated one.
                holder = item_view.Tag as SummaryHolder;
            }

            if (holder == null)
            {

                holder = new SummaryHolder();
                item_view = inflater.Inflate(Resource.Layout.item_summary_section, null);

                holder.titleText = item_view.FindViewById<TextView>(Resource.Id.tv_item_summary_section_header_title);
                holder.badgeText = item_view.FindViewById<TextView>(Resource.Id.tv_item_summary_section_header_badge);

                item_view.Tag = holder;
            }

            var currentSection = data.Sections[position];
            holder.titleText.Text = currentSection.SectionTitle;

            // Both Enabled and Selected are set in each branch because a recycled row still
            // carries the previous section's badge state.
            if (currentSection.IsValid)
            {

                holder.badgeText.Enabled = true;
                holder.badgeText.Selected = true;
                holder.badgeText.Text = StringManager.OK;
            }
            else
            {
                holder.badgeText.Selected = false;
                holder.badgeText.Enabled = false;
                holder.badgeText.Text = currentSection.NumberOfInvalidQuestions.ToString();
            }
            return item_view;
        }

        public override int Count
        {
            get { return data.Sections.Count; }
        }
    }

    /// <summary>
    /// Extends Java.Lang.Object because View.Tag in Xamarin.Android only holds Java objects.
    /// </summary>
    public class SummaryHolder : Java.Lang.Object
    {
        public TextView titleText;
        public TextView badgeText;
    }
}
