/*
 * Lets the user manage images uploaded for a job and link them to questions. An image grid and a
 * question list share one screen and are switched by a menu item, while two tabs filter both
 * adapters between all items and unlinked ones. OnCreate wires the views and handlers, then loads
 * questions and then images from the server. Picked files pass through a permission check, a
 * system chooser and OnActivityResult. Each is then resized, compressed and uploaded on a worker
 * task, and the grid reloads on success.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using Android.Content.PM;
using Leviathan.Core.BL.Models;
using System.Collections.Generic;
using System;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.SL;
using Android.Widget;
using Android.Views;
using Leviathan.Core.BL.Models.Requests;
using Leviathan.Droid.Fragments;
using System.Net;
using Android.Content;
using Android.Graphics;
using System.IO;
using Java.IO;
using Android.Support.V4.App;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using System.Threading.Tasks;
using Android.Net;
using Android.Support.V7.Widget;
using Android.Database;
using Android.Provider;

namespace Leviathan.Droid
{
	[Activity(Theme = "@style/Theme.Leviathan", MainLauncher = false, ScreenOrientation = ScreenOrientation.Portrait)]
	public class USImagesActivity : AppCompatActivity
	{
		/// <summary>
		/// Sent with every server call and handed to both adapters.
		/// </summary>
		private string securityKey, jobID;
		private ListView questionsListView;
		private TextView noImagesTextView;
		private GridView imagesGridView;
		private View imagesLayout, questionsLayout;
		private ImageView uploadButton;
		private TextView allTabTextView, unlinkedTabTextView;

		private QuestionToLinkAdapter questionsAdapter;
		private GridAdapter gridAdapter;

		protected override async void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			SetContentView(Resource.Layout.USImagesLayout);


			Android.Support.V7.Widget.Toolbar toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
			SetSupportActionBar(toolbar);

			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			SupportActionBar.SetDisplayShowTitleEnabled(false);



			// Taken from the launching Intent; a missing extra leaves the field null.
			securityKey = Intent.GetStringExtra("securityKey");
			jobID = Intent.GetStringExtra("jobID");



			StaticHelper.SetActionBarTitle(this, StringManager.Image_Upload);
			GAService.GetGASInstance().Track_App_Page(AnalyticsManager.ImageUpload);


			// Page-level loading indicator, hidden only after both initial loads finish.
			var progressDialog = FindViewById<ProgressBar>(Resource.Id.progressBar);

			questionsLayout = FindViewById(Resource.Id.questionsLayout);
			questionsListView = FindViewById<ListView>(Resource.Id.questionsListView);
			var noQuestionsTextView = FindViewById<TextView>(Resource.Id.noQuestionsTextView);

			noImagesTextView = FindViewById<TextView>(Resource.Id.noImagesTextView);
			imagesGridView = FindViewById<GridView>(Resource.Id.imagesGridView);
			imagesLayout = FindViewById<RelativeLayout>(Resource.Id.imagesLayout);

			uploadButton = FindViewById<ImageView>(Resource.Id.photoDoneButton);


			noQuestionsTextView.Text = StringManager.IMAGE_LAYOUT_noQuestionsTextView;
			noImagesTextView.Text = StringManager.IMAGE_LAYOUT_noImageTextView;

			// Both pages start hidden; ShowGalleryPage below makes the image page visible.
			questionsLayout.Visibility = ViewStates.Gone;
			imagesLayout.Visibility = ViewStates.Gone;

			gridAdapter = new GridAdapter(this, securityKey, jobID, noImagesTextView, true);
			questionsAdapter = new QuestionToLinkAdapter(this, securityKey, noQuestionsTextView);

			imagesGridView.Adapter = gridAdapter;
			// Deleting is optimistic: the image leaves both lists and the grid refreshes before
			// the server answers. On a general failure a toast is shown and the item is added back
			// to originalImages only. After an authorization failure it stays removed.
			imagesGridView.ItemClick += async (sender, e) =>
			{
				var item = gridAdapter.visibleImages[e.Position];
				gridAdapter.originalImages.Remove(item);
				gridAdapter.visibleImages.Remove(item);
				gridAdapter.NotifyDataSetChanged();

				try
				{
					await LeviathanManager.DeleteUSImage(securityKey, jobID, StaticHelper.Locale, item.AssignmentImageUploadID.ToString());
				}
				catch (AuthorizationException)
				{
					FeedbackHandler.ShowAuthorizationError(this);
				}
				catch (Exception)
				{
					StaticHelper.ShowToast(this, StringManager.Delete_Failed);

					gridAdapter.originalImages.Add(item);
					gridAdapter.NotifyDataSetChanged();
				}
			};

			questionsListView.Adapter = questionsAdapter;
			// The list is disabled while a tap is handled and re-enabled on each path. A question
			// with an empty ImageFileName opens the gallery to link an image, and one with an
			// image is unlinked. Both paths reload questions and then images on success.
			questionsListView.ItemClick += async (sender, e) =>
			{
				questionsListView.Enabled = false;

				var question = questionsAdapter[e.Position];

				USLinkImageRequest linkData = new USLinkImageRequest();
				linkData.AssignmentId = question.AssignmentId;
				linkData.AssignmentImageUploadId = question.AssignmentImageUploadId;
				linkData.DbColumnName = question.DbColumnName;

				if (string.IsNullOrEmpty(question.ImageFileName))
				{
					GalleryFragment galleryFragment = null;

					var dialog = SupportFragmentManager.BeginTransaction();
					// The dialog receives the grid's full image list, whichever tab is selected.
					galleryFragment = new GalleryFragment(securityKey, jobID, gridAdapter.originalImages);

					galleryFragment.ItemSelected += async (obj) =>
					{
						// obj is the id of the picked upload and replaces the id copied from the
						// question before linking.
						linkData.AssignmentImageUploadId = obj;

						try
						{
							await LeviathanManager.LinkImage(securityKey, StaticHelper.Locale, linkData);
							await GetQuestions();
							await GetUploadedImages();
						}
						catch (AuthorizationException)
						{
							FeedbackHandler.ShowAuthorizationError(this);
						}
						catch (Exception)
						{
							StaticHelper.ShowToast(this, StringManager.Linking_Failed);
						}

						questionsListView.Enabled = true;

						// Any exception from Dismiss is ignored; the reference is cleared only
						// after a successful dismiss.
						if (galleryFragment != null)
						{
							try
							{
								galleryFragment.Dismiss();
								galleryFragment = null;
							}
							catch { }
						}
					};

					galleryFragment.Cancelable = true;
					galleryFragment.Show(dialog, "Gallery");

					// Re-enabled right after showing, because linking happens later when an item
					// is picked; ItemSelected enables it again after linking.
					questionsListView.Enabled = true;
				}
				else
				{
					try
					{
						await LeviathanManager.UnLinkImage(securityKey, StaticHelper.Locale, linkData);
						await GetQuestions();
						await GetUploadedImages();
					}
					catch (AuthorizationException)
					{
						FeedbackHandler.ShowAuthorizationError(this);
					}
					catch (Exception)
					{
						StaticHelper.ShowToast(this, StringManager.Unlinking_Failed);
					}

					questionsListView.Enabled = true;
				}
			};

			var tabLayout = FindViewById<TabLayout>(Resource.Id.tab_layout);

			var allTab = tabLayout.NewTab();
			var unlinkedTab = tabLayout.NewTab();
			tabLayout.AddTab(allTab);
			// The unlinked tab is selected as it is added, before TabSelected has a handler, so no
			// handler runs. The question adapter's default of showing unlinked items matches that
			// tab.
			tabLayout.AddTab(unlinkedTab, true);

			allTab.SetCustomView(Resource.Layout.CustomTabLayout);
			allTabTextView = allTab.CustomView.FindViewById<TextView>(Resource.Id.title);
			allTabTextView.Text = StringManager.All_Images;

			unlinkedTab.SetCustomView(Resource.Layout.CustomTabLayout);
			unlinkedTabTextView = unlinkedTab.CustomView.FindViewById<TextView>(Resource.Id.title);
			unlinkedTabTextView.Text = StringManager.Unlinked_Images;

			// Both adapters get the same flag, so the tab applies to the visible page and the
			// hidden one alike.
			tabLayout.TabSelected += async (sender, e) =>
			{
				bool showAll = e.Tab == allTab;

				gridAdapter.ChangeFlag(showAll);
				questionsAdapter.ChangeFlag(showAll);
			};

			noQuestionsTextView.Visibility = ViewStates.Gone;
			noImagesTextView.Visibility = ViewStates.Gone;

			// Writes allTabTextView and unlinkedTabTextView, so it must run after they are
			// assigned above.
			ShowGalleryPage();

			// Questions load before images, and the upload button is wired only after both finish,
			// so no upload can start earlier.
			await GetQuestions();
			await GetUploadedImages();

			uploadButton.Click += (sender, e) =>
			{
				TryOpenImageSelector();
			};

			progressDialog.Visibility = ViewStates.Gone;
		}

		/// <summary>
		/// Also resets the title and tab texts to the image wording, which ShowQuestionsPage
		/// replaces with question wording.
		/// </summary>
		void ShowGalleryPage()
		{
			HideQuestionsPage();
			StaticHelper.SetActionBarTitle(this, StringManager.Image_Upload);
			allTabTextView.Text = StringManager.All_Images;
			unlinkedTabTextView.Text = StringManager.Unlinked_Images;

			imagesLayout.Visibility = ViewStates.Visible;
		}

		void HideImagesPage()
		{
			imagesLayout.Visibility = ViewStates.Gone;
		}

		void ShowQuestionsPage()
		{
			HideImagesPage();
			StaticHelper.SetActionBarTitle(this, StringManager.Questions);
			allTabTextView.Text = StringManager.All_Questions;
			unlinkedTabTextView.Text = StringManager.Unlinked_Questions;

			questionsLayout.Visibility = ViewStates.Visible;
		}

		void HideQuestionsPage()
		{
			questionsLayout.Visibility = ViewStates.Gone;
		}

		/// <summary>
		/// On any error a message is shown and the adapter keeps its previous data; ChangeData runs
		/// only with a successful result.
		/// </summary>
		private async Task GetQuestions()
		{
			List<USImageComponent> questions = null;

			try
			{
				questions = await LeviathanManager.GetUSQuestionsToLink(
										 securityKey, jobID, StaticHelper.Locale);

			}
			catch (ConnectionException)
			{
				FeedbackHandler.ShowConnectionErrorMessage(this, true);
				return;
			}
			catch (AuthorizationException)
			{
				FeedbackHandler.ShowAuthorizationError(this);
				return;
			}
			catch (Exception)
			{
				FeedbackHandler.ShowUnexpectedErrorMessage(this, true);
				return;
			}

			questionsAdapter.ChangeData(questions);
		}

		/// <summary>
		/// Same pattern as GetQuestions, but it feeds the grid adapter.
		/// </summary>
		private async Task GetUploadedImages()
		{
			List<USUploadedImage> images = null;

			try
			{
				images = await LeviathanManager.GetUsUploadedImages(
										 securityKey, jobID, StaticHelper.Locale);
			}
			catch (ConnectionException)
			{
				FeedbackHandler.ShowConnectionErrorMessage(this, true);
				return;
			}
			catch (AuthorizationException)
			{
				FeedbackHandler.ShowAuthorizationError(this);
				return;
			}
			catch (Exception)
			{
				FeedbackHandler.ShowUnexpectedErrorMessage(this, true);
				return;
			}

			gridAdapter.ChangeData(images);
		}

		/// <summary>
		/// Returns with no message when the uri is null, when its file path can't be resolved, or
		/// when resolving throws.
		/// </summary>
		private void UploadImage(Android.Net.Uri uri)
		{
			if (uri == null)
				return;

			string imagePath = null;

			try
			{
				imagePath = GetPathToImage(uri);
			}
			catch (Exception)
			{
				return;
			}
				
			if (imagePath == null)
				return;

			Java.IO.File imageFile = new Java.IO.File(imagePath);

			if (imageFile == null)
				return;

			// The body runs off the UI thread, so every UI update inside goes through
			// RunOnUiThread. The bitmap is loaded within 1600 by 1200 and compressed as JPEG at
			// quality 50 before it is sent.
			Task tsk = Task.Factory.StartNew(async () =>
				{
                    Bitmap bitmap = BitmapHelpers.LoadAndResizeBitmap(imageFile.Path, 1600, 1200);
					MemoryStream stream = new MemoryStream();

					bitmap.Compress(Bitmap.CompressFormat.Jpeg, 50, stream);

					byte[] byteArray = stream.ToArray();

					System.GC.Collect();

					UsImageUploadRequest imageData = new UsImageUploadRequest();
					imageData.ImageBytes = byteArray;

					// The upload name is the last path segment; for "/sdcard/Pictures/a.jpg" it is
					// "a.jpg".
					string[] dirs = imagePath.Split('/');
					var imageName = dirs[dirs.Length - 1];

					imageData.ImageName = imageName;
					HttpStatusCode statusCode;

					try
					{
						statusCode = await
							LeviathanManager.UploadUSImage(securityKey, jobID, StaticHelper.Locale, imageData);
					}
					catch (ConnectionException)
					{
						RunOnUiThread(async () =>
							{
								StaticHelper.ShowToast(this, StringManager.Image_Connection_Problem(imageName));
							});

						byteArray = null;
						imageData = null;

						return;
					}
					catch (AuthorizationException)
					{
						RunOnUiThread(async () =>
							{
								FeedbackHandler.ShowAuthorizationError(this);
							});

						byteArray = null;
						imageData = null;
						return;
					}
					catch (Exception)
					{
						RunOnUiThread(() =>
							{
								StaticHelper.ShowToast(this, StringManager.Image_Unexpected_Error(imageName));
							});

						byteArray = null;
						imageData = null;

						return;
					}

					byteArray = null;
					imageData = null;


					// OK reloads the grid, and Conflict shows the duplicate message naming the
					// file. Any other status shows the unexpected-error message.
					if (statusCode == HttpStatusCode.OK)
					{
						RunOnUiThread(async () =>
							{
								await GetUploadedImages();
							});
					}
					else if (statusCode == HttpStatusCode.Conflict)
					{
						RunOnUiThread(() =>
							{
								StaticHelper.ShowToast(this, StringManager.Image_Duplicate_Error(imageName));
							});
					}
					else
					{
						RunOnUiThread(() =>
							{
								StaticHelper.ShowToast(this, StringManager.Image_Unexpected_Error(imageName));
							});
					}
				});
		}

		/// <summary>
		/// Only the first entry of PermissionReadExternal is checked. If it isn't granted, the
		/// request result comes back through OnRequestPermissionsResult.
		/// </summary>
		private void TryOpenImageSelector()
		{
			if (ContextCompat.CheckSelfPermission(
				this, StaticHelper.PermissionReadExternal[0])
					== (int)Permission.Granted)
			{
				OpenImageSelector();
				return;
			}

			ActivityCompat.RequestPermissions(this,
				StaticHelper.PermissionReadExternal, StaticHelper.PERMISSION_CODE_GALLERY);
		}

		public override void OnRequestPermissionsResult(
			int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
		{
			base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

			if (requestCode == StaticHelper.PERMISSION_CODE_GALLERY)
			{
				// Only the first result decides, and a null or empty result array counts as
				// denied.
				if (grantResults != null && grantResults.Length > 0 && grantResults[0] == Permission.Granted)
				{
					OpenImageSelector();
				}
				else
				{
					StaticHelper.ShowToast(this, StringManager.Permission_Error_Message("gallery"));
				}
			}
		}

		/// <summary>
		/// Opens the system chooser for any image type with request code 1; OnActivityResult
		/// handles the result without checking that code.
		/// </summary>
		private void OpenImageSelector()
		{
			GAService.GetGASInstance().Track_App_Event(
				AnalyticsManager.GetCameraEvent(
					AnalyticsManager.CameraPage.Paperpush, AnalyticsManager.CameraSelection.Gallery));

			Intent intent = new Intent();

			intent.SetType("image/*");
			intent.SetAction(Intent.ActionGetContent);

			var chooserIntent = Intent.CreateChooser(intent, StringManager.Select_Picture);

			StartActivityForResult(chooserIntent, 1);
		}

		/// <summary>
		/// The first query reads column 0 of the uri's first row as a document id and keeps the
		/// text after its last colon, so "x:15" gives "15". With no colon, LastIndexOf returns -1
		/// and the whole string is kept. The second query looks up that id among external
		/// MediaStore images and returns its _data column, or null when that query gives no cursor.
		/// </summary>
		private string GetPathToImage(Android.Net.Uri uri)
		{
			string doc_id = "";

			using (ICursor cursor = ContentResolver.Query(uri, null, null, null, null))
			{
				cursor.MoveToFirst();

				string document_id = cursor.GetString(0);
				doc_id = document_id.Substring(document_id.LastIndexOf(":") + 1);
			}

			string path = null;

			string sel = MediaStore.Images.Media.InterfaceConsts.Id + " =? ";

			using (ICursor cursor = ContentResolver.Query(
											MediaStore.Images.Media.ExternalContentUri, null, sel, new String[] { doc_id }, null))
			{
				if (cursor == null) return path;

				int columnIndex = cursor.GetColumnIndexOrThrow("_data");

				cursor.MoveToFirst();

				path = cursor.GetString(columnIndex);
			}

			return path;
		}

		/// <summary>
		/// Reports Ok to the parent activity when there is one, otherwise to this activity's
		/// caller, before closing.
		/// </summary>
		public override void OnBackPressed()
		{
			if (Parent == null)
				SetResult(Android.App.Result.Ok);
			else
				Parent.SetResult(Android.App.Result.Ok);

			Finish();
			base.OnBackPressed();
		}

		protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Android.Content.Intent data)
		{
			// A single pick arrives in Data, while a multiple pick arrives in ClipData, and each
			// item there starts its own upload.
			if (resultCode == Android.App.Result.Ok && data != null)
			{
				var clipData = data.ClipData;

				if (clipData == null)
				{
					var imagePath = data.Data;
					UploadImage(imagePath);
				}
				else
				{
					for (int i = 0; i < clipData.ItemCount; i++)
					{
						var item = clipData.GetItemAt(i);
						UploadImage(item.Uri);
					}
				}
			}
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.USImageToggleMenu, menu);
			return base.OnCreateOptionsMenu(menu);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// The toggle depends on questionsLayout visibility. If questions aren't shown, the
			// question page opens and the icon changes; otherwise the gallery page returns.
			if (item.ItemId == Resource.Id.usImageToggleButtonID)
			{
				if (questionsLayout.Visibility != ViewStates.Visible)
				{
					ShowQuestionsPage();
					item.SetIcon(Resource.Drawable.usImageToggleButton);
				}
				else
				{
					ShowGalleryPage();
					item.SetIcon(Resource.Drawable.usImageToggleButton2);
				}
			}
			else if (item.ItemId == Android.Resource.Id.Home)
			{
				// The Up button acts like Back, including setting the Ok result.
				OnBackPressed();

				return true;
			}

			return base.OnOptionsItemSelected(item);
		}
	}
}
