/*
 * Tracks one owned copy of a cricketer: its level, XP, upgrade points and a contract counted in
 * matches. Match XP raises the level through the SCData.leveling table, and upgrade points come
 * from absorbing other cricketers and are spent to level up. Each ReduceContract call uses up one
 * match, and when the count reaches zero the expiry time is stamped. After a card-type-dependent
 * number of hours, an expired contract can be renewed free for one match. RenewContract caps the
 * count at the current level's contract cap, then calls SCBackend.BuyPlayerContract and saves
 * through SCMainData.SaveFile.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class CricketerModified : CricketerID{
	public CricketerCustomiser customiser;
    public int upgradeLevel = 1;
    public int xp;
    public int contractMatchesLeft;
    public int contractDuration; 
    /// <summary>
    /// Stamped by ReduceContract when the match count reaches zero, and used by
    /// GetTimeWhenFreeRenew as the start of the free-renewal wait.
    /// </summary>
    public System.DateTime timeContractExpired;
    public int upgradePoints;

    public int GetNextUpgradePoints()
    {
        // Reads the leveling row for the current level, so the points needed to level up change
        // with each level.
        return SCData.leveling[upgradeLevel].upgradePoints;
    }
    internal bool IsContractExpired 
    {
        get
        {
            return contractMatchesLeft <= 0;
        }
    }
    public bool CanAutoFreeRenewContract
    {
        get
        {
            // Both conditions must hold: there are no matches left, and the free-renewal wait
            // measured from timeContractExpired has already passed.
            if(IsContractExpired && GetTimeWhenFreeRenew() < System.DateTime.Now)
            {
                return true;
            }
            return false;
        }
    }

    public CricketerModified()
    {
        Clear();
        if(upgradeLevel < 1)
        {
            upgradeLevel = 1;
        }
    }
    public void Clear()
    {
        // Clear replaces the customiser with a fresh default object; the constructors call it so
        // the field is never left unset.
        customiser = new CricketerCustomiser();
    }
    
    public System.DateTime GetTimeWhenFreeRenew()
    {
        Cricketer c = GetCricketer();
        if(c != null)
        {
            // The hours to wait come from cost settings and are chosen by the cricketer's card
            // type. If the cricketer can't be found, there is no wait and renewal is possible from
            // the expiry time itself.
            float hours = c.GetValueBasedOnCardType(1, SCData.costSettings.settings.hoursContractRenewBronze, SCData.costSettings.settings.hoursContractRenewSilver,
                                                                SCData.costSettings.settings.hoursContractRenewGold, SCData.costSettings.settings.hoursContractRenewAllstar,
                                                                SCData.costSettings.settings.hoursContractRenewLegend);
            return timeContractExpired + System.TimeSpan.FromHours(hours);
        }
        return timeContractExpired;
    }
    internal int GetMaxContracts()
    {
        return SCData.leveling[upgradeLevel].contractCap;
    }
    internal int GetMaxContractsAfterUpgrade()
    {
        return SCData.leveling[upgradeLevel + 1].contractCap;
    }

    internal void AutoFreeExtendContract()
    {
        if(CanAutoFreeRenewContract)
        {
            FreeExtendContract();
        }
    }

    internal int GetUpgradeCost()
    {
        return SCData.leveling[upgradeLevel + 1].xpRequired;
    }

    public void FreeExtendContract()
    {
        RenewContract(1, 0);
    }

    public CricketerModified(int cricketer)
    {
        Clear();
        id = cricketer;
    }
    public CricketerModified(Cricketer cricketer)
    {
        Clear();
        id = cricketer.intID;
    }
    internal int GetXPRequired(int level)
    {
        // The level is clamped to the last table row, so levels past the table reuse the top
        // requirement, and the result is scaled by the server multiplier and truncated; for
        // example, a requirement of 100 with a multiplier of 1.5 gives 150.
        return (int)(SCData.leveling.ToArray()[Mathf.Min(level, SCData.leveling.Length - 1)].xpRequired * SCServerSettings.GetFloat(SCServerSettings.CRICKET_LEVELLING_MULTIPLIER));
    }
    internal bool DidLevelUpWithXPGained(int xpGain)
    {
        // Compares the XP total before the gain with the requirement of the level reached after
        // it; for example, at level 3 needing 300 with xp 320 after gaining 50, 270 is below 300,
        // so this returns true.
        int xpForLevel = GetXPRequired(upgradeLevel);
        int xpBefore = (xp - xpGain);
        return xpBefore < xpForLevel;
    }
    internal int GetXPToNextLevel()
    {
        int required = GetXPRequired(upgradeLevel + 1);
        return required - xp;
    }
    internal void RenewContract(int matches, int cost)
    {
        // contractDuration keeps the uncapped sum, and only contractMatchesLeft is clamped; for
        // example, 2 left plus 5 matches with a cap of 5 gives a duration of 7 and 5 matches left.
        contractMatchesLeft += matches;
        contractDuration = contractMatchesLeft;
        contractMatchesLeft = System.Math.Min(contractMatchesLeft, GetMaxContracts());
        SCBackend.BuyPlayerContract(matches);
        SCMainData.SaveFile();
    }
    public void ReduceContract()
    {
        // The count never goes below zero. A call while it is already zero stamps the expiry time
        // again, which moves the free-renewal time later.
        contractMatchesLeft = Mathf.Max(contractMatchesLeft - 1, 0);
        if (contractMatchesLeft == 0)
        {
            timeContractExpired = System.DateTime.Now;
        }
    }

    public void AddUpgradePoints(int points)
    {
        upgradePoints += points;
    }
    public bool CanUpgradeLevel()
    {
        return upgradePoints >= GetNextUpgradePoints();
    }

	public void UpgradeLevel()
    {
        upgradePoints -= GetNextUpgradePoints();
        upgradeLevel++;
    }

	public void UpgradeEnergy()
    {
        // Discards every remaining point whatever the level cost, then fills the contract to the
        // new level's cap.
        upgradePoints = 0;
        upgradeLevel++;
        contractMatchesLeft = GetMaxContracts();
    }

    public int GetUpgradePointsFromAbsorbingOther(CricketerModified otherCricketer)
	{
		// The points gained depend on the other cricketer's card type, not this one's.
		return Mathf.FloorToInt(otherCricketer.GetUpgradePointsIncreaseFromAbsorption());
	}

    public int GetUpgradePointsIncreaseFromAbsorption()
    {
        // The values after the first follow the same card-type order as the hours lookup in
        // GetTimeWhenFreeRenew.
        return (int)GetCricketer().GetValueBasedOnCardType(5, 10, 50, 100, 200, 400);
    }
	
    public void UpgradeFromOtherCricketer(CricketerModified otherCricketer)
	{
        AddUpgradePoints(GetUpgradePointsFromAbsorbingOther(otherCricketer));
    }

    public void MatchComplete(SCMatch match)
    {
        MatchComplete(match.GetCricketerXP(id));
    }

    internal void MatchComplete(int xpEarned)
    {
        Debug.Log("Match Complete got XP: " + xpEarned + " for " + GetCricketer().FullName());
        AddXP(xpEarned);
    }

    private void AddXP(int rewardXP)
    {
        xp += rewardXP;
        // Keeps rising while the next level's scaled requirement is met and a row exists for it,
        // so a single large gain can skip several levels.
        while(upgradeLevel + 1 < SCData.leveling.Length && GetXPRequired(upgradeLevel + 1) <= xp)
        {
            upgradeLevel++;
        }
    }

    internal bool IsContractFull()
    {
        return contractMatchesLeft >= GetMaxContracts();
    }
    internal int ContractRefillCost()
    {
        // Uses the current level's raw xpRequired, without the server multiplier that
        // GetXPRequired applies.
        return SCData.leveling[upgradeLevel].xpRequired;
    }
}
