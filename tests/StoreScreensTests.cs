using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

// The hub's store and quickmatches on a second start whose save has the tutorial done (the match scene is not run).
public class StoreScreensTests
{
    // A first start, then the save with the tutorial done (and changed as a test needs)
    static string SecondStart(System.Action<JObject> change = null)
    {
        string dir = TestData.NewFolder();
        // The first run only creates the save so that it can then be edited as JSON.
        TestData.RunHost(dir, "wait 1\nquit\n");
        TestData.ChangeSave(dir, file =>
        {
            // The JSON takes the enum's int value.
            file["progressData"]["tutorialProgress"] = (int)SCProgressData.TutorialProgress.Complete;
            change?.Invoke(file);
        });
        return dir;
    }

    [Fact]
    public void StoreTabsAndQuickmatchFromTheHub()
    {
        string dir = SecondStart();

        string output = TestData.RunHost(dir, "wait 2\ntap btnStore\nwait 1\ntap btnTabCash\nshow Menu_GoldBuy\n"
            + "tap btnTabGold\ntap btnBuyGold(Clone)#1\nwait 1\ntap btnTabPacks\nshow parentScrollAreaPack\n"
            + "key Escape\nwait 1\ntap btnQuickmatch\nwait 1\nshow tier3\ntap statePlay\nwait 1\nquit\n");

        Assert.Contains("tabCash", output);
        Assert.DoesNotContain("tabGold", output);
        Assert.Contains("txtPrice \"10\"", output);
        Assert.Contains("IAP: purchase of com.calrilor.allstarscricket.gold_tiny1 declined", output);
        Assert.DoesNotContain("Add GD amount 100", output);
        // the packs of the day are three different packs
        Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(output, "txtPackName \"[^\"]*\"").Select(m => m.Value).Distinct().Count());
        Assert.Contains("txtHeading \"TIER 3\"", output);
        Assert.Contains("Start match : 0/0", output);
        Assert.Contains("GoToMenu Menu_PopupMatchDetails", output);
    }

    // A team with enough shards is upgraded for cash; after a declined real-money purchase, a pack of the day is bought
    // with gold and opened into the collection, and its team is saved.
    [Fact]
    public void TeamUpgradedForCashAndPackBoughtWithGold()
    {
        // Two shards of this team give the upgrade the test expects to be available.
        string dir = SecondStart(save => save["progressData"]["teamShardProgress"]["shardsCollected"] =
            new JArray(JObject.FromObject(new { teamID = "Tri15_India", count = 2 })));
        string backend = Path.Combine(dir, "playfab_standin.json");
        File.WriteAllText(backend, File.ReadAllText(backend).Replace("\"GD\": 50,", "\"GD\": 1000,"));

        string output = TestData.RunHost(dir, "wait 2\ntap btnTeamCollection\nwait 1\ntap card(Clone)#1\nwait 1\ntap shardDetails/btnUpgrade\nwait 2\n"
            + "show shardDetails/txtUpgradePoints\nkey Escape\nwait 1\ntap btnStore\nwait 1\ntap btnTabGold\ntap btnBuyGold(Clone)#1\nwait 1\n"
            + "tap btnTabPacks\nwait 1\ntap btnBuyPack(Clone)#1\nwait 1\ntap btnAccept\nwait 2\nquit\n");

        Assert.Contains("Upgraded team Tri15_India to level 1", output);
        Assert.Contains("Add CR amount -500", output);
        Assert.Contains("txtUpgradePoints \"88 > 93\"", output);
        Assert.Contains("Analytics event BuyPack {id=", output);
        // The gold deduction, of any positive amount, must come directly before the pack opens.
        Assert.Matches("Add GD amount -[1-9][0-9]*\nSetCurrency... \nOpen pack: ", output);
        Assert.Contains("GoToMenu Menu_PackOpening", output);
        string team = System.Text.RegularExpressions.Regex.Match(output, "Pulled : (\\S+)").Groups[1].Value;
        Assert.DoesNotContain("JsonSerializationException", output);
        // The team pulled from the pack must be written to the save.
        Assert.Contains("\"teamID\": \"" + team + "\"", File.ReadAllText(Path.Combine(dir, "save2.scu")));
    }
}
