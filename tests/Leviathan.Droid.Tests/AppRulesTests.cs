/*
 * Tests the application's start-up rules for picker options and the saved locale. StartApplication
 * gives each start a new temporary data directory, empties the static picker option list and runs
 * LeviathanApplication.OnCreate, which fills that list again. The "app" collection stops these
 * tests from running in parallel with ResourcesTests, which shares the same static state.
 */
using Android.Content;
using Android.Preferences;
using Leviathan.Core.BL.Managers;
using Leviathan.Droid;
using Xunit;

[Collection("app")]
public class AppRulesTests
{
    internal static void StartApplication()
    {
        // A new directory means no preferences from an earlier start can leak into this one.
        Environment.SetEnvironmentVariable("ANDROID_DATA_DIR", Directory.CreateTempSubdirectory().FullName);
        // The list is static, so without clearing it each start would add the options to it again.
        LeviathanApplication.EnabledPickerOptions.Clear();
        new LeviathanApplication(IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer).OnCreate();
    }

    [Fact]
    public void ApplicationReadsThePickerOptionsFromTheManifest()
    {
        StartApplication();
        Assert.Equal(new[] { EPickerOption.UK, EPickerOption.US, EPickerOption.CLIENT, EPickerOption.NY, EPickerOption.DALVIREN },
            LeviathanApplication.EnabledPickerOptions);
    }

    [Theory]
    [InlineData(ELocale.US, ELocale.US, "$")]
    [InlineData(ELocale.UK, ELocale.UK, "£")]
    [InlineData(ELocale.NY, ELocale.NY, "$")]
    [InlineData(ELocale.DE, ELocale.UK, "£")]
    public void SavedLocaleIsKeptOnlyWhenItsPickerOptionIsEnabled(ELocale saved, ELocale restored, string currency)
    {
        StartApplication();
        var prefs = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
        prefs.Edit().PutInt("Locale", (int)saved).Commit();
        // Clears the private cached _locale, so the next read of Locale goes to the preferences.
        // Worked example: a saved DE, whose picker option is not enabled, is restored as UK with
        // "£", and UK is written back to the preferences.
        typeof(StaticHelper).GetField("_locale", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, ELocale.None);

        Assert.Equal(restored, StaticHelper.Locale);
        Assert.Equal(currency, StaticHelper.Currency_Symbol);
        Assert.Equal((int)restored, prefs.GetInt("Locale", 0));
    }
}
