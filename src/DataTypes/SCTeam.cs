/*
 * Describes a team's names, kit, logo, player ids and ratings. Kit colours, pattern and logo are
 * resolved from indexes on first use and cached, and SetColors and SetPattern clear the cache they
 * affect. The rating comes from overallRating scaled toward maxRating by level. When overallRating
 * is 0, it comes from averaging the players' ratings instead.
 */
using System.Collections.Generic;

[System.Serializable]
public class SCTeam
{
    #region === PUBLIC METHODS ==========================================================================================
    internal string GetName()
    {
        return name1 + " " + name2;
    }

    /// <summary>
    /// Builds a new array one longer instead of changing the old one, so any team sharing the
    /// previous array, such as a copy, is not affected.
    /// </summary>
    internal void AddPlayer(int playerID)
    {
        int[] newList = new int[players.Length + 1];
        for (int i = 0; i < players.Length; ++i)
        {
            newList[i] = players[i];
        }
        newList[players.Length] = playerID;
        players = newList;
    }

    internal void SetPattern(int changedPattern)
    {
        pattern = changedPattern;
        _kitPattern = null;
    }
    internal void SetColors(int[] changedColors)
    {
        colors = changedColors;
        _kitColors = null;
    }

    /// <summary>
    /// Integer mean of the batting and bowling averages. For example, batters rated 80 and 70
    /// average 75, a single bowler rated 60 gives 60, and the result is 67. A cricketer passing
    /// both checks counts in both averages.
    /// </summary>
    internal static int GetOvr(int[] players)
    {
        return (GetBattingOvr(players) + GetBowlingOvr(players)) / 2;
    }

    /// <summary>
    /// Players without a batting role are left out; no batters gives 0.
    /// </summary>
    internal static int GetBattingOvr(int[] players)
    {
        int count = 0;
        int value = 0;
        for (int i = 0; i < players.Length; i++)
        {
            Cricketer c = MasterCricketerList.GetCricketer(players[i]);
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

    internal static int GetBowlingOvr(int[] players)
    {
        int count = 0;
        int value = 0;
        for (int i = 0; i < players.Length; i++)
        {
            Cricketer c = MasterCricketerList.GetCricketer(players[i]);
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

    public override string ToString()
    {
        return GetName() + " : " + GetOvr(players) + " : " + id;
    }

    /// <summary>
    /// Moves linearly from overallRating at level 0 to maxRating at level 13, rounding down. For
    /// example, overall 70, max 83 and level 5 give 70 + floor(13 × 5/13) = 75.
    /// </summary>
    public int GetOvr(int upgradeLevel)
    {
        return this.overallRating + UnityEngine.Mathf.FloorToInt((this.maxRating - this.overallRating) * (upgradeLevel / 13f));
    }
    #endregion

    #region === DATA STRUCTURE =========================================================================================
    public string id;
    public string name1 = "";
    public string name2 = "";
    public int[] colors = new int[] { 1, 1, 1 };
    public int pattern = 1001;
    public int logo = 2001;
    public int[] players;
    public int rarity;
    public int overallRating;
    public int maxRating;
    public string collection;
    public string logoTexture;

    private SCDataTypes.KitCustomisationItem[] _kitColors;
    private SCDataTypes.KitCustomisationItem _kitPattern;
    private SCDataTypes.KitCustomisationItem _logo;
    public bool showTeamNameOnKit;
    #endregion
    #region === CONSTRUCTORS ========================================================================================

    public SCTeam()
    {
    players = new int[] { 1, 1, 1 };
    pattern = 1001;
    }

    /// <summary>
    /// Arrays are assigned, not cloned, so the copy shares colors and players with the source until
    /// one of them replaces its array. The cached kit items and showTeamNameOnKit are not copied.
    /// </summary>
    public SCTeam(SCTeam copy)
    {
        this.id = copy.id;
        this.name1 = copy.name1;
        this.name2 = copy.name2;
        this.colors = copy.colors;
        this.pattern = copy.pattern;
        this.logo = copy.logo;
        this.players = copy.players;
        this.rarity = copy.rarity;
        this.logoTexture = copy.logoTexture;
        this.level = copy.level;
        this.maxRating = copy.maxRating;
        this.overallRating = copy.overallRating;
        this.collection = copy.collection;
    }

    /// <summary>
    /// Copies the cricketer list into a new array; id, ratings and collection keep their defaults.
    /// </summary>
    public SCTeam(string n1, string n2, int[] kitColors, int kitPattern, int logo, List<int> cricketers)
    {
        this.name1 = n1;
        this.name2 = n2;
        this.colors = kitColors;
        this.pattern = kitPattern;
        this.logo = logo;
        this.players = new int[cricketers.Count];
        for (int i = 0; i < cricketers.Count; ++i)
        {
            players[i] = cricketers[i];
        }
    }
    #endregion

    public int level;

    #region === PROPERTIES ==================================================================================

    /// <summary>
    /// Always yields at least three entries, and colour slots missing from colors are filled with
    /// black. For example, colors of length 1 gives the looked-up colour followed by two blacks.
    /// </summary>
    public SCDataTypes.KitCustomisationItem[] GetKitColors()
    {
        if (_kitColors == null)
        {
            _kitColors = new SCDataTypes.KitCustomisationItem[UnityEngine.Mathf.Max(colors.Length, 3)];
            for (int i = 0; i < UnityEngine.Mathf.Max(_kitColors.Length, 3); ++i)
            {
                if (colors.Length <= i)
                    _kitColors[i] = SCData.kitCustomisationItem.color_black;
                else
                    _kitColors[i] = SCCustomisationItem.GetKitByUniqueIndex(colors[i]);

            }
        }
        return _kitColors;
    }

    public SCDataTypes.KitCustomisationItem GetKitPattern()
    {
        if (_kitPattern == null)
        {
            _kitPattern = SCCustomisationItem.GetKitByUniqueIndex(pattern);
        }
        return _kitPattern;
    }

    public SCDataTypes.KitCustomisationItem GetLogo()
    {
        if (_logo == null)
        {
            _logo = SCCustomisationItem.GetKitByUniqueIndex(logo);
        }
        return _logo;
    }

    /// <summary>
    /// A non-zero overallRating marks a rated team whose value comes from its level; otherwise the
    /// value is derived from its players.
    /// </summary>
    internal int GetOvr()
    {
        if (this.overallRating != 0)
            return GetOvr(this.level);
        return GetOvr(players);
    }

    #endregion
}
