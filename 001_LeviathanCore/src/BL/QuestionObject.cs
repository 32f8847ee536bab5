/*
 * Question data with weight, competency and hint, plus answers and grid sub-questions keyed by
 * string and an error string.
 */
using System;
using System.Collections.Generic;

namespace Leviathan.Core.BL {
	public class QuestionObject
    {
		public string Question { get; set; }
		public int ProfileDetailHistoryId { get; set; }
		public int QuestionNumber { get; set; }
		public string Type { get; set; }
		public int MaxWeight { get; set; }
		public string Competency { get; set; }
		public string ShopperHint { get; set; }
		public Dictionary<string,AnswerObject> Answers { get; set; }
		public Dictionary<string,GridQuestionObject> GridQuestions { get; set; }
		public string Error { get; set; }
    }
}
