/*
 * Keeps the team shards a player has collected, one entry per team id, and offers a sorted view
 * and an upgrade check.
 */
using System.Collections.Generic;

[System.Serializable]
public class SCTeamShardProgressData
{
    public List<SCTeamShard> shardsCollected = new List<SCTeamShard>();

    public SCTeamShardProgressData()
    {
    }

    /// <summary>
    /// Adds the count into every entry with the same team id; with no match, the passed shard
    /// object itself is stored.
    /// </summary>
    public void CollectShard(SCTeamShard shard)
    {
        bool existing = false;
        foreach (SCTeamShard s in shardsCollected)
        {
            if (s.teamID.Equals(shard.teamID))
            {
                s.count += shard.count;
                existing = true;
            }
        }

        if(!existing)
        {
            shardsCollected.Add(shard);
        }
    }

    /// <summary>
    /// Sorts shardsCollected in place and returns that same list: higher collection index first,
    /// then higher overall rating at each shard's upgrade level, then team name ascending.
    /// </summary>
    public List<SCTeamShard> GetSortedTeams()
    {
        List<SCTeamShard> teams = shardsCollected;

        teams.Sort((a, b) =>
        {
            SCDataTypes.Team aTeam = SCData.team[a.teamID];
            SCDataTypes.Team bTeam = SCData.team[b.teamID];

            if(!aTeam.collection.Equals( bTeam.collection))
            {
                return SCData.teamCollections[bTeam.collection].index.CompareTo(SCData.teamCollections[aTeam.collection].index);
            }

            int ovrSort = bTeam.GetOvr(b.upgradeLevel).CompareTo(aTeam.GetOvr(a.upgradeLevel));

            if (ovrSort != 0)
                return ovrSort;

            return string.Compare(aTeam.GetName(), bTeam.GetName());
        });

        return teams;
    }

    public bool CanTeamBeUpgraded()
    {
        foreach(SCTeamShard shard in shardsCollected)
        {
            if (shard.CanUpgrade())
                return true;
        }

        return false;
    }
}
