// The scene table's parts of the tournament and trophies menus in the Lobby: prototypes, knockout stages, and
// their own team/hub objects (a field of a game type would otherwise take the scene's first object of that type).
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void LobbyTournaments(Transform menus)
    {
        // Made first, so that the hub, the top bar and the popups that took these before still find them, not those below
        Transform hub = menus.Find("Menu_MainHubScreen");
        Child(hub, "team", typeof(SCUITeam));
        Child(hub, "trophies", typeof(UITrophiesHub));
        Child(GameObject.Find("MenuTopBar").transform, "showAfterRewards", typeof(UITrophiesHubMilestoneComplete));

        Transform trophiesHub = Child(menus.Find("Menu_Trophies"), "trophiesHub", typeof(UITrophiesHub)).transform;
        Transform milestoneComplete = Child(trophiesHub, "milestoneComplete", typeof(UITrophiesHubMilestoneComplete)).transform;
        // the claim button sits in the milestone panel, which UITrophiesHub.SetProgress shows when the progress is complete
        trophiesHub.GetComponent<UITrophiesHub>().btnClaimReward = Child(milestoneComplete, "btnClaimReward", typeof(Button)).GetComponent<Button>();
        Child(trophiesHub, "matchComplete", typeof(UITrophiesMatchComplete));

        Transform teamPrototype = Child(menus.Find("Menu_TournamentTeamSelect"), "teamPrototype", typeof(UITournamentTeamSelectButton)).transform;
        Child(teamPrototype, "team", typeof(SCUITeam));

        // The table's rows start at "0" points (UITournamentTableItem.Set parses the shown points)
        Transform tournament = menus.Find("Menu_Tournament");
        Transform row = Child(Child(tournament, "table", typeof(UITournamentTable)).transform, "prototype", typeof(UITournamentTableItem)).transform;
        Child(row, "points", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>().text = "0";

        // Knockout stages: quarter-finals, semi-finals, final
        UITournamentKnockout knockout = Child(tournament, "knockout", typeof(UITournamentKnockout)).GetComponent<UITournamentKnockout>();
        knockout.stages = new[] { 4, 2, 1 }.Select((count, s) =>
        {
            UITournamentKnockoutStage stage = Child(knockout.transform, "stage" + (s + 1), typeof(UITournamentKnockoutStage)).GetComponent<UITournamentKnockoutStage>();
            stage.matches = Enumerable.Range(1, count).Select(m =>
            {
                GameObject match = Child(stage.transform, "match" + m, typeof(UITournamentMatch));
                Child(match.transform, "teamA", typeof(SCUITeam));
                Child(match.transform, "teamB", typeof(SCUITeam));
                return match.GetComponent<UITournamentMatch>();
            }).ToList();
            return stage;
        }).ToList();
    }
}
