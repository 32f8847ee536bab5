/*
 * Tests the push registration sent at log-in, a pushed message shown as a notification, and an
 * unknown postcode, all through the app against the shared server state.
 */
using Xunit;

public class PushAndAreaTests
{
    [Fact]
    public void RegistrationIdReachesTheServerAtLogIn()
    {
        var server = Phone.State;
        var user = server.S.Users.Find(u => u.Username == "uk.shopper");
        // The id is cleared first, so only this log-in can set it.
        user.DeviceId = null;
        using var device = Phone.Boot(out _);
        device.LogIn();
        Assert.False(string.IsNullOrEmpty(user.DeviceId));
    }

    [Fact]
    public void PushedMessageShowsAsANotificationThatOpensTheApp()
    {
        using var device = Phone.Boot(out _);
        device.LogIn();
        device.Run("menu drawer_profile_button");
        // The push arrives while the profile screen is open, and the screen stays there with the
        // notification listed.
        var screen = device.Run("push Two new jobs near you");
        Assert.StartsWith("== UserProfileActivity", screen);
        Assert.Contains("notification 0: \"ZALMENIX-Shop\" \"Two new jobs near you\"", screen);
        // Tapping the notification opens the job list, and the notification is then gone.
        screen = device.Run("notification 0");
        Assert.StartsWith("== JobListActivity", screen);
        Assert.DoesNotContain("notification 0", screen);
    }

    [Fact]
    public void UnknownPostcodeFindsNoPlace()
    {
        using var device = Phone.Boot(out _);
        device.LogIn();
        var screen = device.Do("menu drawer_profile_button", "tap user_profile_activity_add_area_button", "type etPostalInput ZZ9 9ZZ", "type etNameInput Work");
        // The failure toast appears after both the postcode and the name have been typed.
        Assert.Contains("toast: Failed to find the postal code. Please try again.", screen);
    }
}
