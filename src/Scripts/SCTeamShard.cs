/*
 * Holds a team's shard count and upgrade level. The upgrade rules come from the SCData.teamGacha
 * row for that level. CanUpgrade needs enough shards and enough CR for the upgrade cost, while
 * UpgradeNow only changes count and upgradeLevel.
 */
using UnityEngine;

[System.Serializable]
public class SCTeamShard
{
    public string teamID;
    public int count;
    public int upgradeLevel;

    private SCDataTypes.TeamGacha GetGachaLevel()
    {
        // Levels past the end of the table use its last row. With 5 rows, levels 4, 7 and 20 all
        // read row 4.
        return SCData.teamGacha[Mathf.Min(upgradeLevel, SCData.teamGacha.Length - 1)];
    }

    public int GetShardsToUpgrade()
    {
        return GetGachaLevel().shardsRequired;
    }

    public int GetUpgradeCost()
    {
        return GetGachaLevel().upgradeCost;
    }

    public bool HasEnoughShardsToUpgrade()
    {
        return count >= GetShardsToUpgrade();
    }

    public bool CanUpgrade()
    {
        return HasEnoughShardsToUpgrade() && SCMainData.file.userData.Has(SCUserData.CurrencyType.CR, GetUpgradeCost());
    }

    public void UpgradeNow()
    {
        count -= GetShardsToUpgrade();
        upgradeLevel++;
        Debug.Log("Upgraded team " + teamID + " to level " + upgradeLevel);
    }

    public SCDataTypes.Team GetTeam()
    {
        return SCData.team[teamID];
    }

    public SCTeam GetUpgradedTeam()
    {
        // Builds an SCTeam from the team's data with this shard's level, and GetUpgradedOvr rates
        // that team.
        SCTeam team = new SCTeam(GetTeam());
        team.level = upgradeLevel;
        return team;
    }

    public int GetUpgradedOvr()
    {
        return GetUpgradedTeam().GetOvr();
    }
}
