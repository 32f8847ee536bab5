/*
 * Login outcome: a success flag, security key and user details, the nested Shopper record and
 * audit settings.
 */
namespace Leviathan.Core.BL
{
	public class LoginResult
	{
		public bool Success { get; set; }
		public string SecurityKey { get; set; }
		public string UserId { get; set; }
		public string emailAddress { get; set; }
		public string CountryID { get; set; }
		public Shopper Shopper { get; set; }
		public bool IsAuditor { get; set; }
		public double Miles { get; set; }
		public bool ExpensesWarningEnabled { get; set; }
		public Models.AuditSettings AuditSettings { get; set; }
	}
	/// <summary>
	/// Shopper data kept as public fields, which Json.NET reads and writes like properties; its ids
	/// are ints, while LoginResult holds CountryID as a string.
	/// </summary>
	public class Shopper
	{
		public int ShopperId;
		public int CompanyId;
		public int CountryId;
		public string EmailAddress;
		public string Status;
		public bool webFCAccess;
		public bool hasRecentActivity;
		public bool canAssign;
		public bool canScan;
		public bool airportShopAccess;
	}
}
