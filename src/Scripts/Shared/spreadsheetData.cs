/*
 * Keeps two fixed tables of rows in code: team collections with nine rows and star requirements
 * with seven rows. Each table is wrapped in a sheet class that offers lookup by position, exact id
 * match, fixed-name property or random pick, plus non-generic enumeration. Each sheet starts with
 * an array of null slots of the final size. Init swaps in the filled array, so it must run before
 * any lookup that reads a row's fields. Match only adds constructors to SCMatchData and copies its
 * arguments into fields of the same name.
 */
using System;
using UnityEngine;

namespace SCDataTypes
{

    /// <summary>
    /// One row of the team-collection table. The fields are public and mutable, and the sheet
    /// returns these same instances, so changing a field here changes what later lookups return.
    /// </summary>
    public class TeamCollections
    {
        public string id;
        public string name;
        public int index;
        public int reward;
        public string logo;

        /// <summary>
        /// Leaves every field at its default: null strings and zero numbers.
        /// </summary>
        public TeamCollections() { }
       
        public TeamCollections( string id, string name, int index, int reward, string logo )
        {
            this.id = id;
            this.name = name;
            this.index = index;
            this.reward = reward;
            this.logo = logo;
        }
    }

    /// <summary>
    /// Length is nine both before and after Init, but each slot is null until Init runs. The string
    /// indexer and ContainsKey read each row's id, so they need Init first. The other accessors
    /// return null rows until then.
    /// </summary>
    public class SheetTeamCollections : System.Collections.IEnumerable
    {       
        private class SheetEnumerator : System.Collections.IEnumerator
        {
            private SheetTeamCollections t;
            /// <summary>
            /// Starts one before the first row, so the first MoveNext lands on index 0. Current is
            /// meaningful only after MoveNext has returned true.
            /// </summary>
            private int idx = -1;
            
            public SheetEnumerator( SheetTeamCollections t )
            {
                this.t = t;
            }
            
            /// <summary>
            /// Advances while a next row exists. With nine rows, calls one to nine return true at
            /// indices 0 to 8, and the tenth returns false with idx left at 8. The bound is read
            /// from the owner's current array on each call.
            /// </summary>
            public bool MoveNext()
            {
                if( idx < t._rows.Length - 1 )
                {
                    idx++;
                    return true;
                }
            
                return false; 
            }

            /// <summary>
            /// Rewinds to before the first row, so the same enumerator can walk the table again.
            /// </summary>
            public void Reset()
            {
                idx = -1;
            }

            public object Current
            {
                get { return t._rows[idx]; }
            }
        }
        
        /// <summary>
        /// Builds fresh row objects each time it runs, so references taken before a repeat call
        /// keep pointing at the old rows.
        /// </summary>
        public void Init()
        {
			// Row order matters: the fixed-name properties below read positions 0 to 8, so
			// inserting or reordering rows here shifts what they return.
			_rows = new TeamCollections[9] {
                new TeamCollections ( "Tri15", "Intro Series 2015", 0, 1222, "tri15" ),
                new TeamCollections ( "WC15", "World Championship 2015", 110, 7200, "wc15" ),
                new TeamCollections ( "Asia15", "Asia Cup 2015", 120, 1200, "asia15" ),
                new TeamCollections ( "IPL15", "Premier League 15", 130, 8000, "ipl15" ),
                new TeamCollections ( "BBL16", "Bash 2016", 210, 1600, "bbl16" ),
                new TeamCollections ( "WoBL16", "Bash W 2016", 230, 1600, "wobl16" ),
                new TeamCollections ( "IPL16", "Premier League 16", 270, 1200, "ipl16" ),
                new TeamCollections ( "WC19", "World Championship 2019", 310, 15000, "wc19" ),
                new TeamCollections ( "Legends99", "Legends of '99", 1010, 1200, "legends99" ),
			};
        }
        
        /// <summary>
        /// Each call makes a new enumerator with its own position, so nested or repeated foreach
        /// loops do not interfere.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return new SheetEnumerator( this );
        }

        public int Length
        {
            get 
            {
                return _rows.Length;
            }
        }

        public TeamCollections this[int index]
        {
            get 
            {   
                // There is no extra bounds check: an index below 0, or equal to or above Length,
                // throws IndexOutOfRangeException from the array.
                return _rows[ index ];
            }
        }

        public TeamCollections this[string id]
        {
            // Linear scan that returns the first row whose id matches. String equality is ordinal
            // and case-sensitive, so "Tri15" finds row 0, while its logo value "tri15" finds
            // nothing and yields null.
            get 
            {
                for( int i = 0; i < _rows.Length; ++i )
                {
                    if( _rows[i].id == id )
                        return _rows[i];
                }
                
                return null;
            }
        }

        /// <summary>
        /// Uses the same scan as the string indexer, so ContainsKey(k) is true exactly when this[k]
        /// returns a row.
        /// </summary>
        public bool ContainsKey( string key )
        {
            for( int i = 0; i < _rows.Length; ++i )
            {
                if( _rows[i].id == key )
                    return true;
            }
            
            return false;
        }
        
        public TeamCollections[] ToArray()
        {
            // Returns the internal array itself, not a copy, so writing to its slots replaces the
            // rows seen by every accessor.
            return _rows;
        }

        public TeamCollections Random()
        {
            // The integer form of UnityEngine.Random.Range excludes its upper bound, so the index
            // runs from 0 to Length - 1.
            return _rows[ UnityEngine.Random.Range( 0, _rows.Length ) ];
        }

        /// <summary>
        /// Fixed-position shortcuts tied to the row order set in Init; they do no id check.
        /// </summary>
        public TeamCollections tri15 { get { return _rows[0]; } }
        public TeamCollections wC15 { get { return _rows[1]; } }
        public TeamCollections asia15 { get { return _rows[2]; } }
        public TeamCollections iPL15 { get { return _rows[3]; } }
        public TeamCollections bBL16 { get { return _rows[4]; } }
        public TeamCollections woBL16 { get { return _rows[5]; } }
        public TeamCollections iPL16 { get { return _rows[6]; } }
        public TeamCollections wC19 { get { return _rows[7]; } }
        public TeamCollections legends99 { get { return _rows[8]; } }


        public System.DateTime updated = new System.DateTime ( 2020, 5, 5, 9, 33, 14 );
        /// <summary>
        /// Column headers, in the same order as the parameters of the row constructor.
        /// </summary>
        public readonly string[] labels = new string[] { "id", "string name", "int index", "int reward", "string logo" };
        /// <summary>
        /// Sized to match Init's row count, so Length is the same before and after Init.
        /// </summary>
        private TeamCollections[] _rows = new TeamCollections[9];
    }

    public class StarRequirements
    {
        public string id;
        public string description;

        public StarRequirements() { }
       
        public StarRequirements( string id, string description )
        {
            this.id = id;
            this.description = description;
        }
    }

    /// <summary>
    /// Follows the same sheet pattern as the team-collection table, over seven rows. The Init-first
    /// rule, shared row objects and shared array all apply here too.
    /// </summary>
    public class SheetStarRequirements : System.Collections.IEnumerable
    {       
        private class SheetEnumerator : System.Collections.IEnumerator
        {
            private SheetStarRequirements t;
            /// <summary>
            /// Starts before row 0; with seven rows, the eighth MoveNext returns false.
            /// </summary>
            private int idx = -1;
            
            public SheetEnumerator( SheetStarRequirements t )
            {
                this.t = t;
            }
            
            public bool MoveNext()
            {
                if( idx < t._rows.Length - 1 )
                {
                    idx++;
                    return true;
                }
            
                return false; 
            }

            public void Reset()
            {
                idx = -1;
            }

            public object Current
            {
                get { return t._rows[idx]; }
            }
        }
        
        /// <summary>
        /// Row order fixes the positions that the properties from wickets to boundariesInRow read,
        /// 0 to 6.
        /// </summary>
        public void Init()
        {
			_rows = new StarRequirements[7] {
                new StarRequirements ( "wickets", "Win with @ wickets" ),
                new StarRequirements ( "balls", "@ balls to spare" ),
                new StarRequirements ( "team", "Win with @" ),
                new StarRequirements ( "ovr", "Win with @ OVR" ),
                new StarRequirements ( "sixes", "Hit @ sixes" ),
                new StarRequirements ( "fours", "Hit @ fours" ),
                new StarRequirements ( "boundariesInRow", "Hit @ boundaries in a row" ),
			};
        }
        
        public System.Collections.IEnumerator GetEnumerator()
        {
            return new SheetEnumerator( this );
        }

        public int Length
        {
            get 
            {
                return _rows.Length;
            }
        }

        public StarRequirements this[int index]
        {
            get 
            {   
                return _rows[ index ];
            }
        }

        public StarRequirements this[string id]
        {
            get 
            {
                // Exact, case-sensitive match on id. For example, "boundariesInRow" returns row 6,
                // while "boundariesinrow" returns null.
                for( int i = 0; i < _rows.Length; ++i )
                {
                    if( _rows[i].id == id )
                        return _rows[i];
                }
                
                return null;
            }
        }

        public bool ContainsKey( string key )
        {
            for( int i = 0; i < _rows.Length; ++i )
            {
                if( _rows[i].id == key )
                    return true;
            }
            
            return false;
        }
        
        public StarRequirements[] ToArray()
        {
            // Returns the live array, so writing to its slots changes every later lookup.
            return _rows;
        }

        public StarRequirements Random()
        {
            // With seven rows the index is drawn from 0 to 6, as Range's upper bound is exclusive.
            return _rows[ UnityEngine.Random.Range( 0, _rows.Length ) ];
        }

        /// <summary>
        /// Shortcuts that depend on Init's row order rather than matching ids.
        /// </summary>
        public StarRequirements wickets { get { return _rows[0]; } }
        public StarRequirements balls { get { return _rows[1]; } }
        public StarRequirements team { get { return _rows[2]; } }
        public StarRequirements ovr { get { return _rows[3]; } }
        public StarRequirements sixes { get { return _rows[4]; } }
        public StarRequirements fours { get { return _rows[5]; } }
        public StarRequirements boundariesInRow { get { return _rows[6]; } }


        public System.DateTime updated = new System.DateTime ( 2020, 5, 5, 9, 33, 15 );
        public readonly string[] labels = new string[] { "id", "description" };
        /// <summary>
        /// Holds seven null slots until Init replaces it.
        /// </summary>
        private StarRequirements[] _rows = new StarRequirements[7];
    }

    /// <summary>
    /// Declares no fields of its own; every name assigned in the constructor below belongs to
    /// SCMatchData.
    /// </summary>
    public class Match : SCMatchData {

        /// <summary>
        /// Leaves fields as SCMatchData initialises them.
        /// </summary>
        public Match () { }

        /// <summary>
        /// Copies each argument into the inherited field of the same name without checks. The two
        /// array arguments are stored by reference, so later edits the caller makes to them show
        /// through this match.
        /// </summary>
        public Match ( string id, string seriesID, string opponentTeamID, int maxCricketers, int reqBatters, int reqBowlers, int reqKeepers, int opponentOverall, string reqNationality, int reqNationalityCount, int reqCricketerLevel, int reqCricketerLevelCount, int[] reqSpecificCricketers, int reqCricketersBronze, int reqCricketersBronzeRare, int reqCricketersSilver, int reqCricketersSilverRare, int reqCricketersGold, int reqCricketersGoldRare, int reqCricketersAllstar, int reqCricketersLegendary, string rewardPack, int rewardXP, int rewardCash, int rewardGold, string[] reqStar, int costEnergy, bool isPlayerBatting, string requiredTeams, int target, int balls, string overrideMyTeamID, bool overrideTeamCollection, string matchTitle, string subtitle, SCMatchData.eOnlineType onlineType, SCMatchData.eMatchType matchType, int reqLevel ) {
            this.id = id;
            this.seriesID = seriesID;
            this.opponentTeamID = opponentTeamID;
            this.maxCricketers = maxCricketers;
            this.reqBatters = reqBatters;
            this.reqBowlers = reqBowlers;
            this.reqKeepers = reqKeepers;
            this.opponentOverall = opponentOverall;
            this.reqNationality = reqNationality;
            this.reqNationalityCount = reqNationalityCount;
            this.reqCricketerLevel = reqCricketerLevel;
            this.reqCricketerLevelCount = reqCricketerLevelCount;
            this.reqSpecificCricketers = reqSpecificCricketers;
            this.reqCricketersBronze = reqCricketersBronze;
            this.reqCricketersBronzeRare = reqCricketersBronzeRare;
            this.reqCricketersSilver = reqCricketersSilver;
            this.reqCricketersSilverRare = reqCricketersSilverRare;
            this.reqCricketersGold = reqCricketersGold;
            this.reqCricketersGoldRare = reqCricketersGoldRare;
            this.reqCricketersAllstar = reqCricketersAllstar;
            this.reqCricketersLegendary = reqCricketersLegendary;
            this.rewardPack = rewardPack;
            this.rewardXP = rewardXP;
            this.rewardCash = rewardCash;
            this.rewardGold = rewardGold;
            this.reqStar = reqStar;
            this.costEnergy = costEnergy;
            this.isPlayerBatting = isPlayerBatting;
            this.requiredTeams = requiredTeams;
            this.target = target;
            this.balls = balls;
            this.overrideMyTeamID = overrideMyTeamID;
            this.overrideTeamCollection = overrideTeamCollection;
            this.matchTitle = matchTitle;
            this.subtitle = subtitle;
            this.onlineType = onlineType;
            this.matchType = matchType;
            this.reqLevel = reqLevel; }
    }

}
