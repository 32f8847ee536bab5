/*
 * Pairs a basic assignment record with report answers keyed by string, both written under their
 * lowercase member names.
 */
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models;
using System.Collections.Generic;
namespace Leviathan.Core.BL.Models
{
	public class UsAssignmentAnswers
	{
		public UsBasicAssignment basicAssignment { get; set; }
		public Dictionary<string, UsReportAnswer> answers { get; set; }
	}
}
