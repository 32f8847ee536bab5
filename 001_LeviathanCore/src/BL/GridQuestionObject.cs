/*
 * Pairs a grid question's text and RadioGridHisId with its GridAnswerObject answers, keyed by
 * string.
 */
using System.Collections.Generic;

namespace Leviathan.Core.BL
{
	public class GridQuestionObject
	{
		/// <summary>
		/// WebAnswers_Radio_Grid
		/// </summary>
		public string GridQuestion { get; set; }

		public int RadioGridHisId { get; set; }

		public Dictionary<string, GridAnswerObject> Answers { get; set; }
	}
}
