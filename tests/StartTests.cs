/*
 * These tests cover starting the game. Host runs in a new or post-tutorial folder are checked
 * through their output: sign-in, the save, the tutorial match, the hub's buttons and a refused
 * sign-in. One in-process test calls the backend directly and reads a setting under a
 * comma-decimal culture.
 */
using System.Globalization;
using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartSignsInCreatesTheSaveAndSetsUpTheTutorialMatch()
    {
        string dir = TestData.NewFolder();
        // RunHost runs the scripted commands in the given folder and returns everything printed,
        // which the asserts search.
        string output = TestData.RunHost(dir, "wait 1\nshow Menu_Intro\nwait 5\n");
        Assert.Contains("OPENED INTRO", output);
        Assert.Contains("Logged in as PlayFabID", output);
        Assert.True(File.Exists(Path.Combine(dir, "save2.scu")));
        Assert.Contains("GoToMenu Menu_PopupLoadingMatch", output);
        Assert.Contains("Load level Match", output);
    }

    [Fact]
    public void SecondStartLandsOnTheHubWhoseButtonsOpenTheirScreens()
    {
        string dir = TestData.FolderAfterTutorial();
        string output = TestData.RunHost(dir, "wait 2\ntap btnTrophies\nkey Escape\nwait 1\nshow MenuTopBar/btnCash\ntap btnSpecialEvents\nshow Menu_PopupComingSoon\ntap btnQuitToMain\nwait 1\nshow UIModeSelect\n");
        Assert.Contains("GoToMenu Menu_MainHubScreen", output);
        Assert.Contains("GoToMenu Menu_Trophies", output);
        Assert.Contains("text \"1,000\"", output);
        Assert.Contains("GoToMenu Menu_PopupComingSoon", output);
        Assert.Contains("Load level ModeSelect", output);
        Assert.Contains("btnInternational [button]", output);
    }

    [Fact]
    public void RefusedSignInShowsTheErrorAndRetries()
    {
        // With refuseLogin set, the sign-in fails, so the output shows the error menu and then a
        // second attempt.
        string output = TestData.RunHost(TestData.NewFolder(), "wait 1\nshow Menu_SignInFail\n", refuseLogin: "1");
        Assert.Contains("GoToMenu Menu_SignInFail", output);
        Assert.Contains("errorDescription \"Error 503", output);
        Assert.Contains("Attempt PlayFab signin, attempt 2", output);
    }

    // After sign-in, the backend answers each caller, a later one too; settings read the same in any locale.
    [Fact]
    public void BackendAnswersEveryCallerAndSettingsReadInAnyLocale()
    {
        TestData.FolderAfterTutorial();
        Scenes.Start();
        Program.Run("wait 2");
        MPCenter.Instance.Setup(null); // signs in to this folder's backend, as the sign-in retry does
        Program.Run("wait 1");
        // These start as null, so the asserts below fail unless each callback ran during the wait.
        int[] versions = null;
        string settings = null;
        EnergyData energy = null;
        SCBackend.GetVersionsRequired(v => versions = v);
        SCBackend.GetServerSettings(s => settings = s);
        SCBackend.GetEnergyData(e => energy = e);
        Program.Run("wait 1");
        Assert.Equal(new[] { 600, 624 }, versions);
        Assert.Contains("clm,0.05", settings);
        Assert.Equal(10, energy.energyLeft);

        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        // Under this culture a culture-sensitive parse would not read "0.05" as 0.05, so the
        // assert shows the setting is read the same way in any locale.
        comma.NumberFormat.NumberDecimalSeparator = ",";
        try
        {
            CultureInfo.CurrentCulture = comma;
            Assert.Equal(0.05f, SCServerSettings.GetFloat(SCServerSettings.CRICKET_LEVELLING_MULTIPLIER));
        }
        finally
        {
            // The culture is restored even if the assert throws, so later tests run under the
            // original culture.
            CultureInfo.CurrentCulture = culture;
        }
    }
}
