/*
 * Holds the drawer view, slide offset and new state passed with action bar drawer events.
 */
using System;
using Android.Views;

namespace Leviathan.Droid
{
    public class ActionBarDrawerEventArgs : EventArgs
    {
        public View DrawerView { get; set; }
        public float SlideOffset { get; set; }
        public int NewState { get; set; }
    }
}
