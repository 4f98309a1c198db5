// The scene table's parts of the series, squad and pack menus in the Lobby: where several fields share one
// game type (series buttons, currency buttons), which object each one is, and the list prototypes with their parents.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void LobbySquadScreens(Transform menus)
    {
        // The hub's own series button (else every UIChallengeSeriesButton field would share one object)
        Menu_MainHubScreen hub = menus.Find("Menu_MainHubScreen").GetComponent<Menu_MainHubScreen>();
        hub.currentSeriesButton = Child(hub.transform, "currentSeriesButton", typeof(UIChallengeSeriesButton)).GetComponent<UIChallengeSeriesButton>();

        // Series challenges: the tier list clones its prototype under the prototype's parent; the details view
        Menu_SeriesChallenges series = menus.Find("Menu_SeriesChallenges").GetComponent<Menu_SeriesChallenges>();
        series.view_TierList = Child(series.transform, "view_TierList");
        GameObject seriesList = Child(series.view_TierList.transform, "seriesList");
        series.seriesButtonsPrototype = Child(seriesList.transform, "seriesButton", typeof(UIChallengeSeriesButton)).GetComponent<UIChallengeSeriesButton>();
        series.seriesButtonsContinuePrototype = Child(series.view_TierList.transform, "seriesButtonContinue", typeof(UIChallengeSeriesButton)).GetComponent<UIChallengeSeriesButton>();
        series.view_ChallengeListDetails = Child(series.transform, "view_ChallengeListDetails");
        Transform details = series.view_ChallengeListDetails.transform;
        series.currentSeriesButton = Child(details, "currentSeriesButton", typeof(UIChallengeSeriesButton)).GetComponent<UIChallengeSeriesButton>();
        series.seriesDetails = Child(details, "matchDetails", typeof(UIChallengeSeriesMatchDetails)).GetComponent<UIChallengeSeriesMatchDetails>();
        UIChallengeStars stars = Child(series.seriesDetails.transform, "stars", typeof(UIChallengeStars)).GetComponent<UIChallengeStars>();
        stars.stars = new System.Collections.Generic.List<UIChallengeStarItem>();
        for (int i = 0; i < 3; i++)
        {
            stars.stars.Add(Child(stars.transform, "star" + (i + 1), typeof(UIChallengeStarItem)).GetComponent<UIChallengeStarItem>());
        }
        series.seriesDetails.stars = stars;
        UISeriesDetails matches = Child(details, "scrollingMatches", typeof(UISeriesDetails)).GetComponent<UISeriesDetails>();
        series.scrollingMatches = matches;
        matches.selectedMatchDetails = series.seriesDetails;
        matches.completionGroup = Child(matches.transform, "completionGroup", typeof(HorizontalLayoutGroup)).GetComponent<HorizontalLayoutGroup>();
        matches.completionElement = Child(matches.completionGroup.transform, "match", typeof(UISeriesMatchCompletion)).GetComponent<UISeriesMatchCompletion>();
        matches.rewardsGroup = Child(matches.transform, "rewardsGroup", typeof(HorizontalLayoutGroup)).GetComponent<HorizontalLayoutGroup>();
        matches.rewardTemplate = Child(matches.rewardsGroup.transform, "reward", typeof(UICurrencyButton)).GetComponent<UICurrencyButton>();

        // Series matches play with a collected team, from the match details' btnPlay: the series view has no play button
        // of its own (that one would start them with my squad's empty team). A destroyed object is a missing reference,
        // which the engine leaves alone.
        matches.playMatchButton = Child(matches.transform, "playMatchButton", typeof(Button)).GetComponent<Button>();
        Object.DestroyImmediate(matches.playMatchButton.gameObject);

        // The match details popups: their own two teams; the team collection's team cards clone their own card
        foreach (string popup in new[] { "Menu_PopupMatchDetails", "Menu_PopupMatchDetails_TeamCollection" })
        {
            Child(menus.Find(popup), "myTeam", typeof(SCUITeam));
            Child(menus.Find(popup), "theirTeam", typeof(SCUITeam));
        }
        Card(Child(menus.Find("Menu_PopupMatchDetails_TeamCollection"), "grid", typeof(HorizontalLayoutGroup)).transform, "card");

        // The top bar's pack slots (not the hub's, which hides with its menu): a slot prototype in the grid, the speed-up
        // panel (shown and hidden as a whole), the bags button; each with its own pack and timer
        Transform topBar = GameObject.Find("MenuTopBar").transform;
        Transform bags = Child(topBar, "UIBags", typeof(UIBagControl)).transform;
        PackItem(Child(bags, "grid").transform, "slot");
        UIPackInfoSpeedUp info = Child(bags, "packInfo", typeof(UIPackInfoSpeedUp), typeof(CanvasGroup)).GetComponent<UIPackInfoSpeedUp>();
        info.canvas = info.GetComponent<CanvasGroup>();
        PackItem(info.transform, "pack");
        Child(info.transform, "timer", typeof(UITimerLabel));
        Transform bagsButton = Child(topBar, "btnBags", typeof(UIButtonBags)).transform;
        PackItem(bagsButton, "pack");
        Child(bagsButton, "timer", typeof(UITimerLabel));

        // A picked card is lifted onto the "Canvas" (UIPlayerCard.ShowButtons finds it by name)
        new GameObject("Canvas");

        // My squad: the eleven and the bench are fixed rows of cards; the cards of the details, swap and absorb
        Menu_MySquadXI squad = menus.Find("Menu_MySquadXI").GetComponent<Menu_MySquadXI>();
        squad.squadPlayerList = Cards(squad.transform, "squad", "card", 11);
        squad.benchUI = Child(squad.transform, "benchUI", typeof(Image), typeof(CanvasGroup)).GetComponent<Image>();
        squad.benchPlayerList = Cards(squad.benchUI.transform, "bench", "benchCard", 8);
        squad.cardSwappable = Card(squad.benchUI.transform, "cardSwappable");
        squad.cricketerDetailsParent = Child(squad.transform, "cricketerDetailsParent", typeof(Button)).GetComponent<Button>();
        squad.cricketerDetails = Details(squad.cricketerDetailsParent.transform, "cricketerDetails");

        // A player's contract and level: their own details; the contract's extend option (cloned in its own list, as the
        // menu clears the option's siblings) with its own cash button; the renew timer and button
        Transform contract = menus.Find("Menu_PlayerContract");
        Details(contract, "details");
        UIContractExtendOption option = Child(Child(contract, "options").transform, "option", typeof(UIContractExtendOption)).GetComponent<UIContractExtendOption>();
        contract.GetComponent<Menu_PlayerContract>().uiContractOptionPrototype = option;
        Child(option.transform, "btnCash", typeof(UICurrencyButton));
        Child(contract, "timerRenew", typeof(UITimerLabel));
        Child(contract, "btnGetRenew", typeof(UICurrencyButton));
        Transform leveling = menus.Find("Menu_PlayerLeveling");
        Details(leveling, "details");
        Child(leveling, "levelProgress", typeof(UILevelProgress));

        // Squad select: my squad to pick from, the picked eleven, the two sides compared; the criteria boxes' template
        Menu_SquadSelect select = menus.Find("Menu_SquadSelect").GetComponent<Menu_SquadSelect>();
        select.panelSelectSquad = Child(select.transform, "panelSelectSquad");
        select.benchList = Cards(select.panelSelectSquad.transform, "squadList", "card", 16);
        select.matchSelectionTeamList = Cards(select.panelSelectSquad.transform, "selectedList", "selected", 11);
        select.criteriaGroup = Child(select.transform, "criteriaGroup", typeof(UIMatchCricketerCriteriaGroup)).GetComponent<UIMatchCricketerCriteriaGroup>();
        select.criteriaGroup.boxTemplate = Child(Child(select.criteriaGroup.transform, "boxes").transform, "box", typeof(UICricketerCriteriaBox)).GetComponent<UICricketerCriteriaBox>();
        select.panelCompareSquads = Child(select.transform, "panelCompareSquads");
        select.mySquadList = Cards(select.panelCompareSquads.transform, "mySquadList", "mine", 11);
        select.theirSquadList = Cards(select.panelCompareSquads.transform, "theirSquadList", "theirs", 11);
        select.panelRenewEntireSquad = Child(select.transform, "panelRenewEntireSquad");
        select.btnRenewEntireSquad = Child(select.panelRenewEntireSquad.transform, "btnRenewEntireSquad", typeof(UICurrencyButton)).GetComponent<UICurrencyButton>();

        // Pack opening: the show-off card, the two pack covers and the grid of cards
        Menu_PackOpening packs = menus.Find("Menu_PackOpening").GetComponent<Menu_PackOpening>();
        packs.groupShowoff = Child(packs.transform, "groupShowoff", typeof(CanvasGroup)).GetComponent<CanvasGroup>();
        packs.showoffCard = Card(packs.groupShowoff.transform, "showoffCard");
        packs.packCoverWhenShowOff = Card(packs.groupShowoff.transform, "packCoverWhenShowOff");
        packs.groupPreOpen = Child(packs.transform, "groupPreOpen", typeof(CanvasGroup)).GetComponent<CanvasGroup>();
        packs.packCover = Card(packs.groupPreOpen.transform, "packCover");
        packs.groupGrid = Child(packs.transform, "groupGrid", typeof(CanvasGroup)).GetComponent<CanvasGroup>();
        packs.gridCardParent = Child(packs.groupGrid.transform, "gridCardParent").transform;
        for (int i = 1; i <= 20; i++)
        {
            Card(packs.gridCardParent, "card" + i);
        }
    }

    // A player's details with their own card, absorb card and progress bars
    static UISquadCricketerDetails Details(Transform parent, string name)
    {
        UISquadCricketerDetails details = Child(parent, name, typeof(UISquadCricketerDetails)).GetComponent<UISquadCricketerDetails>();
        Card(details.transform, "card");
        details.absorbPlayerCardParent = Child(details.transform, "absorbPlayerCardParent");
        details.absorbPlayerCard = Card(details.absorbPlayerCardParent.transform, "absorbPlayerCard");
        foreach (string bar in new[] { "levelProgress", "upgradeProgress", "upgradeProgressPotentially" })
        {
            Child(details.transform, bar, typeof(UILevelProgress));
        }
        return details;
    }

    static void PackItem(Transform parent, string name)
    {
        Child(Child(parent, name, typeof(UIPackItem)).transform, "timer", typeof(UITimerLabel));
    }

    // A player card with its own progress bars and contract timer (else every card would share the scene's first ones)
    static UIPlayerCard Card(Transform parent, string name)
    {
        GameObject card = Child(parent, name, typeof(UIPlayerCard));
        foreach (string bar in new[] { "levelProgress", "duplicatesProgressBar", "teamShardUpgrade" })
        {
            Child(card.transform, bar, typeof(UILevelProgress));
        }
        Child(card.transform, "contractTimer", typeof(UITimerLabel));
        return card.GetComponent<UIPlayerCard>();
    }

    // A list of player cards: DebugUIPlayerList fills the UIPlayerCards under it, in order
    static DebugUIPlayerList Cards(Transform parent, string name, string cardName, int count)
    {
        GameObject list = Child(parent, name, typeof(DebugUIPlayerList));
        for (int i = 1; i <= count; i++)
        {
            Card(list.transform, cardName + i);
        }
        DebugUIPlayerList cards = list.GetComponent<DebugUIPlayerList>();
        cards.cardsParent = list.transform;
        return cards;
    }
}
