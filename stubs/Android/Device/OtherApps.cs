// Stand-in for the other apps the app starts for a result: the speech recogniser, the camera app and the gallery, answered from typed commands (say, snap, gallery).
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Provider;
using Android.Speech;

namespace Android.Device
{
    public sealed partial class Device
    {
        /// <summary>The app that another app's intent opened and that waits for the user: its caller, request, intent and the command that answers it.</summary>
        (Activity Caller, int Request, Intent Intent, string Answer)? open;

        static int galleryItems;

        /// <summary>The command that answers an intent, or null when no app on the device takes it.</summary>
        static string AnswerFor(Intent intent) => intent.Action switch
        {
            RecognizerIntent.ActionRecognizeSpeech => "say <text>",
            MediaStore.ActionImageCapture => "snap",
            Intent.ActionChooser or Intent.ActionGetContent => "gallery <file>",
            _ => null,
        };

        /// <summary>Opens the app that answers the intent; false when there is none.</summary>
        bool OpenOtherApp(Context from, Intent intent, int request)
        {
            if (request < 0 || from is not Activity caller || AnswerFor(intent) is not string answer) return false;
            open = (caller, request, intent, answer);
            return true;
        }

        /// <summary>Ends the open app with a result for its caller: the answer's data, or Canceled when data is null.</summary>
        void Answer(string command, Intent data)
        {
            if (open is not { } o || !o.Answer.StartsWith(command)) throw new CommandException($"no app waits for '{command}'");
            open = null;
            Try(() => ActivityHost.CallOnActivityResult(o.Caller, o.Request, data == null ? Result.Canceled : Result.Ok, data));
        }

        /// <summary>The recogniser hears the text.</summary>
        void Say(string text) => Answer("say", new Intent().PutStringArrayListExtra(RecognizerIntent.ExtraResults, new List<string> { text }));

        /// <summary>The camera app writes a small picture where the intent's output URI points.</summary>
        void Snap()
        {
            var output = (open?.Intent.Extras?.Get(MediaStore.ExtraOutput) as Android.Net.Uri)?.Path ?? throw new CommandException("the camera has no output file");
            var picture = Bitmap.CreateBitmap(4, 3, Bitmap.Config.Argb8888);
            picture.EraseColor(new Color(0x30, 0x60, 0x90));
            using (var file = File.Create(output)) picture.Compress(Bitmap.CompressFormat.Jpeg, 90, file);
            Answer("snap", new Intent());
        }

        /// <summary>The gallery picks a file (a path under the device's storage, or a full path): it is listed in the media store and handed back as a document URI.</summary>
        void Gallery(string path)
        {
            path = System.IO.Path.Combine(Android.OS.Environment.DataDirectory.AbsolutePath, path);
            if (!File.Exists(path)) throw new CommandException("no file " + path);
            var kind = System.IO.Path.GetExtension(path).ToLowerInvariant() is ".mp4" or ".3gp" ? "video" : "image";
            var id = (++galleryItems).ToString();
            var row = new ContentValues();
            row.Put(MediaStore.Images.Media.InterfaceConsts.Id, id);
            row.Put(MediaStore.Images.Media.InterfaceConsts.Data, path);
            ContentResolver.Instance.Insert(kind == "video" ? MediaStore.Video.Media.ExternalContentUri : MediaStore.Images.Media.ExternalContentUri, row);
            var document = Android.Net.Uri.Parse("content://com.android.providers.media.documents/document/" + kind + "%3A" + id);
            var documentRow = new ContentValues();
            documentRow.Put("document_id", kind + ":" + id);
            ContentResolver.Instance.Insert(document, documentRow);
            Answer("gallery", new Intent().SetData(document));
        }
    }
}
