using System.IO;
using Xunit;

// The rules the match and the save rest on, through the game's own match and save code.
public class MatchRulesTests
{
    public MatchRulesTests()
    {
        TestData.LoadCricketers();
    }

    static SCMatch Chase()
    {
        return DownloadMatchData.SetupMatch(SCData.match.tutorial_01);
    }

    [Fact]
    public void ChaseIsWonAtTheTargetAndLostWhenBallsOrWicketsRunOut()
    {
        SCMatch won = Chase();
        won.PlayBall(won.runsToWin() - 1);
        Assert.Equal(SCMatchData.SCMatchResult.Unresolved, won.GetCurrentMatchResult());
        won.PlayBall(1);
        Assert.Equal(SCMatchData.SCMatchResult.BattingTeamWon, won.GetCurrentMatchResult());

        SCMatch noBalls = Chase();
        while (noBalls.ballsLeft() > 0)
        {
            noBalls.PlayBall(0);
        }
        Assert.Equal(SCMatchData.SCMatchResult.BowlingTeamWon, noBalls.GetCurrentMatchResult());

        SCMatch allOut = Chase();
        for (int i = 0; i < allOut.battingTeam().batters.Count - 1; i++)
        {
            allOut.StartBallPlacement();
            allOut.Bowled();
            allOut.CheckNextBatter();
        }
        Assert.Equal(allOut.battingTeam().batters.Count - 1, allOut.battingTeam().GetWickets());
        Assert.Equal(SCMatchData.SCMatchResult.BowlingTeamWon, allOut.GetCurrentMatchResult());
    }

    [Fact]
    public void StrikeRotatesOnOddRunsAndAtTheEndOfTheOver()
    {
        SCMatch match = Chase();
        SCBatter first = match.battingTeam().GetStrikeBatter();
        match.PlayBall(1);
        Assert.NotSame(first, match.battingTeam().GetStrikeBatter());
        match.PlayBall(2);
        Assert.NotSame(first, match.battingTeam().GetStrikeBatter());
        for (int i = 0; i < 4; i++)
        {
            match.PlayBall(0);
        }
        Assert.Same(first, match.battingTeam().GetStrikeBatter());
    }

    [Fact]
    public void AnUnreadableSaveIsReplacedByANewOne()
    {
        string dir = TestData.UseNewFolder();
        File.WriteAllText(SCMainData.filePath, "{ not json");
        SCMainData.LoadFile();
        Assert.NotNull(SCMainData.file.progressData);
        Assert.Equal(1, SCMainData.file.version);
        Assert.Contains("\"version\"", File.ReadAllText(Path.Combine(dir, "save2.scu")));
    }
}
