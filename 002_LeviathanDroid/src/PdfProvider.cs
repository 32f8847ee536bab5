using Android.Content;
using Android.Database;
using Android.Net;
using Android.OS;
using Java.IO;

namespace Leviathan.Droid {
    /// <summary>
    /// Serves files through this authority with URI permission grants. Only OpenFile and GetType do
    /// work; insert, update, delete and query change nothing and return nothing.
    /// </summary>
    [ContentProvider(new[] { "com.telritec.leviathan.pdfprovider" }, GrantUriPermissions = true, Enabled = true, Exported = true)]
    public class PdfProvider : ContentProvider
    {
        public override ParcelFileDescriptor OpenFile(Uri uri, string mode)
        {
            // The URI path is used directly as a file system path. The file is always opened
            // read-only, whatever mode is asked for.
            return ParcelFileDescriptor.Open(new File(uri.Path), ParcelFileMode.ReadOnly);
        }

        public override int Delete(Uri uri, string selection, string[] selectionArgs)
        {
            return 0;
        }

        public override string GetType(Uri uri)
        {
            // Every URI reports the PDF MIME type, so the receiving app treats it as a PDF.
            return "application/pdf";
        }

        public override Uri Insert(Uri uri, ContentValues values)
        {
            return null;
        }

        public override bool OnCreate()
        {
            return false;
        }

        public override ICursor Query(Uri uri, string[] projection, string selection
                                      , string[] selectionArgs, string sortOrder)
        {
            return null;
        }

        public override int Update(Uri uri, ContentValues values, string selection
                                   , string[] selectionArgs)
        {
            return 0;
        }
    }

}
