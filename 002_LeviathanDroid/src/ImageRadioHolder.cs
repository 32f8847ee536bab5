/*
 * Holds one grid cell's child views; being a Java.Lang.Object lets it sit in View.Tag.
 */
using System;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace Leviathan.Droid
{
    public class ImageRadioHolder : Java.Lang.Object
    {
        public ImageView ImageView;
        public TextView TextView;
        public View Border;
    }
}
