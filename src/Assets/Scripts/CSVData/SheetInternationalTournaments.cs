/*
 * Holds two code-built tournament rows, found by position, by id, by named property or by
 * enumeration. Init must run first, because the initial two-slot array holds nulls and the id
 * lookup would throw on them. Each row lists its team ids in a string array: three for Tri15Cup
 * and eight for WC15Cup.
 */
using System.Collections;

namespace SCDataTypes
{
	public class SheetInternationalTournaments : IEnumerable
	{
		public void Init()
		{
			_rows = new SCTournamentData[]
			{
				new SCTournamentData("Tri15Cup", "Tri-Series Cup 2015", new string[] { "Tri15_India", "Tri15_Australia", "Tri15_England" }, 1, 1, 1, 2, 1, 0, "tri15"),
				new SCTournamentData("WC15Cup", "World Championship 2015", new string[] { "WC15_India", "WC15_Australia", "WC15_England", "WC15_Pakistan", "WC15_SriLanka", "WC15_NewZealand", "WC15_SouthAfrica", "WC15_WestIndies" }, 2, 1, 2, 2, 1, 0, "wc15"),
			};
		}

		public IEnumerator GetEnumerator()
		{
			return new SheetEnumerator(this);
		}

		public int Length { get { return _rows.Length; } }

		public SCTournamentData this[int index] { get { return _rows[index]; } }

		public SCTournamentData this[string id]
		{
			get
			{
				// Exact, case-sensitive match on id; returns the first hit or null, which
				// ContainsKey turns into false.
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

		public SCTournamentData[] ToArray()
		{
			return _rows;
		}

		/// <summary>
		/// Property names lower-case the first letter of the id (tri15Cup for Tri15Cup) but read
		/// fixed positions, so they depend on the row order in Init.
		/// </summary>
		public SCTournamentData tri15Cup { get { return _rows[0]; } }
		public SCTournamentData wC15Cup { get { return _rows[1]; } }

		public System.DateTime updated = new System.DateTime(2020, 5, 5, 9, 33, 18);
		public readonly string[] labels = new string[] { "id", "string title", "string[] teams", "int groupCount", "int groupMatchesAgainstEachTeam", "int groupWinnerCount", "int pointsPerWin", "int pointsPerTie", "int pointsPerLoss", "string iconResource" };
		private SCTournamentData[] _rows = new SCTournamentData[2];

		private class SheetEnumerator : IEnumerator
		{
			private SheetInternationalTournaments t;
			private int idx = -1;
			public SheetEnumerator(SheetInternationalTournaments t) { this.t = t; }
			public bool MoveNext() { return ++idx < t._rows.Length; }
			public void Reset() { idx = -1; }
			public object Current { get { return t._rows[idx]; } }
		}
	}
}
