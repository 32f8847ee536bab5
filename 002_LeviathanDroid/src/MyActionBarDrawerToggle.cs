/*
 * Wraps the support-library drawer toggle so other code can subscribe to the drawer opening and
 * closing. Each override lets the base toggle handle the change first, then raises the matching
 * event with the drawer view, if anything is subscribed.
 */
using Android.App;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Views;

namespace Leviathan.Droid
{
	/// <summary>
	/// The drawer toggle, which also raises DrawerOpened and DrawerClosed with the drawer view.
	/// </summary>
	public class MyActionBarDrawerToggle : ActionBarDrawerToggle
	{
		public event ActionBarDrawerChangedEventHandler DrawerOpened;
		public event ActionBarDrawerChangedEventHandler DrawerClosed;

		/// <summary>
		/// The two resource ids are the opened and closed description strings, passed unchanged to
		/// the base toggle.
		/// </summary>
		public MyActionBarDrawerToggle(Activity activity, DrawerLayout drawerLayout, int openedResource, int closedResource)
			: base(activity, drawerLayout, openedResource, closedResource)
		{
		}

		public override void OnDrawerOpened(View drawerView)
		{
			base.OnDrawerOpened(drawerView);
			DrawerOpened?.Invoke(this, new ActionBarDrawerEventArgs { DrawerView = drawerView });
		}

		public override void OnDrawerClosed(View drawerView)
		{
			base.OnDrawerClosed(drawerView);
			DrawerClosed?.Invoke(this, new ActionBarDrawerEventArgs { DrawerView = drawerView });
		}
	}
}
