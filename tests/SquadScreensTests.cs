using System.IO;
using Xunit;

// The series, squad and pack screens, run from the host start on a save left as the tutorial match leaves it.
public class SquadScreensTests
{
    // First start, then the tutorial match marked done in the save (as SCMatchTracker does after it), then the second
    // start opens the intro pack into the squad.
    static string AfterTutorial()
    {
        string dir = TestData.NewFolder();
        TestData.RunHost(dir, "wait 1\ntap btnStartGame\nwait 3\nquit\n");
        string save = Path.Combine(dir, "save2.scu");
        File.WriteAllText(save, File.ReadAllText(save).Replace("\"tutorialProgress\": 5,", "\"tutorialProgress\": 20,"));
        Assert.Contains("Open pack: IntroPack", TestData.RunHost(dir, "wait 2\nquit\n"));
        return dir;
    }

    [Fact]
    public void SeriesUnlocksForCashAndShowsItsMatches()
    {
        string dir = AfterTutorial();
        string output = TestData.RunHost(dir, "wait 1\ntap btnChallenges\nwait 1\ntap btnPrevTier\ntap seriesButton(Clone)\nwait 2\n"
            + "tap seriesButton(Clone)\nwait 1\nshow matchDetails\nquit\n");
        Assert.Contains("Add CR amount 500", output);
        Assert.Contains("SeriesStart {series=s0101}", output);
        Assert.Contains("txtOpponentTeam \"Australia", output);
    }

    [Fact]
    public void MySquadUpgradesAndAbsorbsOneBenchPlayer()
    {
        string dir = AfterTutorial();
        string output = TestData.RunHost(dir, "wait 1\ntap btnMySquad\nwait 1\ntap squad/card1\ntap card1/btnUpgrade\nwait 1\n"
            + "tap cricketerDetails/btnUpgrade\nwait 1\ntap btnAbsorbStart\nwait 1\ntap benchCard1\nwait 1\ntap btnAbsorbFinish\nquit\n");
        Assert.Contains("Add CR amount -200", output);
        SaveFile save = Newtonsoft.Json.JsonConvert.DeserializeObject<SaveFile>(File.ReadAllText(Path.Combine(dir, "save2.scu")));
        Assert.Equal(11, save.mySquad.cricketersList.Count);
        Assert.Equal(4, save.mySquad.cricketersBenchList.Count);
    }
}
