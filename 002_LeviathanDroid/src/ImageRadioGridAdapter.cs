/*
 * Binds a grid of image answers. Each cell shows an answer's picture loaded from its URL, plus a
 * border when the answer is selected. The constructor drops answers flagged NA, so positions index
 * the filtered list. GetView reuses cells through ImageRadioHolder and tags each ImageView with
 * the URL it should show. LoadImageAsync checks that tag after downloading, so a late result never
 * lands in a cell that has since been rebound. Images come from a shared memory cache first and
 * are otherwise fetched and resized; a failed load shows the file name as text instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Leviathan.Core;
using Leviathan.Core.BL;
using Leviathan.Core.SL;
using Java.Lang;
using Leviathan.Core.BL.Managers;

namespace Leviathan.Droid
{
	public class ImageRadioGridAdapter : BaseAdapter<KeyValuePair<string, AnswerObject>> {
        LayoutInflater inflater;
		public List<KeyValuePair <string, AnswerObject>> Answers;
		Activity context;
		AnswerRequest currentAnswer;

		public ImageRadioGridAdapter (Activity context, List<KeyValuePair<string, AnswerObject>> answers, AnswerRequest currentAnswer)
		{
			// Filtering here keeps Count, the indexer and GetView in agreement on positions.
			Answers = answers.Where (x => !x.Value.NA).ToList();
			inflater = LayoutInflater.FromContext (context);
			this.context = context;
		    this.currentAnswer = currentAnswer;
		}

		public override long GetItemId (int position)
		{
			return position;
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
		    ImageRadioHolder holder = null;

		    var view = convertView;
		    if (view != null)
		        holder = view.Tag as ImageRadioHolder;

		    if (holder == null) {
				holder = new ImageRadioHolder();
		        view = inflater.Inflate(Resource.Layout.image_radio_element, null);
		        holder.ImageView = view.FindViewById<ImageView>(Resource.Id.imageView);
                holder.TextView = view.FindViewById<TextView>(Resource.Id.answerText);
                holder.Border = view.FindViewById<View>(Resource.Id.selectionBorder);
                view.Tag = holder;
		    }

		    var answer = Answers[position];

		    // Hidden on every bind, so a reused cell does not keep the fallback text of its
		    // previous answer.
		    holder.TextView.Visibility = ViewStates.Gone;
		    holder.Border.Visibility = answer.Value.Selected ? ViewStates.Visible : ViewStates.Gone;

		    // The view is marked with the answer it shows, so a slow earlier load for a reused view
		    // leaves it alone.
		    holder.ImageView.Tag = answer.Value.Response;
		    LoadImageAsync(answer.Value.Response, holder.ImageView, holder.TextView);

		    return view;

		}

        async void LoadImageAsync(string imageUrl, ImageView imageView, TextView textView)
        {
			try {

                Android.Graphics.Bitmap bitmap = null;
                // The cache path runs before the first await, so it completes inside GetView while
                // the tag is still current and needs no check.
                var previousImage = StaticHelper.MemoryCache.Get(imageUrl);
                if (previousImage == null)
                {
                    using (var httpClient = new HttpClient(new HttpClientHandler()))
                    {
                        var bytes = await httpClient.GetByteArrayAsync(new System.Uri(imageUrl));
                        // 80 dp converted to pixels, for example 160 px at density 2.0; the bitmap
                        // is resized to that square.
                        var pixelSize = TypedValue.ApplyDimension(ComplexUnitType.Dip, 80, context.Resources.DisplayMetrics);
                        var pixelWidth = (int)pixelSize;
                        var pixelHeight = (int)pixelSize;
                        bitmap = BitmapHelpers.LoadAndResizeBitmap(bytes, pixelHeight, pixelWidth);
                        if (bitmap != null)
                        {
                            // A view bound to another answer meanwhile keeps its own image, and
                            // this one is not cached.
                            if (imageUrl != imageView.Tag?.ToString())
                                return;
                            imageView.SetImageBitmap(bitmap);
                            imageView.Invalidate();
                            StaticHelper.MemoryCache.Put(imageUrl, bitmap);
                        }
                        GC.Collect();
                    }
                }
                else
                {
                    bitmap = (Android.Graphics.Bitmap)previousImage;
                    imageView.SetImageBitmap(bitmap);
                    imageView.Invalidate();
                }
			} catch
			{
                if (imageUrl != imageView.Tag?.ToString())
                    return;
                // Shows the file name without its extension: a URL ending in /images/red_car.png
                // gives red_car. Any failure reaches here, including a malformed URL or a failed
                // download.
                textView.Text = imageUrl.Split('/').Last().Split('.').First();
			    textView.Visibility = ViewStates.Visible;
			}
		}

		public override int Count {
			get {
				return Answers.Count;
			}
		}

        public override KeyValuePair <string, AnswerObject> this[int position] {
			get {
				return Answers[position];
			}
		}

	}
}
