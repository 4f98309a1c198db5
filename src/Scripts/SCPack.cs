/*
 * Serializable description of a store pack: rewards, player counts per tier, team-shard settings
 * and display data. LoadDataFromJSON fills the player and filter fields from a JSON node. The
 * helpers derive the pack's art from Resources, a contents summary, the list of teams its shard
 * strings match, and its unlock time from the teamGacha sheet.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class SCPack
{
    public string id;

    public int gold;
    public int cash;
    public int xp;
    public int priceGold;

    public string[] specificShards;
    public int gachaCount;
    public bool allowDuplicates;

    public bool matchAllInOnePlayer;

    public int playersBronze;
    public int playersBronzeRare;
    public int playersSilver;
    public int playersSilverRare;
    public int playersGold;
    public int playersGoldRare;
    public int playersAllstar;
    public int playersLegendary;
    public int[] specificPlayers;

    public string playerCountry;
    public int playerCountryCount;

    public int keepers;
    public int bowlers;
    public int batters;

    public string imagePath;
    public string name;
    public string description;

    public int packType;

    public bool showInStore;

    public Texture GetPackTexture()
    {
        // The path is Packs/imagePath inside a Resources folder; Resources.Load returns null when
        // nothing is found there.
        return Resources.Load<Texture>(System.IO.Path.Combine("Packs", imagePath));
    }
    public Sprite GetPackSprite()
    {
        return Resources.Load<Sprite>(System.IO.Path.Combine("Packs", imagePath));
    }

    /// <summary>
    /// Format for each tier line: the count, then the tier label.
    /// </summary>
    string players = "Chance of {0} {1}\n";

    public int GetPlayerCount()
    {
        // With matchAllInOnePlayer set, the pack counts as one player whatever the tier fields
        // say.
        if (!matchAllInOnePlayer)
            return (playersAllstar + playersBronze + playersBronzeRare + playersGold + playersGoldRare + playersLegendary + playersSilver + playersSilverRare);
        else
            return 1;
    }

    public string GetWhatItContains()
    {
        // E.g. playersGold 2 and playersSilver 3 give "x5\nChance of 2 Gold\nChance of 3
        // Silver\n"; nonzero tiers are listed from Allstar down to Bronze.
        return ("x" + GetPlayerCount() + "\n" + 
                (playersAllstar > 0 ? string.Format(players, playersAllstar, "Allstar") : "") +
                (playersLegendary > 0 ? string.Format(players, playersLegendary, "Legends") : "") +
                (playersGoldRare > 0 ? string.Format(players, playersGoldRare, "RARE Gold") : "") +
                (playersGold > 0 ? string.Format(players, playersGold, "Gold") : "") +
                (playersSilverRare > 0 ? string.Format(players, playersSilverRare, "RARE Silver") : "") +
                (playersSilver > 0 ? string.Format(players, playersSilver, "Silver") : "") +
                (playersBronzeRare > 0 ? string.Format(players, playersBronzeRare, "RARE Bronze") : "") +
                (playersBronze > 0 ? string.Format(players, playersBronze, "Bronze") : "") );
    }

    public string GetTeamsIncluded()
    {
        List<SCTeam> teams = new List<SCTeam>();
        // Unlike the gacha draw, teams matched by several strings are listed once, with trailing
        // spaces trimmed from their names.
        for (int i = 0; i < specificShards.Length; ++i)
        {
            List <SCTeam> newTeams = SCGacha.FindTeamsContains(specificShards[i]);
            for (int n = 0; n < newTeams.Count; ++n)
            {
                if (!teams.Contains(newTeams[n]))
                    teams.Add(newTeams[n]);
            }
        }

        return (string.Join(", ", teams.Select(r=>r.GetName().TrimEnd(new char[] { ' ' })).ToArray()));
    }

    public void LoadDataFromJSON(JSONNode ma)
    {
        // gold, cash, xp, priceGold, specificShards, gachaCount, packType, description and
        // showInStore are not read here and keep their existing values.
        id = (string)ma["id"];
        name = (string)ma["name"];
        playersBronze = ma["playersBronze"].AsInt;
        playersBronzeRare = ma["playersBronzeRare"].AsInt;
        playersSilver = ma["playersSilver"].AsInt;
        playersSilverRare = ma["playersSilverRare"].AsInt;
        playersGold = ma["playersGold"].AsInt;
        playersGoldRare = ma["playersGoldRare"].AsInt;
        playersAllstar = ma["playersAllstar"].AsInt;
        playersLegendary = ma["playersLegendary"].AsInt;
        playerCountry = (string)ma["playerCountry"];
        playerCountryCount = ma["playerCountryCount"].AsInt;
        imagePath = (string)ma["imagePath"];

        matchAllInOnePlayer = ma["matchAllInOnePlayer"].AsBool;
        allowDuplicates = ma["allowDuplicates"].AsBool;

        keepers = ma["keepers"].AsInt;
        bowlers = ma["bowlers"].AsInt;
        batters = ma["batters"].AsInt;

        string sp = (string)ma["specificPlayers"];
        if (!string.IsNullOrEmpty(sp))
        {
            // A comma list such as "3,7,12" becomes {3, 7, 12}; int.Parse throws on any
            // non-integer entry.
            specificPlayers = sp.Split(',').Select(r => int.Parse(r)).ToArray();
        }
        else
            specificPlayers = new int[0];
    }

    public TimeSpan GetPackUnlockDuration()
    {
        // minutesToOpen times 60 gives seconds, truncated to int, so 1.5 minutes gives 90 seconds;
        // packType is used directly as the teamGacha index.
        float minutes = SCData.teamGacha[packType].minutesToOpen * 60;
        return new TimeSpan(0, 0, (int)minutes);
    }
}
