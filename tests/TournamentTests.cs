/*
 * Tests tournaments and trophies in-process: each flow test starts the hub in a new data folder,
 * redirects the console into a log, taps buttons by path and then checks that log, the screens and
 * the saved progress data. Matches are simulated, and the random seed is fixed. Both flow tests
 * put the console writer and the automatch flag back in their finally blocks, because these are
 * static and shared with later tests. The last two tests skip the UI and drive the tournament
 * progress object directly to check how groups advance.
 */
using System;
using System.IO;
using System.Linq;
using SCDataTypes;
using UnityEngine;
using Xunit;

// Tournaments and trophies, run in-process through the host's scene and commands, with matches simulated
// (SCUtil.isAutomatch -> the Autoplay scene), so that "my match" reaches its end.
public class TournamentTests
{
    // The start after the tutorial, the intro pack's team shard collected (trophies play with the best team).
    static StringWriter StartOnHub()
    {
        // A new folder with the tutorial done and the static match flags cleared; the shard is
        // then added and saved again, so the hub loads it from the save.
        TestData.FolderAfterTutorial();
        SCMainData.file.progressData.teamShardProgress.CollectShard(new SCTeamShard { teamID = "Tri15_India", count = 1 });
        SCMainData.SaveFile();
        // With a fixed seed, the team picks and simulated results come out the same on every run,
        // so the text checks against the log stay stable.
        UnityEngine.Random.InitState(7);
        SCUtil.isAutomatch = true;
        StringWriter log = new StringWriter();
        // The console is redirected before the scenes start, so everything the game prints ends up
        // in the returned log.
        Console.SetOut(log);
        Scenes.Start();
        Program.Run("wait 2");
        return log;
    }

    /// <summary>
    /// Counts as active only when exactly one object matches the path; none, or duplicates, give
    /// false.
    /// </summary>
    static bool Active(string path) => Program.Find(path).Count == 1;

    static void Tap(string path, int nth = 0)
    {
        // Calls the button's click handler directly on the nth match; this throws if fewer than
        // nth+1 objects are found. The wait after it lets the next frame build the screen that
        // opens.
        Program.Find(path)[nth].GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Program.Run("wait 1");
    }

    static void PlayMatch()
    {
        Tap("Menu_PopupMatchDetails/btnPlay");
        // The long wait gives the simulated match time to finish and return to the menus before
        // the test goes on.
        Program.Run("wait 10");
    }

    [Fact]
    public void TournamentIsPickedPlayedThroughGroupsAndKnockoutAndFinished()
    {
        TextWriter console = Console.Out;
        try
        {
            StringWriter log = StartOnHub();
            Tap("btnTournaments");
            Tap("tournamentPrototype(Clone)", 1);
            Assert.Contains("txtTitle \"World Championship 2015\"", Program.Show("Menu_TournamentTeamSelect"));
            Tap("teamPrototype(Clone)", 1);
            Assert.Equal(4, Program.Find("Menu_Tournament/table/prototype(Clone)").Count);

            // Each step either plays my match, when its button is shown, or simulates the round;
            // the cap of 30 steps keeps a stuck flow from looping forever.
            for (int i = 0; i < 30 && !Active("btnFinish"); i++)
            {
                if (Active("Menu_Tournament/btnPlay"))
                {
                    Tap("Menu_Tournament/btnPlay");
                    PlayMatch();
                }
                else
                {
                    Tap("btnSimulate");
                }
            }
            Assert.Contains("def.", Program.Show("Menu_Tournament/knockout/stage3"));
            Tap("btnFinish");

            string output = log.ToString();
            Assert.Contains("Play tournament match: WC15_Australia", output);
            Assert.Contains("Load level Autoplay", output);
            Assert.Contains("Complete Tournament match", output);
            Assert.Contains("Tournament next round: 2 groups", output);
            // my first match (the first of my group's with my team) has the result the simulated match had
            TournamentProgressData finished = SCMainData.file.progressData.finishedTournaments.Single();
            TournamentMatchData first = finished.previousGroups[0].SelectMany(g => g.matches).First(m => m.teamA.IsTeam(finished.playerTeam) || m.teamB.IsTeam(finished.playerTeam));
            // Reads the first MatchComplete entry in the log, which is the result of my first
            // simulated match.
            bool won = output.Substring(output.IndexOf("MatchComplete {")).StartsWith("MatchComplete {id=Quickmatch_02, didWin=True");
            // The winning side is taken from the stored result; it must be my team exactly when
            // the log reports a win.
            Assert.Equal(won, (first.result == TournamentMatchWinner.TeamA ? first.teamA : first.teamB).IsTeam(finished.playerTeam));
            Assert.Empty(SCMainData.file.progressData.currentTournaments);
            Assert.True(Active("Menu_MainHubScreen"));
        }
        finally
        {
            SCUtil.isAutomatch = false;
            Console.SetOut(console);
        }
    }

    [Fact]
    public void TrophiesMatchMovesTheLadderAndTheMilestoneRewardIsClaimedWhenComplete()
    {
        TextWriter console = Console.Out;
        try
        {
            StringWriter log = StartOnHub();
            Tap("btnTrophies");
            Tap("trophiesHub/btnPlay");
            PlayMatch();
            Tap("btnTrophies");

            SCTrophiesProgressData trophies = SCMainData.file.progressData.trophiesProgress;
            // One win from zero points gives 50.
            Assert.Equal(50, trophies.points);
            string shown = Program.Show("Menu_Trophies/trophiesHub");
            Assert.Contains("txtResult \"VICTORY\"", shown);
            Assert.Contains("txtPointsChange \"+50\"", shown);

            // the milestone's reward is claimed only when the progress is complete (the claim button is in its panel)
            Assert.DoesNotContain("btnClaimReward", Program.Show("Menu_Trophies"));
            // The flag is set directly, so no more matches are needed; leaving the screen and
            // opening it again rebuilds it with the claim button shown.
            trophies.isProgressComplete = true;
            Program.Run("key Escape");
            Program.Run("wait 1");
            Tap("btnTrophies");
            Tap("milestoneComplete/btnClaimReward");
            Assert.Contains("Open pack: Level2", log.ToString());
            Assert.False(trophies.isProgressComplete);
        }
        finally
        {
            SCUtil.isAutomatch = false;
            Console.SetOut(console);
        }
    }

    static TournamentProgressData NewTournament(SCTournamentData setup)
    {
        TestData.UseNewFolder();
        SCMainData.Setup();
        // The player's team is the setup's first team.
        return TournamentLogic.CreateNewTournament(setup, SCData.team[setup.teams[0]]);
    }

    // Team A wins every match of the round, then the winners go on
    static void PlayRound(TournamentProgressData progress)
    {
        // ToList is needed because ForEach exists on List but not on the sequence that SelectMany
        // returns.
        progress.currentGroups.SelectMany(g => g.matches).ToList().ForEach(m => m.result = TournamentMatchWinner.TeamA);
        progress.GroupProgressToNext();
    }

    [Fact]
    public void GroupWinnersMeetInKnockoutPairsUntilOneIsLeft()
    {
        TournamentProgressData wc = NewTournament(SCData.internationalTournaments.wC15Cup);
        // Six matches per group is one round robin of four teams (4·3/2); the tri series below has
        // three teams, so three matches.
        Assert.Equal(new[] { 6, 6 }, wc.currentGroups.Select(g => g.matches.Count));

        PlayRound(wc);
        Assert.Single(wc.previousGroups);
        // The two winners of each group form a pair with a single match, and the match index
        // starts again at zero.
        Assert.Equal(new[] { 2, 2 }, wc.currentGroups.Select(g => g.teams.Count));
        Assert.All(wc.currentGroups, g => Assert.Single(g.matches));
        Assert.Equal(0, wc.currentMatchIndex);
        PlayRound(wc);
        Assert.Single(wc.currentGroups[0].matches);
        TournamentTeamData champion = wc.currentGroups[0].matches[0].teamA;
        PlayRound(wc);
        // Since team A always wins, the final's team A must be the very same object left as the
        // only team.
        Assert.Same(champion, wc.currentGroups.Single().teams.Single());

        // one group with one team going through ends after its round robin
        TournamentProgressData tri = NewTournament(SCData.internationalTournaments.tri15Cup);
        Assert.Equal(3, tri.currentGroups[0].matches.Count);
        PlayRound(tri);
        Assert.Single(tri.currentGroups.Single().teams);
    }

    [Fact]
    public void SimulatingTheOtherMatchesKeepsMyNextMatch()
    {
        TournamentProgressData wc = NewTournament(SCData.internationalTournaments.wC15Cup);
        TournamentMatchData next = wc.GetNextMatch();
        // After simulating, my next match is still the same instance and is still unplayed.
        Assert.True(wc.SimulateAllCurrentGroups());
        Assert.Same(next, wc.GetNextMatch());
        Assert.Equal(TournamentMatchWinner.NotPlayed, next.result);
    }
}
