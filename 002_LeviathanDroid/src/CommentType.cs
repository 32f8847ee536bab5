namespace Leviathan.Droid
{
	/// <summary>
	/// Question ids for a CommentTextGroup that belongs to no question.
	/// </summary>
	public static class CommentType
	{
		public const int DEFAULT_VALUE = 0;
	}
}
