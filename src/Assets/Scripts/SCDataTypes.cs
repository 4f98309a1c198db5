/*
 * Defines fixed game data tables, each a serializable row class paired with a sheet class that
 * owns a private _rows array of those rows. Init fills _rows with hard-coded rows; until Init runs
 * or Unity serialization restores the array, it holds only nulls. Every reader of a sheet reads
 * that one array: the int and string indexers, the named properties, ToArray, Random and the
 * nested enumerator. Row order and array length are therefore rules shared by all of them. String
 * lookups, where a sheet has them, scan linearly and return the first row whose key matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace SCDataTypes {
	/// <summary>
	/// Holds the kit customisation catalogue of 40 rows. Its field initialiser creates the array
	/// full of nulls, and rows arrive only from Init or from Unity serializing the SerializeField,
	/// so read the sheet only after one of those has run.
	/// </summary>
	[System.Serializable]
	public class SheetKitCustomisationItem : IEnumerable {
		/// <summary>
		/// Replaces _rows with a fresh array on each call, so an array taken earlier from ToArray
		/// still holds the old rows.
		/// </summary>
		public void Init() {
			// Rows fall in three index ranges. Colours take 1 to 21, each with a hex colour and no
			// textures. The kit pattern is 1001. Logos take 2001 to 2018, each with an empty
			// colour and one texture name. The declared size must equal the row count, and the
			// named properties below depend on this order.
			_rows = new KitCustomisationItem[40] {
new KitCustomisationItem("color_maroon", 1, "#c33434", "maroon", SCCustomisationItem.eCustomisationType.color, new string[0] { } )
,
new KitCustomisationItem("color_steelblue", 2, "#6d90a3", "steel blue", SCCustomisationItem.eCustomisationType.color, new string[0] { } )
,
new KitCustomisationItem("color_palegreen", 3, "#22c343", "pale green", SCCustomisationItem.eCustomisationType.color, new string[0] { } )
,
new KitCustomisationItem("color_red", 4, "#ff0000", "red", SCCustomisationItem.eCustomisationType.color, new string[0] { } )
,
new KitCustomisationItem("color_pink", 5, "#ff458f", "pink", SCCustomisationItem.eCustomisationType.color, new string[0] { } )
,
new KitCustomisationItem("color_navyblue", 6, "#184fa9", "navy blue", SCCustomisationItem.eCustomisationType.color, new string[0] { } )
,
new KitCustomisationItem("color_lemonyellow", 7, "#eee46b", "lemon yellow", SCCustomisationItem.eCustomisationType.color, new string[0] { } )
,
new KitCustomisationItem("color_aqua", 8, "#08d696", "aqua", SCCustomisationItem.eCustomisationType.color, new string[0] { } )
,
new KitCustomisationItem("color_green", 9, "#46b810", "green", SCCustomisationItem.eCustomisationType.color, new string[0] { } )
,
new KitCustomisationItem("color_purple", 10, "#a24cf7", "purple", SCCustomisationItem.eCustomisationType.color, new string[0] { } )
,
new KitCustomisationItem("color_lightpurple", 11, "#df4af0", "light purple", SCCustomisationItem.eCustomisationType.color, new string[0] { } )
,
new KitCustomisationItem("color_orange", 12, "#ff8700", "orange", SCCustomisationItem.eCustomisationType.color, new string[0] { } )
,
new KitCustomisationItem("color_chromeblue", 13, "#007fc5", "chrome blue", SCCustomisationItem.eCustomisationType.color, new string[0] { } )
,
new KitCustomisationItem("color_darkgrey", 14, "#707070", "dark grey", SCCustomisationItem.eCustomisationType.color, new string[0] { } )
,
new KitCustomisationItem("color_lightgrey", 15, "#c1c1c1", "light grey", SCCustomisationItem.eCustomisationType.color, new string[0] { } )
,
new KitCustomisationItem("color_black", 16, "#000000", "black", SCCustomisationItem.eCustomisationType.color, new string[0] { } )
,
new KitCustomisationItem("color_white", 17, "#FFFFFF", "white", SCCustomisationItem.eCustomisationType.color, new string[0] { } )
,
new KitCustomisationItem("color_sunyellow", 18, "#ffdd00", "sun yellow", SCCustomisationItem.eCustomisationType.color, new string[0] { } )
,
new KitCustomisationItem("color_gold", 19, "#bb8200", "gold", SCCustomisationItem.eCustomisationType.color, new string[0] { } )
,
new KitCustomisationItem("color_skyblue", 20, "#87ceeb", "sky blue", SCCustomisationItem.eCustomisationType.color, new string[0] { } )
,
new KitCustomisationItem("color_turquoise", 21, "#AFEEEE", "turquoise", SCCustomisationItem.eCustomisationType.color, new string[0] { } )
,
new KitCustomisationItem("kit_stripes", 1001, "", "Basic", SCCustomisationItem.eCustomisationType.kitPattern, new string[1] { "kit_hummel" } )
,
new KitCustomisationItem("logo_001", 2001, "", "Logo 1", SCCustomisationItem.eCustomisationType.logoDesign, new string[1] { "teamLogo1" } )
,
new KitCustomisationItem("logo_002", 2002, "", "Logo 2", SCCustomisationItem.eCustomisationType.logoDesign, new string[1] { "teamLogo2" } )
,
new KitCustomisationItem("logo_003", 2003, "", "Logo 3", SCCustomisationItem.eCustomisationType.logoDesign, new string[1] { "teamLogo3" } )
,
new KitCustomisationItem("logo_004", 2004, "", "Logo 4", SCCustomisationItem.eCustomisationType.logoDesign, new string[1] { "teamLogo4" } )
,
new KitCustomisationItem("logo_005", 2005, "", "Logo 5", SCCustomisationItem.eCustomisationType.logoDesign, new string[1] { "teamLogo5" } )
,
new KitCustomisationItem("logo_006", 2006, "", "Logo 6", SCCustomisationItem.eCustomisationType.logoDesign, new string[1] { "teamLogo6" } )
,
new KitCustomisationItem("logo_007", 2007, "", "Logo 7", SCCustomisationItem.eCustomisationType.logoDesign, new string[1] { "teamLogo7" } )
,
new KitCustomisationItem("logo_008", 2008, "", "Logo 8", SCCustomisationItem.eCustomisationType.logoDesign, new string[1] { "teamLogo8" } )
,
new KitCustomisationItem("logo_009", 2009, "", "Logo 9", SCCustomisationItem.eCustomisationType.logoDesign, new string[1] { "teamLogo9" } )
,
new KitCustomisationItem("logo_010", 2010, "", "Logo 10", SCCustomisationItem.eCustomisationType.logoDesign, new string[1] { "teamLogo10" } )
,
new KitCustomisationItem("logo_011", 2011, "", "Logo 11", SCCustomisationItem.eCustomisationType.logoDesign, new string[1] { "teamLogo11" } )
,
new KitCustomisationItem("logo_012", 2012, "", "Logo 12", SCCustomisationItem.eCustomisationType.logoDesign, new string[1] { "teamLogo12" } )
,
new KitCustomisationItem("logo_013", 2013, "", "Logo 13", SCCustomisationItem.eCustomisationType.logoDesign, new string[1] { "teamLogo13" } )
,
new KitCustomisationItem("logo_014", 2014, "", "Logo 14", SCCustomisationItem.eCustomisationType.logoDesign, new string[1] { "teamLogo14" } )
,
new KitCustomisationItem("logo_015", 2015, "", "Logo 15", SCCustomisationItem.eCustomisationType.logoDesign, new string[1] { "teamLogo15" } )
,
new KitCustomisationItem("logo_016", 2016, "", "Logo 16", SCCustomisationItem.eCustomisationType.logoDesign, new string[1] { "teamLogo16" } )
,
new KitCustomisationItem("logo_017", 2017, "", "Logo 17", SCCustomisationItem.eCustomisationType.logoDesign, new string[1] { "teamLogo17" } )
,
new KitCustomisationItem("logo_018", 2018, "", "Logo 18", SCCustomisationItem.eCustomisationType.logoDesign, new string[1] { "teamLogo18" } )
};
		}

		/// <summary>
		/// Each call returns a new enumerator, so separate foreach loops over the sheet do not
		/// share a position.
		/// </summary>
		public IEnumerator GetEnumerator() {
			return new SheetEnumerator(this);
		}

		/// <summary>
		/// Walks _rows by position and reads the sheet's array on every call rather than keeping
		/// its own copy.
		/// </summary>
		private class SheetEnumerator : IEnumerator {
			private SheetKitCustomisationItem t;
			/// <summary>
			/// -1 is the position before the first row, so the first MoveNext lands on index 0.
			/// </summary>
			int idx = -1;
			public SheetEnumerator(SheetKitCustomisationItem t) => this.t = t;
			/// <summary>
			/// Advances only while a row remains. For 40 rows idx goes 0 to 39; the next call
			/// returns false and leaves idx at 39.
			/// </summary>
			public bool MoveNext() {
				if(idx < t._rows.Length - 1) {
					idx++;
					return true;
				} return false;
			}
			public void Reset() => idx = -1;
			/// <summary>
			/// Reading Current before the first MoveNext indexes -1 and throws
			/// IndexOutOfRangeException. After MoveNext has returned false, Current still returns
			/// the last row, because idx is never moved past the end.
			/// </summary>
			public object Current { get { return t._rows[idx]; } }
		}

		public int Length { get { return _rows.Length; } }
		/// <summary>
		/// Index must be in 0 to Length - 1, otherwise the array access throws
		/// IndexOutOfRangeException.
		/// </summary>
		public KitCustomisationItem this[int index] { get { return _rows[index]; } }
		/// <summary>
		/// Compares each id with the key using ordinal string equality and returns the first match,
		/// or null when nothing matches. A null entry in _rows, as before Init, makes the scan
		/// throw NullReferenceException.
		/// </summary>
		public KitCustomisationItem this[string id] { get { for(int i = 0; i < _rows.Length; i++) { if(_rows[i].id == id) { return _rows[i]; } } return null; } }
		/// <summary>
		/// Runs the same scan as the string indexer and reports only whether a match exists.
		/// </summary>
		public bool ContainsKey(string key) { for(int i = 0; i < _rows.Length; i++) { if(_rows[i].id == key) { return true; } } return false; }

		/// <summary>
		/// Returns the live array, not a copy, so writing into it changes what every accessor of
		/// this sheet returns.
		/// </summary>
		public KitCustomisationItem[] ToArray() {
			return _rows;
		}

		/// <summary>
		/// The int overload of UnityEngine.Random.Range excludes its upper bound. The index
		/// therefore lands in 0 to Length - 1, with each row equally likely.
		/// </summary>
		public KitCustomisationItem Random() {
			return _rows[UnityEngine.Random.Range(0, _rows.Length)];
		}


		public System.DateTime updated = new System.DateTime(2020, 5, 5, 9, 33, 7);
		/// <summary>
		/// Column headers, one per KitCustomisationItem constructor argument and in the same order.
		/// </summary>
		public readonly string[] labels = new string[] { "id", "int index", "string color", "string name", "enum customisationType", "string[] textures" };
		[SerializeField] private KitCustomisationItem[] _rows = new KitCustomisationItem[40];
		/// <summary>
		/// Each named property returns a fixed position, e.g. color_maroon is _rows[0] and logo_018
		/// is _rows[39]. The names match the ids only while Init keeps its row order.
		/// </summary>
		public KitCustomisationItem color_maroon { get { return _rows[0]; } }
		public KitCustomisationItem color_steelblue { get { return _rows[1]; } }
		public KitCustomisationItem color_palegreen { get { return _rows[2]; } }
		public KitCustomisationItem color_red { get { return _rows[3]; } }
		public KitCustomisationItem color_pink { get { return _rows[4]; } }
		public KitCustomisationItem color_navyblue { get { return _rows[5]; } }
		public KitCustomisationItem color_lemonyellow { get { return _rows[6]; } }
		public KitCustomisationItem color_aqua { get { return _rows[7]; } }
		public KitCustomisationItem color_green { get { return _rows[8]; } }
		public KitCustomisationItem color_purple { get { return _rows[9]; } }
		public KitCustomisationItem color_lightpurple { get { return _rows[10]; } }
		public KitCustomisationItem color_orange { get { return _rows[11]; } }
		public KitCustomisationItem color_chromeblue { get { return _rows[12]; } }
		public KitCustomisationItem color_darkgrey { get { return _rows[13]; } }
		public KitCustomisationItem color_lightgrey { get { return _rows[14]; } }
		public KitCustomisationItem color_black { get { return _rows[15]; } }
		public KitCustomisationItem color_white { get { return _rows[16]; } }
		public KitCustomisationItem color_sunyellow { get { return _rows[17]; } }
		public KitCustomisationItem color_gold { get { return _rows[18]; } }
		public KitCustomisationItem color_skyblue { get { return _rows[19]; } }
		public KitCustomisationItem color_turquoise { get { return _rows[20]; } }
		/// <summary>
		/// kit_stripes is _rows[21], the single row between the 21 colours and the logos. Inserting
		/// a colour shifts it and every logo property.
		/// </summary>
		public KitCustomisationItem kit_stripes { get { return _rows[21]; } }
		public KitCustomisationItem logo_001 { get { return _rows[22]; } }
		public KitCustomisationItem logo_002 { get { return _rows[23]; } }
		public KitCustomisationItem logo_003 { get { return _rows[24]; } }
		public KitCustomisationItem logo_004 { get { return _rows[25]; } }
		public KitCustomisationItem logo_005 { get { return _rows[26]; } }
		public KitCustomisationItem logo_006 { get { return _rows[27]; } }
		public KitCustomisationItem logo_007 { get { return _rows[28]; } }
		public KitCustomisationItem logo_008 { get { return _rows[29]; } }
		public KitCustomisationItem logo_009 { get { return _rows[30]; } }
		public KitCustomisationItem logo_010 { get { return _rows[31]; } }
		public KitCustomisationItem logo_011 { get { return _rows[32]; } }
		public KitCustomisationItem logo_012 { get { return _rows[33]; } }
		public KitCustomisationItem logo_013 { get { return _rows[34]; } }
		public KitCustomisationItem logo_014 { get { return _rows[35]; } }
		public KitCustomisationItem logo_015 { get { return _rows[36]; } }
		public KitCustomisationItem logo_016 { get { return _rows[37]; } }
		public KitCustomisationItem logo_017 { get { return _rows[38]; } }
		public KitCustomisationItem logo_018 { get { return _rows[39]; } }
	}

	/// <summary>
	/// One name entry. isSubtitle marks which of the two groups in SheetNames.Init the row belongs
	/// to.
	/// </summary>
	[System.Serializable]
	public class Names {
		public Names() { }
		public Names(string id, bool isSubtitle) {
			this.id = id;
			this.isSubtitle = isSubtitle;
		}
		public string id;
		public bool isSubtitle;
	}
	/// <summary>
	/// Holds 34 name rows with the same access pattern as the kit sheet: rows 0 to 17 have
	/// isSubtitle false and rows 18 to 33 have it true.
	/// </summary>
	[System.Serializable]
	public class SheetNames : IEnumerable {
		public void Init() {
			// "Power" appears twice, at index 0 with isSubtitle false and at index 32 with true.
			// The string indexer and ContainsKey stop at the first, so only power01 or the int
			// indexer reaches the second.
			_rows = new Names[34] {
new Names("Power", false)
,
new Names("Speed", false)
,
new Names("Charging", false)
,
new Names("Waffle", false)
,
new Names("Cheese", false)
,
new Names("Monkey", false)
,
new Names("Insane", false)
,
new Names("LOL", false)
,
new Names("Speedy", false)
,
new Names("Happy", false)
,
new Names("Sad", false)
,
new Names("Crazy", false)
,
new Names("Wonderful", false)
,
new Names("Jittery", false)
,
new Names("ROFL", false)
,
new Names("Winged", false)
,
new Names("Breezy", false)
,
new Names("Cheerful", false)
,
new Names("Kings", true)
,
new Names("Knights", true)
,
new Names("Challengers", true)
,
new Names("Chargers", true)
,
new Names("Cobras", true)
,
new Names("Lakers", true)
,
new Names("Warriors", true)
,
new Names("Pacers", true)
,
new Names("Speedsters", true)
,
new Names("Storm", true)
,
new Names("Raiders", true)
,
new Names("Tigers", true)
,
new Names("Lions", true)
,
new Names("Stealth", true)
,
new Names("Power", true)
,
new Names("Glory", true)
};
		}

		public IEnumerator GetEnumerator() {
			return new SheetEnumerator(this);
		}

		/// <summary>
		/// Same position walk as the kit sheet's enumerator: it starts at -1, stops after index 33,
		/// and keeps returning the last row from Current once exhausted.
		/// </summary>
		private class SheetEnumerator : IEnumerator {
			private SheetNames t;
			int idx = -1;
			public SheetEnumerator(SheetNames t) => this.t = t;
			public bool MoveNext() {
				if(idx < t._rows.Length - 1) {
					idx++;
					return true;
				} return false;
			}
			public void Reset() => idx = -1;
			public object Current { get { return t._rows[idx]; } }
		}

		public int Length { get { return _rows.Length; } }
		public Names this[int index] { get { return _rows[index]; } }
		/// <summary>
		/// Returns the first match only, so this["Power"] yields row 0, never row 32.
		/// </summary>
		public Names this[string id] { get { for(int i = 0; i < _rows.Length; i++) { if(_rows[i].id == id) { return _rows[i]; } } return null; } }
		public bool ContainsKey(string key) { for(int i = 0; i < _rows.Length; i++) { if(_rows[i].id == key) { return true; } } return false; }

		public Names[] ToArray() {
			return _rows;
		}

		public Names Random() {
			return _rows[UnityEngine.Random.Range(0, _rows.Length)];
		}


		public System.DateTime updated = new System.DateTime(2020, 5, 5, 9, 33, 8);
		public readonly string[] labels = new string[] { "string id", "bool isSubtitle" };
		/// <summary>
		/// Field initialiser leaves 34 null slots until Init or serialization fills them.
		/// </summary>
		[SerializeField] private Names[] _rows = new Names[34];
		public Names power { get { return _rows[0]; } }
		public Names speed { get { return _rows[1]; } }
		public Names charging { get { return _rows[2]; } }
		public Names waffle { get { return _rows[3]; } }
		public Names cheese { get { return _rows[4]; } }
		public Names monkey { get { return _rows[5]; } }
		public Names insane { get { return _rows[6]; } }
		/// <summary>
		/// Property names lower the first letter of each id, which gives lOL and rOFL for the ids
		/// LOL and ROFL.
		/// </summary>
		public Names lOL { get { return _rows[7]; } }
		public Names speedy { get { return _rows[8]; } }
		public Names happy { get { return _rows[9]; } }
		public Names sad { get { return _rows[10]; } }
		public Names crazy { get { return _rows[11]; } }
		public Names wonderful { get { return _rows[12]; } }
		public Names jittery { get { return _rows[13]; } }
		public Names rOFL { get { return _rows[14]; } }
		public Names winged { get { return _rows[15]; } }
		public Names breezy { get { return _rows[16]; } }
		public Names cheerful { get { return _rows[17]; } }
		public Names kings { get { return _rows[18]; } }
		public Names knights { get { return _rows[19]; } }
		public Names challengers { get { return _rows[20]; } }
		public Names chargers { get { return _rows[21]; } }
		public Names cobras { get { return _rows[22]; } }
		public Names lakers { get { return _rows[23]; } }
		public Names warriors { get { return _rows[24]; } }
		public Names pacers { get { return _rows[25]; } }
		public Names speedsters { get { return _rows[26]; } }
		public Names storm { get { return _rows[27]; } }
		public Names raiders { get { return _rows[28]; } }
		public Names tigers { get { return _rows[29]; } }
		public Names lions { get { return _rows[30]; } }
		public Names stealth { get { return _rows[31]; } }
		/// <summary>
		/// power01 is the second Power row, the one with isSubtitle true, at _rows[32].
		/// </summary>
		public Names power01 { get { return _rows[32]; } }
		public Names glory { get { return _rows[33]; } }
	}

	/// <summary>
	/// One leveling row; id is the level number starting at 1.
	/// </summary>
	[System.Serializable]
	public class Leveling {
		public Leveling() { }
		public Leveling(int id, int xpRequired, int goldReward, int upgradePoints, int contractCap) {
			this.id = id;
			this.xpRequired = xpRequired;
			this.goldReward = goldReward;
			this.upgradePoints = upgradePoints;
			this.contractCap = contractCap;
		}
		public int id;
		public int xpRequired;
		public int goldReward;
		public int upgradePoints;
		public int contractCap;
	}
	/// <summary>
	/// Holds 100 leveling rows. Unlike the other sheets it has no string indexer, no ContainsKey
	/// and no named properties, so rows are reached by position, ToArray, Random or enumeration.
	/// </summary>
	[System.Serializable]
	public class SheetLeveling : IEnumerable {
		public void Init() {
			// Row ids run 1 to 100, so the row with id n sits at index n - 1. xpRequired doubles
			// from 100 at id 2 to 102400 at id 12 and then stays. goldReward reads 10, 20, 40,
			// then rises 20 a row to 1980. contractCap rises 5 a row to 100 at id 20, then stays.
			// upgradePoints reaches 2000 at id 12, is 943 at id 13, then rises 98 or 99 a row to
			// 9512.
			_rows = new Leveling[100] {
new Leveling(1, 0, 10, 1, 5 )
,
new Leveling(2, 100, 20, 2, 10 )
,
new Leveling(3, 200, 40, 4, 15 )
,
new Leveling(4, 400, 60, 10, 20 )
,
new Leveling(5, 800, 80, 20, 25 )
,
new Leveling(6, 1600, 100, 50, 30 )
,
new Leveling(7, 3200, 120, 100, 35 )
,
new Leveling(8, 6400, 140, 200, 40 )
,
new Leveling(9, 12800, 160, 400, 45 )
,
new Leveling(10, 25600, 180, 800, 50 )
,
new Leveling(11, 51200, 200, 1200, 55 )
,
new Leveling(12, 102400, 220, 2000, 60 )
,
new Leveling(13, 102400, 240, 943, 65 )
,
new Leveling(14, 102400, 260, 1041, 70 )
,
new Leveling(15, 102400, 280, 1140, 75 )
,
new Leveling(16, 102400, 300, 1238, 80 )
,
new Leveling(17, 102400, 320, 1337, 85 )
,
new Leveling(18, 102400, 340, 1435, 90 )
,
new Leveling(19, 102400, 360, 1534, 95 )
,
new Leveling(20, 102400, 380, 1632, 100 )
,
new Leveling(21, 102400, 400, 1731, 100 )
,
new Leveling(22, 102400, 420, 1829, 100 )
,
new Leveling(23, 102400, 440, 1928, 100 )
,
new Leveling(24, 102400, 460, 2026, 100 )
,
new Leveling(25, 102400, 480, 2125, 100 )
,
new Leveling(26, 102400, 500, 2223, 100 )
,
new Leveling(27, 102400, 520, 2322, 100 )
,
new Leveling(28, 102400, 540, 2420, 100 )
,
new Leveling(29, 102400, 560, 2519, 100 )
,
new Leveling(30, 102400, 580, 2617, 100 )
,
new Leveling(31, 102400, 600, 2716, 100 )
,
new Leveling(32, 102400, 620, 2814, 100 )
,
new Leveling(33, 102400, 640, 2913, 100 )
,
new Leveling(34, 102400, 660, 3011, 100 )
,
new Leveling(35, 102400, 680, 3110, 100 )
,
new Leveling(36, 102400, 700, 3208, 100 )
,
new Leveling(37, 102400, 720, 3307, 100 )
,
new Leveling(38, 102400, 740, 3405, 100 )
,
new Leveling(39, 102400, 760, 3504, 100 )
,
new Leveling(40, 102400, 780, 3602, 100 )
,
new Leveling(41, 102400, 800, 3701, 100 )
,
new Leveling(42, 102400, 820, 3799, 100 )
,
new Leveling(43, 102400, 840, 3898, 100 )
,
new Leveling(44, 102400, 860, 3996, 100 )
,
new Leveling(45, 102400, 880, 4095, 100 )
,
new Leveling(46, 102400, 900, 4193, 100 )
,
new Leveling(47, 102400, 920, 4292, 100 )
,
new Leveling(48, 102400, 940, 4390, 100 )
,
new Leveling(49, 102400, 960, 4489, 100 )
,
new Leveling(50, 102400, 980, 4587, 100 )
,
new Leveling(51, 102400, 1000, 4686, 100 )
,
new Leveling(52, 102400, 1020, 4784, 100 )
,
new Leveling(53, 102400, 1040, 4883, 100 )
,
new Leveling(54, 102400, 1060, 4981, 100 )
,
new Leveling(55, 102400, 1080, 5080, 100 )
,
new Leveling(56, 102400, 1100, 5178, 100 )
,
new Leveling(57, 102400, 1120, 5277, 100 )
,
new Leveling(58, 102400, 1140, 5375, 100 )
,
new Leveling(59, 102400, 1160, 5474, 100 )
,
new Leveling(60, 102400, 1180, 5572, 100 )
,
new Leveling(61, 102400, 1200, 5671, 100 )
,
new Leveling(62, 102400, 1220, 5769, 100 )
,
new Leveling(63, 102400, 1240, 5868, 100 )
,
new Leveling(64, 102400, 1260, 5966, 100 )
,
new Leveling(65, 102400, 1280, 6065, 100 )
,
new Leveling(66, 102400, 1300, 6163, 100 )
,
new Leveling(67, 102400, 1320, 6262, 100 )
,
new Leveling(68, 102400, 1340, 6360, 100 )
,
new Leveling(69, 102400, 1360, 6459, 100 )
,
new Leveling(70, 102400, 1380, 6557, 100 )
,
new Leveling(71, 102400, 1400, 6656, 100 )
,
new Leveling(72, 102400, 1420, 6754, 100 )
,
new Leveling(73, 102400, 1440, 6853, 100 )
,
new Leveling(74, 102400, 1460, 6951, 100 )
,
new Leveling(75, 102400, 1480, 7050, 100 )
,
new Leveling(76, 102400, 1500, 7148, 100 )
,
new Leveling(77, 102400, 1520, 7247, 100 )
,
new Leveling(78, 102400, 1540, 7345, 100 )
,
new Leveling(79, 102400, 1560, 7444, 100 )
,
new Leveling(80, 102400, 1580, 7542, 100 )
,
new Leveling(81, 102400, 1600, 7641, 100 )
,
new Leveling(82, 102400, 1620, 7739, 100 )
,
new Leveling(83, 102400, 1640, 7838, 100 )
,
new Leveling(84, 102400, 1660, 7936, 100 )
,
new Leveling(85, 102400, 1680, 8035, 100 )
,
new Leveling(86, 102400, 1700, 8133, 100 )
,
new Leveling(87, 102400, 1720, 8232, 100 )
,
new Leveling(88, 102400, 1740, 8330, 100 )
,
new Leveling(89, 102400, 1760, 8429, 100 )
,
new Leveling(90, 102400, 1780, 8527, 100 )
,
new Leveling(91, 102400, 1800, 8626, 100 )
,
new Leveling(92, 102400, 1820, 8724, 100 )
,
new Leveling(93, 102400, 1840, 8823, 100 )
,
new Leveling(94, 102400, 1860, 8921, 100 )
,
new Leveling(95, 102400, 1880, 9020, 100 )
,
new Leveling(96, 102400, 1900, 9118, 100 )
,
new Leveling(97, 102400, 1920, 9217, 100 )
,
new Leveling(98, 102400, 1940, 9315, 100 )
,
new Leveling(99, 102400, 1960, 9414, 100 )
,
new Leveling(100, 102400, 1980, 9512, 100 )
};
		}

		public IEnumerator GetEnumerator() {
			return new SheetEnumerator(this);
		}

		/// <summary>
		/// Same -1 start and end-of-array stop as the other sheet enumerators, over the 100
		/// leveling rows.
		/// </summary>
		private class SheetEnumerator : IEnumerator {
			private SheetLeveling t;
			int idx = -1;
			public SheetEnumerator(SheetLeveling t) => this.t = t;
			public bool MoveNext() {
				if(idx < t._rows.Length - 1) {
					idx++;
					return true;
				} return false;
			}
			public void Reset() => idx = -1;
			public object Current { get { return t._rows[idx]; } }
		}

		public int Length { get { return _rows.Length; } }
		/// <summary>
		/// Takes a zero-based position, not the id. this[99] is the row with id 100, and this[100]
		/// throws IndexOutOfRangeException.
		/// </summary>
		public Leveling this[int index] { get { return _rows[index]; } }

		public Leveling[] ToArray() {
			return _rows;
		}

		public Leveling Random() {
			return _rows[UnityEngine.Random.Range(0, _rows.Length)];
		}


		public System.DateTime updated = new System.DateTime(2020, 5, 5, 9, 33, 9);
		/// <summary>
		/// The first header reads "id" with no type, unlike the other four, which pair a type with
		/// the field name.
		/// </summary>
		public readonly string[] labels = new string[] { "id", "int xpRequired", "int goldReward", "int upgradePoints", "int contractCap" };
		[SerializeField] private Leveling[] _rows = new Leveling[100];
	}

	/// <summary>
	/// One card tier. The labels list names the _value field "int value".
	/// </summary>
	[System.Serializable]
	public class PlayerCardType {
		public PlayerCardType() { }
		public PlayerCardType(string id, string name, int _value, int threshold, int maxValue, string assetName) {
			this.id = id;
			this.name = name;
			this._value = _value;
			this.threshold = threshold;
			this.maxValue = maxValue;
			this.assetName = assetName;
		}
		public string id;
		public string name;
		public int _value;
		public int threshold;
		public int maxValue;
		public string assetName;
	}
	/// <summary>
	/// Holds 8 card tier rows from Legendary down to Bronze, looked up by id through the same
	/// first-match scan as the other sheets.
	/// </summary>
	[System.Serializable]
	public class SheetPlayerCardType : IEnumerable {
		public void Init() {
			// Treating each threshold to maxValue as an inclusive range, the tiers from Allstar
			// down to Bronze cover 0 to 100 without gaps or overlap. Those ranges are 91-100,
			// 87-90, 83-86, 81-82, 75-80, 72-74 and 0-71. Legendary spans 0-100 and so overlaps
			// all of them. SilverRare and Silver share a _value of 40.
			_rows = new PlayerCardType[8] {
new PlayerCardType("Legendary", "Legendary", 80, 0, 100, "card_legend" )
,
new PlayerCardType("Allstar", "Allstar", 70, 91, 100, "card_allstar" )
,
new PlayerCardType("GoldRare", "Gold (Rare)", 60, 87, 90, "card_goldrare" )
,
new PlayerCardType("Gold", "Gold", 50, 83, 86, "card_gold" )
,
new PlayerCardType("SilverRare", "Silver (Rare)", 40, 81, 82, "card_silverrare" )
,
new PlayerCardType("Silver", "Silver", 40, 75, 80, "card_silver" )
,
new PlayerCardType("BronzeRare", "Bronze (Rare)", 20, 72, 74, "card_bronzerare" )
,
new PlayerCardType("Bronze", "Bronze", 10, 0, 71, "card_bronze" )
};
		}

		public IEnumerator GetEnumerator() {
			return new SheetEnumerator(this);
		}

		/// <summary>
		/// Walks the 8 tier rows in Init order, so enumeration yields Legendary first and Bronze
		/// last.
		/// </summary>
		private class SheetEnumerator : IEnumerator {
			private SheetPlayerCardType t;
			int idx = -1;
			public SheetEnumerator(SheetPlayerCardType t) => this.t = t;
			public bool MoveNext() {
				if(idx < t._rows.Length - 1) {
					idx++;
					return true;
				} return false;
			}
			public void Reset() => idx = -1;
			public object Current { get { return t._rows[idx]; } }
		}

		public int Length { get { return _rows.Length; } }
		public PlayerCardType this[int index] { get { return _rows[index]; } }
		/// <summary>
		/// Matches on id, which differs from name for the rare tiers. this["GoldRare"] finds the
		/// row named "Gold (Rare)", while this["Gold (Rare)"] returns null.
		/// </summary>
		public PlayerCardType this[string id] { get { for(int i = 0; i < _rows.Length; i++) { if(_rows[i].id == id) { return _rows[i]; } } return null; } }
		public bool ContainsKey(string key) { for(int i = 0; i < _rows.Length; i++) { if(_rows[i].id == key) { return true; } } return false; }

		public PlayerCardType[] ToArray() {
			return _rows;
		}

		/// <summary>
		/// Every tier, Legendary included, has the same 1-in-8 chance here, whatever its _value.
		/// </summary>
		public PlayerCardType Random() {
			return _rows[UnityEngine.Random.Range(0, _rows.Length)];
		}


		public System.DateTime updated = new System.DateTime(2020, 5, 5, 9, 33, 10);
		public readonly string[] labels = new string[] { "id", "name", "int value", "int threshold", "int maxValue", "string assetName" };
		[SerializeField] private PlayerCardType[] _rows = new PlayerCardType[8];
		public PlayerCardType legendary { get { return _rows[0]; } }
		public PlayerCardType allstar { get { return _rows[1]; } }
		public PlayerCardType goldRare { get { return _rows[2]; } }
		public PlayerCardType gold { get { return _rows[3]; } }
		public PlayerCardType silverRare { get { return _rows[4]; } }
		public PlayerCardType silver { get { return _rows[5]; } }
		public PlayerCardType bronzeRare { get { return _rows[6]; } }
		public PlayerCardType bronze { get { return _rows[7]; } }
	}

	/// <summary>
	/// Pairs a key d with a relative path string.
	/// </summary>
	[System.Serializable]
	public class Storage {
		public Storage() { }
		public Storage(string d, string path) {
			this.d = d;
			this.path = path;
		}
		public string d;
		public string path;
	}
	/// <summary>
	/// Holds 12 storage rows and keys them by d rather than by an id field.
	/// </summary>
	[System.Serializable]
	public class SheetStorage : IEnumerable {
		public void Init() {
			// Logos and TeamLogos are separate keys with separate paths. Logos maps to TeamLogos,
			// while TeamLogos maps one level deeper to TeamLogos/textures.
			_rows = new Storage[12] {
new Storage("Series", "MatchData/Series" )
,
new Storage("Icons", "Icons" )
,
new Storage("Cards", "Cards" )
,
new Storage("Hair", "Character/Hair" )
,
new Storage("Hats", "Character/Hats" )
,
new Storage("Logos", "TeamLogos" )
,
new Storage("KitPatterns", "KitPatterns" )
,
new Storage("Flags", "Flags" )
,
new Storage("SeriesLogos", "SeriesLogos" )
,
new Storage("SeriesTiers", "SeriesTiers" )
,
new Storage("TeamLogos", "TeamLogos/textures" )
,
new Storage("Packs", "Packs" )
};
		}

		public IEnumerator GetEnumerator() {
			return new SheetEnumerator(this);
		}

		/// <summary>
		/// Same position walk as the other sheet enumerators, over the 12 storage rows.
		/// </summary>
		private class SheetEnumerator : IEnumerator {
			private SheetStorage t;
			int idx = -1;
			public SheetEnumerator(SheetStorage t) => this.t = t;
			public bool MoveNext() {
				if(idx < t._rows.Length - 1) {
					idx++;
					return true;
				} return false;
			}
			public void Reset() => idx = -1;
			public object Current { get { return t._rows[idx]; } }
		}

		public int Length { get { return _rows.Length; } }
		public Storage this[int index] { get { return _rows[index]; } }
		/// <summary>
		/// Matches on d, e.g. this["Hair"].path is "Character/Hair". An unknown key returns null,
		/// so check ContainsKey or test for null before reading path.
		/// </summary>
		public Storage this[string id] { get { for(int i = 0; i < _rows.Length; i++) { if(_rows[i].d == id) { return _rows[i]; } } return null; } }
		public bool ContainsKey(string key) { for(int i = 0; i < _rows.Length; i++) { if(_rows[i].d == key) { return true; } } return false; }

		public Storage[] ToArray() {
			return _rows;
		}

		public Storage Random() {
			return _rows[UnityEngine.Random.Range(0, _rows.Length)];
		}


		public System.DateTime updated = new System.DateTime(2020, 5, 5, 9, 33, 10);
		public readonly string[] labels = new string[] { "d", "string path" };
		[SerializeField] private Storage[] _rows = new Storage[12];
		/// <summary>
		/// Property names follow d with a lowered first letter; logos and teamLogos return
		/// different rows.
		/// </summary>
		public Storage series { get { return _rows[0]; } }
		public Storage icons { get { return _rows[1]; } }
		public Storage cards { get { return _rows[2]; } }
		public Storage hair { get { return _rows[3]; } }
		public Storage hats { get { return _rows[4]; } }
		public Storage logos { get { return _rows[5]; } }
		public Storage kitPatterns { get { return _rows[6]; } }
		public Storage flags { get { return _rows[7]; } }
		public Storage seriesLogos { get { return _rows[8]; } }
		public Storage seriesTiers { get { return _rows[9]; } }
		public Storage teamLogos { get { return _rows[10]; } }
		public Storage packs { get { return _rows[11]; } }
	}

	/// <summary>
	/// IAP declares no fields of its own, so the id assigned below belongs to SCDataIAP. The
	/// parameterless constructor leaves id at its default.
	/// </summary>
	[System.Serializable]
	public class IAP : SCDataIAP {
		public IAP() { }
		public IAP(string id) {
			this.id = id;
		}
	}
}
