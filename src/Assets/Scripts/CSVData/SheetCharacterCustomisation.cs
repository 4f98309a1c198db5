/*
 * Holds a fixed table of character customisation rows built in code, read by position, by id,
 * through named properties, at random or by enumeration. Init replaces the placeholder array with
 * nine rows, and every reader goes to that same private _rows array, so Init must run first. Until
 * then each slot is null, the named properties return null and the id lookup throws on the first
 * row. Skin colour, hair colour, hair style and hat style entries share one list.
 */
using System.Collections;

namespace SCDataTypes
{
	public class CharacterCustomisation : SCCharacterCustomisation
	{
		public string faceTexture;
		public CharacterCustomisation() { }
		/// <summary>
		/// Passes the shared columns to the base constructor and keeps only faceTexture here; in
		/// Init only skinColor rows give it a value, and the other rows pass an empty string.
		/// </summary>
		public CharacterCustomisation(string id, string color, SCCharacterCustomisation.eCustomisationType customisationType, string imageName, string faceTexture) : base(id, color, customisationType, imageName)
		{
		this.faceTexture = faceTexture;}
	}

	public class SheetCharacterCustomisation : IEnumerable
	{
		public void Init()
		{
			_rows = new CharacterCustomisation[]
			{
				new CharacterCustomisation("indianLight", "#c68642", SCCharacterCustomisation.eCustomisationType.skinColor, "", "face_indianLight"),
				new CharacterCustomisation("indianDark", "#8d5524", SCCharacterCustomisation.eCustomisationType.skinColor, "", "face_indianDark"),
				new CharacterCustomisation("caucasianPale", "#ffe0bd", SCCharacterCustomisation.eCustomisationType.skinColor, "", "face_caucasianPale"),
				new CharacterCustomisation("caucasianTanned", "#e0ac69", SCCharacterCustomisation.eCustomisationType.skinColor, "", "face_caucasianTanned"),
				new CharacterCustomisation("asian", "#f1c27d", SCCharacterCustomisation.eCustomisationType.skinColor, "", "face_asian"),
				new CharacterCustomisation("black", "#1a1a1a", SCCharacterCustomisation.eCustomisationType.hairColor, "", ""),
				new CharacterCustomisation("blondDark", "#a67b4d", SCCharacterCustomisation.eCustomisationType.hairColor, "", ""),
				new CharacterCustomisation("hair_none", "", SCCharacterCustomisation.eCustomisationType.hairStyle, "hair_none", ""),
				new CharacterCustomisation("hat_flatcap", "", SCCharacterCustomisation.eCustomisationType.hatStyle, "hat_flatcap", ""),
			};
		}

		public IEnumerator GetEnumerator()
		{
			return new SheetEnumerator(this);
		}

		public int Length { get { return _rows.Length; } }

		public CharacterCustomisation this[int index] { get { return _rows[index]; } }

		public CharacterCustomisation this[string id]
		{
			get
			{
				// Linear scan with case-sensitive ==: the first row whose id matches wins, so a
				// duplicate id hides later rows, and an unknown id gives null.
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

		public CharacterCustomisation[] ToArray()
		{
			// Returns the live array, not a copy, so writes through it change what every other
			// accessor sees.
			return _rows;
		}

		public CharacterCustomisation Random()
		{
			// Range with int arguments excludes the upper bound, so any of the nine rows can come
			// back, whatever its customisation type.
			return _rows[UnityEngine.Random.Range(0, _rows.Length)];
		}

		/// <summary>
		/// Fixed positions that must stay in step with the row order in Init: moving a row makes
		/// these return the wrong entry.
		/// </summary>
		public CharacterCustomisation indianLight { get { return _rows[0]; } }
		public CharacterCustomisation indianDark { get { return _rows[1]; } }
		public CharacterCustomisation caucasianPale { get { return _rows[2]; } }
		public CharacterCustomisation caucasianTanned { get { return _rows[3]; } }
		public CharacterCustomisation asian { get { return _rows[4]; } }
		public CharacterCustomisation black { get { return _rows[5]; } }
		public CharacterCustomisation blondDark { get { return _rows[6]; } }
		public CharacterCustomisation hair_none { get { return _rows[7]; } }
		public CharacterCustomisation hat_flatcap { get { return _rows[8]; } }

		public System.DateTime updated = new System.DateTime(2020, 5, 5, 9, 33, 6);
		public readonly string[] labels = new string[] { "id", "string color", "enum customisationType", "string imageName", "string faceTexture" };
		private CharacterCustomisation[] _rows = new CharacterCustomisation[9];

		private class SheetEnumerator : IEnumerator
		{
			private SheetCharacterCustomisation t;
			private int idx = -1;
			public SheetEnumerator(SheetCharacterCustomisation t) { this.t = t; }
			public bool MoveNext() { return ++idx < t._rows.Length; }
			public void Reset() { idx = -1; }
			public object Current { get { return t._rows[idx]; } }
		}
	}
}
