using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class SCUtil
{
    public static bool isDebugMode = false;
    public static bool isEditingGameplay = false;
    public static bool isAutomatch = false;

    //Batting timing difficulty set by the debug slider; -1 when not overridden
    public static float overrideDifficulty = -1f;

    #region Scenes
    public static void LoadLevelLobby()
    {
        LoadLevel("Lobby");
    }

    public static void LoadLevelMatch()
    {
        LoadLevel("Match");
    }

    public static void LoadLevelAutoplay()
    {
        LoadLevel("Autoplay");
    }

    public static void LoadLevelModeSelect()
    {
        LoadLevel("ModeSelect");
    }

    public static void LoadLevelArtStyle()
    {
        LoadLevel("ArtStyle");
    }

    public static void LoadLevelShoes()
    {
        LoadLevel("Shoes");
    }

    static void LoadLevel(string sceneName)
    {
        Debug.Log("Load level " + sceneName);
        SceneManager.LoadScene(sceneName);
    }
    #endregion

    /// <summary>
    /// Fills parent with count copies of prototype (a hidden template under parent); the other children, copies from before, are destroyed
    /// </summary>
    public static List<Transform> PopulateUIList(Transform prototype, Transform parent, int count)
    {
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            Transform child = parent.GetChild(i);
            if (child != prototype)
            {
                UnityEngine.Object.Destroy(child.gameObject);
            }
        }

        prototype.gameObject.SetActive(false);

        List<Transform> items = new List<Transform>();
        for (int i = 0; i < count; i++)
        {
            Transform item = UnityEngine.Object.Instantiate(prototype);
            item.SetParent(parent);
            item.localScale = Vector3.one;
            item.gameObject.SetActive(true);
            items.Add(item);
        }

        return items;
    }

    /// <summary>
    /// The same value for the same seed, from min up to max (max only when inclusive)
    /// </summary>
    public static int GetRandomValueFromASeed(int seed, int min, int max, bool inclusive)
    {
        return new System.Random(seed).Next(min, inclusive ? max + 1 : max);
    }

    public static string CreateScoreFromData(int runs, int wickets)
    {
        return runs + "/" + wickets;
    }

    //Balls as overs: 14 balls are "2.2"
    public static string ConvertOvers(int balls)
    {
        return (balls / 6) + "." + (balls % 6);
    }

    public static bool ArrayContains<T>(T[] array, T value)
    {
        return array != null && Array.IndexOf(array, value) >= 0;
    }

    /// <summary>
    /// Reads an html colour: "#rrggbb" or "#rrggbbaa"
    /// </summary>
    public static bool TryParseColor(string text, out Color color)
    {
        color = Color.white;
        string hex = text.TrimStart('#');
        uint value;
        if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, System.Globalization.NumberStyles.HexNumber, null, out value))
        {
            return false;
        }

        if (hex.Length == 6)
        {
            value = (value << 8) | 0xff;
        }
        color = new Color((value >> 24) / 255f, ((value >> 16) & 0xff) / 255f, ((value >> 8) & 0xff) / 255f, (value & 0xff) / 255f);
        return true;
    }

    public static void SetTimeMultiplierOverride(float multiplier)
    {
        TimeManager.SetTimeMultiplierUserMultiplier(multiplier);
    }
}
