/*
 * Shows a grid of uploaded images and fetches each thumbnail over HTTP as its cell is bound.
 * ChangeData stores a list sorted by upload id, and ChangeFlag chooses whether linked images are
 * shown. Both go through UpdateVisibleImages, which rebuilds the visible list, refreshes the grid
 * and shows or hides the empty-state text. GetView reuses cells through a GalleryHolder kept in
 * the view's Tag. The async download writes its bitmap only if the holder still carries the id it
 * was started for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;

namespace Leviathan.Droid
{
    public class GridAdapter : BaseAdapter
    {
        Context context;
        TextView noImageTextView;
        /// <summary>
        /// The full list, sorted by ChangeData. visibleImages is either this same list object (show
        /// all) or a new filtered list, so Count and GetView always read visibleImages.
        /// </summary>
        public List<USUploadedImage> originalImages = new List<USUploadedImage>();
        public List<USUploadedImage> visibleImages = new List<USUploadedImage>();
        string securityKey, jobID;
        LayoutInflater inflater;
        /// <summary>
        /// Picks the larger cell layout in GetView and appends the extra paragraph to the
        /// empty-state text.
        /// </summary>
        bool bigLayout;
        bool showAll;

        public GridAdapter(Context c, string securityKey, string jobID, TextView noImageTextView, bool bigLayout)
        {
            this.bigLayout = bigLayout;

            context = c;
            this.inflater = LayoutInflater.FromContext(c);
            this.noImageTextView = noImageTextView;
            this.securityKey = securityKey;
            this.jobID = jobID;
            if (noImageTextView != null)
                noImageTextView.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Sorting by AssignmentImageUploadID gives a stable ascending order regardless of input
        /// order. A null argument throws from OrderBy before any state changes.
        /// </summary>
        public void ChangeData(List<USUploadedImage> newData)
        {
            newData = newData.OrderBy(x => x.AssignmentImageUploadID).ToList();
            originalImages = newData;
            UpdateVisibleImages();
        }

        public void ChangeFlag(bool showAll)
        {
            this.showAll = showAll;
            UpdateVisibleImages();
        }

        /// <summary>
        /// Must run after any change to originalImages or showAll. NotifyDataSetChanged comes after
        /// the swap so the grid re-reads Count and GetView against the new list.
        /// </summary>
        public void UpdateVisibleImages()
        {
            if (showAll)
            {
                visibleImages = originalImages;
            }
            else
            {
                visibleImages = originalImages.FindAll(x => !x.Linked);
            }

            NotifyDataSetChanged();

            // Update text
            if (noImageTextView != null)
            {
                noImageTextView.Text = GetNoImageText();
                if (visibleImages.Count == 0)
                {
                    noImageTextView.Visibility = ViewStates.Visible;
                }
                else
                {
                    noImageTextView.Visibility = ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// Example: no images at all gives the default text. Three images, all linked, with showAll
        /// false leaves zero visible, so the linked-image caption is returned. Any other case gives
        /// the default text, lengthened when bigLayout is set.
        /// </summary>
        public string GetNoImageText()
        {
            // Default
            var message = StringManager.No_Image_Text;

            // Big layout, more text
            if (bigLayout)
                message = message + "\n\n" + StringManager.No_Image_Text_Big_Layout;

            // If no more photos to display
            string messageCaption = StringManager.No_Linked_Image_Text;
            if (originalImages.Count == 0)
                return message;
            if (visibleImages.Count == 0 && showAll == false)
                return messageCaption;

            return message;
        }

        #region GridAdapter Boilerplate


        public override int Count
        {
            get { return visibleImages.Count; }
        }

        /// <summary>
        /// Items are not exposed as Java objects; cells are built from visibleImages by position,
        /// and GetItemId supplies the upload id.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return visibleImages[position].AssignmentImageUploadID;
        }

        /// <summary>
        /// A recycled view whose Tag holds a GalleryHolder is reused as is; otherwise a layout is
        /// inflated and its holder attached. A new holder starts with id 0, so the first bind loads
        /// unless an upload id is 0.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            GalleryHolder holder = null;
            View root = convertView;

            if (root != null)
                holder = root.Tag as GalleryHolder;

            if (holder == null)
            {
                holder = new GalleryHolder();

                if (bigLayout)
                    root = inflater.Inflate(Resource.Layout.gallery_image, parent, false);
                else
                    root = inflater.Inflate(Resource.Layout.gallery_image_small, parent, false);

                holder.progressBar = root.FindViewById<ProgressBar>(Resource.Id.image_progressBar);
                holder.imageView = root.FindViewById<ImageView>(Resource.Id.image_imageView);
                root.Tag = holder;
            }

            var image = visibleImages[position];
            // Skips the download when the recycled cell already shows this image. Otherwise the
            // old bitmap is cleared and the spinner shown before the new fetch starts.
            if (holder.id != image.AssignmentImageUploadID)
            {
                holder.id = image.AssignmentImageUploadID;
                holder.imageView.SetImageBitmap(null);
                holder.progressBar.Visibility = ViewStates.Visible;
                string URL = LeviathanManager.GetUSImageURL(securityKey, image.AssignmentImageUploadID.ToString(), StaticHelper.Locale);
                SetImageBitmapFromUrlAsync(URL, image.AssignmentImageUploadID, holder);
            }

            return root;
        }

        /// <summary>
        /// Fire-and-forget download. Several of these can run at once for one holder when cells are
        /// rebound quickly. The id check before applying keeps a late response from an older
        /// binding out of the reused cell. Any exception is swallowed, leaving the spinner from
        /// GetView in place.
        /// </summary>
        private async void SetImageBitmapFromUrlAsync(string url, long id, GalleryHolder holder)
        {
            using (var httpClient = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler()))
            {
                try
                {
                    var imageData = await httpClient.GetByteArrayAsync(new Uri(url));
                    // Converts 100 dp to pixels for a square decode target. At density 2.0 this is
                    // 200, giving 200 by 200.
                    float pixels = TypedValue.ApplyDimension(ComplexUnitType.Dip, 100, context.Resources.DisplayMetrics);
                    int viewHeight = (int)pixels;
                    int viewWidth = (int)pixels;
                    Bitmap imageBitmap = BitmapHelpers.LoadAndResizeBitmap(imageData, viewWidth, viewHeight);

                    // Load the bitmap into the image view.
                    if (imageBitmap != null && holder.id == id)
                    {
                        holder.imageView.SetImageBitmap(imageBitmap);
                        holder.progressBar.Visibility = ViewStates.Gone;
                    }

                    // Clear
                    imageBitmap = null;
                    GC.Collect();
                }
                catch
                {
                }
            }
        }
        #endregion
    }

    #region ImageHolder
    /// <summary>
    /// Extends Java.Lang.Object because View.Tag only holds Java objects. The id field records
    /// which upload the cell currently shows.
    /// </summary>
    public class GalleryHolder : Java.Lang.Object
    {
        public long id;
        public ProgressBar progressBar;
        public ImageView imageView;
    }
    #endregion
}
