/*
 * Exercises the static sign-up and report input rules directly, without signing in. First-page
 * checks return false with a field label or the invalid-email warning, and second-page checks
 * cover age and password. Report helpers parse day, month and year strings into dates and convert
 * between 24-hour text and separate hour, minute and AM/PM strings.
 */
using Leviathan.Core.BL.Managers;
using Leviathan.Core.BL.Models.Requests;
using Xunit;

public class RegisterAndReportRulesTests
{
    /// <summary>
    /// Loaded once before any test so that StringManager's warnings and the field labels in
    /// messages come from the Messages.mo file beside the test assembly.
    /// </summary>
    static RegisterAndReportRulesTests()
    {
        StringManager.SetCatalog(File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Messages.mo")));
    }

    /// <summary>
    /// Returns a fresh, fully valid first page on each call, so each case can blank one field
    /// without affecting the others.
    /// </summary>
    private static SignUpRequest FirstPage() => new SignUpRequest
    {
        FirstName = "Ann", LastName = "Lee", EMail = "ann@example.com", PostCode = "AB1 2CD",
        Address1 = "1 High St", City = "Town", CountryID = 1, State = "3"
    };

    [Fact]
    public void FirstPageAcceptsAFilledPageAndNamesTheFirstEmptyField()
    {
        Assert.True(RegisterManager.CheckFirstPageValidity(FirstPage(), true, out var message));
        Assert.Equal("", message);

        var noCity = FirstPage();
        noCity.City = "";
        Assert.False(RegisterManager.CheckFirstPageValidity(noCity, true, out message));
        // The City field is reported under the label Town.
        Assert.Equal("Town can't be empty", message);

        var noCountry = FirstPage();
        noCountry.CountryID = -1;
        Assert.False(RegisterManager.CheckFirstPageValidity(noCountry, true, out message));
        Assert.Equal("Country can't be empty", message);

        var noCounty = FirstPage();
        noCounty.State = null;
        // A null State passes when the second argument is false and fails when it is true.
        Assert.True(RegisterManager.CheckFirstPageValidity(noCounty, false, out _));
        Assert.False(RegisterManager.CheckFirstPageValidity(noCounty, true, out message));
        Assert.Equal("County can't be empty", message);
    }

    [Theory]
    [InlineData("ann@example")]
    [InlineData("ann.example.com")]
    [InlineData("ann@example.travel")]
    public void FirstPageRejectsABadEmail(string email)
    {
        var page = FirstPage();
        page.EMail = email;
        Assert.False(RegisterManager.CheckFirstPageValidity(page, true, out var message));
        Assert.Equal(StringManager.RegisterInvalidEmailWarning, message);
    }

    [Fact]
    public void SecondPageChecksPhoneAgeAndPassword()
    {
        var page = new SignUpRequest
        {
            PrimaryPhone = "0123456789", Gender = Gender.Female, DateOfBirth = DateTime.Today.AddYears(-30),
            MaxDistance = 10, Password = "secret123", AggreementAccepted = true
        };
        Assert.True(RegisterManager.CheckSecondPageValidity(page, out _));

        // One day short of eighteen years fails the age check.
        page.DateOfBirth = DateTime.Today.AddYears(-18).AddDays(1);
        Assert.False(RegisterManager.CheckSecondPageValidity(page, out var message));
        Assert.Equal(StringManager.RegisterAge18Warning, message);

        // Exactly eighteen years with a five-letter password gives the short-password warning
        // instead.
        page.DateOfBirth = DateTime.Today.AddYears(-18);
        page.Password = "short";
        Assert.False(RegisterManager.CheckSecondPageValidity(page, out message));
        Assert.Equal(StringManager.RegisterPasswordShortWarning, message);
    }

    [Fact]
    public void ReportDatesParseOnlyRealDates()
    {
        Assert.True(ReportManager.TryInputToDate("29", "2", "2024", out var date));
        Assert.Equal(new DateTime(2024, 2, 29), date);
        // 2023 has no 29 February, so parsing fails and the date comes back as the default, 1
        // January of year 1.
        Assert.False(ReportManager.TryInputToDate("29", "2", "2023", out date));
        Assert.Equal(new DateTime(1, 1, 1), date);
        Assert.False(ReportManager.TryInputToDate("", "2", "2023", out _));
    }

    [Fact]
    public void ReportTimesConvertBetween24And12Hours()
    {
        // 13:75 becomes 1 PM with the minutes capped at 59, and 0:05 becomes 12 AM with the
        // minute's leading zero dropped.
        Assert.True(ReportManager.TryTimeToInput("13:75", false, out var hour, out var minute, out var amPm));
        Assert.Equal(("1", "59", "PM"), (hour, minute, amPm));
        Assert.True(ReportManager.TryTimeToInput("0:05", false, out hour, out minute, out amPm));
        Assert.Equal(("12", "5", "AM"), (hour, minute, amPm));
        Assert.False(ReportManager.TryTimeToInput("1030", true, out hour, out minute, out _));
        // On failure the hour and minute come back as 00.
        Assert.False(ReportManager.TryTimeToInput(":30", true, out hour, out minute, out _));
        Assert.Equal(("00", "00"), (hour, minute));

        // Back to 24-hour text: 1 PM gives 13, and 12 AM gives hour 0 without padding.
        Assert.True(ReportManager.TryInputToTime("1", "30", "PM", false, out var parsed));
        Assert.Equal("13:30", parsed);
        Assert.True(ReportManager.TryInputToTime("12", "00", "AM", false, out parsed));
        Assert.Equal("0:00", parsed);
        Assert.False(ReportManager.TryInputToTime("", "30", "AM", false, out _));
    }
}
