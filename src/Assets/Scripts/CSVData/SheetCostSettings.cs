/*
 * Holds one code-built row of contract cost settings, reached by position, through the settings
 * property or by enumeration. Init must run before any read, because the field starts as a
 * one-slot array holding null. The row groups per-tier values for Bronze, Silver, Gold, Allstar
 * and Legend, for both renewal hours and extenders, plus two arrays and a squad-wide multiplier.
 */
using System.Collections;

namespace SCDataTypes
{
	/// <summary>
	/// Plain data row with public fields; the parameterless constructor leaves every field at its
	/// default, and the full constructor copies each argument to the field of the same name.
	/// </summary>
	public class CostSettings
	{
		public string id;
		public float hoursContractRenewBronze;
		public float hoursContractRenewSilver;
		public float hoursContractRenewGold;
		public float hoursContractRenewAllstar;
		public float hoursContractRenewLegend;
		public int[] contractExtendMatches;
		public float contractExtenderBronze;
		public float contractExtenderSilver;
		public float contractExtenderGold;
		public float contractExtenderAllstar;
		public float contractExtenderLegend;
		public float[] contractExtendCostMultiplier;
		public float contractRenewEntireSquadCostMultiplier;
		public CostSettings() { }
		public CostSettings(string id, float hoursContractRenewBronze, float hoursContractRenewSilver, float hoursContractRenewGold, float hoursContractRenewAllstar, float hoursContractRenewLegend, int[] contractExtendMatches, float contractExtenderBronze, float contractExtenderSilver, float contractExtenderGold, float contractExtenderAllstar, float contractExtenderLegend, float[] contractExtendCostMultiplier, float contractRenewEntireSquadCostMultiplier)
		{
		this.id = id;
		this.hoursContractRenewBronze = hoursContractRenewBronze;
		this.hoursContractRenewSilver = hoursContractRenewSilver;
		this.hoursContractRenewGold = hoursContractRenewGold;
		this.hoursContractRenewAllstar = hoursContractRenewAllstar;
		this.hoursContractRenewLegend = hoursContractRenewLegend;
		this.contractExtendMatches = contractExtendMatches;
		this.contractExtenderBronze = contractExtenderBronze;
		this.contractExtenderSilver = contractExtenderSilver;
		this.contractExtenderGold = contractExtenderGold;
		this.contractExtenderAllstar = contractExtenderAllstar;
		this.contractExtenderLegend = contractExtenderLegend;
		this.contractExtendCostMultiplier = contractExtendCostMultiplier;
		this.contractRenewEntireSquadCostMultiplier = contractRenewEntireSquadCostMultiplier;}
	}

	public class SheetCostSettings : IEnumerable
	{
		public void Init()
		{
			// Argument order follows labels: after id come the five renewal hours, then
			// contractExtendMatches, the five extender values, contractExtendCostMultiplier and
			// the squad multiplier; both arrays hold three entries in this row.
			_rows = new CostSettings[]
			{
				new CostSettings("settings", 1f, 2f, 4f, 8f, 12f, new int[] { 5, 10, 20 }, 1f, 2f, 3f, 4f, 5f, new float[] { 10f, 18f, 32f }, 5f),
			};
		}

		public IEnumerator GetEnumerator()
		{
			return new SheetEnumerator(this);
		}

		public int Length { get { return _rows.Length; } }

		public CostSettings this[int index] { get { return _rows[index]; } }

		public CostSettings[] ToArray()
		{
			// Hands out the internal array itself, so changing it changes the settings every
			// caller reads.
			return _rows;
		}

		/// <summary>
		/// Always the first row; the sheet has no id lookup, so callers reach the settings through
		/// this property or index 0.
		/// </summary>
		public CostSettings settings { get { return _rows[0]; } }

		public System.DateTime updated = new System.DateTime(2020, 5, 5, 9, 33, 18);
		public readonly string[] labels = new string[] { "id", "float hoursContractRenewBronze", "float hoursContractRenewSilver", "float hoursContractRenewGold", "float hoursContractRenewAllstar", "float hoursContractRenewLegend", "int[] contractExtendMatches", "float contractExtenderBronze", "float contractExtenderSilver", "float contractExtenderGold", "float contractExtenderAllstar", "float contractExtenderLegend", "float[] contractExtendCostMultiplier", "float contractRenewEntireSquadCostMultiplier" };
		private CostSettings[] _rows = new CostSettings[1];

		private class SheetEnumerator : IEnumerator
		{
			private SheetCostSettings t;
			private int idx = -1;
			public SheetEnumerator(SheetCostSettings t) { this.t = t; }
			public bool MoveNext() { return ++idx < t._rows.Length; }
			public void Reset() { idx = -1; }
			public object Current { get { return t._rows[idx]; } }
		}
	}
}
