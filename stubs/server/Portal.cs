// Stand-in for the partner portal, a web site: under /portal/ beside the server stand-in it serves the mobile log-in
// page (with its forgot-password part), the home page a signed-in user lands on and a PDF linked from it. The users
// are the seed's with locale "dalviren"; a session cookie says who is signed in. It is not the real site.
using System.Net;
using Microsoft.AspNetCore.WebUtilities;

namespace Leviathan.Server
{
	public partial class LeviathanServer
	{
		const string Session = "ASP.NET_SessionId";
		/// <summary>The portal's signed-in sessions, by cookie value.</summary>
		public readonly Dictionary<string, User> PortalSessions = new();
		/// <summary>The addresses the portal sent a password to.</summary>
		public readonly List<string> PortalMails = new();

		static IResult Page(string title, string body) =>
			Results.Content($"<html><head><title>{title}</title></head><body>{body}</body></html>", "text/html");

		static IResult LoginPage(string message = "") => Page("Log In", message + """
			<form method="post" action="MobileLogin.aspx">
			<input type="text" id="MobileLogin_UserName" name="MobileLogin$UserName">
			<input type="password" id="MobileLogin_Password" name="MobileLogin$Password">
			<input type="submit" id="MobileLogin_LoginButton" name="MobileLogin$LoginButton" value="Log In">
			</form>
			<a id="hlClickHere" href="#forgot">Forgotten your password? Click here</a>
			<form id="forgot" method="post" action="ForgotPassword.aspx">
			<input type="text" id="tbxEmail" name="tbxEmail">
			<input type="submit" id="btnSendPassword" name="btnSendPassword" value="Send">
			</form>
			""");

		static Dictionary<string, string> Form(HttpContext c) =>
			QueryHelpers.ParseQuery((string)c.Items["body"]).ToDictionary(f => f.Key, f => f.Value.ToString());

		User PortalUser(HttpContext c) =>
			c.Request.Cookies.TryGetValue(Session, out var id) && PortalSessions.TryGetValue(id, out var u) ? u : null;

		void MapPortal(WebApplication app)
		{
			app.MapGet("portal/MobileLogin.aspx", () => LoginPage());
			app.MapPost("portal/MobileLogin.aspx", (HttpContext c) =>
			{
				var form = Form(c);
				var u = S.Users.Find(x => x.Locale == "dalviren" && (Same(x.Username, form.GetValueOrDefault("MobileLogin$UserName")) || Same(x.Details.Email, form.GetValueOrDefault("MobileLogin$UserName"))));
				if (u == null || u.Password != form.GetValueOrDefault("MobileLogin$Password"))
					return LoginPage("<p>Your login attempt was not successful. Please try again.</p>");
				var id = Guid.NewGuid().ToString("N");
				PortalSessions[id] = u;
				c.Response.Cookies.Append(Session, id, new CookieOptions { Path = "/", HttpOnly = true });
				return Results.Redirect("SecuredZone/Mobile/HomePage.aspx");
			});
			app.MapPost("portal/ForgotPassword.aspx", (HttpContext c) =>
			{
				var email = Form(c).GetValueOrDefault("tbxEmail") ?? "";
				if (!S.Users.Any(u => u.Locale == "dalviren" && Same(u.Details.Email, email)))
					return Page("Forgotten Password", $"<script>alert(\"We could not find an account for {WebUtility.HtmlEncode(email)}.\")</script>");
				PortalMails.Add(email);
				return Page("Forgotten Password", $"<script>alert(\"Your password has been sent to {WebUtility.HtmlEncode(email)}.\")</script>");
			});
			app.MapGet("portal/SecuredZone/Mobile/HomePage.aspx", (HttpContext c) => PortalUser(c) is User u
				? Page("Partner Portal", $"<h1>Welcome, {WebUtility.HtmlEncode(u.Details.FullName)}</h1><a id=\"lnkStatement\" href=\"Documents/Statement.pdf\">Statement.pdf</a>")
				: Results.Redirect("../../MobileLogin.aspx"));
			app.MapGet("portal/SecuredZone/Mobile/Documents/Statement.pdf", (HttpContext c) =>
			{
				if (PortalUser(c) is not User u)
					return Results.Redirect("../../../MobileLogin.aspx");
				c.Response.Headers.ContentDisposition = "attachment; filename=\"Statement.pdf\"";
				return Results.Bytes(Pdf($"Statement for {u.Details.FullName}"), "application/pdf");
			});
		}
	}
}
