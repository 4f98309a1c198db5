/*
 * Keeps tunable game settings as string key/value pairs, looked up by the short key constants.
 * DownloadSettings asks SCBackend for a "key,value|key,value" string and hands it to
 * LoadFromString, which stores each pair in settings and PlayerPrefs and records the version and
 * download minute. An empty reply falls back to LoadFromPlayerPrefs. Get reads settings first and
 * standardSettings second, and the typed getters parse that string.
 */
using OfflineTranslations;
using OfflineTranslations.Autocomplete;
using SCDataTypes;
using SimpleJSON;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SCServerSettings
{
    public static Dictionary<string, string> settings = new Dictionary<string, string>();
    /// <summary>
    /// Fallback values for keys never loaded into settings; Get throws KeyNotFoundException for a
    /// key missing from both.
    /// </summary>
    public static Dictionary<string, string> standardSettings = new Dictionary<string, string>{
        {VERSION, "100"},
        {INITIAL_CONTRACT_LENGTH, "20"},
        {LEVEL_TO_UNLOCK_QUICKMATCHES, "0"},
        {LEVEL_TO_UNLOCK_RANDOMMATCHES, "0"},
        {CRICKET_LEVELLING_MULTIPLIER, "0.05"},
        {CRICKETER_PASSIVE_XP_MULTIPLIER, "0"},
        {BALL_SPEED_OFF_BAT_STANDARD, "1.65"},
        {BALL_HEIGHT_WHEN_LOFTED, "1.0"},
        {BATTING_THRESHOLD_OKAY, "0.75"},
        {BATTING_THRESHOLD_BAD, "0.75"},
        {TIMING_DIFFICULTY, "0.0001"},
        {RUNS_PER_SECOND, "0.82"},
        {BOWL_SPEED, "12"}
    };

    public const string VERSION = "vs";
    public const string INITIAL_CONTRACT_LENGTH = "icl";
    public const string LEVEL_TO_UNLOCK_QUICKMATCHES = "ltuq";
    public const string LEVEL_TO_UNLOCK_RANDOMMATCHES = "ltur";
    public const string CRICKET_LEVELLING_MULTIPLIER = "clm";
    public const string CRICKETER_PASSIVE_XP_MULTIPLIER = "passive";
    public const string BALL_SPEED_OFF_BAT_STANDARD = "bsob"; //1.65
    public const string BALL_HEIGHT_WHEN_LOFTED = "bhwl"; //1.0
    public const string BATTING_THRESHOLD_OKAY = "bto"; // 0.75
    public const string BATTING_THRESHOLD_BAD = "btb"; // 0.75
    public const string TIMING_DIFFICULTY = "tdd"; // 0.0001
    public const string RUNS_PER_SECOND = "rps"; // 0.82
    public const string BOWL_SPEED = "bsp"; // 12

    static char splitKVPs = '|';
    static char splitKeyFromValue = ',';

    /// <summary>
    /// Set by DownloadSettings and read by LoadFromString, so the saved download minute is the
    /// request time, not the reply time.
    /// </summary>
    static long nowTicks;

    public static void DownloadSettings()
    {
        Debug.Log("Download settings begin");

        // Stored as whole minutes since DateTime.MinValue; PlayerPrefs.GetInt returns 0 when the
        // key is missing, and the difference below is only logged.
        long _lastDownloaded = PlayerPrefs.GetInt("ServerSettingDownloadTime");

        long _dt = System.DateTime.Now.Ticks;
        nowTicks = _dt;
        long nowMinusTimeDownloaded = _dt / TimeSpan.TicksPerMinute - _lastDownloaded;

        Debug.LogWarning("Last downloaded : " + nowMinusTimeDownloaded + " min ago");
        Debug.LogWarning("Trying to download settings data");
        SCBackend.GetServerSettings(LoadFromString);
    }

    private static void LoadFromPlayerPrefs()
    {
        Debug.LogError("Too soon since last download, skipping and loading from PlayerPrefs");

        // Changes go into a separate dictionary because assigning to settings while enumerating it
        // would throw.
        Dictionary<string, string> changedValues = new Dictionary<string, string>();

        if (settings.ContainsKey(VERSION))
        {
            if (PlayerPrefs.HasKey(VERSION))
            {
                // E.g. in-memory vs "101" against a saved "100" copies every in-memory setting
                // into PlayerPrefs; int.Parse throws if either version is not an integer.
                if (int.Parse(settings[VERSION]) > int.Parse(PlayerPrefs.GetString(VERSION)))
                {
                    // Values on server are updated, so overwrite anything on playerprefs
                    Debug.LogWarning("NEED TO OVERWRITE PLAYERPREFS: " + settings[VERSION] + " vs " + PlayerPrefs.GetString(VERSION));
                    foreach (KeyValuePair<string, string> c in settings)
                    {
                        Debug.LogWarning("\tOverwite playerprefs : " + c.Key + " : " + c.Value + (PlayerPrefs.HasKey(c.Key) ? " from " + PlayerPrefs.GetString(c.Key) : ""));
                        PlayerPrefs.SetString(c.Key, c.Value);
                    }
                }
            }
        }

        foreach (KeyValuePair<string, string> c in settings)
        {
            if (!PlayerPrefs.HasKey(c.Key))
                PlayerPrefs.SetString(c.Key, c.Value);

            // Missing keys are saved just above, so a difference here means PlayerPrefs holds
            // another value, which replaces the in-memory one below.
            if (settings[c.Key] != PlayerPrefs.GetString(c.Key))
            {
                changedValues.Add(c.Key, PlayerPrefs.GetString(c.Key));
            }
        }

        // If variable is different in playerprefs, overwrite with server version
        foreach (var c in changedValues)
        {
            Debug.Log("\tGET : " + c.Key + " : " + settings[c.Key] + ", SET: " + PlayerPrefs.GetString(c.Key));
            settings[c.Key] = PlayerPrefs.GetString(c.Key);
        }
    }
    private static void LoadFromString(string downloadedData)
    {
        if (string.IsNullOrEmpty(downloadedData))
        {
            Debug.LogWarning("Version date server check failed");

            LoadFromPlayerPrefs();
            return;
        }

        Debug.LogWarning("Version date server connection complete");

        // E.g. "vs,101|bsp,14" sets vs to 101 and bsp to 14; segments with no comma, such as an
        // empty trailing one, are skipped, and anything after a second comma is dropped.
        string[] kvps = downloadedData.Split(splitKVPs);

        foreach (string a in kvps)//DATA IS KEY VALUE PAIRS separated by |
        {
            string[] kv = a.Split(splitKeyFromValue); //key and value are separated by ,

            if (kv.Length > 0)
            {
                string k = kv[0];
                if (kv.Length > 1)
                {
                    string v = kv[1];

                    Debug.Log("SETTING : " + k + " : " + v);
                    if (settings.ContainsKey(k))
                        settings[k] = v;
                    else
                        settings.Add(k, v);

                    PlayerPrefs.SetString(k, v);
                }
            }
        }

        int _curversion = PlayerPrefs.GetInt("ServerSettingVersion", 0);
        int _newVersion = _curversion;

        // TryParse leaves 0 when the version text is not an integer, and the result is stored even
        // when it is lower than the current version.
        if (settings.ContainsKey(VERSION))
            int.TryParse(settings[VERSION], out _newVersion);


        Debug.Log("Online version " + _newVersion + " vs local " + _curversion);

        if (_curversion >= _newVersion)
            Debug.Log("All up to date with version " + _curversion);

        PlayerPrefs.SetInt("ServerSettingVersion", _newVersion);
        // The int cast matches the GetInt read in DownloadSettings.
        PlayerPrefs.SetInt("ServerSettingDownloadTime", (int)(nowTicks / TimeSpan.TicksPerMinute));
    }
    public static string Get(string settingKey)
    {
        if (settings.ContainsKey(settingKey))
            return settings[settingKey];
        else
            return standardSettings[settingKey];
    }

    public static int GetInt(string settingKey)
    {
        int intVal = 0;
        // Uses the current culture with no fallback, so "0.05" or non-numeric text gives 0.
        int.TryParse(Get(settingKey), out intVal);
        return intVal;
    }
    public static float GetFloat(string settingKey)
    {
        float val = 0;
        // Invariant culture makes "0.05" parse with a dot on any device locale; unparsable text
        // gives 0.
        float.TryParse(Get(settingKey), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out val);
        return val;
    }

    public static int GetIntOne(string settingKey)
    {
        // TryParse overwrites the initial 1 with 0 on failure, so both "abc" and "0" reach the
        // check below and come back as 1.
        int intVal = 1;
        int.TryParse(Get(settingKey), out intVal);
        if (intVal == 0)
        {
            Debug.LogError("Set IntOne for " + settingKey);
            intVal = 1;
        }
        return intVal;
    }
}
