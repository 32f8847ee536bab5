/*
 * One answer inside a radio grid. It has the same fields as AnswerObject except Autofill, and adds
 * RadioGridHisId, which GridQuestionObject also carries.
 */
using System;
using System.Collections.Generic;

namespace Leviathan.Core.BL
{
	public class GridAnswerObject
	{
		/// <summary>
		/// WebAnswers_Radio_Grid
		/// </summary>
		public int AnswerBankHisId { get; set; }
		/// <summary>
		/// WebAnswers_Radio_Grid
		/// </summary>
		public int RadioGridHisId { get; set; }

		public int ProfileDetailHistoryId { get; set; }

		public int QcathisId { get; set; }

		public string Response { get; set; }

		public int Weight { get; set; }

		public string Scoretype { get; set; }

		public int MinValidation { get; set; }

		public int MaxValidation { get; set; }

		public List<string> HideCats { get; set; }

		public List<string> ShowCats { get; set; }

		public List<string> HideQuests { get; set; }

		public List<string> ShowQuests { get; set; }

		public string RaiseGuru { get; set; }

		public string Exemplary { get; set; }

		public string Comments { get; set; }

		/// <summary>
		/// Selected and NA are separate bools, so both can be true at once, and nothing in this
		/// class keeps them exclusive.
		/// </summary>
		public Boolean Selected { get; set; }

		public Boolean NA { get; set; }
	}
}
