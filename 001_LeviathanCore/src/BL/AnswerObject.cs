/*
 * Holds one answer choice bound from JSON. It carries its IDs, response text, weight and score
 * type, and a min and max validation pair. It also has the HideCats, ShowCats, HideQuests and
 * ShowQuests string lists, the comment fields, and the Selected and NA flags.
 */
using System;
using System.Collections.Generic;

namespace Leviathan.Core.BL
{
	public class AnswerObject
	{
		public int AnswerBankHisId { get; set; }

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

		public Boolean Selected { get; set; }

		public Boolean NA { get; set; }

		public List<String> Autofill { get; set; }
	}
}
