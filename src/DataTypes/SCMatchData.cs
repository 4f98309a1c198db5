/*
 * Describes one match's setup and evaluates it. The squad requirements become a cached list of
 * criteria that a chosen line-up is checked against, and the reward amounts become a cached reward
 * list. The opponent is resolved once from opponentTeamID and opponentOverall and then kept in
 * createdOpponentTeam. All the opponent helpers read and write that one cache, so whichever runs
 * first fixes the team for the rest of the object's life. GetMatchTitle also goes through that
 * cache when no title is set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Random = UnityEngine.Random;

[Serializable]
public class SCMatchData
{ 
    #region === ENUMS & CLASSES =======================================================================================

    /// <summary>
    /// Result of a match. The later members are aliases with the same underlying values as the
    /// first four, so an alias and its base member compare equal and callers can use either naming
    /// set.
    /// </summary>
    public enum SCMatchResult
    {
        Unresolved,
        BattingTeamWon,
        BowlingTeamWon,
        Tie,
        NotOver = Unresolved,       // SCGameControl: no result yet
        Batter = BattingTeamWon,    // SCGameControl debug win/lose: the batting side won
        Bowler = BowlingTeamWon,    // ... the bowling side won
        UserWin = BattingTeamWon,   // SCAutoplayGameControl sets UserWin when the batting side won
        EnemyWin = BowlingTeamWon   // ... and EnemyWin when the bowling side won
    }

    /// <summary>
    /// local is an alias of offline, so the two compare equal.
    /// </summary>
    public enum eOnlineType { offline, online, local = offline }
    /// <summary>
    /// New matches default to online.
    /// </summary>
    public eOnlineType onlineType = eOnlineType.online;
    
    /// <summary>
    /// solo is an alias of aITargetChase, so either name selects the same match type.
    /// </summary>
    public enum eMatchType { aITargetChase, coopPartnership, solo = aITargetChase }

    #endregion

    #region === STATIC REFERENCES ==================================================================================
    internal static object SCOnlineType;

    #endregion

    #region === PUBLIC METHODS ==========================================================================================

    /// <summary>
    /// Returns null when no pack name is set; otherwise the lookup is left to SCBackend.GetPack.
    /// </summary>
    public SCPack GetRewardPack()
    {
        if (string.IsNullOrEmpty(rewardPack))
        {
            return null;
        }
        return SCBackend.GetPack(rewardPack);
    }

    /// <summary>
    /// Builds the list on the first call and caches it, so later edits to rewardXP, rewardCash or
    /// rewardGold are not reflected. Only positive amounts get an entry, in the order XP, CR, GD.
    /// With all three at zero the result is an empty list, not null.
    /// </summary>
    public List<SCReward> GetRewards()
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
        }
        return rewards;
    }

    internal int GetSquadRequirement()
    {
        // Counts the role the player fills plus keepers. For example, batting with reqBatters 4
        // and reqKeepers 1 gives 5, and reqBowlers is ignored.
        int reqSquad = isPlayerBatting ? reqBatters : reqBowlers;
        reqSquad += reqKeepers;
        return reqSquad;
    }

    /// <summary>
    /// Built once and cached in _criteria, so requirement fields changed after the first call have
    /// no effect. AddCriteria drops every requirement whose count is zero or less, so the list
    /// holds only active rules. They come in a fixed order: roles, level, nationality, specific
    /// players, then card classes from allstar down to bronze. For example, reqBatters 3 and
    /// reqCricketersGold 2 give two entries: Batter with count 3, and CardType with count 2
    /// carrying the gold card-type id.
    /// </summary>
    public List<CricketerCriteria> GetCriteria()
    {
        if (_criteria != null)
        {
            return _criteria;
        }

        List<CricketerCriteria> list = new List<CricketerCriteria>();
        AddCriteria(reqBatters, list, "Batters", CricketerCriteria.CriteriaTypeEnum.Batter);
        AddCriteria(reqBowlers, list, "Bowlers", CricketerCriteria.CriteriaTypeEnum.Bowler);
        AddCriteria(reqKeepers, list, "Keepers", CricketerCriteria.CriteriaTypeEnum.Keeper);

        AddCriteria(reqCricketerLevelCount, list, "Player Level", CricketerCriteria.CriteriaTypeEnum.Level, reqCricketerLevel.ToString());
        AddCriteria(reqNationalityCount, list, "Players from", CricketerCriteria.CriteriaTypeEnum.Nationality, reqNationality);

        // The count is the number of listed ids, and the ids travel as one comma-separated string.
        // A null array gives count 0 and so no entry.
        AddCriteria(reqSpecificCricketers != null ? reqSpecificCricketers.Length : 0, list, "Players", CricketerCriteria.CriteriaTypeEnum.SpecificPlayer, reqSpecificCricketers != null ? string.Join(",", reqSpecificCricketers.Select(r => r.ToString()).ToArray()) : "");

        AddCriteria(reqCricketersAllstar, list, "Class", CricketerCriteria.CriteriaTypeEnum.CardType, SCData.playerCardType.allstar.id.ToString());
        AddCriteria(reqCricketersLegendary, list, "Class", CricketerCriteria.CriteriaTypeEnum.CardType, SCData.playerCardType.legendary.id.ToString());
        AddCriteria(reqCricketersGoldRare, list, "Class", CricketerCriteria.CriteriaTypeEnum.CardType, SCData.playerCardType.goldRare.id.ToString());
        AddCriteria(reqCricketersGold, list, "Class", CricketerCriteria.CriteriaTypeEnum.CardType, SCData.playerCardType.gold.id.ToString());
        AddCriteria(reqCricketersSilverRare, list, "Class", CricketerCriteria.CriteriaTypeEnum.CardType, SCData.playerCardType.silverRare.id.ToString());
        AddCriteria(reqCricketersSilver, list, "Class", CricketerCriteria.CriteriaTypeEnum.CardType, SCData.playerCardType.silver.id.ToString());
        AddCriteria(reqCricketersBronzeRare, list, "Class", CricketerCriteria.CriteriaTypeEnum.CardType, SCData.playerCardType.bronzeRare.id.ToString());
        AddCriteria(reqCricketersBronze, list, "Class", CricketerCriteria.CriteriaTypeEnum.CardType, SCData.playerCardType.bronze.id.ToString());

        _criteria = list;
        return list;
    }
    #endregion

    #region === PRIVATE & PROTECTED METHODS ============================================================================

    #endregion

    /// <summary>
    /// Adds a criterion only for a positive value. extra carries the value the criterion compares
    /// against, such as a level, a nationality or a card-type id.
    /// </summary>
    private void AddCriteria(int value, List<CricketerCriteria> list, string name, CricketerCriteria.CriteriaTypeEnum criteriaType, string extra = "")
    {
        if (value > 0)
        {
            list.Add(new CricketerCriteria() { criteriaCount = value, nameCopy = name, typeEnum = criteriaType, criteriaValueString = extra });
        }
    }

    /// <summary>
    /// Passes only if every criterion passes, stopping at the first failure. A match with no
    /// requirements accepts any list.
    /// </summary>
    public bool IsCriteriaMet(List<CricketerModified> cricketers)
    {
        foreach (var item in GetCriteria())
        {
            if (!item.IsCriteriaMet(cricketers))
            {
                return false;
            }
        }
        return true;
    }

    public int GetCardCricketerCount()
    {
        return reqCricketersAllstar + reqCricketersBronze + reqCricketersBronzeRare + reqCricketersGold +
            reqCricketersGoldRare + reqCricketersLegendary + reqCricketersSilver + reqCricketersSilverRare;
    }

    /// <summary>
    /// Takes the largest of the configured cap, the role total and the card-class total, so
    /// requirements can raise the cap. For example, maxCricketers 0 with 3 batters, 2 bowlers, 1
    /// keeper and 4 card slots gives 6.
    /// </summary>
    public int GetMaxCricketers()
    {
        return Mathf.Max(maxCricketers, Mathf.Max(reqBatters + reqBowlers + reqKeepers, GetCardCricketerCount()));
    }

   

   

    /// <summary>
    /// Returns the cached team when one exists; otherwise a random data team is the default. A
    /// known opponentTeamID is copied instead, and when opponentOverall is non-zero it gets that
    /// rating with level 0, so GetOvr returns exactly that rating. The keywords "Random" and
    /// "RandomNotYou" are checked only when the id is not a known team, and any other unknown id
    /// keeps the random default.
    /// </summary>
    internal SCTeam GetOpponentTeam()
    {
        if (createdOpponentTeam != null)
        {
            return createdOpponentTeam;
        }

        SCTeam team = SCData.team.Random();

        if (!string.IsNullOrEmpty(opponentTeamID))
        {
            if (SCData.team[opponentTeamID] != null)
            {
                team = new SCTeam(SCData.team[opponentTeamID]);
                if (opponentOverall != 0)
                {
                    team.overallRating = opponentOverall;
                    // Level 0 makes SCTeam.GetOvr(level) add nothing above overallRating.
                    team.level = 0;
                    Debug.Log("Get opponentTeam: " + opponentTeamID + " : override overall: " + opponentOverall);
                }
            }
            else if (opponentTeamID == "Random")
            {
                team = GetRandomlyGeneratedTeam();
            }
            else if (opponentTeamID == "RandomNotYou")
            {
                team = GetOpponentTeamNotMe();
                team.overallRating = opponentOverall;
            }            
        }

        if (team != null)
        {
            createdOpponentTeam = team;
        }

        return team;
    }

    /// <summary>
    /// With opponentOverall 0, the random data team is used as it is and an error is logged.
    /// Otherwise, unless a team is already cached, a new team is built from a random non-subtitle
    /// name as title and a random subtitle name. It takes the random team's colours, pattern and
    /// logo, and cricketer ids picked from MasterCricketerList by opponentOverall. The result is
    /// stored in createdOpponentTeam as well as returned.
    /// </summary>
    private SCTeam GetRandomlyGeneratedTeam()
    {
        SCTeam randomTeam = SCData.team.Random();
        if (opponentOverall == 0)
        {
            createdOpponentTeam = randomTeam;
            Debug.LogError("ERROR COULDN'T FIND SCData.Team with ID " + opponentTeamID + " in Match " + id);
        }
        else if (createdOpponentTeam == null)
        {
            SCDataTypes.Names[] names = SCData.names.ToArray().Where(r => !r.isSubtitle).ToArray();


            SCDataTypes.Names[] subtitles = SCData.names.ToArray().Where(r => r.isSubtitle).ToArray();


            string title = names[UnityEngine.Random.Range(0, names.Length)].id;


            string subtitle = subtitles[UnityEngine.Random.Range(0, subtitles.Length)].id;
            List<int> cricketers = MasterCricketerList.GetCricketersForTeamByOverall(opponentOverall, 11, 5, 5, 1).Select(r => r.intID).ToList();
            createdOpponentTeam = new SCTeam(title, subtitle, randomTeam.colors, randomTeam.pattern, randomTeam.logo, cricketers);
            return createdOpponentTeam;
        }
        return createdOpponentTeam;
    }

    /// <summary>
    /// Chooses uniformly among teams whose collection appears in the comma-separated requiredTeams
    /// and whose id has no entry among the player's collected team shards. When that leaves none,
    /// the shard filter is dropped. The chosen team is copied, given opponentOverall and cached.
    /// </summary>
    internal SCTeam GetOpponentTeamNotMe()
    {
        if (createdOpponentTeam != null)
        {
            return createdOpponentTeam;
        }

        SCDataTypes.Team[] allTeams = SCData.team.ToArray();

        var possibleTeams = allTeams.Where(r => requiredTeams.Split(',').Contains(r.collection) && !SCMainData.file.progressData.teamShardProgress.shardsCollected.Exists(s => s.teamID == r.id));
        if (possibleTeams.Count() == 0)
        {
            possibleTeams = allTeams.Where(r => requiredTeams.Split(',').Contains(r.collection));
        }

        List<SCDataTypes.Team> teams = possibleTeams.ToList();

        SCDataTypes.Team chosenTeam = teams[Random.Range(0, teams.Count)];

        SCDataTypes.Team baseTeam = SCData.team[chosenTeam.id];
        createdOpponentTeam = new SCTeam(baseTeam);
        createdOpponentTeam.overallRating = opponentOverall;
        return createdOpponentTeam;
    }

    /// <summary>
    /// True only when an id is set and it names a known team.
    /// </summary>
    internal bool IsOverridingMyTeam()
    {
        return !string.IsNullOrEmpty(overrideMyTeamID) && SCData.team[overrideMyTeamID] != null;
    }






    public bool IsUsingTeamCollection()
    {
        return overrideTeamCollection;
    }

    /// <summary>
    /// Each reqStar entry is read as a key and a value split by ';'. The key picks a star
    /// requirement, and every '@' in its description is replaced by the value. For example,
    /// "runs;50" with the description "Score @ runs" yields "Score 50 runs". The index and the ';'
    /// must be present, or the array access throws.
    /// </summary>
    public string GetStarRequirements(int starIndex)
    {
        string[] spl = reqStar[starIndex].Split(';');
        var req = SCData.starRequirements[spl[0]];
        return req.description.Replace("@", spl[1]);
    }

    #region === DATA STRUCTURE =========================================================================================

    /// <summary>
    /// Runtime cache shared by the opponent methods; NonSerialized keeps it out of saved data.
    /// </summary>
    [NonSerialized]
    public SCTeam createdOpponentTeam;

    public string id;
    public string matchTitle;
    public string subtitle;
    public string seriesID;
    public int maxCricketers;

    public int reqLevel;
    public int reqBatters = 0;
    public int reqBowlers = 0;
    public int reqKeepers = 0;
    public string reqNationality;
    public int reqNationalityCount = 0;
    public int reqCricketerLevel = 0;
    public int reqCricketerLevelCount = 0;

    public int[] reqSpecificCricketers;
    public int reqCricketersBronzeRare;
    public int reqCricketersBronze;
    public int reqCricketersSilverRare;
    public int reqCricketersSilver;
    public int reqCricketersGoldRare;
    public int reqCricketersGold;
    public int reqCricketersAllstar;
    public int reqCricketersLegendary;
    
    public string rewardPack;
    public int costEnergy;
    public int rewardXP = 0;
    public int rewardCash = 0;
    public int rewardGold = 0;
    
    public string[] reqStar;
    public int target;
    public int balls;

    public string opponentTeamID;

    public string overrideMyTeamID = null;

    public bool isPlayerBatting;

    public string requiredTeams;

    public bool overrideTeamCollection = false;
    public int opponentOverall = 0;
    public eMatchType matchType = eMatchType.aITargetChase;


    /// <summary>
    /// Caches for GetRewards and GetCriteria; null means not yet built.
    /// </summary>
    private List<SCReward> rewards;
    private List<CricketerCriteria> _criteria;
    #endregion

    public SCMatchResult matchResult;

    #region === DEBUG ===================================================================================================
    #endregion

    /// <summary>
    /// Without a title, the opponent's name is used, which resolves and caches the opponent team.
    /// </summary>
    internal string GetMatchTitle()
    {
        if (string.IsNullOrEmpty(matchTitle))
        {
            return GetOpponentTeam().GetName();
        }
        return matchTitle;
    }
}
