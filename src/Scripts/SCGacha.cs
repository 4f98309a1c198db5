/*
 * Turns a pack into a list of rewards: one Cricketer reward per player picked by
 * MasterCricketerList, then Team shard rewards from GetTeamsFromPack. Each team pull rolls a
 * rarity from the teamGacha sheet and picks a random team of that rarity among those whose ids
 * contain any of the pack's specificShards strings. It grants that rarity's itemsPerGachaPull
 * shards and merges repeat teams into one entry.
 */
using SCDataTypes;
using SimpleJSON;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SCGacha
{
    public List<SCReward> OpenGacha(SCPack pack)
    {
        List<SCReward> r = new List<SCReward>();
        foreach (Cricketer c in MasterCricketerList.GetPlayersForPack(pack))
        {
            SCReward newReward = new SCReward();
            newReward.rewardType = SCReward.eRewardType.Cricketer;
            // Cricketer rewards carry the player's intID as value and no subtype.
            newReward.value = c.intID;

            r.Add(newReward);
        }

        foreach (SCTeamShard c in GetTeamsFromPack(pack))
        {
            SCReward newReward = new SCReward();
            newReward.rewardType = SCReward.eRewardType.Team;
            newReward.rewardSubtype = c.teamID;
            newReward.value = c.count;

            r.Add(newReward);
        }

        Debug.Log("TOTAL REWARDS: " + r.Count);

        return r;
    }

    public List<SCTeamShard> GetTeamsFromPack(SCPack pack)
    {
        // Trigger matched teams from gacha

        List<SCTeamShard> t = new List<SCTeamShard>();

        if (pack.specificShards != null)
        {
            // A team matched by several shard strings is added once per match, which raises its
            // chance of being picked.
            List<SCTeam> possibleShards = new List<SCTeam>();

            foreach (string s in pack.specificShards)
            {
                List<SCTeam> teams = FindTeamsContains(s);

                foreach (var team in teams)
                {
                    possibleShards.Add(team);
                }
            }


            // Loop for required number of gachas
            for (int i = 0; i < pack.gachaCount; ++i)
            {
                var random_rarity = GetRarity();

                var possibleShardsForRarity = possibleShards.Where(r => r.rarity == random_rarity).ToList();
                // When no team has the rolled rarity, the search steps down toward 1 first, then
                // up toward 5; e.g. a roll of 4 with only rarity-5 teams goes 3, 2, 1 and then 2,
                // 3, 4, 5.
                while ((possibleShardsForRarity == null ||
                       possibleShardsForRarity.Count == 0) &&
                       random_rarity > 1)
                {
                    Debug.LogWarning(i + ": rarity: " + random_rarity + " REDUCE RARITY AS NO ITEMS AVAILABLE");
                    --random_rarity;
                    possibleShardsForRarity = possibleShards.Where(r => r.rarity == random_rarity).ToList();
                }

                while ((possibleShardsForRarity == null ||
                       possibleShardsForRarity.Count == 0) &&
                       random_rarity < 5)
                {
                    Debug.LogWarning(i + ": rarity: " + random_rarity + " INCREASE RARITY AS NO ITEMS AVAILABLE");
                    ++random_rarity;
                    possibleShardsForRarity = possibleShards.Where(r => r.rarity == random_rarity).ToList();
                }

                // If no candidate team has any rarity from 1 to 5, this pull grants nothing.
                if (possibleShardsForRarity.Count > 0)
                {
                    if (random_rarity > 1)
                        Debug.LogWarning(SCData.teamGacha[random_rarity - 1].rarityName);
                    SCTeam chosenTeam = possibleShardsForRarity[UnityEngine.Random.Range(0, possibleShardsForRarity.Count)];

                    SCTeamShard existingTeam = t.Find(r => r.teamID == chosenTeam.id);


                    if (existingTeam != null)
                    {
                        // A team drawn again adds another itemsPerGachaPull to its existing entry,
                        // so each team appears once in the result.
                        existingTeam.count += SCData.teamGacha[random_rarity - 1].itemsPerGachaPull;

                        Debug.Log("Pulled DUPLICATE : " + chosenTeam.id);
                    }
                    else
                    {
                        t.Add(new SCTeamShard { teamID = chosenTeam.id, count = SCData.teamGacha[random_rarity - 1].itemsPerGachaPull });

                        Debug.Log("Pulled : " + chosenTeam.id);
                    }
                }
            }
        }
        else
            Debug.Log("No team shards in pack");

        return t;
    }

    public int GetRarity()
    {
        int rarity = 1;
        float n = UnityEngine.Random.value; //get a random value between 0..1

        // Returns the first rarity whose reverseChance is at most n; e.g. with reverseChance 0.4
        // for rarity 1 and 0.1 for rarity 2, n = 0.3 skips rarity 1 and stops at 2.
        for (rarity = 1; (n < SCData.teamGacha[rarity-1].reverseChance); ++rarity)
        {
            // Just loop up to the correct value
        }

        return rarity;
    }

    public static List<SCTeam> FindTeamsContains(string team)
    {
        List<SCTeam> r = new List<SCTeam>();
        foreach (SCTeam s in SCData.team)
        {
            // Plain case-sensitive substring match, so a short string can match many team ids.
            if (s.id.Contains(team))
                r.Add(s);
        }

        return r;
    }
}
