/*
 * Holds two tier rows, each an index and a name, which Init builds over a two-slot array of nulls;
 * callers read them by position, at random or by enumeration.
 */
using System.Collections;

namespace SCDataTypes
{
	public class SeriesTier
	{
		/// <summary>
		/// Equals the row's array position in Init (0 and 1), so this[int] with a tier index finds
		/// that tier only while the rows stay in index order.
		/// </summary>
		public int index;
		public string name;
		public SeriesTier() { }
		public SeriesTier(int index, string name)
		{
		this.index = index;
		this.name = name;}
	}

	public class SheetSeriesTier : IEnumerable
	{
		public void Init()
		{
			_rows = new SeriesTier[]
			{
				new SeriesTier(0, "Beginner"),
				new SeriesTier(1, "Novice"),
			};
		}

		public IEnumerator GetEnumerator()
		{
			return new SheetEnumerator(this);
		}

		public int Length { get { return _rows.Length; } }

		/// <summary>
		/// Looks up by array position, not by the index field.
		/// </summary>
		public SeriesTier this[int index] { get { return _rows[index]; } }

		public SeriesTier[] ToArray()
		{
			return _rows;
		}

		public SeriesTier Random()
		{
			return _rows[UnityEngine.Random.Range(0, _rows.Length)];
		}

		public System.DateTime updated = new System.DateTime(2020, 5, 5, 9, 33, 17);
		public readonly string[] labels = new string[] { "int index", "string name" };
		private SeriesTier[] _rows = new SeriesTier[2];

		private class SheetEnumerator : IEnumerator
		{
			private SheetSeriesTier t;
			private int idx = -1;
			public SheetEnumerator(SheetSeriesTier t) { this.t = t; }
			public bool MoveNext() { return ++idx < t._rows.Length; }
			public void Reset() { idx = -1; }
			public object Current { get { return t._rows[idx]; } }
		}
	}
}
