/*
 * These tests exercise match rules through the game's own match and save code. Most build a fresh
 * tutorial chase with Chase and call its ball, wicket and result methods directly. One test starts
 * the full match scene, moves the ball by hand and waits frame by frame for the ball to end. The
 * last one corrupts the save file before loading it.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The rules the match and the save rest on, through the game's own match and save code.
public class MatchRulesTests
{
    public MatchRulesTests()
    {
        // xUnit makes a new instance for every test method, so the cricketers are loaded again
        // before each test.
        TestData.LoadCricketers();
    }

    static SCMatch Chase()
    {
        // Each call builds a new match, so a test that bowls out one match leaves the others
        // untouched.
        return DownloadMatchData.SetupMatch(SCData.match.tutorial_01);
    }

    [Fact]
    public void ChaseIsWonAtTheTargetAndLostWhenBallsOrWicketsRunOut()
    {
        SCMatch won = Chase();
        // This leaves the chase one run short, so the result is still Unresolved. For a target of
        // 20, the test scores 19 here and then 1 to win.
        won.PlayBall(won.runsToWin() - 1);
        Assert.Equal(SCMatchData.SCMatchResult.Unresolved, won.GetCurrentMatchResult());
        won.PlayBall(1);
        Assert.Equal(SCMatchData.SCMatchResult.BattingTeamWon, won.GetCurrentMatchResult());

        SCMatch noBalls = Chase();
        // Only dot balls are bowled, so the target is never reached and the balls run out.
        while (noBalls.ballsLeft() > 0)
        {
            noBalls.PlayBall(0);
        }
        Assert.Equal(SCMatchData.SCMatchResult.BowlingTeamWon, noBalls.GetCurrentMatchResult());

        SCMatch allOut = Chase();
        // With n batters, n - 1 wickets end the innings because the last batter has no partner.
        // For 11 batters, that is 10 wickets, as the assert below checks.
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
        // After the 1 and the 2, these four dots finish a six-ball over, so the end of the over
        // swaps strike back to the first batter.
        for (int i = 0; i < 4; i++)
        {
            match.PlayBall(0);
        }
        Assert.Same(first, match.battingTeam().GetStrikeBatter());
    }

    // A ball at rest behind the wicket, between the deepest fielder there and the keeper: the fielder the match sends
    // runs to it, fields it and throws it to the keeper, and the ball ends (FinishBall: the next ball is bowled).
    [Fact]
    public void ABallAtRestBehindTheWicketIsFetchedAndTheBallEnds()
    {
        MatchTests.StartMatch(true);
        SCGameControl game = Object.FindObjectOfType<SCGameControl>();
        Program.Run("tap SCUIPopupPanel/btnContinue");
        Program.Run("tap SCUIPopupPanel/btnContinue");
        // This waits at most 500 waits of 0.02 s for the AI bowler's ball.
        for (int i = 0; i < 500 && game.gameBall.ballStatus != SCGameBall.BallStatus.Bowled; i++)
        {
            Program.Run("wait 0.02");
        }
        SCGameFielder deep = game.gameFielders.fielders[1];
        // This keeps the fielder with the largest z among indices 1 to 9.
        for (int i = 2; i < 10; i++)
        {
            if (game.gameFielders.fielders[i].transform.position.z > deep.transform.position.z)
            {
                deep = game.gameFielders.fielders[i];
            }
        }
        // The ball is placed 40% of the way from that fielder to (0, 0, 14). With the fielder at z
        // = 60, the ball lands at z = 60 + 0.4 × (14 − 60) = 41.6.
        game.gameBall.transform.position = Vector3.Lerp(deep.transform.position, new Vector3(0f, 0f, 14f), 0.4f);
        game.gameBall.Freeze();
        // The status and state are set together, so the game treats the frozen ball as a bounced
        // hit it is following.
        game.gameBall.ballStatus = SCGameBall.BallStatus.HitBounced;
        game.currentState = SCGameControl.ThisBallState.Followthrough;
        for (int i = 0; i < 500 && game.currentState == SCGameControl.ThisBallState.Followthrough; i++)
        {
            Program.Run("wait 0.02");
        }
        Assert.NotEqual(SCGameControl.ThisBallState.Followthrough, game.currentState);
        // One ball bowled shows the ball was counted as finished.
        Assert.Equal(1, game.matchData.bowlingTeam().ballsBowled);
    }

    [Fact]
    public void AnUnreadableSaveIsReplacedByANewOne()
    {
        string dir = TestData.UseNewFolder();
        // The save is written as malformed JSON, so LoadFile cannot parse it.
        File.WriteAllText(SCMainData.filePath, "{ not json");
        SCMainData.LoadFile();
        Assert.NotNull(SCMainData.file.progressData);
        Assert.Equal(1, SCMainData.file.version);
        Assert.Contains("\"version\"", File.ReadAllText(Path.Combine(dir, "save2.scu")));
    }
}
