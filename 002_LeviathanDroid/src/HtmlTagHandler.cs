using Android.Text;
using Org.Xml.Sax;

namespace Leviathan.Droid
{
	/// <summary>
	/// Handles the list tags Html.FromHtml leaves out: each list item starts on a new line with
	/// a bullet; the other unknown tags add nothing.
	/// </summary>
	public class HtmlTagHandler : Java.Lang.Object, Html.ITagHandler
	{
		public void HandleTag(bool opening, string tag, IEditable output, IXMLReader xmlReader)
		{
			if (opening && tag == "li")
			{
				output.Append("\n• ");
			}
		}
	}
}
