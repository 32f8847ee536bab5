/*
 * Final registration page: it shows a title and message taken from StringManager and a Done button
 * that tells the hosting RegisterActivity that page 5 has finished. The activity is looked up when
 * the view is created; under any other host activity the cast yields null and the button does
 * nothing.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Android.Support.V4.App;
using Leviathan.Core.BL.Models;
using Leviathan.Core.BL.Managers;

namespace Leviathan.Droid
{
    public class RegisterFragmentFinish : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Page index passed to RegisterActivity.FinishPage so the activity knows which step
        /// completed.
        /// </summary>
        const int PageNumber = 5;
        public RegisterFragmentFinish()
        {
            
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.RegisterFinish, container, false);
            var registerActivity = Activity as RegisterActivity;

            view.FindViewById<TextView>(Resource.Id.textview_title).Text = StringManager.RegisterFinishTitle;
            view.FindViewById<TextView>(Resource.Id.textview_message).Text = StringManager.RegisterFinishDescription;

            Button button = (Button)view.FindViewById(Resource.Id.generic_button);
            button.Text = StringManager.Done;
            button.Click += async (sender, e) =>
            {
                registerActivity?.FinishPage(PageNumber);
            };

            return view;
        }

        public override void OnStart()
        {
            base.OnStart();
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
        }
    }
}
