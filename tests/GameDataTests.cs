using System.Collections.Generic;
using System.IO;
using System.Linq;
using SCDataTypes;
using Xunit;

public class GameDataTests
{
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
        string dir = TestData.UseNewFolder();
        SCMainData.Setup();
        Assert.True(File.Exists(Path.Combine(dir, "save2.scu")));
        Assert.False(SCMainData.HasActiveSquadData);

        SCMainData.file.mySquad.AddCricketer(SCData.sCCricketer.viratKohli.intID);
        SCMainData.file.mySquad.name = "Test XI";
        SCMainData.SaveFile();
        SCMainData.file = null;

        SCMainData.LoadFile();
        Assert.True(SCMainData.HasActiveSquadData);
        Assert.Equal("Test XI", SCMainData.file.mySquad.name);
        Assert.Equal(SCData.sCCricketer.viratKohli.intID, SCMainData.file.mySquad.cricketersList[0].id);
    }

    [Fact]
    public void TutorialMatchIsBuiltFromItsSheetRow()
    {
        SCMatch match = DownloadMatchData.SetupMatch(SCData.match.tutorial_01);
        Assert.Equal("tutorial_01", match.id);
        Assert.Equal(2, match.participants.Count);
        Assert.True(match.IsUserBatting());
        Assert.Equal(SCData.match.tutorial_01.target, match.runsToWin());
        Assert.Equal(SCData.match.tutorial_01.balls, match.ballsLeft());
    }

    [Fact]
    public void APackOpensIntoRewards()
    {
        List<SCReward> rewards = new SCGacha().OpenGacha(SCData.pack.introPack);
        Assert.NotEmpty(rewards);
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

        progress.StartSeries(SCData.series[1]);
        progress.lastPlayedSeries = 1;
        progress.DeleteSeriesProgress();
        progress.StartSeries(SCData.series[0]);
        Assert.Equal(SCData.series[0].id, progress.GetCurrentOrLatestSeries().id);
    }

    [Fact]
    public void SeriesMatchReadFromJsonKeepsItsRewards()
    {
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
        for (int i = 0; i < 5; i++)
        {
            packs.OpenFreePack(false);
        }
        // all of the day's packs redeemed: the next comes in 18 hours
        Assert.StartsWith("FREE Pack IN 17:59:", packs.GetPackTimerString(packs.NextFreePack()));
    }
}
