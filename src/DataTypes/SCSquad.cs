/*
 * Holds the player's own squad: an active list capped by maxCricketers, a bench that takes the
 * overflow, and a captain id. Naming choices are copied into myTeam so the team's name follows
 * them. Adding by id renews contracts and places new cricketers on the active list or the bench
 * depending on space left. AddCricketer by id, RemoveCricketer, PromoteCricketerFromBench and
 * SwapBenchCricketer raise OnPlayersChanged, and the last three also save the file. SwapCricketer
 * and adding a CricketerModified do neither.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class SCSquad
{


    #region === EVENTS ==========================================================================================

    /// <summary>
    /// Raised after roster changes; listeners run synchronously inside the changing call.
    /// </summary>
    public event Action OnPlayersChanged;

    #endregion

    #region === PUBLIC METHODS ==========================================================================================
    /// <summary>
    /// Uses the city when usesCityName is set, else the chosen title name; "..." stands in for an
    /// unset value.
    /// </summary>
    public string GetTitle()
    {
        if (usesCityName)
        {
            return GetCityName();
        }
        return GetTeamTitle(title);
    }

    public string GetCityName()
    {
        if (city == null)
        {
            return "...";
        }
        else
        {
            return city.id;
        }
    }

    /// <summary>
    /// The flag works as follows: false returns the given title, and true returns the city name.
    /// </summary>
    public string GetTitle(SCDataTypes.Names overrideTitle, bool overrideUses)
    {
        if (!overrideUses)
        {
            return GetTeamTitle(overrideTitle);
        }
        return GetCityName();
    }


    public string GetSubtitle()
    {
        return GetTeamSubtitle(subtitle);
    }

    public string GetTeamTitle(SCDataTypes.Names title)
    {
        if (title == null)
        {
            return "...";
        }
        else
        {
            return title.id.ToString();
        }
    }

    /// <summary>
    /// An unset subtitle shows four dots, one more than an unset title.
    /// </summary>
    public string GetTeamSubtitle(SCDataTypes.Names subtitle)
    {
        if (subtitle == null)
        {
            return "....";
        }
        else
        {
            return subtitle.id.ToString();
        }
    }

    public void SetTitle(SCDataTypes.Names title)
    {
        this.title = title;
        SetTeamNameString();
    }

    /// <summary>
    /// Only setting the subtitle marks the team name as chosen.
    /// </summary>
    public void SetSubtitle(SCDataTypes.Names subtitle)
    {
        this.subtitle = subtitle;
        hasSetTeamName = true;
        SetTeamNameString();
    }

    internal void SetUseCityName(bool useCityName)
    {
        this.usesCityName = useCityName;
        SetTeamNameString();
    }

    /// <summary>
    /// Copies the current display strings into myTeam so SCTeam.GetName matches the squad's naming.
    /// </summary>
    private void SetTeamNameString()
    {
        myTeam.name1 = GetTitle();
        myTeam.name2 = GetSubtitle();
    }
    #endregion

    #region === DATA STRUCTURE =========================================================================================

    public string name;

    public SCDataTypes.Cities city = null;
    public bool usesCityName = true;

    public SCDataTypes.Names title = null;
    public SCDataTypes.Names subtitle = null;
    public int maxCricketers = 11;

    public SCTeam myTeam;

    public bool hasSetCity;
    public bool hasSetTeamName;
    public List<CricketerModified> cricketersList;
    public List<CricketerModified> cricketersBenchList;

    public int cricketerCaptain;
    #endregion

    /// <summary>
    /// Starts with empty lists and a team named with the player id on both lines. The team has
    /// three maroon colours, the stripes pattern, the first logo and no players.
    /// </summary>
    public SCSquad()
    {
        cricketersList = new List<CricketerModified>();
        cricketersBenchList = new List<CricketerModified>();
        myTeam = new SCTeam(MPCenter.PlayerID, MPCenter.PlayerID, 
            new int[] { SCData.kitCustomisationItem.color_maroon.index, SCData.kitCustomisationItem.color_maroon.index, SCData.kitCustomisationItem.color_maroon.index }, SCData.kitCustomisationItem.kit_stripes.index, SCData.kitCustomisationItem.logo_001.index, new List<int>());
    }

    /// <summary>
    /// Only active cricketers are handled; the bench is left as it is.
    /// </summary>
    public void CheckAndRenewContracts()
    {
        for (int t = 0; t < cricketersList.Count; t++)
        {
            cricketersList[t].AutoFreeExtendContract();
        }
    }

    #region === PRIVATE & PROTECTED METHODS ===========================================================================

    internal bool HasCricketers()
    {
        return cricketersList != null && cricketersList.Count > 0;
    }

    internal bool HasCricketersInBench()
    {
        return cricketersBenchList != null && cricketersBenchList.Count > 0;
    }

    /// <summary>
    /// Each id goes through AddCricketer(int), so the event fires once per id.
    /// </summary>
    internal void AddCricketers(List<int> chosenCricketers)
    {
        foreach (var item in chosenCricketers)
        {
            AddCricketer(item);
        }
    }

    public void AddCricketer(Cricketer cricketer)
    {
        AddCricketer(cricketer.intID);
    }

    /// <summary>
    /// Searches only the active list and adds without checking maxCricketers. A cricketer already
    /// present keeps its object and has its contract renewed with the incoming contractMatchesLeft.
    /// No event is raised.
    /// </summary>
    public void AddCricketer(CricketerModified cricketer)
    {
        CricketerModified existing = cricketersList.Find(r => r.id == cricketer.id);
        if (existing == null)
        {
            cricketersList.Add(cricketer);
        }
        else
        {
            existing.RenewContract(cricketer.contractMatchesLeft, 0);
        }
    }

    /// <summary>
    /// Looks in both lists first, so a known cricketer is not added a second time. A new one goes
    /// to the active list while it has fewer than maxCricketers entries, else to the bench.
    /// Existing or new, the contract is then renewed to the cricketer's initial length.
    /// </summary>
    public void AddCricketer(int id)
    {
        CricketerModified saveData = cricketersList.Find(r => r.id == id) ?? cricketersBenchList.Find(r => r.id == id);
        if (saveData == null)
        {
            saveData = new CricketerModified(id);
            if (cricketersList.Count < maxCricketers)
            {
                cricketersList.Add(saveData);
            }
            else 
            {
                cricketersBenchList.Add(saveData);
            }
        }
        saveData.RenewContract(saveData.GetCricketer().GetInitialContractLength(), 0);
        if (OnPlayersChanged != null)
            OnPlayersChanged();
    }

    internal bool IsSquadFull()
    {
        return cricketersList.Count >= maxCricketers;
    }

    /// <summary>
    /// Can go negative when the active list is over the cap; for example, 12 cricketers with
    /// maxCricketers 11 gives -1.
    /// </summary>
    internal int GetSquadSpotsLeft()
    {
        return maxCricketers - cricketersList.Count;
    }

    /// <summary>
    /// Only cricketers used in the match who are on the active list get match bookkeeping; bench or
    /// released ones are skipped.
    /// </summary>
    internal void MatchComplete(SCMatch match)
    {
        var innings = match.GetMyCricketersUsed();
        for (int i = 0; i < innings.Count; ++i)
        {
            CricketerModified squadCricketer = cricketersList.Find(r => r.id == innings[i].intID);
            if (squadCricketer != null)
            {
                squadCricketer.MatchComplete(match);
            }
        }
    }

    /// <summary>
    /// Integer mean of the two averages; for example, batting 75 and bowling 60 give 67.
    /// </summary>
    internal int GetOvr()
    {
        return (GetBattingOvr() + GetBowlingOvr()) / 2;
    }

    /// <summary>
    /// Averages the batting rating over cricketers that count as batters, using integer division.
    /// An empty squad, or one with no batters, gives 0.
    /// </summary>
    internal int GetBattingOvr()
    {
        int count = 0;
        int value = 0;
        for (int i = 0; i < cricketersList.Count; i++)
        {
            Cricketer c = MasterCricketerList.GetCricketer(cricketersList[i].id);
            if (c.IsBatter())
            {
                value += c.GetBattingOvr();
                count++;
            }
        }

        if (count > 0)
        {
            value /= count;
        }

        return value;
    }

    internal int GetBowlingOvr()
    {
        int count = 0;
        int value = 0;
        for (int i = 0; i < cricketersList.Count; i++)
        {
            Cricketer c = MasterCricketerList.GetCricketer(cricketersList[i].id);
            if (c.IsBowler())
            {
                value += c.GetBowlingOvr();
                count++;
            }
        }

        if (count > 0)
        {
            value /= count;
        }

        return value;
    }

    /// <summary>
    /// Raises the cap only; bench cricketers are not moved up.
    /// </summary>
    public void IncreaseSquadLimitBy(int addedSlots)
    {
        maxCricketers += addedSlots;
    }

    internal void SetColors(int[] changedColors)
    {
        myTeam.SetColors(changedColors);
    }

    internal void SetPattern(int changedPattern)
    {
        myTeam.SetPattern(changedPattern);
    }

    public CricketerModified GetCricketerModified(Cricketer selectedCricketer)
    {
        return GetCricketerModified(selectedCricketer.intID);
    }
    public CricketerModified GetCricketerModified(int id)
    {
        return cricketersList.Find(r => r.id == id);
    }

    /// <summary>
    /// Removes from the active list only, then saves and notifies.
    /// </summary>
    internal void RemoveCricketer(int id)
    {
        cricketersList.RemoveAll(r => r.id == id);
        SCMainData.SaveFile();
        if (OnPlayersChanged != null)
            OnPlayersChanged();
    }

    /// <summary>
    /// The bench entry goes through AddCricketer(CricketerModified), which ignores the cap, before
    /// it leaves the bench. The save and the event happen even when the cricketer was not on the
    /// bench.
    /// </summary>
    internal void PromoteCricketerFromBench(Cricketer c)
    {
        CricketerModified benchCricketer = cricketersBenchList.Find(r => r.id == c.intID);
        if (benchCricketer != null)
        {
            AddCricketer(benchCricketer);
            cricketersBenchList.Remove(benchCricketer);
        }
        SCMainData.SaveFile();
        if (OnPlayersChanged != null)
            OnPlayersChanged();
    }

    /// <summary>
    /// Swaps the positions of two active entries; nothing happens when either is missing or both
    /// are the same. Nothing is saved and no event is raised.
    /// </summary>
    public void SwapCricketer(Cricketer a, Cricketer b)
    {
        int aInd = IndexOf(a);
        int bInd = IndexOf(b);
        if (aInd != bInd && aInd != -1 && bInd != -1)
        {
            CricketerModified aMod = cricketersList[aInd];
            CricketerModified bMod = cricketersList[bInd];

            cricketersList[aInd] = bMod;
            cricketersList[bInd] = aMod;
        }
    }

    /// <summary>
    /// Removes by reference, so only these exact objects leave the bench.
    /// </summary>
    internal void RemoveCricketersFromBench(List<CricketerModified> absorbCricketerList)
    {
        for (int i = 0; i < absorbCricketerList.Count; ++i)
        {
            cricketersBenchList.Remove(absorbCricketerList[i]);
        }
    }

    private int IndexOf(Cricketer c)
    {
        for (int i = 0; i < cricketersList.Count; ++i)
        {
            if (cricketersList[i].id == c.intID)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// First throws when either cricketer is missing from its list. The active cricketer moves to
    /// the bench and the bench cricketer takes its slot, so the line-up order is kept.
    /// </summary>
    internal void SwapBenchCricketer(Cricketer swappableCricketer, Cricketer c)
    {
        var cMod = cricketersBenchList.First(r => r.id == c.intID);
        var swappableMod = cricketersList.First(r => r.id == swappableCricketer.intID);
        var index = cricketersList.IndexOf(swappableMod);
        cricketersBenchList.Add(swappableMod);
        cricketersBenchList.Remove(cMod);

        cricketersList[index] = cMod;
        cricketersList.Remove(swappableMod);

        SCMainData.SaveFile();
        if (OnPlayersChanged != null)
            OnPlayersChanged();
    }

    /// <summary>
    /// Returns false as soon as any active cricketer's contract has expired; an empty active list
    /// counts as ready.
    /// </summary>
    internal bool IsFirstXIMatchReady()
    {
        foreach (var item in cricketersList)
        {
            if (item.IsContractExpired)
            {
                return false;
            }
        }
        return true;
    }

    #endregion


}
