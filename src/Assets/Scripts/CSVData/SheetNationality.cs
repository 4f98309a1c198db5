/*
 * Keeps sixteen nationality rows built in code, each pairing an id with the name to display. It
 * serves them by position, by id or by enumeration from one private array that Init fills; before
 * Init the slots are null.
 */
using System.Collections;

namespace SCDataTypes
{
	/// <summary>
	/// Plain id/name pair; the parameterless constructor leaves both fields null.
	/// </summary>
	public class Nationality
	{
		public string id;
		public string name;
		public Nationality() { }
		public Nationality(string id, string name)
		{
		this.id = id;
		this.name = name;}
	}

	// One row per SCCricketer.eNationality value (id = the enum's text), naming the country as the game shows it.
	public class SheetNationality : IEnumerable
	{
		public void Init()
		{
			// Ids keep their exact casing, for example uAE rather than UAE, because lookups
			// compare ids with case-sensitive ==.
			_rows = new Nationality[]
			{
				new Nationality("india", "India"),
				new Nationality("australia", "Australia"),
				new Nationality("southAfrica", "South Africa"),
				new Nationality("england", "England"),
				new Nationality("westIndies", "West Indies"),
				new Nationality("newZealand", "New Zealand"),
				new Nationality("sriLanka", "Sri Lanka"),
				new Nationality("pakistan", "Pakistan"),
				new Nationality("bangladesh", "Bangladesh"),
				new Nationality("zimbabwe", "Zimbabwe"),
				new Nationality("ireland", "Ireland"),
				new Nationality("scotland", "Scotland"),
				new Nationality("uAE", "UAE"),
				new Nationality("afghanistan", "Afghanistan"),
				new Nationality("netherlands", "Netherlands"),
				new Nationality("nepal", "Nepal"),
			};
		}

		public IEnumerator GetEnumerator()
		{
			return new SheetEnumerator(this);
		}

		public int Length { get { return _rows.Length; } }

		public Nationality this[int index] { get { return _rows[index]; } }

		public Nationality this[string id]
		{
			get
			{
				// Returns the first row whose id equals the key, or null, so this["uAE"] gives the
				// UAE row and this["UAE"] gives null.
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

		public Nationality[] ToArray()
		{
			// Gives back the internal array rather than a copy.
			return _rows;
		}

		public System.DateTime updated = new System.DateTime(2020, 5, 5, 9, 33, 18);
		public readonly string[] labels = new string[] { "id", "string name" };
		private Nationality[] _rows = new Nationality[16];

		private class SheetEnumerator : IEnumerator
		{
			private SheetNationality t;
			private int idx = -1;
			public SheetEnumerator(SheetNationality t) { this.t = t; }
			public bool MoveNext() { return ++idx < t._rows.Length; }
			public void Reset() { idx = -1; }
			public object Current { get { return t._rows[idx]; } }
		}
	}
}
