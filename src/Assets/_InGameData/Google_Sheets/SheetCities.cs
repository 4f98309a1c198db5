/*
 * Builds a fixed, in-memory table of city rows and serves them by position, by id, by named
 * property, at random, or through a non-generic enumerator. Init fills _rows with 82 Cities in a
 * set order, and every named property reads a hard-coded index into that same order, so the list
 * and the properties must change together. Until Init runs, _rows holds 82 null slots, so callers
 * need to call Init before reading rows. The nested enumerator reads the class's live array on
 * each step.
 */
using System;
using System.Collections;

namespace SCDataTypes
{
	[Serializable]
	public class SheetCities : IEnumerable
	{
		public void Init()
		{
			// Replaces the array from the field initializer with a new one. Calling Init again
			// swaps in fresh rows, while arrays already handed out by ToArray keep the old ones.
			// Jaipur appears twice, at index 21 and index 39.
			_rows = new Cities[]{
				new Cities("Sydney")
,				new Cities("Melbourne")
,				new Cities("Adelaide")
,				new Cities("Perth")
,				new Cities("Brisbane")
,				new Cities("Hobart")
,				new Cities("Darwin")
,				new Cities("Auckland")
,				new Cities("Christchurch")
,				new Cities("Wellington")
,				new Cities("Napier")
,				new Cities("Chittagong")
,				new Cities("Dhaka")
,				new Cities("Fatullah")
,				new Cities("Johannesburg")
,				new Cities("Durban")
,				new Cities("Port Elizabeth")
,				new Cities("Chennai")
,				new Cities("Mumbai")
,				new Cities("Bengaluru")
,				new Cities("Hyderabad")
,				new Cities("Jaipur")
,				new Cities("Delhi")
,				new Cities("Kolkata")
,				new Cities("Lucknow")
,				new Cities("Bhopal")
,				new Cities("Patna")
,				new Cities("Nagpur")
,				new Cities("Pune")
,				new Cities("Ahmedabad")
,				new Cities("Trivandrum")
,				new Cities("Raipur")
,				new Cities("Cuttack")
,				new Cities("Kanpur")
,				new Cities("Guwahati")
,				new Cities("Ranchi")
,				new Cities("Indore")
,				new Cities("Mohali")
,				new Cities("Rajkot")
,				new Cities("Jaipur")
,				new Cities("Visakhapatnam")
,				new Cities("London")
,				new Cities("Birmingham")
,				new Cities("Leeds")
,				new Cities("Glasgow")
,				new Cities("Sheffield")
,				new Cities("Bradford")
,				new Cities("Manchester")
,				new Cities("Edinburgh")
,				new Cities("Liverpool")
,				new Cities("Bristol")
,				new Cities("Belfast")
,				new Cities("Leicester")
,				new Cities("Newcastle")
,				new Cities("Southampton")
,				new Cities("Cardiff")
,				new Cities("Karachi")
,				new Cities("Gujranwala")
,				new Cities("Rawalpindi")
,				new Cities("Multan")
,				new Cities("Sialkot")
,				new Cities("Peshawar")
,				new Cities("Islamabad")
,				new Cities("Faisalabad")
,				new Cities("Mirpur")
,				new Cities("Colombo")
,				new Cities("Dambulla")
,				new Cities("Kandy")
,				new Cities("Georgetown")
,				new Cities("Port of Spain")
,				new Cities("Antigua")
,				new Cities("Saint George's")
,				new Cities("Kingstown")
,				new Cities("Dubai")
,				new Cities("Abu Dhabi")
,				new Cities("Sharjah")
,				new Cities("Ajman")
,				new Cities("Umm-al-Quwain")
,				new Cities("Ras-al-Khaimah")
,				new Cities("Fujeirah")
,				new Cities("Kirtipur")
,				new Cities("Kathmandu")
			};
		}

		/// <summary>
		/// Returns a fresh SheetEnumerator on each call, so separate foreach loops keep separate
		/// positions.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return new SheetEnumerator(this);
		}

		/// <summary>
		/// Always 82, the size of both the initializer array and the array built by Init.
		/// </summary>
		public int Length
		{
			get { return _rows.Length; }
		}

		/// <summary>
		/// Has no bounds check of its own, so an index outside 0..81 throws from the array access.
		/// </summary>
		public Cities this[int index]
		{
			get { return _rows[index]; }
		}

		/// <summary>
		/// Scans linearly and compares each row's id with string ==, so matching is ordinal and
		/// case-sensitive. It returns the first match or null when nothing matches. Before Init the
		/// rows are null, so the id read fails.
		/// </summary>
		public Cities this[string id]
		{
			get
			{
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

		/// <summary>
		/// Uses the same scan as the string indexer but reports only whether a row matched.
		/// ContainsKey(x) is true exactly when this[x] returns a row.
		/// </summary>
		public bool ContainsKey(string key)
		{
			for (int i = 0; i < _rows.Length; i++)
			{
				if (_rows[i].id == key)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Hands back the internal array itself, so writing into the result changes what every
		/// accessor here returns.
		/// </summary>
		public Cities[] ToArray()
		{
			return _rows;
		}

		/// <summary>
		/// UnityEngine.Random.Range with int arguments excludes the upper bound, so the index falls
		/// in 0..81. Every row can be chosen, including both Jaipur entries.
		/// </summary>
		public Cities Random()
		{
			 return _rows[UnityEngine.Random.Range(0, _rows.Length)];
		}

		/// <summary>
		/// Each named property reads a fixed position matching the order in Init. Inserting or
		/// removing a city there shifts every later property onto the wrong row.
		/// </summary>
		public Cities sydney
		{
		 	get { return _rows[0]; }
		}

		public Cities melbourne
		{
		 	get { return _rows[1]; }
		}

		public Cities adelaide
		{
		 	get { return _rows[2]; }
		}

		public Cities perth
		{
		 	get { return _rows[3]; }
		}

		public Cities brisbane
		{
		 	get { return _rows[4]; }
		}

		public Cities hobart
		{
		 	get { return _rows[5]; }
		}

		public Cities darwin
		{
		 	get { return _rows[6]; }
		}

		public Cities auckland
		{
		 	get { return _rows[7]; }
		}

		public Cities christchurch
		{
		 	get { return _rows[8]; }
		}

		public Cities wellington
		{
		 	get { return _rows[9]; }
		}

		public Cities napier
		{
		 	get { return _rows[10]; }
		}

		public Cities chittagong
		{
		 	get { return _rows[11]; }
		}

		public Cities dhaka
		{
		 	get { return _rows[12]; }
		}

		public Cities fatullah
		{
		 	get { return _rows[13]; }
		}

		public Cities johannesburg
		{
		 	get { return _rows[14]; }
		}

		public Cities durban
		{
		 	get { return _rows[15]; }
		}

		public Cities portElizabeth
		{
		 	get { return _rows[16]; }
		}

		public Cities chennai
		{
		 	get { return _rows[17]; }
		}

		public Cities mumbai
		{
		 	get { return _rows[18]; }
		}

		public Cities bengaluru
		{
		 	get { return _rows[19]; }
		}

		public Cities hyderabad
		{
		 	get { return _rows[20]; }
		}

		public Cities jaipur
		{
		 	get { return _rows[21]; }
		}

		public Cities delhi
		{
		 	get { return _rows[22]; }
		}

		public Cities kolkata
		{
		 	get { return _rows[23]; }
		}

		public Cities lucknow
		{
		 	get { return _rows[24]; }
		}

		public Cities bhopal
		{
		 	get { return _rows[25]; }
		}

		public Cities patna
		{
		 	get { return _rows[26]; }
		}

		public Cities nagpur
		{
		 	get { return _rows[27]; }
		}

		public Cities pune
		{
		 	get { return _rows[28]; }
		}

		public Cities ahmedabad
		{
		 	get { return _rows[29]; }
		}

		public Cities trivandrum
		{
		 	get { return _rows[30]; }
		}

		public Cities raipur
		{
		 	get { return _rows[31]; }
		}

		public Cities cuttack
		{
		 	get { return _rows[32]; }
		}

		public Cities kanpur
		{
		 	get { return _rows[33]; }
		}

		public Cities guwahati
		{
		 	get { return _rows[34]; }
		}

		public Cities ranchi
		{
		 	get { return _rows[35]; }
		}

		public Cities indore
		{
		 	get { return _rows[36]; }
		}

		public Cities mohali
		{
		 	get { return _rows[37]; }
		}

		public Cities rajkot
		{
		 	get { return _rows[38]; }
		}

		/// <summary>
		/// Reads the second Jaipur entry at 39, while the jaipur property above reads the first one
		/// at 21.
		/// </summary>
		public Cities jaipur01
		{
		 	get { return _rows[39]; }
		}

		public Cities visakhapatnam
		{
		 	get { return _rows[40]; }
		}

		public Cities london
		{
		 	get { return _rows[41]; }
		}

		public Cities birmingham
		{
		 	get { return _rows[42]; }
		}

		public Cities leeds
		{
		 	get { return _rows[43]; }
		}

		public Cities glasgow
		{
		 	get { return _rows[44]; }
		}

		public Cities sheffield
		{
		 	get { return _rows[45]; }
		}

		public Cities bradford
		{
		 	get { return _rows[46]; }
		}

		public Cities manchester
		{
		 	get { return _rows[47]; }
		}

		public Cities edinburgh
		{
		 	get { return _rows[48]; }
		}

		public Cities liverpool
		{
		 	get { return _rows[49]; }
		}

		public Cities bristol
		{
		 	get { return _rows[50]; }
		}

		public Cities belfast
		{
		 	get { return _rows[51]; }
		}

		public Cities leicester
		{
		 	get { return _rows[52]; }
		}

		public Cities newcastle
		{
		 	get { return _rows[53]; }
		}

		public Cities southampton
		{
		 	get { return _rows[54]; }
		}

		public Cities cardiff
		{
		 	get { return _rows[55]; }
		}

		public Cities karachi
		{
		 	get { return _rows[56]; }
		}

		public Cities gujranwala
		{
		 	get { return _rows[57]; }
		}

		public Cities rawalpindi
		{
		 	get { return _rows[58]; }
		}

		public Cities multan
		{
		 	get { return _rows[59]; }
		}

		public Cities sialkot
		{
		 	get { return _rows[60]; }
		}

		public Cities peshawar
		{
		 	get { return _rows[61]; }
		}

		public Cities islamabad
		{
		 	get { return _rows[62]; }
		}

		public Cities faisalabad
		{
		 	get { return _rows[63]; }
		}

		public Cities mirpur
		{
		 	get { return _rows[64]; }
		}

		public Cities colombo
		{
		 	get { return _rows[65]; }
		}

		public Cities dambulla
		{
		 	get { return _rows[66]; }
		}

		public Cities kandy
		{
		 	get { return _rows[67]; }
		}

		public Cities georgetown
		{
		 	get { return _rows[68]; }
		}

		public Cities portOfSpain
		{
		 	get { return _rows[69]; }
		}

		public Cities antigua
		{
		 	get { return _rows[70]; }
		}

		public Cities saintGeorges
		{
		 	get { return _rows[71]; }
		}

		public Cities kingstown
		{
		 	get { return _rows[72]; }
		}

		public Cities dubai
		{
		 	get { return _rows[73]; }
		}

		public Cities abuDhabi
		{
		 	get { return _rows[74]; }
		}

		public Cities sharjah
		{
		 	get { return _rows[75]; }
		}

		public Cities ajman
		{
		 	get { return _rows[76]; }
		}

		public Cities ummalQuwain
		{
		 	get { return _rows[77]; }
		}

		public Cities rasalKhaimah
		{
		 	get { return _rows[78]; }
		}

		public Cities fujeirah
		{
		 	get { return _rows[79]; }
		}

		public Cities kirtipur
		{
		 	get { return _rows[80]; }
		}

		public Cities kathmandu
		{
		 	get { return _rows[81]; }
		}
		
		/// <summary>
		/// A fixed timestamp set when the object is constructed. Nothing in this class reads it.
		/// </summary>
		public DateTime updated = new DateTime(2020, 05, 05, 09, 33, 19);
		/// <summary>
		/// One label describing the row columns. Marking it readonly stops the array being
		/// reassigned but not its element being replaced.
		/// </summary>
		public readonly string[] labels = new string[]{"string id"};
		/// <summary>
		/// Sized to 82 up front, so Length and the named properties' indexes are valid before Init,
		/// though every slot is null until Init fills them.
		/// </summary>
		private Cities[] _rows = new Cities[82];
		/// <summary>
		/// Starts before the first row at -1. Reading Current before the first MoveNext, or after
		/// Reset, indexes -1 and throws.
		/// </summary>
		private class SheetEnumerator : IEnumerator
		{
			private SheetCities t;
			private int idx = -1;

			public SheetEnumerator(SheetCities t)
			{
				this.t = t;
			}

			public bool MoveNext()
			{
				// With 82 rows, idx climbs from 0 to 81. Once it is 81 the test 81 < 81 fails, so
				// MoveNext returns false and Current stays on the last row.
				if (idx < t._rows.Length - 1)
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
	}
}
