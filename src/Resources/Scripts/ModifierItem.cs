/*
 * Holds integer stat boosts keyed by cricketer info type; GetBoost returns the caller's default
 * for any type that has no entry.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ModifierItem
{
    public Dictionary<SCCricketerInfo.CricketerInfoType, int> statBoosts;
    public ModifierItem()
    {
        statBoosts = new Dictionary<SCCricketerInfo.CricketerInfoType, int>() ;
    }

    public int GetBoost(SCCricketerInfo.CricketerInfoType st, int defaultVal = 0)
    {
        if (statBoosts.ContainsKey(st))
        {
            return statBoosts[st];
        }
        return defaultVal;
    }
}
