/*
 * Backs a two-group expandable list of audit jobs. Group 0 holds jobs created on the device, and
 * group 1 holds jobs pulled from elsewhere. GetChildrenCount and GetChildView have to agree:
 * whenever a group has nothing to list, or group 1 is offline, both treat the group as holding one
 * message row. The public lists and flags are set by the caller, and the view only reads them when
 * it asks for rows again. GroupCount can drop group 1 entirely through configuration, and delete
 * mode hides group 1's header and rows.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Leviathan.Core;
using Leviathan.Core.BL;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using Java.Lang;

namespace Leviathan.Droid
{
	public class ExpandableAuditAdapter : BaseExpandableListAdapter
	{
		/// <summary>
		/// Kept for looking up colour resources when styling the pulled-job rows.
		/// </summary>
		Context context;
		LayoutInflater inflater;
		/// <summary>
		/// Public so the owner can swap or edit the lists directly; rows are rendered from whatever
		/// these hold at call time.
		/// </summary>
		public List<CreatedAuditJob> createdJobs;
		public List<Job> pulledJobs;
		public bool isOffline;
		/// <summary>
		/// When true, group 1's header and every group 1 child are set to Gone, so only created
		/// jobs stay visible.
		/// </summary>
		public bool isDeleteModeOn;

		public ExpandableAuditAdapter(Context context, bool isOffline)
		{
			this.context = context;
			inflater = LayoutInflater.FromContext(context);
			this.isOffline = isOffline;
			createdJobs = new List<CreatedAuditJob>();
			pulledJobs = new List<Job>();
		}

		/// <summary>
		/// This overload does not set isOffline, so it stays false and group 1 lists pulledJobs.
		/// </summary>
		public ExpandableAuditAdapter(Context context, List<CreatedAuditJob> createdJobs, List<Job> pulledJobs)
		{
			this.context = context;
			inflater = LayoutInflater.FromContext(context);
			this.createdJobs = createdJobs;
			this.pulledJobs = pulledJobs;
		}

		public override Object GetChild(int groupPosition, int childPosition)
		{
			return null;
		}

		public override long GetChildId(int groupPosition, int childPosition)
		{
			return childPosition;
		}

		/// <summary>
		/// The counts here must match the branches in GetChildView. With 0 created jobs, group 0
		/// reports 1 child, which renders as the AuditNoNewJobs message. With 3 created jobs it
		/// reports 3.
		/// </summary>
		public override int GetChildrenCount(int groupPosition)
		{
			if(groupPosition == 0)
			{
				if(createdJobs.Count == 0)
				{
					// show explainatory message
					return 1;
				}
				else
				{
					return createdJobs.Count;
				}
			}
			else
			{
				// Offline takes priority over the list contents: even with 5 pulled jobs, one
				// offline message row is reported.
				if(isOffline)
				{
					// show explainatory message
					return 1;
				}
					
				if(pulledJobs.Count == 0)
				{
					// show explainatory message
					return 1;
				}

				return pulledJobs.Count;
			}
		}

		public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
		{
			// A fresh view is inflated on every call and convertView is never reused, so each
			// visibility and text value below must be set explicitly.
			View view;
			if(groupPosition == 0)
			{
				if (createdJobs.Count == 0)
				{
					view = inflater.Inflate(Resource.Layout.Adapter_NewAuditTextOnlyMessage, null);
					view.FindViewById<TextView>(Resource.Id.justInstructionsSubtitleText).Text = StringManager.AuditNoNewJobs;
					// The placeholder is disabled and has no click listener, so tapping it does
					// nothing.
					view.Enabled = false;
					view.SetOnClickListener(null);
				}
				else
				{
					CreatedAuditJob createdJob = createdJobs[childPosition];
					view = inflater.Inflate(Resource.Layout.Adapter_NewAudit, null);
					TextView titleText = view.FindViewById<TextView>(Resource.Id.titleText);
					ImageView uploadStateImage = view.FindViewById<ImageView>(Resource.Id.audit_statusImage);
					// The verified icon needs both flags; a job with only expenses ready still
					// shows the not-verified icon.
					if (createdJob.ExpensesReady && createdJob.ReportReady)
					{
						uploadStateImage.SetImageResource(Resource.Drawable.status_icon_resultsverified);
					}
					else
					{
						uploadStateImage.SetImageResource(Resource.Drawable.status_icon_notverified);
					}
					// For a job with ID 4, the title reads "4 - <profile> - <location>".
					titleText.Text = createdJob.ID.ToString() + " - " + createdJob.ProfileName + " - " + createdJob.LocationName;
					// Row highlight mirrors the job's Selected flag, so selection state lives in
					// the model, not in the view.
					view.Activated = createdJob.Selected;
				}
			}
			else
			{
				// Uses the same condition as GetChildrenCount, so the single reported child is
				// this message row.
				if (pulledJobs.Count == 0 || isOffline)
				{
					view = inflater.Inflate(Resource.Layout.Adapter_NewAuditTextOnlyMessage, null);
					
					// The offline message is chosen before the empty-list one, in line with the
					// count logic.
					if(isOffline)
					{
						view.FindViewById<TextView>(Resource.Id.justInstructionsSubtitleText).Text = StringManager.AuditUploadedJobsOffline;
					}
					else
					{
						view.FindViewById<TextView>(Resource.Id.justInstructionsSubtitleText).Text = StringManager.AuditNoUploadedJobs;
					}
				}
				else
				{
					// childPosition indexes pulledJobs directly, which only holds because the
					// count for this group is pulledJobs.Count in this branch.
					Job job = (Job)pulledJobs[childPosition];
					view = inflater.Inflate(Resource.Layout.Adapter_UploadedAudit, null);

					ImageView uploadStateImage = view.FindViewById<ImageView>(Resource.Id.audit_statusImage);
					TextView locationNameText = view.FindViewById<TextView>(Resource.Id.audit_locationAddressText);
					TextView profileNameText = view.FindViewById<TextView>(Resource.Id.audit_profileNameText);
					TextView editJobButton = view.FindViewById<TextView>(Resource.Id.audit_status);
					TextView scoreText = view.FindViewById<TextView>(Resource.Id.audit_uploadText);
					View uploadButtonBottomLine = view.FindViewById<View>(Resource.Id.audit_lineUpload);
					TextView auditAddressText = view.FindViewById<TextView>(Resource.Id.audit_addressTextView);
					TextView titleText = view.FindViewById<TextView>(Resource.Id.titleText);
					TextView auditValueText = view.FindViewById<TextView>(Resource.Id.audit_valueText);
					TextView locationDescriptionText = view.FindViewById<TextView>(Resource.Id.locationDescriptionTextview);
					TextView auditGuestText = view.FindViewById<TextView>(Resource.Id.audit_guestTextview);

					View seperator1 = view.FindViewById<View>(Resource.Id.seperatorLine);
					View seperator2 = view.FindViewById<View>(Resource.Id.seperatorLine2);

					TextView auditIDTextview = view.FindViewById<TextView>(Resource.Id.audit_auditIdTextview);

					editJobButton.Text = StringManager.Update;
					titleText.Text = StringManager.RegisterAddress1Hint;
					auditValueText.Text = StringManager.RegisterAddress2Hint;

					// show image icon
					int imageID = StaticHelper.GetDrawableIDByIconName(job.GetIconName(StaticHelper.Locale));
					uploadStateImage.SetImageResource(imageID);

					// Location name
					locationNameText.Text = job.LocationName;

					// Profile name
					if (!string.IsNullOrEmpty(job.ProfileName)) {
						profileNameText.Visibility = ViewStates.Visible;
						profileNameText.Text = job.ProfileName;
					} else {
						profileNameText.Visibility = ViewStates.Gone;
					}

					// Address text
					auditAddressText.Visibility = ViewStates.Visible;
					// The two address parts are concatenated with no separator between them.
					SpannableString addressText = new SpannableString(StringManager.AddressTitle + ": " + job.GetListAddressText1(StaticHelper.Locale) + job.GetListAddressText2(StaticHelper.Locale));
					// The grey span covers the title and the colon: for a 7-character title it
					// spans 0 to 8, leaving the space and the value in the default colour.
					addressText.SetSpan(new ForegroundColorSpan(context.Resources.GetColor(Resource.Color.textGrey)), 0, StringManager.AddressTitle.Length + 1, SpanTypes.ExclusiveExclusive);
					auditAddressText.TextFormatted = addressText;

					// show location description
					locationDescriptionText.Visibility = ViewStates.Visible;
					// An empty or null description is shown as "-" so the label never stands
					// alone.
					string locationDescription = !string.IsNullOrEmpty(job.LocationDescription) ? job.LocationDescription : "-";
					SpannableString descriptionText = new SpannableString(StringManager.LocationDescriptionTitle + ": " + locationDescription);
					descriptionText.SetSpan(new ForegroundColorSpan(context.Resources.GetColor(Resource.Color.textGrey)), 0, StringManager.LocationDescriptionTitle.Length + 1, SpanTypes.ExclusiveExclusive);
					locationDescriptionText.TextFormatted = descriptionText;

					// Guest text
					auditGuestText.Visibility = ViewStates.Visible;
					string guests = "-";
					// Guests are joined with ", ", for example ["A","B"] gives "A, B"; a null or
					// empty list falls back to "-".
					if (job.Guests != null && job.Guests.Any()) {
						guests = string.Join(", ", job.Guests);
					}
					SpannableString guestText = new SpannableString(StringManager.GuestTitle + ": " + guests);
					guestText.SetSpan(new ForegroundColorSpan(context.Resources.GetColor(Resource.Color.textGrey)), 0, StringManager.GuestTitle.Length + 1, SpanTypes.ExclusiveExclusive);
					auditGuestText.TextFormatted = guestText;


					// hide address hint labels
					titleText.Visibility = ViewStates.Gone;
					auditValueText.Visibility = ViewStates.Gone;
					uploadButtonBottomLine.Visibility = ViewStates.Gone;
					seperator2.Visibility = ViewStates.Visible;

					// show audit number
					auditIDTextview.Text = job.JobId;

					seperator1.Visibility = ViewStates.Gone;
					editJobButton.Visibility = ViewStates.Gone;

					// Update score
					if (job.AuditScore.HasValue) {
						scoreText.Visibility = ViewStates.Visible;
						// N1 gives one decimal place with the current culture's separators, so a
						// score of 87.26 shows as "87.3%".
						scoreText.Text = string.Format("{0:N1}%", job.AuditScore);
					} else {
						scoreText.Visibility = ViewStates.Gone;
					}

				}

				// Visibility is reset to Visible first because delete mode may have hidden an
				// earlier row.
				view.Visibility = ViewStates.Visible;
				if(isDeleteModeOn)
				{
					view.Visibility = ViewStates.Gone;
				}
			}

			return view;
		}

		public override Object GetGroup(int groupPosition)
		{
			return null;
		}

		public override long GetGroupId(int groupPosition)
		{
			return groupPosition;
		}

		/// <summary>
		/// Header views are reused through the holder stored in Tag, so the TextView lookup happens
		/// only when a new view is inflated.
		/// </summary>
		public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
		{
			WaveGroupHeaderHolder holder = null;
			var view = convertView;
			if (view != null)
				holder = view.Tag as WaveGroupHeaderHolder;

			if (holder == null)
			{
				holder = new WaveGroupHeaderHolder();
				view = inflater.Inflate(Resource.Layout.Adapter_AuditGroupHeader, null);
				holder.itemHeaderText = view.FindViewById<TextView>(Resource.Id.groupHeaderText);
				view.Tag = holder;
			}

			holder.itemHeaderText.Text = groupPosition == 0 ? StringManager.AuditNewJobs: StringManager.AuditUploadedJobs;
			// A recycled header may have been hidden for delete mode, so visibility is reset
			// before the check.
			view.Visibility = ViewStates.Visible;
			if(isDeleteModeOn && groupPosition == 1)
			{
				view.Visibility = ViewStates.Gone;
			}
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

		/// <summary>
		/// With HideRecentUploaded set to true only group 0 exists, so the group 1 branches are
		/// never reached. An unset value counts as false.
		/// </summary>
		public override int GroupCount
		{
			get 
			{				
				if(AuditorConfiguration.Get.HideRecentUploaded.HasValue
					&& AuditorConfiguration.Get.HideRecentUploaded.Value)
				{
					return 1;
				}
				else
				{
					return 2;
				}
			}
		}

		public override bool HasStableIds
		{
			get { return true; }
		}

		/// <summary>
		/// Derives from Java.Lang.Object so it can be stored in View.Tag.
		/// </summary>
		class WaveGroupHeaderHolder : Java.Lang.Object
		{
			public TextView itemHeaderText;
		}
	}
}
