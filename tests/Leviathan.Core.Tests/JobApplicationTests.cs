/*
 * Logs in through ServerFixture and applies for job 1003 on a date, expecting the refusal as a
 * Failed answer rather than an exception.
 */
using Leviathan.Core;
using Leviathan.Core.BL;
using Leviathan.Core.BL.Managers;
using Xunit;

public class JobApplicationTests : IClassFixture<ServerFixture>
{
    [Fact]
    public async Task RefusedApplicationIsFailedNotAnError()
    {
        var me = await ServerFixture.Login();
        Assert.Equal(EApplyForJobAnswer.Failed, await LeviathanManager.ApplyOrRequestJob(me.SecurityKey, "1003", ELocale.UK, false, new ApplyForJobRequest { Date = "2026-12-10" }));
    }
}
