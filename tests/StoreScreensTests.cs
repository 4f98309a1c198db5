using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

// The hub's store and quickmatches on a second start whose save has the tutorial done (the match scene is not run).
public class StoreScreensTests
{
    [Fact]
    public void StoreTabsAndQuickmatchFromTheHub()
    {
        string dir = TestData.NewFolder();
        TestData.RunHost(dir, "wait 1\nquit\n");
        string save = Path.Combine(dir, "save2.scu");
        JObject file = JObject.Parse(File.ReadAllText(save));
        file["progressData"]["tutorialProgress"] = 1000;
        File.WriteAllText(save, file.ToString());

        string output = TestData.RunHost(dir, "wait 2\ntap btnStore\nwait 1\ntap btnTabCash\nshow Menu_GoldBuy\n"
            + "key Escape\nwait 1\ntap btnQuickmatch\nwait 1\nshow tier3\ntap statePlay\nwait 1\nquit\n");

        Assert.Contains("tabCash", output);
        Assert.DoesNotContain("tabGold", output);
        Assert.Contains("txtPrice \"10\"", output);
        Assert.Contains("txtHeading \"TIER 3\"", output);
        Assert.Contains("Start match : 0/0", output);
        Assert.Contains("GoToMenu Menu_PopupMatchDetails", output);
    }
}
