/*
 * Shows a dialog where the user types a value, with suggestions from the answer's Autofill list,
 * and passes the final text to a callback. The creation constructor stores the answer, host
 * activity, callback and starting text. OnCreateView builds the view from those fields and wires
 * its handlers. Each edit refilters the suggestions through LeviathanManager, and tapping a
 * suggestion copies it into the input. OnResume stretches the dialog to full screen and raises the
 * keyboard. Accept hands the text to the callback; cancel closes the dialog without calling it.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Leviathan.Core.SL;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL;
using Android.InputMethodServices;
using Android.Text;
using Android.Views.InputMethods;
using Android.Support.V4.App;

namespace Leviathan.Droid.Fragments
{
    public class AutocompleteFragment : Android.Support.V4.App.DialogFragment
    {
        #region Private Variables
        /// <summary>
        /// Supplies the Autofill list that every filter call searches; a null value marks a
        /// recreated instance that builds no view.
        /// </summary>
        private AnswerObject answer;
        /// <summary>
        /// Called only by the accept button, with the input text at that moment.
        /// </summary>
        private System.Action<string> finishedAction; //Will return the value
        /// <summary>
        /// Host activity used as the context of the suggestion adapter.
        /// </summary>
        private Activity context;

        #endregion

        #region Event Handlers
        /// <summary>
        /// The framework recreates the fragment through this constructor after process or
        /// configuration loss. All state lives in fields and is gone then, so that copy makes no
        /// view and OnResume dismisses it.
        /// </summary>
        public AutocompleteFragment()
        {
        }

        /// <summary>
        /// SetStyle runs here, before the framework creates the dialog, so the window is built
        /// without a title bar.
        /// </summary>
        public AutocompleteFragment(Activity context, AnswerObject answer, Action<string> finishedAction, string initialText) //Constructor used when the Fragment is first created
        {
            this.answer = answer;
            this.context = context;
            this.finishedAction = finishedAction;
            this.initialText = initialText;
            SetStyle(StyleNoTitle, 0);
        }

        private string initialText;
        private RobotoEditText filterInput;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Returning null leaves base.View null, which OnResume treats as a signal to dismiss.
            if (answer == null)
                return null;
            View view = inflater.Inflate(Resource.Layout.StandardAutofill, container, false);

            view.FindViewById(Resource.Id.standard_autocomplete_Root).Visibility = ViewStates.Visible;

            view.FindViewById<TextView>(Resource.Id.standard_camera_title).Text = StringManager.Autocomplete_Title;
            view.FindViewById<TextView>(Resource.Id.description_text).Text = StringManager.Autocomplete_Description;

            filterInput = view.FindViewById<RobotoEditText>(Resource.Id.filtered_input);


            filterInput.Hint = StringManager.CommentsHint;

            if (!String.IsNullOrEmpty(this.initialText))
            {
                filterInput.Text = initialText;
            }

            // Captured by the accept and cancel handlers below so each can hide the keyboard
            // before dismissing.
            InputMethodManager inputManager = (InputMethodManager)inflater.Context.GetSystemService(Context.InputMethodService);


            var acceptButton = view.FindViewById<ImageView>(Resource.Id.standard_accept_identity);
            var cancelButton = view.FindViewById<ImageView>(Resource.Id.cancel_autofill_button);
            var suggestions = view.FindViewById<ListView>(Resource.Id.fill_suggestions);
            var description = view.FindViewById<View>(Resource.Id.description_text);

            // The list stays hidden, and the description shown, until the first edit.
            suggestions.Visibility = ViewStates.Gone;

            var adapter = new ArrayAdapter<string>(context, Resource.Layout.InlineSuggestionItem);
            suggestions.Adapter = adapter;

            // Every text change, including the one made when a suggestion is tapped, hides the
            // description, shows the list and replaces the adapter contents with a fresh filter
            // result.
            filterInput.TextChanged += async (s, e) =>
            {
                description.Visibility = ViewStates.Gone;
                suggestions.Visibility = ViewStates.Visible;
                var filteredItems = await LeviathanManager.FilterAutocompleteList(filterInput.Text, this.answer.Autofill);
                adapter.Clear();
                adapter.AddAll(filteredItems);
                adapter.NotifyDataSetChanged();
            };

            suggestions.ItemClick += async (s, e) =>
            {
               // The tapped position indexes a list refiltered from the current text, so it points
               // at the same entry the adapter shows while the text is unchanged.
               var filteredItems = await LeviathanManager.FilterAutocompleteList(filterInput.Text, this.answer.Autofill);
                filterInput.Text = filteredItems[(int)e.Position];

                suggestions.Visibility = ViewStates.Gone;
                description.Visibility = ViewStates.Visible;
            };

            acceptButton.Click += (s, e) =>
            {
                // The callback runs before the keyboard is hidden and the dialog dismissed, so the
                // caller gets the text while the dialog is still up.
                this.finishedAction(filterInput.Text);
               inputManager.HideSoftInputFromWindow(filterInput.WindowToken, HideSoftInputFlags.None);
                this.Dismiss();
            };

            cancelButton.Click += (s, e) =>
            {
                // Clearing the text is the only effect cancel has on the value; the callback is
                // not called, so the caller receives nothing.
                filterInput.Text = "";
                inputManager.HideSoftInputFromWindow(filterInput.WindowToken, HideSoftInputFlags.None);
                this.Dismiss();
            };

            return view;
        }

        public override void OnResume()
        {
            // A null view means OnCreateView bailed out because no answer was set, so the dialog
            // is closed at once.
            if (base.View == null)
            {
                this.Dismiss();
            }
            else
            {
                var parameters = this.Dialog.Window.Attributes;
                parameters.Width = ViewGroup.LayoutParams.MatchParent;
                parameters.Height = ViewGroup.LayoutParams.MatchParent;
                // Window attributes only take effect once they are assigned back, so both
                // dimensions are changed on the copy first.
                this.Dialog.Window.Attributes = (Android.Views.WindowManagerLayoutParams)parameters;
            }

            base.OnResume();

            InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
            // ToggleSoftInput flips the keyboard state using the forced-show flag, so a hidden
            // keyboard opens when the dialog resumes.
            if (imm.IsActive)
            {
                imm.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);
            }
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #endregion
    }
}
