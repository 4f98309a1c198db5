/*
 * Defines two series as rows built in code and serves them by position, id, named property, Random
 * or enumeration; Init must run first, because the starting two-slot array holds nulls. Each row
 * lists match ids that equal ids of SheetMatch rows, and its reqSeriesComplete names another row's
 * id.
 */
using System.Collections;

namespace SCDataTypes
{
	/// <summary>
	/// Adds only a constructor to SCSeries; each argument is copied into the inherited field of the
	/// same name.
	/// </summary>
	public class Series : SCSeries
	{
		public Series() { }
		public Series(string id, string seriesTitle, string shortTitle, int seriesTier, string[] matchIDs, int mapIndex, string description, string iconResource, int rewardXP, int rewardCash, int rewardGold, int rewardEnergy, int reqLevel, int showAtLevel, string reqSeriesComplete, string rewardPack, int reqStarsSpecial)
		{
		this.id = id;
		this.seriesTitle = seriesTitle;
		this.shortTitle = shortTitle;
		this.seriesTier = seriesTier;
		this.matchIDs = matchIDs;
		this.mapIndex = mapIndex;
		this.description = description;
		this.iconResource = iconResource;
		this.rewardXP = rewardXP;
		this.rewardCash = rewardCash;
		this.rewardGold = rewardGold;
		this.rewardEnergy = rewardEnergy;
		this.reqLevel = reqLevel;
		this.showAtLevel = showAtLevel;
		this.reqSeriesComplete = reqSeriesComplete;
		this.rewardPack = rewardPack;
		this.reqStarsSpecial = reqStarsSpecial;}
	}

	public class SheetSeries : IEnumerable
	{
		public void Init()
		{
			// Constructor arguments follow labels in order; showInGame and unlockCash are not
			// constructor parameters, so object initializers set them after construction. The
			// seriesTier values 0 and 1 equal the index values of the SheetSeriesTier rows, and
			// s0201's reqSeriesComplete is s0101 while s0101's is empty.
			_rows = new Series[]
			{
				new Series("s0101", "Tri-Series 2015", "Tri-Series", 0, new string[] { "s010101", "s010102", "s010103" }, 0, "Beat Australia, England and India", "tri15", 200, 2500, 5, 0, 0, 0, "", "S0101Win", 0) { showInGame = true, unlockCash = 500 },
				new Series("s0201", "World Championship 2015", "World Champs", 1, new string[] { "s020101", "s020102" }, 1, "Take on the world's teams", "wc15", 300, 5000, 10, 0, 0, 0, "s0101", "S0201Win", 3) { showInGame = true, unlockCash = 1000 },
			};
		}

		public IEnumerator GetEnumerator()
		{
			return new SheetEnumerator(this);
		}

		public int Length { get { return _rows.Length; } }

		public Series this[int index] { get { return _rows[index]; } }

		public Series this[string id]
		{
			get
			{
				// Case-sensitive linear search that returns the first matching row, or null when
				// none matches.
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

		public Series[] ToArray()
		{
			return _rows;
		}

		public Series Random()
		{
			// Range excludes its int upper bound, so with two rows the index is 0 or 1.
			return _rows[UnityEngine.Random.Range(0, _rows.Length)];
		}

		public Series s0101 { get { return _rows[0]; } }
		public Series s0201 { get { return _rows[1]; } }

		public System.DateTime updated = new System.DateTime(2020, 5, 5, 9, 33, 17);
		public readonly string[] labels = new string[] { "id", "string seriesTitle", "string shortTitle", "int seriesTier", "string[] matchIDs", "int mapIndex", "string description", "string iconResource", "int rewardXP", "int rewardCash", "int rewardGold", "int rewardEnergy", "int reqLevel", "int showAtLevel", "string reqSeriesComplete", "string rewardPack", "int reqStarsSpecial" };
		private Series[] _rows = new Series[2];

		private class SheetEnumerator : IEnumerator
		{
			private SheetSeries t;
			private int idx = -1;
			public SheetEnumerator(SheetSeries t) { this.t = t; }
			public bool MoveNext() { return ++idx < t._rows.Length; }
			public void Reset() { idx = -1; }
			public object Current { get { return t._rows[idx]; } }
		}
	}
}
