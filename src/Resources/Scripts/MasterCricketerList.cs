/*
 * Builds and queries a static, shared list of every cricketer. PopulateList fills it once: each
 * SCData.sCCricketer record is flattened into a string array, parsed back into a Cricketer, and
 * then OnPlayerDataLoaded is raised. The static queries all draw from that list. They filter by
 * card type, role, nationality and an exclusion list of ids, pick at random, assemble pack
 * contents, or build an opponent team around a target overall. Instance holds the first component
 * to wake, while the list itself belongs to the class rather than to any instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SCDataTypes;
using System.Linq;

public class MasterCricketerList : MonoBehaviour {

    public delegate void PlayerDataLoaded();
    public static event PlayerDataLoaded OnPlayerDataLoaded;
    public static MasterCricketerList Instance;

    private void Awake()
    {
        if(Instance == null)
        {
            Instance = this;
        }
    }
    /// <summary>
    /// Static, so every component and every caller sees the same list once it is loaded.
    /// </summary>
    public static List<Cricketer> cricketers =                                          new List<Cricketer>();
    public TextAsset dataFile;

    public static int CricketersCount
    {
        get
        {
            // The count is cached on the first non-zero read, so a later change to the list is not
            // reflected; while the list is empty it is recounted on every read.
            if (_cricketerCount == 0) _cricketerCount = MasterCricketerList.cricketers.Count;
            return _cricketerCount;
        }
    }
    private static int _cricketerCount;

    public static bool IsLoaded
    {
        get
        {
            return CricketersCount > 0;
        }
    }

    private string dataText;
    public void PopulateList()
    {
        // Guards against loading twice; a repeat call also skips raising OnPlayerDataLoaded.
        if(cricketers.Count > 0)
        {
            return;
        }

        DataDownloaded(dataFile.text);
	}
    
    private void DataDownloaded(string data)
    {
        dataText = data;
        RepopulateCricketers();
    }

    private void RepopulateCricketers()
    {
        MasterCricketerList.cricketers = new List<Cricketer>();
        string[] dataLines = dataText.Split(new string[] { "\n" }, System.StringSplitOptions.None);
		// The logged number counts lines in the text asset, while the cricketers actually added
		// come from SCData.sCCricketer.
		Debug.Log("Players in database: " + (dataLines.Length - 1));
        for (int i = 0; i < SCData.sCCricketer.Length; i++)
        {
            MasterCricketerList.cricketers.Add(MakeCricketer(SCData.sCCricketer[i]));
        }

		Debug.Log("Done! All players added");
        if(OnPlayerDataLoaded != null)
        {
            OnPlayerDataLoaded();
        }
    }

    public Cricketer MakeCricketer(SCCricketer c)
    {
        // The field order here must match the indices read by MakeCricketer(string[]). The
        // nationality is stored as the name looked up in SCData.nationality, which is what
        // nationality filters later compare against.
        string[] data = new string[] 
        { c.firstname, c.lastname, c.intID.ToString(), c.batHand.ToString(), c.batOverall.ToString(), c.bowling.ToString(), c.bowlOverall.ToString(), c.shirtNo.ToString(), SCData.nationality[c.nationality.ToString()].name, c.preferredName.ToString(), c.keeper.ToString(),
        c.legend.ToString(), c.isFemale.ToString()};

        return MakeCricketer(data);
    }

    public Cricketer MakeCricketer(string[] data)
    {
        string fname = data[0];
        string lName = data[1];
        int playerId = StringToInt(data[2]);
        bool isBatterRightHanded = IsBatterRightHanded(data[3]);
        int batOvr = StringToInt(data[4]);
        bool isBowlerRightHanded = IsBowlerRightHanded(data[5]);
        // The same bowling string supplies both the bowling hand and the bowling type.
        Cricketer.BowlType bowlerType = ConvertBowlerType(data[5]);
        int bowlOvr = StringToInt(data[6]);
        int kitNumber = StringToInt(data[7]);
        string nationality = data[8];
        int preferredName = StringToInt(data[9]);

        bool keeper = ConvertBool(data[10]);
		bool legend = ConvertBool(data[11]);
		bool isFemale = ConvertBool(data[12]);
        return new Cricketer(playerId, fname, lName, kitNumber, preferredName, nationality, batOvr, bowlOvr, keeper, bowlerType, isBowlerRightHanded, isBatterRightHanded, legend, isFemale);
    }


    [Range(0f, 1f)]
    public float debugVal = 0.5f;
    
    /// <summary>
    /// Picks uniformly from every id that passes GetAllCricketersByCriteria, or returns
    /// CricketerID.NONE when none qualify.
    /// </summary>
    internal static int GetRandomCricketerByCriteria(PlayerCardType cardType, List<int> duplicateCheckList, string nationality, bool mustBeKeeper, bool mustBeBatter, bool mustBeBowler)
    {
        List<int> playerList = GetAllCricketersByCriteria(cardType, duplicateCheckList, nationality, mustBeKeeper, mustBeBatter, mustBeBowler);
        if (playerList.Count > 0)
        {
            return playerList[UnityEngine.Random.Range(0, playerList.Count)];
        }
        else
        {
            return CricketerID.NONE;
        }
    }

    internal static List<Cricketer> GetPlayersForPack(SCPack pack)
    {
        List<Cricketer> playersReturn = new List<Cricketer>();
        int gold = pack.playersGold;
        int silver = pack.playersSilver;
        int bronze = pack.playersBronze;
        int goldRare = pack.playersGoldRare;
        int silverRare = pack.playersSilverRare;
        int bronzeRare = pack.playersBronzeRare;
        int allstar = pack.playersAllstar;
        int legendary = pack.playersLegendary;
        int country = pack.playerCountryCount;
        int keepers = pack.keepers;
        int bowlers= pack.bowlers;
        int batters = pack.batters;

        bool dups = pack.allowDuplicates;


        List<Cricketer> pool = new List<Cricketer>();
        pool.AddRange(cricketers);
        List<Cricketer> ordering = new List<Cricketer>();

        // The loop runs once per pack slot, and each pass tries every quota once. So a quota can
        // be filled at most once per pass. ordering gathers every candidate list returned, so a
        // cricketer appears once for each criterion and pass it matched.
        for (int i = 0; i < pack.GetPlayerCount(); i++)
        {
            ordering.AddRange(IfThisThenThat(pool, playersReturn, dups, ref gold, r => r.GetCardType() == SCData.playerCardType.gold));
            ordering.AddRange(IfThisThenThat(pool, playersReturn, dups, ref silver, r => r.GetCardType() == SCData.playerCardType.silver));
            ordering.AddRange(IfThisThenThat(pool, playersReturn, dups, ref bronze, r => r.GetCardType() == SCData.playerCardType.bronze));
            ordering.AddRange(IfThisThenThat(pool, playersReturn, dups, ref goldRare, r => r.GetCardType() == SCData.playerCardType.goldRare));
            ordering.AddRange(IfThisThenThat(pool, playersReturn, dups, ref silverRare, r => r.GetCardType() == SCData.playerCardType.silverRare));
            ordering.AddRange(IfThisThenThat(pool, playersReturn, dups, ref bronzeRare, r => r.GetCardType() == SCData.playerCardType.bronzeRare));
            ordering.AddRange(IfThisThenThat(pool, playersReturn, dups, ref allstar, r => r.GetCardType() == SCData.playerCardType.allstar));
            ordering.AddRange(IfThisThenThat(pool, playersReturn, dups, ref legendary, r => r.GetCardType() == SCData.playerCardType.legendary));
            ordering.AddRange(IfThisThenThat(pool, playersReturn, dups, ref country, r => r.GetInfo(SCCricketerInfo.CricketerInfoType.Nationality) == pack.playerCountry));
            ordering.AddRange(IfThisThenThat(pool, playersReturn, dups, ref keepers, r => r.IsKeeper()));
            ordering.AddRange(IfThisThenThat(pool, playersReturn, dups, ref bowlers, r => r.IsBowler()));
            ordering.AddRange(IfThisThenThat(pool, playersReturn, dups, ref batters, r => r.IsBatter()));
        }

        for (int i = 0; i < pack.specificPlayers.Length; i++)
        {
            // Fixed players are appended after the random picks; List.Find yields null for an id
            // that isn't in the list.
            playersReturn.Add(GetCricketer(pack.specificPlayers[i]));
        }

        if (pack.matchAllInOnePlayer)
        {
            System.Random r = new System.Random();
            // Keeps only cricketers that appeared in more than one candidate list, shuffles them,
            // and takes up to the pack size. playersReturn, including the fixed players, is not
            // used in this branch.
            return ordering.GroupBy(g => g.intID).Where(g => g.Count() > 1).SelectMany(g => g).Distinct().OrderBy(x => r.NextDouble()).Take(pack.GetPlayerCount()).ToList();
        }
        

        return playersReturn;
    }

    /// <summary>
    /// When value is positive, picks one random match from the pool, adds it to list, removes it
    /// from the pool unless duplicates are allowed, and counts value down. It returns every match
    /// found before the removal. When nothing matches, value is left unchanged and the empty result
    /// comes back. When value is zero or less, it returns a new empty list.
    /// </summary>
    public static List<Cricketer> IfThisThenThat(List<Cricketer> pool, List<Cricketer> list, bool allowDups, ref int value, Predicate<Cricketer> thenThat)
    {
        if (value > 0)
        {
            List<Cricketer> result = pool.FindAll(thenThat);
            if (result.Count > 0)
            {
                Cricketer player = result[UnityEngine.Random.Range(0, result.Count)];
                list.Add(player);
                if (!allowDups)
                {
                    pool.Remove(player);
                }
                value--;
            }
            return result;
        }
        return new List<Cricketer>();
    }

    internal static List<Cricketer> GetCricketersForTeamByOverall(int opponentOverall, int count, int batters, int bowlers, int keepers)
    {
		List<Cricketer> list = new List<Cricketer>();
		
		// Candidates must be within plus or minus 2 of the target overall.
		int margin = 2;
		int avgOverall = opponentOverall;

		for (int i = 0; i < count; i++)
		{
			// The target is the midpoint of the opponent's overall and the team's average so far,
			// which pulls each pick back toward the opponent; for example, an opponent at 80 and a
			// team average of 76 give 78.
			int overall = (int)((opponentOverall + avgOverall) / 2f);
			List<Cricketer> possiblePlayers = new List<Cricketer>();
			if(keepers > 0)
			{
				possiblePlayers.AddRange(GetAllCricketersByOverall(overall, margin, false, false, true));
				keepers--;
			}
			else if(bowlers > 0)
			{
				possiblePlayers.AddRange(GetAllCricketersByOverall(overall, margin, false, true, false));
				bowlers--;
			}
			else if (batters > 0)
			{
				possiblePlayers.AddRange(GetAllCricketersByOverall(overall, margin, true, false, false));
				batters--;
			}
			// Falls back to the whole list when no one in the required role is within the margin,
			// or when all role counts are used up.
			if (possiblePlayers.Count == 0)
			{
				possiblePlayers.AddRange(cricketers);
			}

			int ind = UnityEngine.Random.Range(0, possiblePlayers.Count);
			// Re-rolls up to 400 times to avoid a cricketer already chosen; after that, the last
			// roll is added even if it repeats.
			for (int q = 400; list.Contains(possiblePlayers[ind]) && q > 0; ind = UnityEngine.Random.Range(0, possiblePlayers.Count), q--) ;
			list.Add(possiblePlayers[ind]);
			// The running average is truncated to an int before it feeds the next target.
			avgOverall = (int)list.Select(r => r.GetOvr()).Average();
		}
		return list;
    }

	public static List<Cricketer> GetAllCricketersByOverall(int overall, int margin, bool mustBeBatter, bool mustBeBowler, bool mustBeKeeper)
	{
		List<Cricketer> possibleCricketers = new List<Cricketer>();
		for(int i = 0; i < cricketers.Count; i++)
		{
			Cricketer c = cricketers[i];
			// The role flags are combined with OR, so a cricketer qualifies by matching any
			// requested role; with all flags false, nobody qualifies.
			if ((mustBeBatter && c.IsBatter()) || (mustBeBowler && c.IsBowler()) || (mustBeKeeper && c.IsKeeper()))
			{
				if (Mathf.Abs(c.GetOvr() - overall) <= margin)
				{
					possibleCricketers.Add(c);
				}
			}
		}
		return possibleCricketers;
	}

    internal static List<int> GetRandomCricketersByCriteria(int count, PlayerCardType cardType, List<int> duplicateCheckList, string nationality, bool mustBeKeeper, bool mustBeBatter, bool mustBeBowler)
    {
        List<int> allCricketers = GetAllCricketersByCriteria(cardType, duplicateCheckList, nationality, mustBeKeeper, mustBeBatter, mustBeBowler);
        List<int> randomCricketers = new List<int>();
        int maxLoop = 700;
        // Draws without replacement by removing each pick, and stops at count, at an empty pool,
        // or after 700 iterations.
        for (; randomCricketers.Count < count && allCricketers.Count > 0 && maxLoop > 0; maxLoop--)
        {
            int index = UnityEngine.Random.Range(0, allCricketers.Count);
            randomCricketers.Add(allCricketers[index]);
			Debug.Log("Added player: " + GetCricketer(allCricketers[index]).ToString());
			allCricketers.RemoveAt(index);
        }
        // Logged whenever the filtered pool held fewer ids than requested.
        if (randomCricketers.Count < count)
        {
            Debug.LogError("Ran out of loops trying to find a suitable cricketer");
        }
        return randomCricketers;
    }

    public static List<int> GetAllCricketersByCriteria(PlayerCardType cardType, List<int> duplicateCheckList, string nationality, bool mustBeKeeper, bool mustBeBatter, bool mustBeBowler)
    {
        List<int> allPlayers = new List<int>();
        for (int i = 0; i < cricketers.Count; i++)
        {
            if (!duplicateCheckList.Contains(cricketers[i].intID))
            {
                // A null card type means any type; otherwise the card types are compared with ==,
                // whereas GetAllCricketersByCardType compares their ids.
                if (cardType == null || cricketers[i].GetCardType() == cardType)
                {
                    if (mustBeBatter == false || (mustBeBatter && cricketers[i].IsBatter()))
                    {
                        if (mustBeBowler == false || (mustBeBowler && cricketers[i].IsBowler()))
                        {
                            if (mustBeKeeper == false || (mustBeKeeper && cricketers[i].IsKeeper()))
                            {
                                // An empty or null nationality disables the filter; otherwise it
                                // must equal the stored nationality name exactly.
                                if (string.IsNullOrEmpty(nationality) || nationality == cricketers[i].GetInfo(SCCricketerInfo.CricketerInfoType.Nationality))
                                {
                                    allPlayers.Add(cricketers[i].intID);
                                }
                            }
                        }
                    }
                    
                }
            }
        }
        
        return allPlayers;
    }

    internal static int GetRandomCricketer(PlayerCardType cardType, List<int> duplicateCheckList)
    {
        int player = CricketerID.NONE;
        List<int> allCricketers = GetAllCricketersByCardType(cardType);
        // Tries up to 1000 random draws and rejects ids in duplicateCheckList; returns
        // CricketerID.NONE if every draw was rejected.
        for (int i = 0; player == CricketerID.NONE && i < 1000; i++)
        {
            player = allCricketers[UnityEngine.Random.Range(0, allCricketers.Count)];
            if (duplicateCheckList.Contains(player))
            {
                player = CricketerID.NONE;
            }
        }
        return player;
    }


    private static List<int> GetAllCricketersByCardType(PlayerCardType cardType)
    {
        List<int> allPlayers = new List<int>();
        for (int i = 0; i < cricketers.Count; i++)
        {
            if(cardType == null || cricketers[i].GetCardType().id == cardType.id)
            {
                allPlayers.Add(cricketers[i].intID);
            }
            
        }
        return allPlayers;
    }

    /// <summary>
    /// Returns false for null, empty or unparseable text, so a missing flag reads as false.
    /// </summary>
    private bool ConvertBool(string v)
    {
        if(string.IsNullOrEmpty(v))
        {
            return false;
        }
        bool b = false;
        if(bool.TryParse(v, out b))
        {
            return b;
        }
        return false;
    }

    public static Cricketer GetCricketer(int id)
    {
        return cricketers.Find(r => r.intID == id);
    }
    
    public static int StringToInt(string s)
    {
        // Surrounding whitespace is trimmed; text that isn't numeric makes Convert.ToInt32 throw.
        return System.Convert.ToInt32(s.Trim());
    }

    public static Cricketer.BowlType ConvertBowlerType(string s)
    {
        // The first character is the hand and the rest is the type; for example, "Lleg" gives
        // LegSpin. Matching is case-sensitive, and anything unrecognised becomes Medium.
        string type = s.Trim().Substring(1);
        if (type == "fast")
        {
            return Cricketer.BowlType.Fast;
        }
        else if (type == "med")
        {
            return Cricketer.BowlType.Medium;
        }
        else if (type == "off")
        {
            return Cricketer.BowlType.OffSpin;
        }
        else if (type == "leg")
        {
            return Cricketer.BowlType.LegSpin;
        }
        else
        {
            return Cricketer.BowlType.Medium;
        }
    }

    public static bool IsBowlerRightHanded(string s)
    {
        // Only a leading L or l means left-handed; every other first character counts as
        // right-handed.
        if (s.Trim().Substring(0, 1).ToUpper() == "L")
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public static bool IsBatterRightHanded(string s)
    {
        // Same rule as bowling: only a leading L or l means left-handed.
        if (s.Trim().Substring(0, 1).ToUpper() == "L")
        {
            return false;
        }
        else
        {
            return true;
        }
    }
}
