/*
 * Stores a cricketer's attributes as strings keyed by CricketerInfoType and converts them back to
 * typed values on read. Every getter returns the caller's default when the key is missing, while
 * AddInfo inserts or overwrites a key. PrefName, FullName, GetBowlType and GetOvr are derived from
 * those stored strings.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SCCricketerInfo
{

    public Dictionary<SCCricketerInfo.CricketerInfoType, string> values = new Dictionary<CricketerInfoType, string>();

    public enum CricketerInfoType
    {
        NameFirst,
        NameLast,
        KitNumber,
        Nationality,
        PreferredName,
        BattingRightHanded,
        BowlingRightHanded,
        Keeper,
        BowlingType,
        Legend,
        BatOverall,
        BowlOverall,
        Female
    }

    public SCCricketerInfo()
    {
        values = new Dictionary<CricketerInfoType, string>();
    }

    public bool GetBool(SCCricketerInfo.CricketerInfoType st, bool defaultVal = false)
    {
        if (values.ContainsKey(st))
        {
            // bool.Parse throws if the stored text isn't "true" or "false", ignoring case.
            return bool.Parse(values[st]);
        }
        return defaultVal;
    }

    public string GetString(SCCricketerInfo.CricketerInfoType st, string defaultVal = "")
    {
        if (values.ContainsKey(st))
        {
            return values[st];
        }
        return defaultVal;
    }

    public int GetInt(SCCricketerInfo.CricketerInfoType st, int defaultVal = 0)
    {
        // A missing key yields the default as text, so it parses back to the default. A stored
        // empty string also gives the default, and any other non-numeric text makes int.Parse
        // throw.
        string v = GetString(st, defaultVal.ToString());
        int i = defaultVal;
        if(v != "")
        {
            i = int.Parse(v);
        }
        return i;
    }

    internal void AddInfo<T>(CricketerInfoType statType, T value)
    {
        if(values.ContainsKey(statType))
        {
            // Values are stored through ToString, so each typed getter must be able to parse back
            // what was stored.
            values[statType] = value.ToString();
        }
        else
        {
            values.Add(statType, value.ToString());
        }
    }

    public string PrefName()
    {
        // A PreferredName of 1 selects the last name; any other value, or a missing one, selects
        // the first name.
        if (GetInt(SCCricketerInfo.CricketerInfoType.PreferredName, 0) == 1)
        {
            return GetString(SCCricketerInfo.CricketerInfoType.NameLast);
        }
        return GetString(SCCricketerInfo.CricketerInfoType.NameFirst);
    }
    
    public string FullName()
    {
        return GetString(SCCricketerInfo.CricketerInfoType.NameFirst) + " " + GetString(SCCricketerInfo.CricketerInfoType.NameLast);
    }

    internal Cricketer.BowlType GetBowlType()
    {
        // A missing bowling type reads as Medium; a stored value must match an enum name exactly
        // or Enum.Parse throws.
        return (Cricketer.BowlType)System.Enum.Parse(typeof(Cricketer.BowlType), GetString(SCCricketerInfo.CricketerInfoType.BowlingType, Cricketer.BowlType.Medium.ToString()));
    }

    internal int GetOvr()
    {
        // The overall is the higher of the two ratings; for example, batting 70 and bowling 85
        // give 85.
        return Mathf.Max(GetBattingOvr(), GetBowlingOvr());
    }

    public int GetBattingOvr()
    {
        return GetInt(CricketerInfoType.BatOverall);
    }

    public int GetBowlingOvr()
    {
        return GetInt(CricketerInfoType.BowlOverall);
    }

}
