/*
 * Shows a full-screen dialog with a grid of uploaded images and two tabs that switch the grid
 * adapter between two modes. The caller supplies the security key, job ID and image list through
 * the three-argument constructor. OnCreateView inflates the layout, hands the list to a
 * GridAdapter and wires the tabs and grid clicks, and OnResume enlarges the dialog window. A tap
 * on an image is reported through ItemSelected as the adapter's item ID for that position.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using DialogFragment = Android.Support.V4.App.DialogFragment;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Leviathan.Core.BL;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using Leviathan.Core.SL;
using Newtonsoft.Json;

namespace Leviathan.Droid.Fragments
{
    public class GalleryFragment: DialogFragment
    {
        private string securityKey;
        private string jobID;
        private List<USUploadedImage> images;

        /// <summary>
        /// Raised with the adapter's ID for the tapped image; when it has subscribers, the grid
        /// click does not dismiss the dialog itself.
        /// </summary>
        public event Action<long> ItemSelected;

        /// <summary>
        /// Android recreates fragments through this constructor, which leaves the fields null, so
        /// OnCreateView then returns no view.
        /// </summary>
        public GalleryFragment()
        {
        }

        public GalleryFragment(string securityKey, string jobID, List<USUploadedImage> images)
        {
            this.securityKey = securityKey;
            this.jobID = jobID;
            this.images = images;
            SetStyle(DialogFragment.StyleNormal, 0);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            // An empty image list still passes this check; only a null list stops the view from
            // being built.
            if (string.IsNullOrEmpty(securityKey) || string.IsNullOrEmpty(jobID) || images == null)
            {
                return null;
            }

            var view = inflater.Inflate(Resource.Layout.Fragment_Gallery, container, false);
            var cancelButton = view.FindViewById<Button>(Resource.Id.galleryCancelButton);
            cancelButton.Text = StringManager.Cancel;
            cancelButton.Click += delegate
            {
                Dismiss();
            };

            var allTab = view.FindViewById<TextView>(Resource.Id.allTabText);
            var unlinkedImagesTab = view.FindViewById<TextView>(Resource.Id.unlinkedImagesTabText);
            var emptyText = (TextView)view.FindViewById(Resource.Id.galleryUnlinkedImagesText);

            allTab.Text = StringManager.All_Images;
            unlinkedImagesTab.Text = StringManager.Unlinked_Images;
            emptyText.Text = StringManager.Not_Uploaded_Image;

            // The unlinked tab starts selected, matching the false flag passed to the adapter
            // below; the tab handlers keep the two in step.
            unlinkedImagesTab.Selected = true;

            var gridView = view.FindViewById<GridView>(Resource.Id.galleryGridView);
            var gridAdapter = new GridAdapter(this.Activity, securityKey, jobID, emptyText, false);
            gridAdapter.ChangeData(images);
            gridAdapter.ChangeFlag(false);

            gridView.ItemClick += delegate (object sender, AdapterView.ItemClickEventArgs e)
            {
                if (ItemSelected != null)
                {
                    ItemSelected(gridAdapter.GetItemId(e.Position));
                }
                else
                {
                    Dismiss();
                }
            };

            gridView.Adapter = gridAdapter;

            // Each tab acts only when it is not already selected, so repeated taps do not reapply
            // the same flag; the All tab passes true and the unlinked tab passes false.
            allTab.Click += delegate
            {
                if (!allTab.Selected)
                {
                    unlinkedImagesTab.Selected = false;
                    allTab.Selected = true;
                    gridAdapter.ChangeFlag(true);
                }
            };

            unlinkedImagesTab.Click += delegate
            {
                if (!unlinkedImagesTab.Selected)
                {
                    allTab.Selected = false;
                    unlinkedImagesTab.Selected = true;
                    gridAdapter.ChangeFlag(false);
                }
            };

            return view;
        }

        public override void OnResume()
        {
            // The window attributes are read, set to fill the screen in both directions and
            // written back so the window applies them.
            ViewGroup.LayoutParams @params = Dialog.Window.Attributes;
            @params.Height = ViewGroup.LayoutParams.MatchParent;
            @params.Width = ViewGroup.LayoutParams.MatchParent;
            Dialog.Window.Attributes = (WindowManagerLayoutParams)@params;
            base.OnResume();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
