// The scene table's parts of the store, quickmatches, team customisation, team collection and after-match menus:
// list prototypes with their parents, the tabs and colour slots the code indexes, and each menu's own objects
// where a field of a game type would otherwise take the scene's first object of that type.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void LobbyStoreScreens(Transform menus)
    {
        // Store: one template per shelf (gold, cash, packs), a tab (CanvasGroup) and a tab button per shelf
        Menu_GoldBuy store = menus.Find("Menu_GoldBuy").GetComponent<Menu_GoldBuy>();
        store.btnBuyGold = Child(store.transform, "btnBuyGold", typeof(UIBuyCurrencyButton)).GetComponent<UIBuyCurrencyButton>();
        store.btnBuyCash = Child(store.transform, "btnBuyCash", typeof(UIBuyCurrencyButton)).GetComponent<UIBuyCurrencyButton>();
        store.btnBuyPack = Child(store.transform, "btnBuyPack", typeof(UIPackButton)).GetComponent<UIPackButton>();
        Child(store.btnBuyPack.transform, "timerLabel", typeof(UITimerLabel));
        string[] shelves = { "Gold", "Cash", "Packs" };
        store.tabs = new CanvasGroup[3];
        store.tabButtons = new Button[3];
        for (int i = 0; i < 3; i++)
        {
            store.tabs[i] = Child(store.transform, "tab" + shelves[i], typeof(CanvasGroup)).GetComponent<CanvasGroup>();
            store.tabButtons[i] = Child(store.transform, "btnTab" + shelves[i], typeof(Button)).GetComponent<Button>();
        }
        store.parentScrollAreaGold = Child(store.tabs[0].transform, "parentScrollAreaGold", typeof(RectTransform)).transform;
        store.parentScrollAreaCash = Child(store.tabs[1].transform, "parentScrollAreaCash", typeof(RectTransform)).transform;
        store.parentScrollAreaPack = Child(store.tabs[2].transform, "parentScrollAreaPack", typeof(RectTransform)).transform;
        Card(menus.Find("Menu_PopupReceiveGold"), "playerCard");

        // Quickmatches: one tier per quickmatch tier of the title data, each cloning its match prototype
        Menu_Quickmatches quick = menus.Find("Menu_Quickmatches").GetComponent<Menu_Quickmatches>();
        Child(quick.transform, "timer", typeof(UITimerLabel));
        Child(menus.Find("Menu_MainHubScreen"), "timerQuickmatches", typeof(UITimerLabel));
        quick.lists = new List<UIQuickmatchTier>();
        for (int i = 1; i <= 3; i++)
        {
            UIQuickmatchTier tier = Child(quick.transform, "tier" + i, typeof(UIQuickmatchTier)).GetComponent<UIQuickmatchTier>();
            quick.lists.Add(tier);
            Transform matchParent = Child(tier.transform, "matchParent").transform;
            UIQuickmatchTierMatch match = Child(matchParent, "match", typeof(UIQuickmatchTierMatch)).GetComponent<UIQuickmatchTierMatch>();
            tier.matchPrototype = match;
            // the play state is what the player taps
            match.button = Child(match.transform, "statePlay", typeof(Button)).GetComponent<Button>();
            match.txtIndex = new List<TextMeshProUGUI> { Child(match.transform, "txtIndex", typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>() };
        }

        // Team customisation: its own logo, three kit colour slots, the item shelf with its button prototype
        Menu_CustomiseTeam customise = menus.Find("Menu_CustomiseTeam").GetComponent<Menu_CustomiseTeam>();
        customise.logo = Child(customise.transform, "logo", typeof(SCLogoCreator)).GetComponent<SCLogoCreator>();
        customise.btnColors = new Button[3];
        customise.imgColors = new Image[3];
        customise.colorIndicators = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            customise.btnColors[i] = Child(customise.transform, "btnColor" + (i + 1), typeof(Image), typeof(Button)).GetComponent<Button>();
            customise.imgColors[i] = Child(customise.transform, "imgColor" + (i + 1), typeof(Image)).GetComponent<Image>();
            customise.colorIndicators[i] = Child(customise.btnColors[i].transform, "indicator", typeof(Image)).GetComponent<Image>();
        }
        customise.btnPatterns = Child(customise.transform, "btnPatterns", typeof(Image), typeof(Button)).GetComponent<Button>();
        customise.scrollArea = Child(customise.transform, "scrollArea", typeof(RectTransform)).GetComponent<RectTransform>();
        UICustomisationItemParent shelf = Child(customise.scrollArea, "customisationParent", typeof(UICustomisationItemParent)).GetComponent<UICustomisationItemParent>();
        customise.customisationParent = shelf;
        shelf.btnPrototype = Child(shelf.transform, "item", typeof(UICustomiseItemButton)).GetComponent<UICustomiseItemButton>();

        // Team collection: one grid per collection, cloned in the list; each grid clones its card
        Menu_TeamCollection collection = menus.Find("Menu_TeamCollection").GetComponent<Menu_TeamCollection>();
        collection.collectionList = Child(collection.transform, "collectionList", typeof(VerticalLayoutGroup)).GetComponent<VerticalLayoutGroup>();
        UITeamCollectionGrid grid = Child(collection.collectionList.transform, "collection", typeof(UITeamCollectionGrid)).GetComponent<UITeamCollectionGrid>();
        collection.collectionPrototype = grid;
        grid.grid = Child(grid.transform, "grid", typeof(GridLayoutGroup)).GetComponent<GridLayoutGroup>();
        grid.card = Card(grid.grid.transform, "card");
        UITeamShardDetails shard = Child(collection.transform, "shardDetails", typeof(UITeamShardDetails)).GetComponent<UITeamShardDetails>();
        Card(shard.transform, "card");
        ThreeDeeTeamCollectionDetails details = Child(GameObject.Find("ThreeDeeMenuObjects").transform, "teamCollectionsDetails", typeof(ThreeDeeTeamCollectionDetails)).GetComponent<ThreeDeeTeamCollectionDetails>();
        details.gameObjectMySquad = Child(details.transform, "gameObjectMySquad");
        details.mySquadCricketer = Child(details.gameObjectMySquad.transform, "mySquadCricketer", typeof(CricketerCreator)).GetComponent<CricketerCreator>();
        details.mySquadCricketer2 = Child(details.gameObjectMySquad.transform, "mySquadCricketer2", typeof(CricketerCreator)).GetComponent<CricketerCreator>();

        // After a match: the results' three stars, the rewards' card prototype, the post-match squad's own card and list
        Menu_Results results = menus.Find("Menu_Results").GetComponent<Menu_Results>();
        results.stars = new List<Animation>();
        results.starReqs = new List<TextMeshProUGUI>();
        for (int i = 1; i <= 3; i++)
        {
            results.stars.Add(Child(results.transform, "star" + i, typeof(Animation)).GetComponent<Animation>());
            results.starReqs.Add(Child(results.transform, "txtStarReq" + i, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());
        }
        Menu_Rewards rewards = menus.Find("Menu_Rewards").GetComponent<Menu_Rewards>();
        rewards.templateCard = Card(Child(rewards.transform, "cards").transform, "templateCard");
        Transform postMatch = menus.Find("Menu_PostMatchSquad");
        Card(postMatch, "playerCard");
        Child(postMatch, "levelProgress", typeof(UILevelProgress));
        Child(postMatch, "playerList", typeof(DebugUIPlayerList));
    }
}
