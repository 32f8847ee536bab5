using Android.Graphics;

namespace Leviathan.Droid
{
    /// <summary>
    /// Extension helpers that decode an image at a reduced sample size so large pictures do not
    /// have to be loaded into memory at full resolution.
    /// </summary>
    public static class BitmapHelpers
    {
        public static Bitmap LoadAndResizeBitmap(this string fileName, int width, int height)
        {
            // First we get the the dimensions of the file on disk
            BitmapFactory.Options options = new BitmapFactory.Options { InJustDecodeBounds = true };
            // With InJustDecodeBounds set, this call returns no bitmap and only fills OutWidth and
            // OutHeight.
            BitmapFactory.DecodeFile(fileName, options);

            // Next we calculate the ratio that we need to resize the image by
            // in order to fit the requested dimensions.
            int outHeight = options.OutHeight;
            int outWidth = options.OutWidth;
            int inSampleSize = 1;

            if (outHeight > height || outWidth > width)
            {
                // The divisor comes from the shorter side. For a 4000x3000 file and a 500x500
                // target it is 3000/500 = 6, which the decoder may round down to a power of two.
                // If the shorter side is already under its target, the result is 0, and the
                // decoder treats any value below 1 as 1.
                inSampleSize = outWidth > outHeight
                    ? outHeight / height
                    : outWidth / width;
            }

            // Now we will load the image and have BitmapFactory resize it for us.
            options.InSampleSize = inSampleSize;
            options.InJustDecodeBounds = false;

            return BitmapFactory.DecodeFile(fileName, options);
        }


        public static Bitmap LoadAndResizeBitmap(byte[] bytes, int width, int height)
        {
            // First we get the dimensions of the file from memory
            BitmapFactory.Options options = new BitmapFactory.Options { InJustDecodeBounds = true };
            BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length, options);

            // Next we calculate the ratio that we need to resize the image by
            // in order to fit the requested dimensions.
            int outHeight = options.OutHeight;
            int outWidth = options.OutWidth;
            int inSampleSize = 1;

            if (outHeight > height || outWidth > width)
            {
                // Same rule as the file overload: the shorter side picks the divisor, and a result
                // of 0 is read by the decoder as 1.
                inSampleSize = outWidth > outHeight
                    ? outHeight / height
                    : outWidth / width;
            }

            // Now we will load the image and have BitmapFactory resize it for us.
            options.InSampleSize = inSampleSize;
            options.InJustDecodeBounds = false;

            return BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length, options);
        }
    }
}
