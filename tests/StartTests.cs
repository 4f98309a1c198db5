using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartSignsInCreatesTheSaveAndSetsUpTheTutorialMatch()
    {
        string dir = TestData.NewFolder();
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
        string output = TestData.RunHost(TestData.NewFolder(), "wait 1\nshow Menu_SignInFail\n", refuseLogin: "1");
        Assert.Contains("GoToMenu Menu_SignInFail", output);
        Assert.Contains("errorDescription \"Error 503", output);
        Assert.Contains("Attempt PlayFab signin, attempt 2", output);
    }
}
