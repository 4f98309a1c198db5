// The scene table of the start (scenes themselves are not written): per scene name that the game loads,
// the root components it holds, plus only the few names, counts and shared components that the code looks up.
// Serialized fields left null are filled by the engine stand-in as a scene would have wired them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes
{
    public static readonly Dictionary<string, Action> Table = new Dictionary<string, Action>
    {
        { "Lobby", Lobby },
        { "ModeSelect", ModeSelect },
    };

    // Builds the first scene and runs its first frame.
    public static void Start()
    {
        Engine.SceneNames = Table.Keys.ToList();
        Engine.SceneBuilder = Build;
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

    // The menu scene: MenuSystemController with the MenuSystem and every menu (MenuGroup subclass) under it.
    static void Lobby()
    {
        Root<MenuSystemController>();
        GameObject menus = Root<MenuSystem>();
        foreach (Type t in typeof(MenuGroup).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(MenuGroup)) && !t.IsAbstract).OrderBy(t => t.Name))
        {
            GameObject menu = new GameObject(t.Name);
            menu.transform.SetParent(menus.transform);
            menu.AddComponent(t);
        }
        Root<MenuTopBar>();
        Root<MPCenter>();
        Root<SCMenuAudio>();
        Root<ThreeDeeMenuObjects>();
    }

    static void ModeSelect()
    {
        Root<UIModeSelect>();
    }
}
