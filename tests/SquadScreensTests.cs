using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

// The series, squad and pack screens, run from the host start on a save left as the tutorial match leaves it.
public class SquadScreensTests
{
    // First start, then the tutorial match marked done in the save (as SCMatchTracker does after it), then the second
    // start opens the intro pack into the squad; then the save is changed as the test needs.
    static string AfterTutorial(Action<JObject> change = null)
    {
        // The first run stops at the tutorial match's start; the match itself is not played.
        string dir = TestData.NewFolder();
        TestData.RunHost(dir, "wait 1\ntap btnStartGame\nwait 3\nquit\n");
        string save = Path.Combine(dir, "save2.scu");
        // The replace needs this exact text; if the save is written with other spacing, nothing
        // changes and the IntroPack check fails.
        File.WriteAllText(save, File.ReadAllText(save).Replace("\"tutorialProgress\": 5,", "\"tutorialProgress\": 20,"));
        // The second start, past the tutorial, opens the intro pack into the squad.
        Assert.Contains("Open pack: IntroPack", TestData.RunHost(dir, "wait 2\nquit\n"));
        if (change != null)
        {
            TestData.ChangeSave(dir, change);
        }
        return dir;
    }

    static JObject Slot(string pack, int state, string since = "0001-01-01T00:00:00")
    {
        return JObject.FromObject(new { packID = pack, timeUnlockStart = since, hasReducedTime = false, state });
    }

    static void ExpireContract(JObject save, int player)
    {
        // An expired contract has no matches left and an expiry time of now.
        save["mySquad"]["cricketersList"][player]["contractMatchesLeft"] = 0;
        save["mySquad"]["cricketersList"][player]["timeContractExpired"] = DateTime.Now;
    }

    static SaveFile Save(string dir) => Newtonsoft.Json.JsonConvert.DeserializeObject<SaveFile>(File.ReadAllText(Path.Combine(dir, "save2.scu")));

    // The Lobby started in this process on a copy of the save (and backend state) a host run left in dir
    static void StartHere(string dir)
    {
        // Every file is copied, the backend state with the save, so the Lobby starts as the host
        // run left it.
        string here = TestData.UseNewFolder();
        foreach (string file in Directory.GetFiles(dir))
        {
            File.Copy(file, Path.Combine(here, Path.GetFileName(file)));
        }
        // loaded as the sign-in loads it (a program already signed in by an earlier test does not sign in again)
        SCMainData.Setup();
        Scenes.Start();
        Program.Run("wait 2");
    }

    [Fact]
    public void SeriesUnlocksForCashAndPlaysWithAChosenCollectedTeam()
    {
        string dir = AfterTutorial(save =>
        {
            ((JArray)save["progressData"]["teamShardProgress"]["shardsCollected"]).Add(JObject.FromObject(new { teamID = "Tri15_Australia", count = 1 }));
            // All four slots hold packs, so the match's pack finds no room and the full-slots
            // popup shows.
            save["progressData"]["packSlots"]["packsToOpen"] = new JArray(Enumerable.Range(0, 4).Select(i => Slot("S010101", 0)));
        });
        string output = TestData.RunHost(dir, "wait 1\ntap btnChallenges\nwait 1\ntap btnPrevTier\ntap seriesButton(Clone)\nwait 2\n"
            + "tap seriesButton(Clone)\nwait 1\nshow matchDetails\ntap matchDetails/btnPlay\nwait 1\nshow Menu_PopupQuestion\ntap btnAccept\nwait 1\n"
            + "tap card(Clone)#2\nshow Menu_PopupMatchDetails_TeamCollection/txtDifficulty\ntap Menu_PopupMatchDetails_TeamCollection/btnPlay\nquit\n");
        Assert.Contains("Add CR amount 500", output);
        Assert.Contains("SeriesStart {series=s0101}", output);
        Assert.Contains("txtOpponentTeam \"Australia", output);
        Assert.Contains("txtHeading \"Pack Slots are full\"", output);
        Assert.Matches("txtDifficulty \"(Easy|Medium|Hard)\"", output);
        Assert.Contains("India  vs Australia", output);
        Assert.Contains("GoToMenu Menu_PopupLoadingMatch", output);
    }

    // Quickmatch_00 is a short match: squad select shows the match's criteria and renews the squad's expired contracts for gold,
    // one match each, which this match uses (the others had ten, the level's cap)
    [Fact]
    public void SquadSelectChecksCriteriaAndRenewsExpiredContractsBeforeTheMatch()
    {
        string dir = AfterTutorial(save =>
        {
            ExpireContract(save, 0);
            ExpireContract(save, 1);
        });
        string output = TestData.RunHost(dir, "wait 2\ntap btnQuickmatch\nwait 1\ntap statePlay#1\nwait 1\ntap Menu_PopupMatchDetails/btnPlay\nwait 5\n"
            + "show criteriaGroup\ntap btnRenewEntireSquad/button\nwait 1\ntap btnAccept\nwait 1\ntap btnGoToMatch\nquit\n");
        Assert.Contains("GoToMenu Menu_SquadSelect", output);
        Assert.Matches("txtName \"Batters\"\\s+txtValue \"\\d+/2\"", output);
        Assert.Contains("Add GD amount -10", output);
        // The two renewed contracts got one match each and this match used it: 0; the nine others
        // went from 10 to 9.
        Assert.Equal(new[] { 0, 0, 9, 9, 9, 9, 9, 9, 9, 9, 9 }, Save(dir).mySquad.cricketersList.Select(c => c.contractMatchesLeft));
        // The log line is matched as written, spelling included.
        Assert.Contains("Foudn my user, now add his players", output);
        Assert.Contains("Load level Match", output);
    }

    [Fact]
    public void MySquadUpgradesAndAbsorbsOneBenchPlayer()
    {
        string dir = AfterTutorial();
        string output = TestData.RunHost(dir, "wait 1\ntap btnMySquad\nwait 1\ntap squad/card1\ntap card1/btnUpgrade\nwait 1\n"
            + "tap cricketerDetails/btnUpgrade\nwait 1\ntap btnAbsorbStart\nwait 1\ntap benchCard1\nwait 1\ntap btnAbsorbFinish\nquit\n");
        Assert.Contains("Add CR amount -200", output);
        SaveFile save = Save(dir);
        Assert.Equal(11, save.mySquad.cricketersList.Count);
        Assert.Equal(4, save.mySquad.cricketersBenchList.Count);
    }

    // Energise the first player, remove him, promote a bench player; extend the next one's expired contract by five matches; see a level.
    [Fact]
    public void MySquadEnergisesRemovesPromotesAndExtendsContracts()
    {
        string dir = AfterTutorial(save =>
        {
            ExpireContract(save, 0);
            ExpireContract(save, 1);
        });
        int removed = Save(dir).mySquad.cricketersList[0].id;
        string output = TestData.RunHost(dir, "wait 1\ntap btnMySquad\nwait 1\ntap squad/card1\ntap card1/btnEnergise\nwait 1\n"
            + "tap btnRemoveCricketer\nwait 1\ntap btnAccept\nwait 1\nshow Menu_MySquadXI/txtSquadSize\ntap btnBenchShow\nwait 1\ntap benchCard1\nwait 1\ntap btnAccept\nwait 1\n"
            + "tap squad/card1\ntap Menu_MySquadXI/btnPlayerContract\nwait 1\ntap option(Clone)/btnCash/button#1\nwait 1\ntap btnAccept\nwait 1\n"
            + "tap squad/card2\ntap Menu_MySquadXI/btnPlayerLeveling\nwait 1\nshow Menu_PlayerLeveling/levelProgress\nquit\n");
        // Right after the tap: the contract is bought, the file saved, then a non-zero cash amount
        // taken, in that order.
        Assert.Matches("> tap card1/btnEnergise\nBuyPlayerContract...\nSaveFile[^\n]*\nAdd CR amount -[1-9]", output);
        Assert.Contains("BuyPlayerContractCallback:", output);
        // After the removal the squad shows 10 of 11 places.
        Assert.Contains("txtSquadSize \"10/11\"", output);
        Assert.Contains("ContractExtendClick", output);
        Assert.Contains("txtCurrentLevel \"1\"", output);
        Assert.DoesNotContain("ERROR", output);
        SaveFile file = Save(dir);
        Assert.Equal(11, file.mySquad.cricketersList.Count);
        Assert.Equal(4, file.mySquad.cricketersBenchList.Count);
        // The removed player is in neither list, so removal lets him go instead of benching him.
        Assert.DoesNotContain(file.mySquad.cricketersList.Concat(file.mySquad.cricketersBenchList), c => c.id == removed);
        // The player now first had an expired contract; five matches from zero gives 5.
        Assert.Equal(5, file.mySquad.cricketersList[0].contractMatchesLeft);
    }

    // Remove and swap wait for a picked player; a swap with the bench while the squad is not full asks no promotion.
    [Fact]
    public void MySquadButtonsWaitForAPickAndABenchSwapAsksNoPromotion()
    {
        string dir = AfterTutorial();
        int benched = Save(dir).mySquad.cricketersBenchList[0].id;
        // Remove and Swap are tapped before any card is picked; they must do nothing and log no
        // error.
        string output = TestData.RunHost(dir, "wait 1\ntap btnMySquad\nwait 1\ntap btnRemoveCricketer\ntap Menu_MySquadXI/btnSwap\nwait 1\n"
            + "tap squad/card1\ntap btnRemoveCricketer\nwait 1\ntap btnAccept\nwait 1\ntap squad/card2\ntap card2/btnSwap\nwait 1\n"
            + "tap benchCard1\nwait 1\nshow Menu_PopupQuestion\nquit\n");
        Assert.DoesNotContain("ERROR", output);
        Assert.DoesNotContain("Promote player", output);
        SaveFile save = Save(dir);
        // One removed and not replaced, so 10; the swap brought the bench player into the squad.
        Assert.Equal(10, save.mySquad.cricketersList.Count);
        Assert.Contains(save.mySquad.cricketersList, c => c.id == benched);
    }

    // After a simulated quickmatch where the server shares the match's XP with the whole eleven (its "passive"
    // setting, 0 in the title data), the post-match squad shows each cricketer in turn, from the first.
    [Fact]
    public void PostMatchSquadShowsEachCricketerWhoGainedXP()
    {
        string dir = AfterTutorial();
        // Settings are static; the old value is kept so the finally block can put it back for
        // later tests.
        string passive = SCServerSettings.Get(SCServerSettings.CRICKETER_PASSIVE_XP_MULTIPLIER);
        try
        {
            StartHere(dir);
            SCServerSettings.settings[SCServerSettings.CRICKETER_PASSIVE_XP_MULTIPLIER] = "1";
            SCUtil.isAutomatch = true;
            string[] toMatch = { "tap btnQuickmatch", "wait 1", "tap statePlay#1", "wait 1", "tap Menu_PopupMatchDetails/btnPlay", "wait 5", "tap btnGoToMatch" };
            Array.ForEach(toMatch, c => Program.Run(c));
            // the simulation's one draw is then this seed's first value (0.0003): the match is won, 60 XP shared
            UnityEngine.Random.InitState(146);
            Array.ForEach(new[] { "wait 15", "tap Menu_PostMatchSquad/btnClick", "wait 2" }, c => Program.Run(c));
            // Shown text writes line breaks as \n; spaces let a full name match.
            Func<string> shown = () => Program.Show("Menu_PostMatchSquad/playerCard/nameText").Replace("\\n", " ");
            Assert.Contains("\"" + SCMainData.file.mySquad.cricketersList[0].GetCricketer().FullName().ToUpper() + "\"", shown());
            Program.Run("tap Menu_PostMatchSquad/btnClick");
            Assert.Contains("\"" + SCMainData.file.mySquad.cricketersList[1].GetCricketer().FullName().ToUpper() + "\"", shown());
        }
        finally
        {
            SCUtil.isAutomatch = false;
            SCServerSettings.settings[SCServerSettings.CRICKETER_PASSIVE_XP_MULTIPLIER] = passive;
        }
    }

    // The kit shelf opens where the scene put it however many tabs are clicked; a squad with no city can choose the
    // first city of the list.
    [Fact]
    public void CustomiseTeamShelfOpensInPlaceAndTheFirstCityCanBeChosen()
    {
        StartHere(AfterTutorial());
        Array.ForEach(new[] { "tap btnCustomise", "wait 1", "tap btnColor2", "tap btnPatterns" }, c => Program.Run(c));
        // The shelf must stay at the position the scene gave it after two tab clicks.
        Assert.Equal(UnityEngine.Vector3.zero, Program.Find("Menu_CustomiseTeam/scrollArea").Single().transform.localPosition);
        Array.ForEach(new[] { "tap btnChangeCity", "wait 1", "tap Item 0: " + SCData.cities[0].id, "tap btnApply" }, c => Program.Run(c));
        Assert.True(SCMainData.file.mySquad.hasSetCity);
        Assert.Equal(SCData.cities[0].id, SCMainData.file.mySquad.city.id);
    }

    // A won pack waits in its slot: it starts unlocking (a notification is scheduled), the ad stand-in has no video,
    // gold speeds it up; a slot whose time is up opens at once. The pack's new team shows as new and is collected.
    [Fact]
    public void PackSlotsUnlockSpeedUpAndOpen()
    {
        string dir = AfterTutorial(save => save["progressData"]["packSlots"]["packsToOpen"] =
            new JArray(Slot("S010102", 1, "2020-01-01T00:00:00"), Slot("S010101", 0)));
        string output = TestData.RunHost(dir, "wait 2\nshow btnBags/txtState\ntap btnBags/btnBags\nwait 1\ntap slot(Clone)/btn#1\nwait 2\n"
            + "tap Menu_PackOpening/btnNext\nwait 3\nshow Menu_PackOpening/newItem\ntap Menu_PackOpening/btnContinue\nwait 1\n"
            + "tap btnBags/btnBags\nwait 1\ntap slot(Clone)/btn#1\nwait 1\ntap slot(Clone)/btn#1\nwait 1\ntap packInfo/btnVideo\nwait 1\n"
            + "show Menu_PopupQuestion\ntap btnAccept\ntap packInfo/btnGold\nwait 1\nquit\n");
        Assert.Contains("txtState \"OPEN!\"", output);
        Assert.Contains("Open pack: S010102", output);
        Assert.Contains("newItem", output);
        Assert.Contains("FREE PACK READY!", output);
        Assert.Contains("txtHeading \"Video failed\"", output);
        Assert.Contains("Add GD amount -5", output);
        Assert.Contains("Open pack: S010101", output);
        SaveFile save = Save(dir);
        Assert.Empty(save.progressData.packSlots.packsToOpen);
        Assert.Contains(save.progressData.teamShardProgress.shardsCollected, s => s.teamID == "Tri15_England");
        Assert.Contains(save.progressData.teamShardProgress.shardsCollected, s => s.teamID == "Tri15_Australia");
    }

    // In-process, the match simulated (SCUtil.isAutomatch -> "Autoplay"): the series' final match is won with the
    // collected team, the results show its stars, the match's pack goes into a slot, the level goes up, the rewards
    // are given, back in the series its completion prize is claimed into a pack.
    [Fact]
    public void SeriesWonThenResultsRewardsAndItsPrizePack()
    {
        // Console.SetOut is process-wide; the old writer is restored in finally whatever fails.
        TextWriter console = Console.Out;
        try
        {
            TestData.FolderAfterTutorial();
            SCMainData.file.progressData.teamShardProgress.CollectShard(new SCTeamShard { teamID = "Tri15_India", count = 1, upgradeLevel = 2 });
            // nextMatchIndex 2 makes the third match, s010103, the next one played.
            SCMainData.file.progressData.StartSeries(SCData.series.s0101).nextMatchIndex = 2;
            SCMainData.SaveFile();
            // A fixed seed makes the simulated match give the same result each run.
            UnityEngine.Random.InitState(7);
            SCUtil.isAutomatch = true;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            Scenes.Start();
            string[] toResults = { "wait 2", "tap btnChallenges", "wait 1", "tap seriesButton(Clone)#1", "wait 2", "tap seriesButton(Clone)#1", "wait 2",
                "tap matchDetails/btnPlay", "wait 10" };
            Array.ForEach(toResults, c => Program.Run(c));
            string results = Program.Show("Menu_Results");
            Assert.Matches("star1\n  txtStarReq1 \"Win with 8 wickets\"\n  star2\n", results);
            Array.ForEach(new[] { "tap Menu_Results/btnContinue", "wait 1", "tap Menu_Results/btnContinue", "wait 15", "tap prize/button" }, c => Program.Run(c));
            string output = log.ToString();
            Assert.Contains("MatchComplete {id=s010103, didWin=True", output);
            Assert.Contains("Analytics event SeriesComplete {series=s0101}", output);
            Assert.Contains("GoToMenu Menu_LevelingUp", output);
            Assert.Contains("GoToMenu Menu_Rewards", output);
            Assert.Contains("Open pack: S0101Win", output);
            // Only the match's own pack is left in a slot; the prize pack S0101Win was opened
            // directly.
            Assert.Equal("S010103", SCMainData.file.progressData.packSlots.packsToOpen.Single().packID);
            Assert.True(SCMainData.file.progressData.GetSeriesProgress("s0101").IsPrizeClaimed());
        }
        finally
        {
            SCUtil.isAutomatch = false;
            Console.SetOut(console);
        }
    }

    // In-process, a developer build (SCUtil.isDebugMode): the hub's R opens the started series' rewards, which leave
    // by themselves and open its pack; a series button with no unlock animation unlocks its series, saves and pays its cash.
    [Fact]
    public void RewardsLeaveWithTheirPackAndASeriesUnlocksWithoutItsAnimation()
    {
        TextWriter console = Console.Out;
        try
        {
            string dir = TestData.FolderAfterTutorial();
            SCMainData.file.progressData.StartSeries(SCData.series.s0101);
            SCMainData.SaveFile();
            SCUtil.isDebugMode = true;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            Scenes.Start();
            // DestroyImmediate removes the animation now, not at the end of the frame, so the
            // series buttons are made without one.
            UnityEngine.Object.DestroyImmediate(UnityEngine.Object.FindObjectOfType<Menu_SeriesChallenges>(true).seriesButtonsPrototype.unlockAnimation.gameObject);
            Array.ForEach(new[] { "wait 2", "key R", "wait 4", "tap Menu_PackOpening/btnContinue", "wait 1", "tap btnChallenges", "wait 1",
                "tap seriesButton(Clone)#1", "wait 1" }, c => Program.Run(c));
            string output = log.ToString();
            Assert.Contains("Open pack: S0101Win", output);
            // The trailing newline holds the amount to 500, so 5000 would not match.
            Assert.Contains("Add CR amount 500\n", output);
            Assert.Contains("s0101", Save(dir).progressData.unlockedList);
        }
        finally
        {
            SCUtil.isDebugMode = false;
            Console.SetOut(console);
        }
    }
}
