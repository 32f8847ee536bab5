/*
 * Feeds a ListView with questions that can have an image linked, showing either every question or
 * only those whose ImageFileName is empty. ChangeData and ChangeFlag both lead to
 * UpdateVisibleData, which rebuilds visibleData from originalData, notifies the list and sets the
 * empty-state label. GetView reuses rows through a holder and starts a download for questions that
 * already have an image. The holder's imageID decides whether a finished bitmap still belongs to
 * that row.
 */
using System;
using Android.Widget;
using Android.Views;
using Android.Content;
using Leviathan.Core.BL.Models;
using System.Collections.Generic;
using Leviathan.Core.BL.Managers;
using Android.Graphics;
using Android.Net;
using Android.Util;

namespace Leviathan.Droid
{
    public class QuestionToLinkAdapter : BaseAdapter<USImageComponent>
    {
		/// <summary>
		/// Passed into every image URL built in GetView.
		/// </summary>
		private string securityKey;

        /// <summary>
        /// originalData holds the full list from the last ChangeData; visibleData is the filtered
        /// view that Count, the indexer and GetView read.
        /// </summary>
        public List<USImageComponent> originalData = new List<USImageComponent>();
        public List<USImageComponent> visibleData = new List<USImageComponent>();

        private LayoutInflater inflater;
        private Context context;
        private bool showAll = false;
        private TextView noQuestionsTextView;

        /// <summary>
        /// noQuestionsTv is dereferenced here, so it must not be null; it stays hidden until the
        /// first UpdateVisibleData.
        /// </summary>
        public QuestionToLinkAdapter(
			Context context, string securityKey, TextView noQuestionsTv)
        {
            inflater = LayoutInflater.FromContext(context);
            this.context = context;
			this.securityKey = securityKey;
            this.noQuestionsTextView = noQuestionsTv;
            this.noQuestionsTextView.Visibility = ViewStates.Gone;
        }

        public void ChangeData(List<USImageComponent> newData)
        {
            originalData = newData;
            UpdateVisibleData();
        }

        public void ChangeFlag(bool showAll)
        {
            this.showAll = showAll;
            UpdateVisibleData();
        }

        /// <summary>
        /// With showAll set, visibleData is the same list object as originalData, so a change to
        /// one shows in the other. Otherwise FindAll builds a new list of questions with a null or
        /// empty ImageFileName. Example: three questions, one with an image, showAll false, gives
        /// two visible rows.
        /// </summary>
        public void UpdateVisibleData()
        {
            if (showAll)
                visibleData = originalData;
            else
                visibleData = originalData.FindAll(x => String.IsNullOrEmpty(x.ImageFileName));

            NotifyDataSetChanged();

            if (noQuestionsTextView != null)
            {
                noQuestionsTextView.Text = GetNoQuestionText();

                if (visibleData.Count == 0)
                    noQuestionsTextView.Visibility = ViewStates.Visible;
                else
                    noQuestionsTextView.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// The unlinked text is chosen only when data exists but the filter hides all of it.
        /// Example: two questions, both with images, showAll false: originalData.Count is 2 and
        /// visibleData.Count is 0, so the unlinked text is returned.
        /// </summary>
        public string GetNoQuestionText()
        {
            var no_questions_text = StringManager.No_Questions_Text;
            var no_unlinked_questions_text = StringManager.No_Unlinked_Questions_Text;

            if (originalData.Count == 0)
                return no_questions_text;

            if (visibleData.Count == 0 && !showAll)
                return no_unlinked_questions_text;

            return no_questions_text;
        }

        public override int Count
        {
            get
            {
                return visibleData.Count;
            }
        }

        public override USImageComponent this[int index]
        {
            get
            {
                return visibleData[index];
            }
        }

        /// <summary>
        /// Row ids come from the visible item's AssignmentId.
        /// </summary>
        public override long GetItemId(int position)
        {
            return visibleData[position].AssignmentId;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            QuestionToLinkHolder holder = null;
            View view = convertView;

            // A recycled view whose Tag is not a QuestionToLinkHolder is treated as absent, and a
            // new row is inflated.
            if (view != null)
                holder = view.Tag as QuestionToLinkHolder;

            if (holder == null)
            {
                holder = new QuestionToLinkHolder();
                view = inflater.Inflate(Resource.Layout.QuestionToLinkLayout, null);

                holder.titleText = view.FindViewById<TextView>(Resource.Id.title);
                holder.imageView = view.FindViewById<ImageView>(Resource.Id.imageView);

                view.Tag = holder;
            }

            var data = visibleData[position];

            holder.titleText.Text = data.DisplayText;

            if (string.IsNullOrEmpty(data.ImageFileName))
            {
                // long.MinValue marks a row with no pending image, so a download still running for
                // the row's previous item fails the id check and is dropped.
                holder.imageID = long.MinValue;
                holder.imageView.SetImageResource(Resource.Drawable.grayCamera);
            }
            else
            {
                holder.imageID = data.AssignmentImageUploadId;

                // Cleared first so a reused row doesn't keep the previous item's bitmap while the
                // new one downloads.
                holder.imageView.SetImageBitmap(null);
				string url = LeviathanManager.GetUSImageURL(securityKey, data.AssignmentImageUploadId.ToString(), StaticHelper.Locale);
                SetImageBitmapFromUrlAsync(url, data.AssignmentImageUploadId, holder);
            }

            return view;
        }

        private async void SetImageBitmapFromUrlAsync(string url, long id, QuestionToLinkHolder holder)
        {
            using (var webClient = new System.Net.Http.HttpClient())
            {
                try
                {
                    byte[] bytes = await webClient.GetByteArrayAsync(url);

                    // 100 dp converted to pixels for this screen; at a density of 2.0 this is 200,
                    // used as both the width and the height bound.
                    float scaleFactor = TypedValue.ApplyDimension(ComplexUnitType.Dip, 100, context.Resources.DisplayMetrics);

                    int height = (int)scaleFactor;
                    int width = (int)scaleFactor;

                    Bitmap convertedBitmap = BitmapHelpers.LoadAndResizeBitmap(bytes, width, height);


                    // The holder may have been given to another item since the download began, so
                    // the bitmap is applied only if imageID still equals the id it was fetched
                    // for. A failed download or decode leaves the row blank, because the exception
                    // is ignored.
                    if (convertedBitmap != null && holder.imageID == id)
                    {
                        holder.imageView.SetImageBitmap(convertedBitmap);
                    }

                    convertedBitmap = null;
                    System.GC.Collect();
                }
                catch { }
            }
        }
    }

    /// <summary>
    /// Stored in the row view's Tag; it derives from Java.Lang.Object because View.Tag takes a Java
    /// object.
    /// </summary>
    public class QuestionToLinkHolder : Java.Lang.Object
    {
        public long imageID;
        public TextView titleText;
        public ImageView imageView;
    }
}
