/*
 * Binds a list of accreditation questions to recycled list rows, each with the question text and a
 * yes/no radio group. Answers are kept in checkedIds, keyed by row position, because Android
 * reuses row views for other positions while scrolling. GetView stores the current position in the
 * row's holder, and the radio group's handler uses it to record or remove the answer.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using Leviathan.Core;
using Leviathan.Core.BL;

namespace Leviathan.Droid
{
	public class AccrediationQuestionAdapter : BaseAdapter<UkAccreditationQuestion>
	{
		public List<UkAccreditationQuestion> items;
		LayoutInflater inflater;
		Context context;
		/// <summary>
		/// Maps a list position to its checked radio button id; a position missing from the map has
		/// no answer.
		/// </summary>
		Dictionary<int, int> checkedIds = new Dictionary<int, int>();

		public AccrediationQuestionAdapter(Context context, List<UkAccreditationQuestion> questions) : base()
		{
			items = questions;
			inflater = LayoutInflater.FromContext(context);
			this.context = context;
		}

		public AccrediationQuestionAdapter(Context context) : base()
		{
			items = new List<UkAccreditationQuestion>();
			inflater = LayoutInflater.FromContext(context);
		}

		public void ChangeData(List<UkAccreditationQuestion> items)
		{
			this.items = items;
			// Answers are keyed by position, so they would attach to the wrong questions in the
			// new list unless cleared.
			checkedIds.Clear();
			this.NotifyDataSetChanged();
		}

		public List<UkAccreditationQuestion> GetData()
		{
			return items;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override UkAccreditationQuestion this[int index]
		{
			get { return items[index]; }
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			AccrediationQuestionHolder holder = null;

			View view = convertView;
			if (view != null)
			{
				holder = view.Tag as AccrediationQuestionHolder;
			}

			if (holder == null)
			{
				holder = new AccrediationQuestionHolder();
				view = inflater.Inflate(Resource.Layout.list_row_accreditation_question, null);
				holder.questionText = view.FindViewById<TextView>(Resource.Id.questionText);
				holder.radioGroup = view.FindViewById<RadioGroup>(Resource.Id.radioGroup);
				holder.yesButton = view.FindViewById<RadioButton>(Resource.Id.yesRadio);
				holder.noButton = view.FindViewById<RadioButton>(Resource.Id.noRadio);
				var rowHolder = holder;
				// Attached once per inflated row; it reads the holder's position when the event
				// fires, so a recycled row records answers for the position it currently shows.
				holder.radioGroup.CheckedChange += (sender, e) =>
				{
					if (e.CheckedId == -1)
						checkedIds.Remove(rowHolder.position);
					else
						checkedIds[rowHolder.position] = e.CheckedId;
				};

				view.Tag = holder;
			}

			UkAccreditationQuestion item = items[position];
			// Set before restoring the check because Check and ClearCheck raise CheckedChange, and
			// the handler must write to this position, not the row's previous one.
			holder.position = position;
			int checkedId;
			if (checkedIds.TryGetValue(position, out checkedId))
				holder.radioGroup.Check(checkedId);
			else
				holder.radioGroup.ClearCheck();
			holder.questionText.Text = items[position].Question;
			holder.questionText.Tag = items[position].AccreditationId;
			// Position-specific descriptions, e.g. q3y and q3n for the fourth row.
			holder.yesButton.ContentDescription = $"q{position}y";
			holder.noButton.ContentDescription = $"q{position}n";
			return view;
		}

		public override int Count
		{
			get { return items.Count; }
		}
	}

	class AccrediationQuestionHolder : Java.Lang.Object
	{
		public TextView questionText;
		public RadioGroup radioGroup;
		public RadioButton yesButton;
		public RadioButton noButton;
		public int position;
	}
}
