/*
 * Defines TeamGacha, a row of per-tier numbers, and SheetTeamGacha, a ten-row table filled by Init
 * and read by index, at random, or by enumeration. There is no id lookup, and row ids 1 to 10 sit
 * at indexes 0 to 9, so an id maps to index id - 1.
 */
using System.Collections;

namespace SCDataTypes
{
	public class TeamGacha
	{
		public int id;
		public int shardsRequired;
		public int upgradeCost;
		public string rarityName;
		public int itemsPerGachaPull;
		public float chance;
		public float reverseChance;
		public float minutesToOpen;
		public TeamGacha() { }
		public TeamGacha (int id, int shardsRequired, int upgradeCost, string rarityName, int itemsPerGachaPull, float chance, float reverseChance, float minutesToOpen)
		{
		this.id = id;
		this.shardsRequired = shardsRequired;
		this.upgradeCost = upgradeCost;
		this.rarityName = rarityName;
		this.itemsPerGachaPull = itemsPerGachaPull;
		this.chance = chance;
		this.reverseChance = reverseChance;
		this.minutesToOpen = minutesToOpen;}
	}

	public class SheetTeamGacha : IEnumerable {
	
		public void Init() {
			_rows = new TeamGacha[10];
			// The chance values of rows 0 to 4 sum to 1 (0.86 + 0.13 + 0.006 + 0.0035 + 0.0005).
			// Each reverseChance equals the sum of the chances of the rows after it, for example
			// 0.14 for row 0 and 0 for row 4. minutesToOpen 0.05 is 3 seconds.
			_rows[0] = new TeamGacha(1, 2, 500, "Basic", 1, 0.86f, 0.14f, 0.05f);
			_rows[1] = new TeamGacha(2, 4, 1000, "Common", 1, 0.13f, 0.01f, 3f);
			_rows[2] = new TeamGacha(3, 10, 5000, "Rare", 1, 0.006f, 0.004f, 60f);
			_rows[3] = new TeamGacha(4, 20, 15000, "Epic", 1, 0.0035f, 0.0005f, 180f);
			_rows[4] = new TeamGacha(5, 50, 40000, "Legendary", 1, 0.0005f, 0f, 360f);
			// Rows 5 to 9 carry only shardsRequired and upgradeCost. Their rarityName,
			// itemsPerGachaPull, chances and minutesToOpen are empty or zero.
			_rows[5] = new TeamGacha(6, 100, 100000, "", 0, 0f, 0f, 0f);
			_rows[6] = new TeamGacha(7, 200, 200000, "", 0, 0f, 0f, 0f);
			_rows[7] = new TeamGacha(8, 500, 400000, "", 0, 0f, 0f, 0f);
			_rows[8] = new TeamGacha(9, 1000, 800000, "", 0, 0f, 0f, 0f);
			_rows[9] = new TeamGacha(10, 2000, 1200000, "", 0, 0f, 0f, 0f);
		}

		public System.DateTime updated = new System.DateTime(2020, 5, 5, 9, 33, 12);
		public readonly string[] labels = new string[] { "id", "int shardsRequired", "int upgradeCost", "string rarityName", "int itemsPerGachaPull", "float chance", "float reverseChance", "float minutesToOpen" };
		private TeamGacha[] _rows = new TeamGacha[10];

		public IEnumerator GetEnumerator() {
        	return new SheetEnumerator(this);  
    	}

		public int Length {
			get { return _rows.Length; }
		}
		
		public TeamGacha this[int index] {
			get { return _rows[index]; }
		}
		
		public TeamGacha[] ToArray() {
			return _rows;
		}
		
		/// <summary>
		/// Picks uniformly among all ten rows by index, ignoring chance.
		/// </summary>
		public TeamGacha Random() {
			return _rows[UnityEngine.Random.Range(0, _rows.Length)];
		}

		private class SheetEnumerator : IEnumerator {
			private int idx = -1;
			private SheetTeamGacha t;
	    
	    	public SheetEnumerator(SheetTeamGacha t) {
				this.t = t;
			}
			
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
			
			public object Current { 
				get { return t._rows[idx]; }
			}
		}
		
	}

}
