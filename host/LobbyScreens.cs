// The scene table's parts of single menus in the Lobby: the lists, prototypes and counts their code looks up.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void LobbyScreens(Transform menus)
    {
        // UIMatchList takes its first child as the button prototype
        GameObject matchList = Child(menus.Find("Menu_RandomMatches"), "matchList", typeof(UIMatchList));
        Child(matchList.transform, "btnMatch", typeof(Button));
    }
}
