// The scene table of the start (scenes themselves are not written): per scene name that the game loads,
// the root components it holds, plus only the few names, counts and shared components that the code looks up.
// Serialized fields left null are filled by the engine stand-in as a scene would have wired them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    public static readonly Dictionary<string, Action> Table = new Dictionary<string, Action>
    {
        { "Lobby", Lobby },
        { "ModeSelect", ModeSelect },
        { "Match", Match },
        { "Autoplay", Autoplay },
    };

    // Components that sit on the same object as another wherever it is made, as the game's prefabs hold them.
    static readonly Dictionary<Type, Type[]> Companions = new Dictionary<Type, Type[]>
    {
        { typeof(UIPlayerCard), new[] { typeof(UnityEngine.UI.Button) } },
        { typeof(UITournamentSelectButton), new[] { typeof(UnityEngine.UI.Button) } },
        { typeof(UITournamentTeamSelectButton), new[] { typeof(UnityEngine.UI.Button) } },
        { typeof(UITrophiesMatchComplete), new[] { typeof(CanvasGroup) } },
        { typeof(UISquadCricketerDetails), new[] { typeof(CanvasGroup) } },
    };

    // Builds the first scene and runs its first frame.
    public static void Start()
    {
        Engine.SceneNames = Table.Keys.ToList();
        Engine.SceneBuilder = Build;
        Engine.Companions = Companions;
        Engine.LoadScene("Lobby");
        Engine.Frame();
    }

    static void Build(string name)
    {
        Action build;
        if (Table.TryGetValue(name, out build))
        {
            build();
        }
        else
        {
            Debug.LogWarning("Scene " + name + " holds nothing here");
        }
    }

    static GameObject Root<T>(string name = null) where T : Component
    {
        GameObject go = new GameObject(name ?? typeof(T).Name);
        go.AddComponent<T>();
        return go;
    }

    // A new object under parent holding the components given.
    static GameObject Child(Transform parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        foreach (Type t in components)
        {
            go.AddComponent(t);
        }
        return go;
    }

    // The menu scene: MenuSystemController with the MenuSystem and every menu (MenuGroup subclass) under it.
    static void Lobby()
    {
        Root<MenuSystemController>();
        Root<MasterCricketerList>();
        GameObject menus = Root<MenuSystem>();
        foreach (Type t in typeof(MenuGroup).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(MenuGroup)) && !t.IsAbstract).OrderBy(t => t.Name))
        {
            GameObject menu = new GameObject(t.Name);
            menu.transform.SetParent(menus.transform);
            menu.AddComponent(t);
        }
        GameObject topBar = Root<MenuTopBar>();
        foreach (string currency in new[] { "btnCash", "btnGold", "btnEnergy", "btnLevel" })
        {
            Child(topBar.transform, currency, typeof(UICurrencyButton));
        }
        Root<MPCenter>();
        Root<SCMenuAudio>();
        Root<ThreeDeeMenuObjects>();
        LobbyScreens(menus.transform);
        LobbySquadScreens(menus.transform);
        LobbyStoreScreens(menus.transform);
        LobbyTournaments(menus.transform);
    }

    // The parts of single menus that the code looks up (lists, prototypes, counts), menu by menu.
    static partial void LobbyScreens(Transform menus);
    static partial void LobbySquadScreens(Transform menus);
    static partial void LobbyStoreScreens(Transform menus);
    static partial void LobbyTournaments(Transform menus);

    static void ModeSelect()
    {
        Root<UIModeSelect>();
    }
}
