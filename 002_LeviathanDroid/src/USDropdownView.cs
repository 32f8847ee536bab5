/*
 * Turns a component's drop-down options into a Spinner for answering a question. The spinner lists
 * each option's localized text behind a "Please select" hint adapter. When an item is chosen, an
 * adapter ID of -1 reports OnDeselected; any other ID reports OnSelected and passes the item's
 * text to OnInputChanged. A previous answer is restored by matching its value against the option
 * texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Widget;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using String = Leviathan.Core.BL.Managers.StringManager;

namespace Leviathan.Droid
{
    public class USDropdownView : USComponentView
    {
        private Spinner spinner;
        private SpinnerHintAdapter spinnerAdapter;

        public USDropdownView(Context context, IAttributeSet attrs, USComponent componentData, USAnswer previousAnswer, USQuestion questionData) : base(context, attrs, componentData, previousAnswer, questionData)
        {
            var child_view = Android.Views.LayoutInflater.FromContext(context).Inflate(Resource.Layout.answer_dropdown, null);
            spinner = child_view.FindViewById<Spinner>(Resource.Id.spv_answer_dropdown);

            answerLayout.AddView(child_view);

            // A null option list is replaced on the component data itself, so the spinner is built
            // from an empty list.
            if (componentData.DropDownOptions == null)
            {
                componentData.DropDownOptions = new List<DropDownOption>();
            }
            var sources = new List<SpinnerItem>(componentData.DropDownOptions.Count);
            foreach (var source in componentData.DropDownOptions)
            {
                // Every option gets ID 0. The selection handler only tests the adapter's ID
                // against -1, so IDs here do not identify options.
                sources.Add(new SpinnerItem()
                {
                    ID = 0,
                    Text = source.LocalizedText
                });
            }

            // This handler is attached before the adapter is set, so it can react to the initial
            // SetSelection calls below.
            spinner.ItemSelected += (sender, e) =>
            {
                if (spinnerAdapter.GetItemId(e.Position) == -1)
                {
                    OnDeselected();
                }
                else
                {
                    OnSelected();
                    OnInputChanged(spinnerAdapter.GetItemString(e.Position));
                }
            };

            spinnerAdapter = new SpinnerHintAdapter(context, sources, String.Please_Select);

            spinner.Adapter = spinnerAdapter;
            // The spinner starts at the position equal to the adapter's Count, the same position
            // DeSelect returns to.
            spinner.SetSelection(spinnerAdapter.Count);

            if (previousAnswer != null)
            {             
                // Answers are matched by exact option text, so a previous value that matches no
                // current option leaves the starting selection in place.
                var previousAnswerIndex = sources.FindIndex((x) => x.Text == previousAnswer.Value);
                if(previousAnswerIndex >= 0)
                {
                     spinner.SetSelection(previousAnswerIndex);
                }
            }

            componentTitleText.Text = componentData.ComponentText;
            componentTitleText.Visibility = Android.Views.ViewStates.Visible;

            componentHintText.Text = "";
            componentHintText.Visibility = Android.Views.ViewStates.Gone;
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
            // After the base deselect, the spinner is returned to the position equal to its Count.
            spinner.SetSelection(spinner.Count);
        }
    }
}
