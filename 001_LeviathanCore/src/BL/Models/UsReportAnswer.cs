/*
 * One report answer holding the stored database value beside the current value.
 */
using Newtonsoft.Json;
namespace Leviathan.Core.BL.Models
{
	public class UsReportAnswer
    {
		public string waveTable { get; set; }

		public string dbColumnName { get; set; }

		public string dbColumnType { get; set; }

		public string dbAnswerValue { get; set; }

		public string answerValue { get; set; }

		[JsonIgnore]
		public bool validated { get; set; }

		/// <summary>
		/// True when answerValue differs from dbAnswerValue by ordinal comparison; two nulls count
		/// as unchanged.
		/// </summary>
		public bool changed { get { return dbAnswerValue != answerValue; } }
	}
}
