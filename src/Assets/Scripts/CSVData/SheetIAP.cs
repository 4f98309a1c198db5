/*
 * Holds nine product id strings as IAP rows and returns them by position, by id, through one fixed
 * named property per slot, at random, or by enumeration. The field starts as nine null slots, and
 * Init swaps in a filled array, so Init must run before any lookup. Every accessor, including the
 * nested enumerator, reads whatever array Init last installed.
 */
using System.Collections;

namespace SCDataTypes
{

	public class SheetIAP : IEnumerable {
	
		public void Init() {
			// A new array replaces the old one, so calling Init again discards earlier rows, and
			// callers still holding a ToArray result keep the old array.
			_rows = new IAP[9];
			_rows[0] = new IAP("com.calrilor.allstarscricket.gold_tiny1");
			_rows[1] = new IAP("com.calrilor.allstarscricket.gold_small1");
			_rows[2] = new IAP("com.calrilor.allstarscricket.gold_medium1");
			_rows[3] = new IAP("com.calrilor.allstarscricket.gold_large1");
			_rows[4] = new IAP("com.calrilor.allstarscricket.gold_largeextra1");
			_rows[5] = new IAP("com.calrilor.allstarscricket.gold_largeextra2");
			_rows[6] = new IAP("com.calrilor.allstarscricket.specialoffer_cheap1");
			_rows[7] = new IAP("com.calrilor.allstarscricket.specialoffer_medium1");
			_rows[8] = new IAP("com.calrilor.allstarscricket.specialoffer_large1");
		}

		public System.DateTime updated = new System.DateTime(2020, 5, 5, 9, 33, 11);
		public readonly string[] labels = new string[] { "id" };
		private IAP[] _rows = new IAP[9];

		public IEnumerator GetEnumerator() {
        	return new SheetEnumerator(this);  
    	}

		public int Length {
			get { return _rows.Length; }
		}
		
		public IAP this[int index] {
			get { return _rows[index]; }
		}
		
		/// <summary>
		/// Linear scan using case-sensitive ordinal ==. The first matching row wins, and null is
		/// returned when no id matches.
		/// </summary>
		public IAP this[string id] {
			get {
				for (int i = 0; i < _rows.Length; i++) {
					if (_rows[i].id == id) {
						return _rows[i];
					}
				}
				
				return null;
			}
		}
		
		public bool ContainsKey(string key) {
			for (int i = 0; i < _rows.Length; i++) {
				if (_rows[i].id == key) {
					return true;
				}
			}
			
			return false;
		}
		
		public IAP[] ToArray() {
			// Returns the live array, not a copy, so writes made by a caller change what every
			// accessor sees.
			return _rows;
		}
		
		public IAP Random() {
			// Range with int bounds excludes the maximum, so with nine rows the index runs from 0
			// to 8 with equal weight.
			return _rows[UnityEngine.Random.Range(0, _rows.Length)];
		}

		/// <summary>
		/// Each named property reads a fixed slot, so reordering Init changes which row it returns.
		/// </summary>
		public IAP comnklsrhallstarscricketgold_tiny1 { get { return _rows[0]; } }
		public IAP comnklsrhallstarscricketgold_small1 { get { return _rows[1]; } }
		public IAP comnklsrhallstarscricketgold_medium1 { get { return _rows[2]; } }
		public IAP comnklsrhallstarscricketgold_large1 { get { return _rows[3]; } }
		public IAP comnklsrhallstarscricketgold_largeextra1 { get { return _rows[4]; } }
		public IAP comnklsrhallstarscricketgold_largeextra2 { get { return _rows[5]; } }
		public IAP comnklsrhallstarscricketspecialoffer_cheap1 { get { return _rows[6]; } }
		public IAP comnklsrhallstarscricketspecialoffer_medium1 { get { return _rows[7]; } }
		public IAP comnklsrhallstarscricketspecialoffer_large1 { get { return _rows[8]; } }

		private class SheetEnumerator : IEnumerator {
			private int idx = -1;
			private SheetIAP t;
	    
	    	public SheetEnumerator(SheetIAP t) {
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
