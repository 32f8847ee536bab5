/*
 * Declares the delegate type for drawer-change events and a static holder whose public fields (two
 * Java files, a bitmap and an integer) act as process-wide state that any code can read or
 * replace.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Media;
using System.IO;
using Java.IO;
using System.Security.Cryptography;
using Android.Graphics;
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL;
using Android.Locations;
using Java.Util;

namespace Leviathan.Droid
{
    public delegate void ActionBarDrawerChangedEventHandler(object s, ActionBarDrawerEventArgs e); // declaring the event type
    public static class App
    {
        public static Java.IO.File _file;
        public static Java.IO.File _dir;
        public static Bitmap bitmap;
        public static int profileDetHisID;
        
      
    }
}
