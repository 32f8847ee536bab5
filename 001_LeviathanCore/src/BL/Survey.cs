/*
 * JSON shapes for a survey, nested from SurveyData through Survey, SurveyReport, SurveyPage and
 * SurveyQuestion down to SurveyAnswer. Attributes bind the lowercase data, report, pages,
 * questions and answers keys. Each answer also carries showpages, hidepages, showquests and
 * hidequests lists of longs.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Leviathan.Core.BL
{
	public class SurveyData
	{
		[JsonProperty("data")]
		public Survey Data { get; set; }
	}

	public class Survey
	{
		public long JobID { get; set; }

		[JsonProperty("report")]
		public SurveyReport Report { get; set; }
	}

	public class SurveyReport
	{
		public String Description { get; set; }

		public long SurveyID { get; set; }

		[JsonProperty("pages")]
		public List<SurveyPage> Pages { get; set; }
	}

	public class SurveyPage
	{
		public long PageID { get; set; }

		public String SurveyPageText { get; set; }

		/// <summary>
		/// Hidden is an int here, whereas CategoryObject.Hidden is a bool.
		/// </summary>
		public int Hidden { get; set; }

		[JsonProperty("questions")]
		public List<SurveyQuestion> Questions { get; set; }
	}

	public class SurveyQuestion
	{
		public long SurveyDetailID { get; set; }

		public long QCatHisID { get; set; }

		public int AnswerTypeID { get; set; }

		public int TypeID { get; set; }

		public int QuestionType { get; set; }

		public String ParentQuestion { get; set; }

		public String Question { get; set; }

		[JsonProperty("answers")]
		public List<SurveyAnswer> Answers { get; set; }

	}

	public class SurveyAnswer
	{
		public String Response { get; set; }

		public long SurveyDetailID { get; set; }

		public int MaxChars { get; set; }

		public int MinChars { get; set; }

		public long AnswerBankHisID { get; set; }

		public String Comments { get; set; }

		public long QCatHisID { get; set; }

		public long PageID { get; set; }

		/// <summary>
		/// Bound to lowercase JSON keys; for the two question lists the property names differ from
		/// the keys.
		/// </summary>
		[JsonProperty("showpages")]
		public List<long> ShowPages { get; set; }
		[JsonProperty("hidepages")]
		public List<long> HidePages { get; set; }
		[JsonProperty("showquests")]
		public List<long> ShowQuestions { get; set; }
		[JsonProperty("hidequests")]
		public List<long> HideQuestions { get; set; }
	}
}
