/*
 * Tracks a chosen eleven as cricketer IDs split into batters, bowlers and keepers. Add files each
 * ID into one list, while Remove and Contains check all three lists.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using Random= UnityEngine.Random;

[System.Serializable]
public class SCFirstXI
{
    public List<int> batters;
    public List<int> bowlers;
    public List<int> keepers;

    public SCFirstXI()
    {
        this.batters = new List<int>();
        this.bowlers = new List<int>();
        this.keepers = new List<int>();
    }

    internal void Add(int c, bool isBowler, bool isKeeper)
    {
        // Keeper takes priority over bowler, so an ID flagged as both goes only into keepers.
        // Adding the same ID again stores it a second time.
        if (isKeeper)
        {
            keepers.Add(c);
        }
        else if (isBowler)
        {
            bowlers.Add(c);
        }
        else
        {
            batters.Add(c);
        }
    }

    internal void Remove(int c)
    {
        batters.Remove(c);
        bowlers.Remove(c);
        keepers.Remove(c);

    }

    internal bool Contains(int cc)
    {
        return batters.Contains(cc) || bowlers.Contains(cc) || keepers.Contains(cc);
    }
}
