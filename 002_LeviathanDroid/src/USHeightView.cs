/*
 * Collects a height answer through two spinners, feet from 3 to 7 and inches from 0 to 11, each
 * behind a hint adapter. A previous answer is split by USReportManager.TryHeightToInput and
 * restored by matching item IDs. The selection handlers are attached only after that. A change in
 * either spinner reads both. An answer is reported only when both have a real selection and
 * TryInputToHeight builds a value; otherwise the view reports OnDeselected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Widget;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;

namespace Leviathan.Droid
{
    public class USHeightView : USComponentView
    {
        private Spinner spinnerFeet;
        private Spinner spinnerInches;

        private SpinnerHintAdapter spinnerFeetAdapter;
        private SpinnerHintAdapter spinnerInchesAdapter;

        public USHeightView(Context context, IAttributeSet attrs, USComponent componentData, USAnswer previousAnswer, USQuestion questionData) : base(context, attrs, componentData, previousAnswer, questionData)
        {
            var child_view = Android.Views.LayoutInflater.FromContext(context).Inflate(Resource.Layout.answer_height, null);

            spinnerFeet = child_view.FindViewById<Spinner>(Resource.Id.spv_us_height_feets);
            spinnerInches = child_view.FindViewById<Spinner>(Resource.Id.spv_us_height_inches);
          
            answerLayout.AddView(child_view);

            // Item IDs equal their displayed values, so index 0 has ID 3 and index 4 has ID 7.
            var feetSource = new List<SpinnerItem>(5);
            for (var i = 3; i <= 7; i++)
            {
                feetSource.Add(new SpinnerItem()
                {
                    ID = i,
                    Text = i.ToString()
                });
            }
            spinnerFeetAdapter = new SpinnerHintAdapter(context, feetSource, "Select Feet...");
            spinnerFeet.Adapter = spinnerFeetAdapter;
            // Each spinner starts at the position equal to its adapter's Count, the same position
            // DeSelect uses for feet.
            spinnerFeet.SetSelection(spinnerFeetAdapter.Count);

            // Inches run 0 to 11, giving twelve items, so a height like 5 ft 0 in has an entry.
            var inchesSource = new List<SpinnerItem>(12);
            for (var i = 0; i <= 11; i++)
            {
                inchesSource.Add(new SpinnerItem()
                {
                    ID = i,
                    Text = i.ToString()
                });
            }
            spinnerInchesAdapter = new SpinnerHintAdapter(context, inchesSource, "Select Inches...");
            spinnerInches.Adapter = spinnerInchesAdapter;
            spinnerInches.SetSelection(spinnerInchesAdapter.Count);

            if (previousAnswer != null)
            {
                int feetValue;
                int inchValue;

                // A previous value that cannot be parsed leaves both spinners at their starting
                // positions.
                if (USReportManager.TryHeightToInput(previousAnswer.Value, out feetValue, out inchValue))
                {
                    // Lookup is by ID rather than index. For example, 5 ft 8 in selects feet index
                    // 2 (ID 5) and inches index 8 (ID 8). A feet value outside 3 to 7 leaves that
                    // spinner unchanged.
                    var feetIndexInSource = feetSource.FindIndex((x) => x.ID == feetValue);
                    if (feetIndexInSource >= 0)
                    {
                        spinnerFeet.SetSelection(feetIndexInSource);
                    }

                    var inchesIndexInSource = inchesSource.FindIndex((x) => x.ID == inchValue);
                    if (inchesIndexInSource >= 0)
                    {
                        spinnerInches.SetSelection(inchesIndexInSource);
                    }
                }
            }

            // Attached after the restore above, so restoring a previous answer does not go through
            // this handler directly.
            spinnerFeet.ItemSelected += OnSpinnerItemSelected;
            spinnerInches.ItemSelected += OnSpinnerItemSelected;

            componentTitleText.Text = componentData.ComponentText;
            componentTitleText.Visibility = Android.Views.ViewStates.Visible;

            componentHintText.Text = "";
            componentHintText.Visibility = Android.Views.ViewStates.Gone;
        }

        /// <summary>
        /// One handler serves both spinners by reading the current position of each, whichever one
        /// raised the event.
        /// </summary>
        public void OnSpinnerItemSelected(object sender, Android.Widget.AdapterView.ItemSelectedEventArgs e)
        {
            var feetId = spinnerFeetAdapter.GetItemId(spinnerFeet.SelectedItemPosition);
            var inchId = spinnerInchesAdapter.GetItemId(spinnerInches.SelectedItemPosition);

            // An ID of -1 from either adapter counts as no answer.
            if (feetId == -1 || inchId == -1)
            {
                OnDeselected();
                return;
            }

            string value;
            // The feet and inch IDs are passed on as integers, for example 5 and 8. If
            // TryInputToHeight rejects them, the view is deselected instead of keeping an old
            // value.
            if (USReportManager.TryInputToHeight((int)feetId, (int)inchId, out value))
            {
                OnSelected();
                OnInputChanged(value);
            }
            else
            {
                OnDeselected();
            }
        }

        public override void SetText(string text)
        {
            base.SetText(text);
        }

        public override void Select()
        {
            base.Select();
        }

        public override void DeSelect()
        {
            base.DeSelect();
            // After the base deselect, the feet spinner is returned to the position equal to its
            // adapter's Count.
            spinnerFeet.SetSelection(spinnerFeetAdapter.Count);
        }
    }
}
