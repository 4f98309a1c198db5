/*
 * Checks the game's data layer with xUnit: sheet loading and lookup by id, save creation, reload
 * and recovery, contracts and the bench, XP at the top level, random player picks and team
 * filling, building a match from its sheet row, pack rewards, squad criteria, series progress,
 * reading a series from JSON, and the free pack timer. The constructor loads the cricketer data
 * before every test. Tests that touch the save move to a folder through the TestData helpers
 * before calling SCMainData.Setup, so that each one starts from its own files.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SCDataTypes;
using Xunit;

public class GameDataTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this load runs ahead of every test.
    /// </summary>
    public GameDataTests()
    {
        TestData.LoadCricketers();
    }

    [Fact]
    public void SheetsLoadAndAreIndexedById()
    {
        Assert.Same(SCData.match.tutorial_01, SCData.match["tutorial_01"]);
        Assert.True(SCData.match.ContainsKey("Quickmatch_00"));
        Assert.NotNull(SCData.series["s0101"]);
        Assert.NotEmpty(SCData.seriesTier.ToArray());
        Assert.NotNull(SCData.costSettings.settings);
        Assert.Equal(SCData.sCCricketer.Length, MasterCricketerList.CricketersCount);
        Assert.Contains(SCData.match.ToArray(), m => m.id.Contains("Random"));
    }

    [Fact]
    public void NewSaveIsCreatedSavedAndReadBack()
    {
        // Setup writes save2.scu into the fresh folder, and no squad data is active until a
        // cricketer is added.
        string dir = TestData.UseNewFolder();
        SCMainData.Setup();
        Assert.True(File.Exists(Path.Combine(dir, "save2.scu")));
        Assert.False(SCMainData.HasActiveSquadData);

        SCMainData.file.mySquad.AddCricketer(SCData.sCCricketer.viratKohli.intID);
        SCMainData.file.mySquad.name = "Test XI";
        SCMainData.SaveFile();
        // Clearing the cached file makes LoadFile read back what SaveFile wrote rather than the
        // object still held in memory.
        SCMainData.file = null;

        SCMainData.LoadFile();
        Assert.True(SCMainData.HasActiveSquadData);
        Assert.Equal("Test XI", SCMainData.file.mySquad.name);
        Assert.Equal(SCData.sCCricketer.viratKohli.intID, SCMainData.file.mySquad.cricketersList[0].id);
    }

    // A save that cannot be read (here: written only in part) is kept beside the fresh one that replaces it
    [Fact]
    public void AnUnreadableSaveIsKeptWhenAFreshOneIsMade()
    {
        TestData.UseNewFolder();
        SCMainData.Setup();
        SCMainData.file.mySquad.name = "Test XI";
        SCMainData.SaveFile();
        // The first 200 characters of the written save stand for a write cut short.
        string partial = File.ReadAllText(SCMainData.filePath).Substring(0, 200);
        File.WriteAllText(SCMainData.filePath, partial);

        SCMainData.LoadFile();
        // A null squad name shows that the file loaded is the fresh one and not the saved "Test
        // XI".
        Assert.Null(SCMainData.file.mySquad.name);
        Assert.Equal(partial, File.ReadAllText(SCMainData.filePath + ".bak"));
    }

    // Contracts are added to and capped at the level's cap; a bench player added again is not added twice
    [Fact]
    public void ContractsAreAddedAndCappedAndTheBenchHoldsNoDuplicate()
    {
        TestData.FolderAfterTutorial();
        CricketerModified c = new CricketerModified(SCData.sCCricketer.viratKohli.intID);
        c.contractMatchesLeft = 2;
        c.FreeExtendContract();
        // From 2, one free extension gives 3.
        Assert.Equal(3, c.contractMatchesLeft);
        // Renewing by 20 goes past the level's cap, so the count stops at GetMaxContracts().
        c.RenewContract(20, 0);
        Assert.Equal(c.GetMaxContracts(), c.contractMatchesLeft);

        SCSquad squad = SCMainData.file.mySquad;
        // With room for one player, the three IDs (Dhoni twice) must still leave exactly one bench
        // entry.
        squad.maxCricketers = 1;
        squad.AddCricketers(new List<int> { SCData.sCCricketer.viratKohli.intID, SCData.sCCricketer.mahendraSinghDhoni.intID, SCData.sCCricketer.mahendraSinghDhoni.intID });
        Assert.Single(squad.cricketersBenchList);
    }

    // XP past the leveling table's last row stops at its top level, and the next level's XP can still be asked
    [Fact]
    public void ACricketerAtTheTopLevelCanEarnMoreXP()
    {
        TestData.FolderAfterTutorial();
        CricketerModified c = new CricketerModified(SCData.sCCricketer.viratKohli.intID);
        // One million XP runs far past the leveling table, yet upgradeLevel stops at the last
        // row's index.
        c.MatchComplete(1000000);
        Assert.Equal(SCData.leveling.Length - 1, c.upgradeLevel);
        Assert.True(c.GetXPToNextLevel() <= 0);
    }

    [Fact]
    public void CricketerIdsAreEqualByIdAndABowlTypeIsAlwaysGiven()
    {
        // Two IDs built from 5 collapse into one set entry, so CricketerID compares and hashes by
        // its id.
        Assert.Single(new HashSet<CricketerID> { new CricketerID(5), new CricketerID(5) });
        // A cricketer with default info still reports a bowl type, Medium.
        Assert.Equal(Cricketer.BowlType.Medium, new Cricketer().info.GetBowlType());
    }

    // Random picks return player IDs that meet the criteria, as many as there are; an opponent team by overall is
    // filled where no player is near the overall or the roles' counts are fewer than the players asked
    [Fact]
    public void RandomCricketersAreChosenByIdAndTeamsAreFilled()
    {
        // Asks for up to 100 players for "India" with the first flag set; every ID returned must
        // be a keeper, and Dhoni must be among them.
        List<int> keepers = MasterCricketerList.GetRandomCricketersByCriteria(100, null, new List<int>(), "India", true, false, false);
        Assert.Contains(SCData.sCCricketer.mahendraSinghDhoni.intID, keepers);
        Assert.All(keepers, id => Assert.True(MasterCricketerList.GetCricketer(id).IsKeeper()));
        // Both a very high overall (99) and a lower one (80) must still give a full team of 11.
        Assert.Equal(11, MasterCricketerList.GetCricketersForTeamByOverall(99, 11, 5, 5, 1).Count);
        Assert.Equal(11, MasterCricketerList.GetCricketersForTeamByOverall(80, 11, 3, 3, 1).Count);
    }

    [Fact]
    public void TutorialMatchIsBuiltFromItsSheetRow()
    {
        SCMatch match = DownloadMatchData.SetupMatch(SCData.match.tutorial_01);
        Assert.Equal("tutorial_01", match.id);
        Assert.Equal(2, match.participants.Count);
        Assert.True(match.IsUserBatting());
        // The runs to win and balls left come straight from the tutorial_01 row's target and
        // balls.
        Assert.Equal(SCData.match.tutorial_01.target, match.runsToWin());
        Assert.Equal(SCData.match.tutorial_01.balls, match.ballsLeft());
    }

    [Fact]
    public void APackOpensIntoRewards()
    {
        List<SCReward> rewards = new SCGacha().OpenGacha(SCData.pack.introPack);
        Assert.NotEmpty(rewards);
        // The intro pack yields only Cricketer and Team rewards.
        Assert.All(rewards, r => Assert.True(r.rewardType == SCReward.eRewardType.Cricketer || r.rewardType == SCReward.eRewardType.Team));
    }

    [Fact]
    public void ASquadIsCheckedAgainstCriteria()
    {
        List<CricketerModified> squad = new List<CricketerModified>
        {
            new CricketerModified(SCData.sCCricketer.mahendraSinghDhoni.intID),
            new CricketerModified(SCData.sCCricketer.viratKohli.intID),
        };
        CricketerCriteria keepers = new CricketerCriteria { typeEnum = CricketerCriteria.CriteriaTypeEnum.Keeper, criteriaCount = 1 };
        CricketerCriteria bowlers = new CricketerCriteria { typeEnum = CricketerCriteria.CriteriaTypeEnum.Bowler, criteriaCount = 1 };
        CricketerCriteria indians = new CricketerCriteria { typeEnum = CricketerCriteria.CriteriaTypeEnum.Nationality, criteriaCount = 2, criteriaValueString = "India" };
        // Dhoni alone meets the keeper count of 1, neither player counts as a bowler, and both are
        // counted toward the two players required from "India".
        Assert.True(keepers.IsCriteriaMet(squad));
        Assert.False(bowlers.IsCriteriaMet(squad));
        Assert.True(indians.IsCriteriaMet(squad));
    }

    [Fact]
    public void SeriesProgressStartsTheFirstPlayableSeriesAndIsDeletedWhole()
    {
        TestData.UseNewFolder();
        SCMainData.Setup();
        SCProgressData progress = SCMainData.file.progressData;
        // no series started yet: the first one that can be played is started
        Assert.Equal(SCData.series[0].id, progress.GetCurrentOrLatestSeries().id);

        // Series 1 is started and marked as last played, then all progress is deleted; starting
        // series 0 afterwards must make it the current one again.
        progress.StartSeries(SCData.series[1]);
        progress.lastPlayedSeries = 1;
        progress.DeleteSeriesProgress();
        progress.StartSeries(SCData.series[0]);
        Assert.Equal(SCData.series[0].id, progress.GetCurrentOrLatestSeries().id);
    }

    [Fact]
    public void SeriesMatchReadFromJsonKeepsItsRewards()
    {
        // The rewardCash field of 100 must come back as a Currency reward beside the listed
        // IntroPack Pack reward.
        SCSeries series = DownloadMatchData.ReadSeriesFromJSON("{\"ID\":\"t\",\"matches\":[{\"id\":\"m1\",\"matchType\":\"aITargetChase\",\"onlineType\":\"offline\",\"rewardCash\":100,"
            + "\"rewards\":[{\"rewardType\":\"Pack\",\"rewardValue\":1,\"rewardSubtype\":\"IntroPack\"}]}]}");
        List<SCReward> rewards = series.matchesData[0].GetRewards();
        Assert.Contains(rewards, r => r.rewardType == SCReward.eRewardType.Pack && r.rewardSubtype == "IntroPack");
        Assert.Contains(rewards, r => r.rewardType == SCReward.eRewardType.Currency && r.value == 100);
    }

    [Fact]
    public void FreePackTimerShowsTheWholeWait()
    {
        FreePackManager packs = new FreePackManager();
        // StartsWith leaves the seconds open, since time passes between opening the packs and
        // formatting the string; 17:59 means just under 18 hours.
        for (int i = 0; i < 5; i++)
        {
            packs.OpenFreePack(false);
        }
        // all of the day's packs redeemed: the next comes in 18 hours
        Assert.StartsWith("FREE Pack IN 17:59:", packs.GetPackTimerString(packs.NextFreePack()));
    }
}
