/*
 * Holds one cricketer's record as public fields: identity and names, batting hand and rating,
 * bowling style and rating, shirt number, nationality, role and batting-order flags, and an unlock
 * tier. It has no behaviour of its own, so other code fills it either field by field after the
 * empty constructor or all at once through the full constructor.
 */
using UnityEngine;

namespace SCDataTypes
{
	public class SCCricketer
	{
		public string name;
		public int intID;
		public string firstname;
		public string lastname;
		public int index;

		public SCCricketer.eBatHand batHand;
		public int batOverall;

		public SCCricketer.eBowling bowling;
		public int bowlOverall;

		public int shirtNo;

		public SCCricketer.eNationality nationality;
		public int preferredName;

		public enum eBatHand
		{
			r = 0,
			l = 1,
		}


		public enum eBowling
		{
			rmed = 0,
			roff = 1,
			loff = 2,
			rfast = 3,
			lfast = 4,
			rleg = 5,
			lmed = 6,
			lleg = 7,
		}


		/// <summary>
		/// Values run 0 to 15 with no gaps, but casting any other int still compiles and yields an
		/// unnamed value.
		/// </summary>
		public enum eNationality
		{
			india = 0,
			australia = 1,
			southAfrica = 2,
			england = 3,
			westIndies = 4,
			newZealand = 5,
			sriLanka = 6,
			pakistan = 7,
			bangladesh = 8,
			zimbabwe = 9,
			ireland = 10,
			scotland = 11,
			uAE = 12,
			afghanistan = 13,
			netherlands = 14,
			nepal = 15,
		}
		

		public bool keeper;
		public bool legend;

		public int overall;

		public eBatOrBowl batOrBowl;

		public enum eBatOrBowl
		{
			kEEP = 0,
			bAT = 1,
			bOWL = 2
		}


		public int unlockAtTier;

		public bool isFemale;
		public bool isOpener;
		public bool isTopOrder;
		public bool isMiddleOrder;
		public bool isLowerOrder;
		public bool isTailender;

		/// <summary>
		/// Leaves every field at its default: null strings, zero numbers, false flags, and the zero
		/// member of each enum (r, rmed, india, kEEP).
		/// </summary>
		public SCCricketer()
		{
		}

		/// <summary>
		/// Copies each argument into the field of the same name. The batting-order flags are
		/// independent bools, so nothing here stops several of them, or none, being true.
		/// </summary>
		public SCCricketer(string name, int intID, string firstname, string lastname, int index, eBatHand batHand, int batOverall, eBowling bowling, int bowlOverall, int shirtNo, eNationality nationality, int preferredName, bool keeper, bool legend, int overall, eBatOrBowl batOrBowl, int unlockAtTier, bool isFemale, bool isOpener, bool isTopOrder, bool isMiddleOrder, bool isLowerOrder, bool isTailender) 
		{
			this.name = name;
			this.intID = intID;
			this.firstname = firstname;
			this.lastname = lastname;
			this.index = index;
			this.batHand = batHand;
			this.batOverall = batOverall;
			this.bowling = bowling;
			this.bowlOverall = bowlOverall;
			this.shirtNo = shirtNo;
			this.nationality = nationality;
			this.preferredName = preferredName;
			this.keeper = keeper;
			this.legend = legend;
			this.overall = overall;
			this.batOrBowl = batOrBowl;
			this.unlockAtTier = unlockAtTier;
			this.isFemale = isFemale;
			this.isOpener = isOpener;
			this.isTopOrder = isTopOrder;
			this.isMiddleOrder = isMiddleOrder;
			this.isLowerOrder = isLowerOrder;
			this.isTailender = isTailender;
		}

	}
}
