using Android.Support.V4.App;

namespace Leviathan.Droid
{
	/// <summary>
	/// The six sign-up pages in order: about you (two pages), the assessment questions of pages
	/// 2 to 4, and the finish page. Each page is made once, so GetItem returns the same fragment
	/// every time.
	/// </summary>
	public class RegisterPagerAdapter : FragmentPagerAdapter
	{
		readonly Fragment[] pages =
		{
			new RegisterFragment1(),
			new RegisterFragment2(),
			new RegisterFragmentQuestionBase(2),
			new RegisterFragmentQuestionBase(3),
			new RegisterFragmentQuestionBase(4),
			new RegisterFragmentFinish(),
		};

		public RegisterPagerAdapter(FragmentManager fm) : base(fm)
		{
		}

		public override int Count
		{
			get { return pages.Length; }
		}

		public override Fragment GetItem(int position)
		{
			return pages[position];
		}
	}
}
