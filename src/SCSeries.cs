/*
 * Describes a series of matches with its titles, unlock rules and rewards. Its matches come from
 * the explicit matchIDs list or, when that is empty, from every match whose seriesID equals this
 * id. The match list is rebuilt on every GetMatches call. Rewards are built once from the reward
 * fields and pack name and then cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.IO;
[Serializable]
public class SCSeries
{

    /// <summary>
    /// Resources.Load returns null when nothing is found, so a missing icon falls back to
    /// "debugSampleLogo" in the same folder. The result can still be null if that one is missing
    /// too.
    /// </summary>
    internal UnityEngine.Sprite GetSeriesLogoSprite()
    {
        string seriesImagePath = iconResource;
        Sprite logo = Resources.Load<Sprite>(Path.Combine(SCData.storage.seriesLogos.path, seriesImagePath));
        if (null == logo)
        {
            seriesImagePath = "debugSampleLogo";
            logo = Resources.Load<Sprite>(Path.Combine(SCData.storage.seriesLogos.path, seriesImagePath));
        }
        return logo;
    }

    /// <summary>
    /// Returns null when no prerequisite series is set; otherwise returns whatever SCData.series
    /// finds for that id.
    /// </summary>
    internal SCSeries GetRequiredSeriesToComplete()
    {
        if (!string.IsNullOrEmpty(reqSeriesComplete))
        {
            return SCData.series[reqSeriesComplete];
        }
        return null;
    }

    #region === PUBLIC METHODS ==========================================================================================

    public SCPack GetRewardPack()
    {
        if (string.IsNullOrEmpty(rewardPack))
        {
            return null;
        }
        return SCBackend.GetPack(rewardPack);
    }
    #endregion
    #region === PROPERTIES ========================================================================================================
    /// <summary>
    /// Built on first read and cached, though each read returns a new array. Only positive amounts
    /// are included, in the order XP, CR, GD, then energy as MR. The pack is added only when
    /// SCBackend resolves its name.
    /// </summary>
    public SCReward[] Rewards
    {
        get
        {
            if (rewards == null)
            {
                rewards = new List<SCReward>();
                if (rewardXP > 0)
                {
                    rewards.Add(new SCReward(SCReward.eRewardType.Currency, rewardXP, SCUserData.CurrencyType.XP.ToString()));
                }

                if (rewardCash > 0)
                {
                    rewards.Add(new SCReward(SCReward.eRewardType.Currency, rewardCash, SCUserData.CurrencyType.CR.ToString()));
                }

                if (rewardGold > 0)
                {
                    rewards.Add(new SCReward(SCReward.eRewardType.Currency, rewardGold, SCUserData.CurrencyType.GD.ToString()));
                }

                if (rewardEnergy > 0)
                {
                    rewards.Add(new SCReward(SCReward.eRewardType.Currency, rewardEnergy, SCUserData.CurrencyType.MR.ToString()));
                }

                if (GetRewardPack() != null)
                {
                    rewards.Add(new SCReward(SCReward.eRewardType.Pack, 0, rewardPack));
                }
            }
            return rewards.ToArray();
        }
    }
    #endregion

    #region === DATA STRUCTURE =========================================================================================

    #region -- Design-time data
    public int version;

    public int seriesTier = 0;

    public string seriesTitle;
    public string shortTitle;
    public string id;

    public string[] matchIDs;

    public int mapIndex;

    public string description;

    public string iconResource;

    public int rewardCash;
    public int rewardGold;
    public int rewardXP;
    public int rewardEnergy;

    public int unlockCash;

    public int reqLevel;
    public int showAtLevel;

    public string reqSeriesComplete;

    public bool showInGame;

    public string rewardPack;

    public int reqStarsSpecial;
    public string rewardSpecial;
    #endregion

    #region -- Run-time data --- Determined at runtime
    private List<SCReward> rewards;
    public SCMatchData[] matchesData;
    #endregion

    #endregion
    #region === PRIVATE & PROTECTED METHODS ================================================================================

    /// <summary>
    /// The short form falls back to the full title when no short title is set.
    /// </summary>
    internal string GetTitle(bool isShort = false)
    {
        if (!isShort)
        {
            return seriesTitle;
        }
        else
        {
            if (!string.IsNullOrEmpty(shortTitle))
            {
                return shortTitle;
            }
            else
            {
                return seriesTitle;
            }
        }
    }


    /// <summary>
    /// Rebuilds matchesData on every call, so changes in SCData.match show up; never returns null.
    /// </summary>
    internal SCMatchData[] GetMatches()
    {
        BuildMatchesFromSheets();

        if (matchesData == null)
        {
            matchesData = new SCMatchData[0];
        }
        return matchesData;
    }

    /// <summary>
    /// With ids given, the result lines up with matchIDs, and an id with no match leaves a null
    /// slot. For example, ids "a" and "x" where only "a" exists give [match a, null]. Without ids,
    /// matches are collected in SCData.match order.
    /// </summary>
    private void BuildMatchesFromSheets()
    {
        if (matchIDs == null || matchIDs.Length == 0)
        {
            List<SCMatchData> list = new List<SCMatchData>();
            foreach (var item in SCData.match)
            {
                if (item.seriesID.Equals(id))
                {
                    list.Add(item);
                }
            }
            matchesData = list.ToArray();
        }
        else
        {
            matchesData = new SCMatchData[matchIDs.Length];
            for (int i = 0; i < matchIDs.Length; i++)
            {
                foreach (var item in SCData.match)
                {
                    if (item.id == matchIDs[i])
                    {
                        matchesData[i] = item;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Three stars per slot, so four matches give 12. Null slots from unmatched ids are counted
    /// too.
    /// </summary>
    public int GetStarsTotal()
    {
        return GetMatches().Length * 3;
    }
    #endregion
}
