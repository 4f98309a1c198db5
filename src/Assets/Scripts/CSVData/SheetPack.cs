/*
 * Defines Pack, a row type whose members all come from SCPack, and SheetPack, a table of 45 Pack
 * rows built in code by Init. Callers read rows by index, by case-sensitive id through the string
 * indexer or ContainsKey, through one named property per slot, at random, or by enumeration. Each
 * row's constructor arguments follow the order of labels. Until Init runs, _rows holds only nulls.
 */
using SCDataTypes;
using System.Collections;

namespace SCDataTypes
{
	/// <summary>
	/// Adds no fields, so every member set by the constructor is declared in SCPack.
	/// </summary>
	public class Pack : SCPack
	{
		/// <summary>
		/// Sets nothing, so members keep whatever SCPack gives them.
		/// </summary>
		public Pack() { }
		/// <summary>
		/// Copies each argument into the same-named member. Arrays are stored as given, so every
		/// row below passes a freshly created array of its own.
		/// </summary>
		public Pack (string id, string name, int priceGold, int cash, int gold, string[] specificShards, int gachaCount, int packType, bool showInStore, string description, bool allowDuplicates, bool matchAllInOnePlayer, int playersBronze, int playersBronzeRare, int playersSilver, int playersSilverRare, int playersGold, int playersGoldRare, int playersAllstar, int playersLegendary, int[] specificPlayers, string playerCountry, int playerCountryCount, int keepers, int bowlers, int batters, string imagePath)
		{
		this.id = id;
		this.name = name;
		this.priceGold = priceGold;
		this.cash = cash;
		this.gold = gold;
		this.specificShards = specificShards;
		this.gachaCount = gachaCount;
		this.packType = packType;
		this.showInStore = showInStore;
		this.description = description;
		this.allowDuplicates = allowDuplicates;
		this.matchAllInOnePlayer = matchAllInOnePlayer;
		this.playersBronze = playersBronze;
		this.playersBronzeRare = playersBronzeRare;
		this.playersSilver = playersSilver;
		this.playersSilverRare = playersSilverRare;
		this.playersGold = playersGold;
		this.playersGoldRare = playersGoldRare;
		this.playersAllstar = playersAllstar;
		this.playersLegendary = playersLegendary;
		this.specificPlayers = specificPlayers;
		this.playerCountry = playerCountry;
		this.playerCountryCount = playerCountryCount;
		this.keepers = keepers;
		this.bowlers = bowlers;
		this.batters = batters;
		this.imagePath = imagePath;}
	}

	public class SheetPack : IEnumerable {
	
		public void Init() {
			// Slot numbers must stay in step with the named properties further down, because those
			// read fixed indexes.
			_rows = new Pack[45];
			// Arguments run id, name, priceGold, cash, gold, specificShards, gachaCount, packType,
			// showInStore, description, allowDuplicates, matchAllInOnePlayer, eight tier counts,
			// specificPlayers, playerCountry, playerCountryCount, keepers, bowlers, batters,
			// imagePath. This is the only row with non-zero tier and role counts: playersBronze 5,
			// keepers 1, bowlers 5, batters 5. It also sets gold 5 with priceGold 0 and cash 0.
			_rows[0] = new Pack("IntroPack", "Intro Pack", 0, 0, 5, new string[] { "Tri15_India" }, 1, 0, false, "", false, false, 5, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 1, 5, 5, "s01");
			// Rows 1 to 9 are the only ones with showInStore true. Rows 1 to 3 share priceGold 20,
			// cash 10000, gachaCount 20 and packType 2, and differ only in id, name, shard source
			// and image.
			_rows[1] = new Pack("WC15", "World Championship 15 Pack", 20, 10000, 0, new string[] { "WC15" }, 20, 2, true, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "playerPackBronze");
			_rows[2] = new Pack("Asia15", "Asia Trophy 2015 Pack", 20, 10000, 0, new string[] { "Asia15" }, 20, 2, true, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "playerPackGold");
			_rows[3] = new Pack("IPL15", "Premier League 2015 Pack", 20, 10000, 0, new string[] { "IPL15" }, 20, 2, true, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "playerPackSilver");
			// Rows 4 and 5 both set priceGold 300, gachaCount 15 and packType 3 with several
			// specificShards entries. Row 4 is the only store row with a description.
			_rows[4] = new Pack("IndiaPakistan", "India v Pakistan Pack", 300, 10000, 0, new string[] { "India", "Pakistan" }, 15, 3, true, "The biggest rivalry in World Cricket? Get some classic Indian and Pakistani teams in this pack", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "playerPackGold");
			_rows[5] = new Pack("Subcontinent", "Subcontinent Teams Pack", 300, 10000, 0, new string[] { "India", "Pakistan", "Sri Lanka", "Bangladesh" }, 15, 3, true, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "playerPackGold");
			// Rows 6 to 9 set priceGold 60, cash 0, gachaCount 7 and packType 0, each with a
			// single specificShards entry.
			_rows[6] = new Pack("PakistanSilverPack", "Pakistan Value Pack", 60, 0, 0, new string[] { "Pakistan" }, 7, 0, true, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "playerPackSilver");
			_rows[7] = new Pack("IndiaValuePack", "India Value Pack", 60, 0, 0, new string[] { "India" }, 7, 0, true, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "playerPackSilver");
			_rows[8] = new Pack("AustraliaValuePack", "Australia Value Pack", 60, 0, 0, new string[] { "Australia" }, 7, 0, true, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "playerPackSilver");
			_rows[9] = new Pack("EnglandValuePack", "England Value Pack", 60, 0, 0, new string[] { "England" }, 7, 0, true, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "playerPackSilver");
			// Apart from row 0, this is the only row with non-zero gold (80). Its priceGold of 540
			// is the highest in the table, and it is hidden from the store.
			_rows[10] = new Pack("Legends99", "Legends of '99", 540, 10000, 80, new string[] { "Legends99" }, 5, 4, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "playerPackSilver");
			// Rows 11 to 15 have an empty name and packType 2 and grow step by step. priceGold
			// goes 25, 35, 45, 55, 65, cash goes from 5000 to 40000, and gachaCount goes 5, 10,
			// 20, 25, 40. Each specificShards list is the previous one plus new entries: WC15,
			// then Asia15 and IPL15, then BBL16, then WC19.
			_rows[11] = new Pack("Level0", "", 25, 5000, 0, new string[] { "Tri15" }, 5, 2, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "playerPackBronze");
			_rows[12] = new Pack("Level1", "", 35, 10000, 0, new string[] { "Tri15", "WC15" }, 10, 2, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "playerPackSilver");
			_rows[13] = new Pack("Level2", "", 45, 15000, 0, new string[] { "Tri15", "WC15", "Asia15", "IPL15" }, 20, 2, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "playerPackGold");
			_rows[14] = new Pack("Level3", "", 55, 25000, 0, new string[] { "Tri15", "WC15", "Asia15", "IPL15", "BBL16" }, 25, 2, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "playerPackSilver");
			_rows[15] = new Pack("Level4", "", 65, 40000, 0, new string[] { "Tri15", "WC15", "Asia15", "IPL15", "BBL16", "WC19" }, 40, 2, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "playerPackGold");
			// Rows 16 to 18 differ only in id and their single specificShards entry, each with
			// priceGold 0, cash 1000 and gachaCount 1.
			_rows[16] = new Pack("S010101", "Series Pack", 0, 1000, 0, new string[] { "Tri15_Australia" }, 1, 0, false, "This is an entry-level pack with the base starter teams", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "s01");
			_rows[17] = new Pack("S010102", "Series Pack", 0, 1000, 0, new string[] { "Tri15_England" }, 1, 0, false, "This is an entry-level pack with the base starter teams", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "s01");
			_rows[18] = new Pack("S010103", "Series Pack", 0, 1000, 0, new string[] { "Tri15_India" }, 1, 0, false, "This is an entry-level pack with the base starter teams", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "s01");
			// Rows 19 and 20 share name, description, gachaCount 3 and image. Row 20 sets cash
			// 15000 instead of 2500 and lists WC15_Bangladesh instead of WC15.
			_rows[19] = new Pack("S0201", "World Championship 15 Pack", 0, 2500, 0, new string[] { "WC15" }, 3, 0, false, "Get some World Championship 2015 teams in this pack!", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "pack-wc15");
			_rows[20] = new Pack("S020101", "World Championship 15 Pack", 0, 15000, 0, new string[] { "WC15_Bangladesh" }, 3, 0, false, "Get some World Championship 2015 teams in this pack!", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "pack-wc15");
			// Rows 21 to 27 all set priceGold 0 and gachaCount 3. Cash is 2500 for row 21, 5000
			// for rows 22 and 23, and 10000 for rows 24 to 27. packType climbs from 1 to 3 over
			// the same rows.
			_rows[21] = new Pack("S0202", "Beginner I Pack", 0, 2500, 0, new string[] { "WC15", "Tri15" }, 3, 1, false, "More teams from World Championship 2015 are available in this pack!", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "s02");
			_rows[22] = new Pack("S0301", "Asia Trophy 2015 Pack", 0, 5000, 0, new string[] { "Asia15" }, 3, 2, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "pack-asia15");
			_rows[23] = new Pack("S0302", "Novice II Pack", 0, 5000, 0, new string[] { "Asia15", "Tri15", "WC15" }, 3, 2, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "s03");
			_rows[24] = new Pack("S0401", "NPL 2015 Pack", 0, 10000, 0, new string[] { "IPL15" }, 3, 3, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "pack-ipl15");
			_rows[25] = new Pack("S0402", "Amateur III Pack", 0, 10000, 0, new string[] { "Asia15", "IPL15", "WC15" }, 3, 3, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "s04");
			_rows[26] = new Pack("S0501", "Aussie Bash 2016 Pack", 0, 10000, 0, new string[] { "BBL16" }, 3, 3, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "pack-bbl16");
			_rows[27] = new Pack("S0502", "Professional III Pack", 0, 10000, 0, new string[] { "Asia15", "IPL15", "BBL16" }, 3, 3, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "s04");
			// Rows 28 to 31 and 39 to 44 are the only rows with an empty specificShards array.
			// Rows 28 to 31 also have no name and differ only in id.
			_rows[28] = new Pack("S0601", "", 0, 10000, 0, new string[] {  }, 3, 3, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "s04");
			_rows[29] = new Pack("S0602", "", 0, 10000, 0, new string[] {  }, 3, 3, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "s04");
			_rows[30] = new Pack("S0603", "", 0, 10000, 0, new string[] {  }, 3, 3, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "s04");
			_rows[31] = new Pack("S0604", "", 0, 10000, 0, new string[] {  }, 3, 3, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "s04");
			// Completion rows 32 to 44 all cost priceGold 5, with cash rising 5000, 10000, 20000,
			// 40000, 80000, 140000, then 200000 from row 38 on. From row 33 to 38, gachaCount
			// alternates between a multi-entry list (10, 10, 15) and a single-entry list drawn
			// once.
			_rows[32] = new Pack("S0101Win", "Completion Pack", 5, 5000, 0, new string[] { "WC15_Afghanistan", "WC15_Zimbabwe", "WC15_UAE", "WC15_Bangladesh", "WC15_Ireland", "WC15_Scotland" }, 2, 1, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "pack-wc15");
			_rows[33] = new Pack("S0201Win", "Completion Pack", 5, 10000, 0, new string[] { "WC15_India", "WC15_Pakistan", "WC15_SriLanka", "WC15_Australia", "WC15_NewZealand", "Tri15" }, 10, 1, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "playerPackGold");
			_rows[34] = new Pack("S0202Win", "Completion Pack", 5, 20000, 0, new string[] { "Asia15" }, 1, 2, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "pack-asia15");
			_rows[35] = new Pack("S0301Win", "Completion Pack", 5, 40000, 0, new string[] { "WC15", "Asia15" }, 10, 1, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "playerPackGold");
			_rows[36] = new Pack("S0302Win", "Completion Pack", 5, 80000, 0, new string[] { "IPL15" }, 1, 1, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "pack-ipl15");
			_rows[37] = new Pack("S0401Win", "Completion Pack", 5, 140000, 0, new string[] { "Asia15", "IPL15" }, 15, 2, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "playerPackGold");
			_rows[38] = new Pack("S0402Win", "Completion Pack", 5, 200000, 0, new string[] { "BBL16" }, 1, 2, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "pack-bbl16");
			// Rows 39 to 44 are identical apart from id: empty specificShards, gachaCount 15,
			// packType 2.
			_rows[39] = new Pack("S0501Win", "Completion Pack", 5, 200000, 0, new string[] {  }, 15, 2, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "playerPackGold");
			_rows[40] = new Pack("S0502Win", "Completion Pack", 5, 200000, 0, new string[] {  }, 15, 2, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "playerPackGold");
			_rows[41] = new Pack("S0601Win", "Completion Pack", 5, 200000, 0, new string[] {  }, 15, 2, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "playerPackGold");
			_rows[42] = new Pack("S0602Win", "Completion Pack", 5, 200000, 0, new string[] {  }, 15, 2, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "playerPackGold");
			_rows[43] = new Pack("S0603Win", "Completion Pack", 5, 200000, 0, new string[] {  }, 15, 2, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "playerPackGold");
			_rows[44] = new Pack("S0604Win", "Completion Pack", 5, 200000, 0, new string[] {  }, 15, 2, false, "", false, false, 0, 0, 0, 0, 0, 0, 0, 0, new int [] {  }, "", 0, 0, 0, 0, "playerPackGold");
		}

		/// <summary>
		/// Fixed timestamp carried with the sheet; Init leaves it unchanged.
		/// </summary>
		public System.DateTime updated = new System.DateTime(2020, 5, 5, 9, 33, 12);
		/// <summary>
		/// Holds one header per constructor parameter, in the same order, each written as type then
		/// name except the first. Keep it in step with the constructor and the Init rows when
		/// adding a column.
		/// </summary>
		public readonly string[] labels = new string[] { "id", "string name", "int priceGold", "int cash", "int gold", "string[] specificShards", "int gachaCount", "int packType", "bool showInStore", "string description", "bool allowDuplicates", "bool matchAllInOnePlayer", "int playersBronze", "int playersBronzeRare", "int playersSilver", "int playersSilverRare", "int playersGold", "int playersGoldRare", "int playersAllstar", "int playersLegendary", "int[] specificPlayers", "string playerCountry", "int playerCountryCount", "int keepers", "int bowlers", "int batters", "string imagePath" };
		/// <summary>
		/// Preallocated with 45 null slots, so Length and the index accessors work before Init,
		/// though each slot reads null until then.
		/// </summary>
		private Pack[] _rows = new Pack[45];

		/// <summary>
		/// Each call returns a new enumerator starting before the first row, so separate foreach
		/// loops never share a position.
		/// </summary>
		public IEnumerator GetEnumerator() {
        	return new SheetEnumerator(this);  
    	}

		public int Length {
			get { return _rows.Length; }
		}
		
		/// <summary>
		/// Plain array access: an index outside 0 to 44 throws IndexOutOfRangeException.
		/// </summary>
		public Pack this[int index] {
			get { return _rows[index]; }
		}
		
		/// <summary>
		/// Scans in row order using case-sensitive ordinal ==. For example, this["S0201Win"] stops
		/// at index 33, while "wc15" finds nothing because the id is "WC15". Reading _rows[i].id
		/// needs Init to have filled every slot.
		/// </summary>
		public Pack this[string id] {
			get {
				for (int i = 0; i < _rows.Length; i++) {
					if (_rows[i].id == id) {
						return _rows[i];
					}
				}
				
				return null;
			}
		}
		
		/// <summary>
		/// Same scan as the string indexer but only reports whether a match exists, so checking
		/// first and then indexing scans twice.
		/// </summary>
		public bool ContainsKey(string key) {
			for (int i = 0; i < _rows.Length; i++) {
				if (_rows[i].id == key) {
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Returns the internal array itself. A caller that replaces an element changes the sheet
		/// for every reader, and a later Init leaves that caller holding the old array.
		/// </summary>
		public Pack[] ToArray() {
			return _rows;
		}
		
		/// <summary>
		/// Range(0, 45) excludes 45, giving an index from 0 to 44 with equal weight, including rows
		/// hidden from the store.
		/// </summary>
		public Pack Random() {
			return _rows[UnityEngine.Random.Range(0, _rows.Length)];
		}

		/// <summary>
		/// Each property returns a fixed slot. Names do not always match the id text (wC15 reads
		/// the "WC15" row), and inserting a row in Init shifts every property after it.
		/// </summary>
		public Pack introPack { get { return _rows[0]; } }
		public Pack wC15 { get { return _rows[1]; } }
		public Pack asia15 { get { return _rows[2]; } }
		public Pack iPL15 { get { return _rows[3]; } }
		public Pack indiaPakistan { get { return _rows[4]; } }
		public Pack subcontinent { get { return _rows[5]; } }
		public Pack pakistanSilverPack { get { return _rows[6]; } }
		public Pack indiaValuePack { get { return _rows[7]; } }
		public Pack australiaValuePack { get { return _rows[8]; } }
		public Pack englandValuePack { get { return _rows[9]; } }
		public Pack legends99 { get { return _rows[10]; } }
		public Pack level0 { get { return _rows[11]; } }
		public Pack level1 { get { return _rows[12]; } }
		public Pack level2 { get { return _rows[13]; } }
		public Pack level3 { get { return _rows[14]; } }
		public Pack level4 { get { return _rows[15]; } }
		public Pack s010101 { get { return _rows[16]; } }
		public Pack s010102 { get { return _rows[17]; } }
		public Pack s010103 { get { return _rows[18]; } }
		public Pack s0201 { get { return _rows[19]; } }
		public Pack s020101 { get { return _rows[20]; } }
		public Pack s0202 { get { return _rows[21]; } }
		public Pack s0301 { get { return _rows[22]; } }
		public Pack s0302 { get { return _rows[23]; } }
		public Pack s0401 { get { return _rows[24]; } }
		public Pack s0402 { get { return _rows[25]; } }
		public Pack s0501 { get { return _rows[26]; } }
		public Pack s0502 { get { return _rows[27]; } }
		public Pack s0601 { get { return _rows[28]; } }
		public Pack s0602 { get { return _rows[29]; } }
		public Pack s0603 { get { return _rows[30]; } }
		public Pack s0604 { get { return _rows[31]; } }
		public Pack s0101Win { get { return _rows[32]; } }
		public Pack s0201Win { get { return _rows[33]; } }
		public Pack s0202Win { get { return _rows[34]; } }
		public Pack s0301Win { get { return _rows[35]; } }
		public Pack s0302Win { get { return _rows[36]; } }
		public Pack s0401Win { get { return _rows[37]; } }
		public Pack s0402Win { get { return _rows[38]; } }
		public Pack s0501Win { get { return _rows[39]; } }
		public Pack s0502Win { get { return _rows[40]; } }
		public Pack s0601Win { get { return _rows[41]; } }
		public Pack s0602Win { get { return _rows[42]; } }
		public Pack s0603Win { get { return _rows[43]; } }
		public Pack s0604Win { get { return _rows[44]; } }

		/// <summary>
		/// Walks the owning sheet's _rows by position, reading the field on each call, so it
		/// reflects the array Init last installed.
		/// </summary>
		private class SheetEnumerator : IEnumerator {
			/// <summary>
			/// A value of -1 means before the first row; Current is valid only after MoveNext has
			/// returned true.
			/// </summary>
			private int idx = -1;
			private SheetPack t;
	    
	    	public SheetEnumerator(SheetPack t) {
				this.t = t;
			}
			
			/// <summary>
			/// Advances while idx is below the last index. With 45 rows it returns true 45 times,
			/// leaving idx at 44, then returns false without moving.
			/// </summary>
			public bool MoveNext() 	{
				if (idx < t._rows.Length -1) {
					idx++;
					return true;	
				}
				return false;
			}
			
			public void Reset() {
				idx = -1;
			}
			
			/// <summary>
			/// Typed as object, so a foreach that names Pack as its loop variable type casts each
			/// item.
			/// </summary>
			public object Current { 
				get { return t._rows[idx]; }
			}
		}
		
	}

}
