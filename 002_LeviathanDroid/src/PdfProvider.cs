/*
 * Gives other apps read-only access to files under the device's public Documents folder, reported
 * as PDFs. Only OpenFile and GetType do real work, while the remaining provider operations report
 * no rows or no result.
 */
using Android.Content;
using Android.Database;
using Android.Net;
using Android.OS;
using Java.IO;

namespace Leviathan.Droid {
    [ContentProvider(new[] { "com.telritec.leviathan.pdfprovider" }, GrantUriPermissions = true, Enabled = true, Exported = true)]
    public class PdfProvider : ContentProvider
    {
        /// <summary>
        /// Serves only the PDFs that the app saves under the public Documents folder; any other path
        /// is not found.
        /// </summary>
        public override ParcelFileDescriptor OpenFile(Uri uri, string mode)
        {
            var file = new File(uri.Path);
            var documents = Environment.GetExternalStoragePublicDirectory(Environment.DirectoryDocuments);
            // Comparing canonical paths resolves ".." segments and symbolic links before the
            // prefix test. The trailing slash keeps a sibling folder such as "Documents2", or the
            // Documents folder itself, from matching.
            if (!file.CanonicalPath.StartsWith(documents.CanonicalPath + "/"))
                throw new FileNotFoundException(uri.Path);
            // The descriptor is always read-only, whatever the mode argument asks for.
            return ParcelFileDescriptor.Open(file, ParcelFileMode.ReadOnly);
        }

        public override int Delete(Uri uri, string selection, string[] selectionArgs)
        {
            return 0;
        }

        public override string GetType(Uri uri)
        {
            // Every URI reports the PDF type, whichever file it names.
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
