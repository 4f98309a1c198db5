/*
 * Holds the match definitions as 23 rows built in code: a tutorial, the series matches, a run of
 * quick matches and one random match. Unlike most of the other sheets, it implements the generic
 * IEnumerable<Match>, so foreach yields Match without a cast. Readers reach the rows by position,
 * id, named property, Random or enumeration, all over one private array that Init fills; before
 * Init each slot is null. The labels array gives each constructor argument's column name in order,
 * and it is the way to read the long positional rows.
 */
using System.Collections;
using System.Collections.Generic;

namespace SCDataTypes
{
	public class SheetMatch : IEnumerable<Match>
	{
		public void Init()
		{
			// One array and two enum values shared by every row: each row gets the same stars
			// reference, whose entries are a name and a number joined by a semicolon, and every
			// row is offline and an AI target chase.
			string[] stars = new string[] { "wickets;8", "balls;2", "sixes;1" };
			SCMatchData.eOnlineType off = SCMatchData.eOnlineType.offline;
			SCMatchData.eMatchType chase = SCMatchData.eMatchType.aITargetChase;
			// Arguments follow labels by position, 38 per row: for Quickmatch_04, 11 is
			// maxCricketers, 3 is reqBatters, 70 is rewardXP, 350 is rewardCash, true is
			// isPlayerBatting, 30 is target and 18 is balls. The quick matches alternate
			// isPlayerBatting, asking for batters when it is true and bowlers when it is false,
			// while target climbs from 18 to 52 and rewardCash stays five times rewardXP. Only
			// Quickmatch_00 caps maxCricketers at 6, and only Random_01 sets opponentOverall (80)
			// and uses the literal opponent id Random. requiredTeams is one comma-separated
			// string, such as Tri15,WC15.
			_rows = new Match[]
			{
				new Match("tutorial_01", "", "TutorialOppositionTeam", 11, 0, 0, 0, 0, "", 0, 0, 0, new int[0], 0, 0, 0, 0, 0, 0, 0, 0, "", 50, 500, 0, stars, 0, true, "", 12, 6, "TutorialPlayerTeam", false, "Tutorial", "Your first match", off, chase, 0),
				new Match("s010101", "s0101", "Tri15_Australia", 11, 2, 0, 0, 0, "", 0, 0, 0, new int[0], 0, 0, 0, 0, 0, 0, 0, 0, "S010101", 100, 1000, 0, stars, 0, true, "Tri15", 20, 12, "", true, "", "Tri-Series match 1", off, chase, 0),
				new Match("s010102", "s0101", "Tri15_England", 11, 0, 2, 0, 0, "", 0, 0, 0, new int[0], 0, 0, 0, 0, 0, 0, 0, 0, "S010102", 100, 1000, 0, stars, 0, false, "Tri15", 24, 18, "", true, "", "Tri-Series match 2", off, chase, 0),
				new Match("s010103", "s0101", "Tri15_Australia", 11, 3, 0, 1, 0, "", 0, 0, 0, new int[0], 0, 0, 0, 0, 0, 0, 0, 0, "S010103", 150, 1500, 0, stars, 0, true, "Tri15", 30, 18, "", true, "", "Tri-Series final", off, chase, 0),
				new Match("s020101", "s0201", "WC15_UAE", 11, 3, 0, 0, 0, "", 0, 0, 0, new int[0], 0, 0, 0, 0, 0, 0, 0, 0, "S020101", 150, 2000, 0, stars, 0, true, "Tri15,WC15", 36, 24, "", true, "", "World Championship match 1", off, chase, 0),
				new Match("s020102", "s0201", "WC15_Bangladesh", 11, 0, 3, 0, 0, "", 0, 0, 0, new int[0], 0, 0, 0, 0, 0, 0, 0, 0, "", 150, 2000, 5, stars, 0, false, "Tri15,WC15", 36, 24, "", true, "", "World Championship match 2", off, chase, 0),
				new Match("Quickmatch_00", "", "WC15_Zimbabwe", 6, 2, 0, 0, 0, "", 0, 0, 0, new int[0], 0, 0, 0, 0, 0, 0, 0, 0, "", 50, 250, 0, stars, 0, true, "", 18, 12, "", false, "", "Quickmatch", off, chase, 0),
				new Match("Quickmatch_01", "", "WC15_Ireland", 11, 0, 2, 0, 0, "", 0, 0, 0, new int[0], 0, 0, 0, 0, 0, 0, 0, 0, "", 50, 250, 0, stars, 0, false, "", 20, 12, "", false, "", "Quickmatch", off, chase, 0),
				new Match("Quickmatch_02", "", "WC15_Scotland", 11, 2, 0, 0, 0, "", 0, 0, 0, new int[0], 0, 0, 0, 0, 0, 0, 0, 0, "", 60, 300, 0, stars, 0, true, "", 24, 18, "", false, "", "Quickmatch", off, chase, 0),
				new Match("Quickmatch_03", "", "WC15_Afghanistan", 11, 0, 2, 0, 0, "", 0, 0, 0, new int[0], 0, 0, 0, 0, 0, 0, 0, 0, "", 60, 300, 0, stars, 0, false, "", 26, 18, "", false, "", "Quickmatch", off, chase, 0),
				new Match("Quickmatch_04", "", "WC15_Bangladesh", 11, 3, 0, 0, 0, "", 0, 0, 0, new int[0], 0, 0, 0, 0, 0, 0, 0, 0, "", 70, 350, 0, stars, 0, true, "", 30, 18, "", false, "", "Quickmatch", off, chase, 0),
				new Match("Quickmatch_05", "", "WC15_WestIndies", 11, 0, 3, 0, 0, "", 0, 0, 0, new int[0], 0, 0, 0, 0, 0, 0, 0, 0, "", 70, 350, 1, stars, 0, false, "", 32, 18, "", false, "", "Quickmatch", off, chase, 0),
				new Match("Quickmatch_06", "", "WC15_NewZealand", 11, 3, 0, 0, 0, "", 0, 0, 0, new int[0], 0, 0, 0, 0, 0, 0, 0, 0, "", 80, 400, 0, stars, 0, true, "", 34, 18, "", false, "", "Quickmatch", off, chase, 0),
				new Match("Quickmatch_07", "", "WC15_SouthAfrica", 11, 0, 3, 0, 0, "", 0, 0, 0, new int[0], 0, 0, 0, 0, 0, 0, 0, 0, "", 80, 400, 1, stars, 0, false, "", 36, 18, "", false, "", "Quickmatch", off, chase, 0),
				new Match("Quickmatch_08", "", "WC15_SriLanka", 11, 3, 0, 0, 0, "", 0, 0, 0, new int[0], 0, 0, 0, 0, 0, 0, 0, 0, "", 90, 450, 0, stars, 0, true, "", 38, 18, "", false, "", "Quickmatch", off, chase, 0),
				new Match("Quickmatch_09", "", "WC15_Pakistan", 11, 0, 3, 0, 0, "", 0, 0, 0, new int[0], 0, 0, 0, 0, 0, 0, 0, 0, "", 90, 450, 0, stars, 0, false, "", 40, 18, "", false, "", "Quickmatch", off, chase, 0),
				new Match("Quickmatch_10", "", "WC15_England", 11, 3, 0, 0, 0, "", 0, 0, 0, new int[0], 0, 0, 0, 0, 0, 0, 0, 0, "", 100, 500, 0, stars, 0, true, "", 42, 18, "", false, "", "Quickmatch", off, chase, 0),
				new Match("Quickmatch_11", "", "WC15_Australia", 11, 0, 3, 0, 0, "", 0, 0, 0, new int[0], 0, 0, 0, 0, 0, 0, 0, 0, "", 100, 500, 1, stars, 0, false, "", 44, 24, "", false, "", "Quickmatch", off, chase, 0),
				new Match("Quickmatch_12", "", "WC15_India", 11, 3, 0, 0, 0, "", 0, 0, 0, new int[0], 0, 0, 0, 0, 0, 0, 0, 0, "", 110, 550, 0, stars, 0, true, "", 46, 24, "", false, "", "Quickmatch", off, chase, 0),
				new Match("Quickmatch_13", "", "Asia15_Nepal", 11, 0, 3, 0, 0, "", 0, 0, 0, new int[0], 0, 0, 0, 0, 0, 0, 0, 0, "", 110, 550, 0, stars, 0, false, "", 48, 24, "", false, "", "Quickmatch", off, chase, 0),
				new Match("Quickmatch_14", "", "Asia15_Afghanistan", 11, 3, 0, 0, 0, "", 0, 0, 0, new int[0], 0, 0, 0, 0, 0, 0, 0, 0, "", 120, 600, 0, stars, 0, true, "", 50, 24, "", false, "", "Quickmatch", off, chase, 0),
				new Match("Quickmatch_15", "", "Asia15_SriLanka", 11, 0, 3, 0, 0, "", 0, 0, 0, new int[0], 0, 0, 0, 0, 0, 0, 0, 0, "", 120, 600, 1, stars, 0, false, "", 52, 24, "", false, "", "Quickmatch", off, chase, 0),
				new Match("Random_01", "", "Random", 11, 2, 0, 0, 80, "", 0, 0, 0, new int[0], 0, 0, 0, 0, 0, 0, 0, 0, "", 50, 250, 0, stars, 0, true, "", 30, 18, "", false, "", "Random match", off, chase, 0),
			};
		}

		public IEnumerator<Match> GetEnumerator()
		{
			return new SheetEnumerator(this);
		}

		/// <summary>
		/// Non-generic path that IEnumerable requires; it forwards to the generic enumerator, so
		/// both walk the same rows.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public int Length { get { return _rows.Length; } }

		public Match this[int index] { get { return _rows[index]; } }

		public Match this[string id]
		{
			get
			{
				// Linear, case-sensitive scan: "quickmatch_02" finds nothing and yields null,
				// while "Quickmatch_02" finds row 8; with duplicate ids the first row wins.
				for (int i = 0; i < _rows.Length; i++)
				{
					if (_rows[i].id == id)
					{
						return _rows[i];
					}
				}
				return null;
			}
		}

		public bool ContainsKey(string key)
		{
			return this[key] != null;
		}

		public Match[] ToArray()
		{
			// Returns the backing array, so writing into it alters the sheet for all readers;
			// nothing here copies a row before handing it out.
			return _rows;
		}

		public Match Random()
		{
			// Draws from all 23 rows alike, tutorial and series matches included, because Range's
			// int upper bound is exclusive and the whole length is passed.
			return _rows[UnityEngine.Random.Range(0, _rows.Length)];
		}

		public Match tutorial_01 { get { return _rows[0]; } }
		public Match s010101 { get { return _rows[1]; } }
		public Match s010102 { get { return _rows[2]; } }
		public Match s010103 { get { return _rows[3]; } }
		public Match s020101 { get { return _rows[4]; } }
		public Match s020102 { get { return _rows[5]; } }
		/// <summary>
		/// Property names lower-case only the first letter of the id (quickmatch_00 for
		/// Quickmatch_00) and map to fixed indexes, so inserting a row in Init shifts every later
		/// property.
		/// </summary>
		public Match quickmatch_00 { get { return _rows[6]; } }
		public Match quickmatch_01 { get { return _rows[7]; } }
		public Match quickmatch_02 { get { return _rows[8]; } }
		public Match quickmatch_03 { get { return _rows[9]; } }
		public Match quickmatch_04 { get { return _rows[10]; } }
		public Match quickmatch_05 { get { return _rows[11]; } }
		public Match quickmatch_06 { get { return _rows[12]; } }
		public Match quickmatch_07 { get { return _rows[13]; } }
		public Match quickmatch_08 { get { return _rows[14]; } }
		public Match quickmatch_09 { get { return _rows[15]; } }
		public Match quickmatch_10 { get { return _rows[16]; } }
		public Match quickmatch_11 { get { return _rows[17]; } }
		public Match quickmatch_12 { get { return _rows[18]; } }
		public Match quickmatch_13 { get { return _rows[19]; } }
		public Match quickmatch_14 { get { return _rows[20]; } }
		public Match quickmatch_15 { get { return _rows[21]; } }
		public Match random_01 { get { return _rows[22]; } }

		public System.DateTime updated = new System.DateTime(2020, 5, 5, 9, 33, 16);
		public readonly string[] labels = new string[] { "id", "string seriesID", "string opponentTeamID", "int maxCricketers", "int reqBatters", "int reqBowlers", "int reqKeepers", "int opponentOverall", "string reqNationality", "int reqNationalityCount", "int reqCricketerLevel", "int reqCricketerLevelCount", "int[] reqSpecificCricketers", "int reqCricketersBronze", "int reqCricketersBronzeRare", "int reqCricketersSilver", "int reqCricketersSilverRare", "int reqCricketersGold", "int reqCricketersGoldRare", "int reqCricketersAllstar", "int reqCricketersLegendary", "string rewardPack", "int rewardXP", "int rewardCash", "int rewardGold", "string[] reqStar", "int costEnergy", "bool isPlayerBatting", "string requiredTeams", "int target", "int balls", "string overrideMyTeamID", "bool overrideTeamCollection", "string matchTitle", "string subtitle", "enum onlineType", "enum matchType", "int reqLevel" };
		/// <summary>
		/// Sized to the row count but holds nulls until Init replaces the whole array.
		/// </summary>
		private Match[] _rows = new Match[23];

		private class SheetEnumerator : IEnumerator<Match>
		{
			private SheetMatch t;
			/// <summary>
			/// Starts one before the first row: MoveNext increments first, so the first call moves
			/// to 0, and it returns false once idx reaches the length, after which Current would
			/// throw.
			/// </summary>
			private int idx = -1;
			public SheetEnumerator(SheetMatch t) { this.t = t; }
			public bool MoveNext() { return ++idx < t._rows.Length; }
			public void Reset() { idx = -1; }
			/// <summary>
			/// Reads t._rows on every call, so running Init during enumeration switches the rest of
			/// the walk to the new array.
			/// </summary>
			public Match Current { get { return t._rows[idx]; } }
			object IEnumerator.Current { get { return Current; } }
			/// <summary>
			/// Holds no resources, so disposing it after foreach has nothing to release.
			/// </summary>
			public void Dispose() { }
		}
	}
}
