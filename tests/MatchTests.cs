using System.IO;
using UnityEngine;
using Xunit;

// The match scene: the tutorial chase from the host start, and (in-process, from a match set up as the menus do)
// the player bowling, the in-match pause panel and the simulated match.
public class MatchTests
{
    // The first start: the tutorial match freezes the ball at the bat ("TAP"), the shot is aimed off side and the
    // boundaries win the chase; the match is recorded, XP given, the save written and the Lobby comes back.
    [Fact]
    public void TutorialChaseIsWonWithShotsAndReturnsToLobby()
    {
        // The held mouse at 1000,560 plays the frozen ball; the show lines print the meter and
        // scorebox for the checks below.
        string commands = "wait 1\ntap btnStartGame\nwait 3\ntap SCUIPopupPanel/btnContinue\nwait 1\ntap SCUIPopupPanel/btnContinue\n"
            + "wait 8\nmouse 1000 560 0.2\nshow UIBattingTimingMeter\nwait 4\nshow UIScorebox\n";
        // Three more balls, each played the same way.
        for (int i = 0; i < 3; i++)
        {
            commands += "wait 8\nmouse 1000 560 0.2\nwait 4\n";
        }
        string dir = TestData.NewFolder();
        string output = TestData.RunHost(dir, commands + "quit\n");

        Assert.Contains("Popup SCUITutorialPanel_FirstBall: TAP", output);
        Assert.Contains("Select shot: LeftTop", output);
        Assert.Contains("txtValue \"PERFECT\"", output);
        Assert.Matches("Popup SCUISixerPanel: (FOUR|SIX)!", output);
        // After the first ball: 4 or 6 runs, no wicket, one ball of the over.
        Assert.Matches("score \"[46]-0\"\\s+overs \"0.1\"", output);
        Assert.Contains("MatchComplete {id=tutorial_01, didWin=True", output);
        Assert.Contains("Add XP amount 60", output);
        // If the Lobby never loads, IndexOf gives -1 and Substring throws, failing the test there.
        Assert.Contains("RETURN FROM MATCH", output.Substring(output.IndexOf("Load level Lobby")));
        // The 60 XP given must also be in the save on disk.
        Assert.Matches("\"XP\":\\s*60", File.ReadAllText(Path.Combine(dir, "save2.scu")));
    }

    // Starts the given match as the menu does (SCMatchTracker.currentStaticMatch, then GoToMatch) on a new save.
    internal static void StartMatch(bool isPlayerBatting, bool automatch = false, int runsToWin = 20, int balls = 6)
    {
        TestData.UseNewFolder();
        Scenes.Start();
        Program.Run("wait 1");
        SCMatchTracker.currentStaticMatch = DownloadMatchData.DebugSetupMatch("Quickmatch_01", runsToWin, balls, 80,
            SCData.team["TutorialOppositionTeam"], SCData.team["TutorialPlayerTeam"], SCMatchData.eMatchType.aITargetChase, isPlayerBatting);
        // isAutomatch is static and stays set after this call; callers passing true must clear it.
        SCUtil.isAutomatch = automatch;
        Object.FindObjectOfType<MenuSystemController>().GoToMatch();
        Program.Run("wait 1");
    }

    // Runs frames until the AI bowler's ball is on its way to the batter.
    static void WaitForBowledBall(SCGameControl game)
    {
        // At most 500 frames of 0.02 s, 10 s of game time; the loop ends without failing if the
        // ball is never bowled.
        for (int i = 0; i < 500 && game.gameBall.ballStatus != SCGameBall.BallStatus.Bowled; i++)
        {
            Program.Run("wait 0.02");
        }
    }

    // Each cricketer wears his own kit; the first bowler's top speed (the ball's speed over one frame, over the share
    // of top speed his timing gave it) is within the "bsp" setting; a spinner brought on for the next ball turns it.
    [Fact]
    public void BowlersBowlAtTheirOwnSpeedAndTurnInTheirOwnKits()
    {
        StartMatch(true);
        SCGameControl game = Object.FindObjectOfType<SCGameControl>();
        Program.Run("tap SCUIPopupPanel/btnContinue");
        Program.Run("tap SCUIPopupPanel/btnContinue");
        WaitForBowledBall(game);
        // Each kit texture is named after the cricketer's full name.
        Assert.Equal(game.matchData.bowlingTeam().GetCurrentBowler().GetCricketer().FullName(), game.creatorBowler.materialBodyCopy.mainTexture.name);
        Assert.Equal(game.matchData.battingTeam().GetStrikeBatter().GetCricketer().FullName(), game.creatorBatter1.materialBodyCopy.mainTexture.name);
        Vector3 from = game.gameBall.transform.position;
        Engine.Frame();
        // Distance moved in one frame over that frame's time gives speed in units per second.
        float speed = (game.gameBall.transform.position - from).magnitude / TimeManager.deltaTime;
        // Timing is clamped to 0.85..1, so a timing of 0.5 divides by 0.85; the quotient estimates
        // top speed.
        Assert.InRange(speed / Mathf.Clamp(game.gameBall.bowlerTiming, 0.85f, 1f), 1f, SCServerSettings.GetFloat(SCServerSettings.BOWL_SPEED));

        SCBowlingTeam bowling = game.matchData.bowlingTeam();
        // FindIndex gives -1 when no bowler spins, so the bowling team must include a spinner.
        bowling.currentBowler = bowling.bowlers.FindIndex(b => b.IsBowlingSpin());
        Program.Run("wait 6");
        Program.Run("tap btnContinue");
        Program.Run("wait 0.5");
        Program.Run("tap btnContinue");
        WaitForBowledBall(game);
        // A spinner's ball must turn; zero means no turn was applied.
        Assert.NotEqual(0f, game.gameBall.ballTurn);
    }

    // While the ball comes the timing bar shows (each new ball hides it) and so does the aim, on a batting hexagon
    // whose optional option indicator is not assigned.
    [Fact]
    public void TimingBarAndAimShowWhileTheBallComes()
    {
        StartMatch(true);
        SCGameControl game = Object.FindObjectOfType<SCGameControl>();
        UIGameplayBattingHexagon hexagon = new GameObject("hexagon").AddComponent<UIGameplayBattingHexagon>();
        hexagon.uiBattingOptionIndicator = null;
        Program.Run("tap SCUIPopupPanel/btnContinue");
        Program.Run("tap SCUIPopupPanel/btnContinue");
        // Game-time waits would not cover it, so the test sleeps on the real clock.
        System.Threading.Thread.Sleep(150); // the batter takes no input for 0.1 s of real time after the game resumes
        WaitForBowledBall(game);
        // The mouse is held down while the ball is on its way, as a player aiming a shot would.
        Input.SetMousePosition(new Vector3(1000, 560, 0));
        Input.SetMouseButton(true);
        Program.Run("wait 0.1");
        Assert.True(Object.FindObjectOfType<UIBattingTimingMeter>().bar.gameObject.activeSelf);
        Assert.True(hexagon.uiBattingHexagonAim.gameObject.activeSelf);
        Input.SetMouseButton(false);
        Program.Run("wait 0.1");
    }

    // The player bowls each ball of the chase; the AI batter plays at them (it swings, hitting or missing).
    [Fact]
    public void PlayerBowlsEachBallUntilTheChaseEnds()
    {
        StartMatch(false);
        SCGameControl game = Object.FindObjectOfType<SCGameControl>();
        SCMatch match = game.matchData;
        Assert.False(match.IsUserBatting());
        int swings = 0;
        // A hit and a miss both count: either means the AI batter swung.
        SCGameBatter.HitBall hit = h => swings++;
        SCGameBatter.MissedBall missed = () => swings++;
        SCGameBatter.OnHitBall += hit;
        SCGameBatter.OnMissedBall += missed;
        Program.Run("tap SCUIPopupPanel/btnContinue");
        Program.Run("tap SCUIPopupPanel/btnContinue");
        // The loop stops early once the match scene is gone, which happens when the chase ends
        // before six balls.
        for (int ball = 0; ball < 6 && Object.FindObjectOfType<SCGameControl>() != null; ball++)
        {
            Program.Run("wait 1.5");
            Assert.False(game.gameBowler.isAI);
            Program.Run("mouse 600 880 0.5");
            // The drag at 600,880 is the player's delivery; right after it the state must be
            // BallDelivery.
            Assert.Equal(SCGameControl.ThisBallState.BallDelivery, game.currentState);
            for (int i = 0; i < 40 && game.currentState != SCGameControl.ThisBallState.BallPlacing && Object.FindObjectOfType<SCGameControl>() != null; i++)
            {
                Program.Run("wait 0.5");
                Program.Run("tap btnContinue");
            }
        }
        // The events are static; handlers left on them would outlive this test.
        SCGameBatter.OnHitBall -= hit;
        SCGameBatter.OnMissedBall -= missed;
        Program.Run("wait 1");
        Assert.Null(Object.FindObjectOfType<SCGameControl>());
        Assert.NotNull(Object.FindObjectOfType<MenuSystemController>());
        Assert.True(match.IsMatchOver());
        Assert.True(match.bowlingTeam().ballsBowled > 0);
        Assert.True(swings > 0);
    }

    // Manual running: the player drives along the ground at a deep fielder (with a shot that suits the delivery) and
    // calls a run; the fielder stops the ball and throws it to the keeper while the batters are running: run out.
    [Fact]
    public void CallingARunToADeepFielderEndsInARunOut()
    {
        // A target of 500 off 30 balls cannot be reached first, so the chase lasts long enough for
        // a run out.
        StartMatch(true, false, 500, 30);
        SCGameControl game = Object.FindObjectOfType<SCGameControl>();
        SCBatter.HowOut howOut = SCBatter.HowOut.NotOut;
        Program.Run("tap SCUIPopupPanel/btnContinue");
        Program.Run("tap SCUIPopupPanel/btnContinue");
        for (int ball = 0; ball < 30 && howOut != SCBatter.HowOut.RunOut && Object.FindObjectOfType<SCGameControl>() != null; ball++)
        {
            // The ball must be bowled and past z 5 before the fielders are read for a shot.
            for (int i = 0; i < 500 && !(game.gameBall.ballStatus == SCGameBall.BallStatus.Bowled && game.gameBall.transform.position.z > 5); i++)
            {
                Program.Run("wait 0.02");
            }
            SCGameFielder target = null;
            foreach (SCGameFielder fielder in game.gameFielders.fielders)
            {
                Vector3 d = fielder.transform.position - game.batter1.position;
                float angle = Vector3.Angle(d, Vector3.forward);
                // Behind the batter the angle from forward is over 90 degrees, so the second part
                // adds 1 or 2; a fielder on negative x adds 3, e.g. 3 + 2 = 5.
                var shot = (SCGameBatter.ShotPlaces)((d.x < 0 ? 3 : 0) + (angle > 120 ? 2 : angle > 80 ? 1 : 0));
                // The fielder must be over 5 behind, under 52 away and fully suited to the ball;
                // the farthest such fielder is kept.
                if (d.z < -5 && d.magnitude < 52 && SCGameBatter.GetShotSuitability(game.gameBall, shot, true) == 1f
                    && (target == null || d.magnitude > (target.transform.position - game.batter1.position).magnitude))
                {
                    target = fielder;
                }
            }
            if (target != null)
            {
                Vector3 aim = Camera.main.WorldToScreenPoint(target.transform.position - Vector3.right * game.gameBall.transform.position.x);
                Program.Run("mouse " + (int)aim.x + " " + (int)aim.y + " 0.1");
                Program.Run("wait 0.2");
                Program.Run("tap btnRun");
            }
            Program.Run("wait 6");
            howOut = game.matchData.battingTeam().LastBatterOut().outStatus;
            Program.Run("tap btnContinue");
            Program.Run("wait 0.5");
            Program.Run("tap btnContinue");
        }
        Assert.Equal(SCBatter.HowOut.RunOut, howOut);
    }

    [Fact]
    public void PausePanelPausesResumesAndQuitsToLobby()
    {
        StartMatch(true);
        Program.Run("tap btnPause");
        Assert.True(TimeManager.isPaused);
        Assert.NotEmpty(Program.Find("debugPanel/btnResume"));
        Program.Run("tap btnResume");
        Assert.False(TimeManager.isPaused);
        Program.Run("tap btnPause");
        Program.Run("tap btnQuit");
        Program.Run("wait 0.1");
        // Quitting from the pause panel must also unpause, or the menus would run under a stopped
        // clock.
        Assert.False(TimeManager.isPaused);
        Assert.Null(Object.FindObjectOfType<SCGameControl>());
        Assert.NotNull(Object.FindObjectOfType<MenuSystemController>());
    }

    [Fact]
    public void SimulatedMatchShowsTeamsThenCompletesAndReturns()
    {
        StartMatch(true, true);
        SCAutoplayGameControl auto = Object.FindObjectOfType<SCAutoplayGameControl>();
        // Cleared at once: the autoplay control is already found and the flag would reach later
        // tests.
        SCUtil.isAutomatch = false;
        Assert.Equal("World XI", auto.myName.text);
        Assert.Equal("Asia XI", auto.theirName.text);
        Assert.Equal("98%", auto.winChanceUI.text);
        Program.Run("wait 2");
        Assert.NotNull(Object.FindObjectOfType<MenuSystemController>());
        Assert.NotEqual(SCMatchData.SCMatchResult.Unresolved, SCMatchTracker.currentStaticMatch.matchResult);
        Assert.True(SCMatchTracker.GetXPEarnedInMatch() > 0);
    }
}
