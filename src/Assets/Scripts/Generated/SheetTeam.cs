/*
 * Keeps a hard-coded table of 97 Team records and serves them by position, by id string, by named
 * property, at random, or through foreach. The table lives in the private _rows array. Init must
 * run once before any use, because until then every slot is null. The string indexer and
 * ContainsKey scan _rows linearly, comparing each row's id. The named properties read fixed slots
 * that depend on the row order written in Init. SheetEnumerator walks the same array by index for
 * the non-generic IEnumerable interface.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using UnityEngine;
namespace SCDataTypes
{

	/// <summary>
	/// Acts as a collection over the rows. It implements only the non-generic IEnumerable, so
	/// foreach yields object and each item needs a cast to Team. No member of this class adds or
	/// removes rows, so the row count stays 97.
	/// </summary>
	public class SheetTeam : IEnumerable
	{
		/// <summary>
		/// Column headers, one "type name" pair per column. Their order matches the argument order
		/// of every Team constructor call in Init; for example "int rarity" is the fifth label, and
		/// 1 is the fifth argument of the Tri15_India row. Nothing in this class reads the array.
		/// Being readonly only stops the field from being reassigned; its elements can still be
		/// changed.
		/// </summary>
		public readonly string[] labels = new string[15] {
			"string id","string name1","string name2","string collection","int rarity","int overallRating","int maxRating","int[] colors","string color1","string color2","string color3","int pattern","int logo","string logoTexture","int[] players"
		};
		/// <summary>
		/// Fixed timestamp set when the object is built. No member here reads or updates it, and
		/// Init leaves it unchanged.
		/// </summary>
		public DateTime updated = new DateTime(2020,5,5,9,33,13);
		/// <summary>
		/// Starts as 97 null slots, so Length is already 97 before Init. Until Init runs, the
		/// string indexer and ContainsKey throw NullReferenceException on slot 0. The int indexer,
		/// the named properties, Random and enumeration all return null.
		/// </summary>
		Team[] _rows = new Team[97];

		/// <summary>
		/// Builds every row and must be called before any lookup. Each call allocates a new array
		/// with new Team objects and swaps it in. Arrays obtained earlier from ToArray keep
		/// pointing to the old rows.
		/// </summary>
		public void Init()
		{
			// Row order is part of the contract: the named properties below read fixed indices
			// into this list. Inserting, removing or moving a row shifts every later property onto
			// a different team. The declared size 97 must equal the number of entries, or the
			// array initializer fails to compile.
			_rows = new Team[97] {
			new Team("Tri15_India","India","","Tri15",1,83,150,new int[]{13,6,12},"#0060D6","#0054AD","#0060D6",1001,2001,"cwc/logo_cwc_india",new int[]{5,14,2,9,4,10,1,6,3,12,15}),
			new Team("Tri15_Australia","Australia","","Tri15",1,83,150,new int[]{7,3,7},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_australia_home",new int[]{29,21,243,17,26,22,20,338,271,28,18}),
			new Team("Tri15_England","England","","Tri15",1,83,150,new int[]{13,17,1},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_england",new int[]{47,50,58,57,46,53,51,60,52,48,54}),
			new Team("WC15_India","India","","WC15",3,82,180,new int[]{13,6,12},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_india",new int[]{5,14,2,9,4,10,1,6,3,12,15}),
			new Team("WC15_Australia","Australia","","WC15",3,88,193,new int[]{7,3,7},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_australia",new int[]{29,21,27,16,26,30,20,22,24,28,23}),
			new Team("WC15_England","England","","WC15",3,83,182,new int[]{13,17,1},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_england",new int[]{47,50,58,57,46,53,51,60,52,48,54}),
			new Team("WC15_SriLanka","Sri Lanka","","WC15",2,81,141,new int[]{6,7,6},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_srilanka",new int[]{92,93,94,104,96,91,102,98,101,103,100}),
			new Team("WC15_Pakistan","Pakistan","","WC15",2,81,141,new int[]{9,3,17},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_pakistan",new int[]{119,109,120,106,110,116,107,117,113,114,112}),
			new Team("WC15_Afghanistan","Afghanistan","","WC15",1,74,96,new int[]{6,1,4},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_afghanistan",new int[]{200,203,209,208,199,210,213,202,212,201,204}),
			new Team("WC15_Bangladesh","Bangladesh","","WC15",2,76,133,new int[]{9,3,1},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_bangladesh",new int[]{129,124,134,131,122,132,133,135,121,128,126}),
			new Team("WC15_WestIndies","West Indies","","WC15",1,75,97,new int[]{1,7,2},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_westindies",new int[]{66,63,71,70,72,74,68,151,69,62,61}),
			new Team("WC15_NewZealand","New Zealand","","WC15",2,87,152,new int[]{16,14,15},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_newzealand",new int[]{76,81,77,89,80,78,87,90,88,79,86}),
			new Team("WC15_SouthAfrica","South Africa","","WC15",2,85,148,new int[]{3,18,3},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_southafrica",new int[]{32,35,36,43,31,38,37,42,44,39,45}),
			new Team("WC15_Zimbabwe","Zimbabwe","","WC15",1,70,91,new int[]{4,7,4},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_zimbabwe",new int[]{142,147,150,148,144,140,136,146,145,138,141}),
			new Team("WC15_Ireland","Ireland","","WC15",1,72,93,new int[]{3,3,3},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_ireland",new int[]{154,165,159,163,167,162,155,161,157,158,168}),
			new Team("WC15_Scotland","Scotland","","WC15",1,71,92,new int[]{6,6,17},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_scotland",new int[]{170,180,172,179,169,171,173,174,175,177,183}),
			new Team("WC15_UAE","UAE","","WC15",1,69,89,new int[]{15,14,17},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_uae",new int[]{187,185,191,188,195,184,193,196,189,186,198}),
			new Team("Asia15_India","India","","Asia15",2,83,166,new int[]{13,6,12},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_india",new int[]{5,14,2,9,4,10,1,6,3,12,15}),
			new Team("Asia15_Pakistan","Pakistan","","Asia15",2,81,162,new int[]{9,3,17},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_pakistan",new int[]{119,109,120,106,110,116,107,117,113,114,112}),
			new Team("Asia15_SriLanka","Sri Lanka","","Asia15",1,80,120,new int[]{6,7,6},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_srilanka",new int[]{92,93,94,104,96,91,102,98,101,103,100}),
			new Team("Asia15_Bangladesh","Bangladesh","","Asia15",1,82,123,new int[]{9,3,1},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_bangladesh",new int[]{129,124,134,131,122,132,133,135,121,128,126}),
			new Team("Asia15_Afghanistan","Afghanistan","","Asia15",1,79,118,new int[]{6,1,4},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_afghanistan",new int[]{200,203,209,208,199,210,213,202,212,201,204}),
			new Team("Asia15_Nepal","Nepal","","Asia15",1,77,115,new int[]{1,17,1},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_nepal",new int[]{495,496,497,498,499,500,501,502,503,504,505}),
			new Team("IPL15_Chennai","Chennai","","IPL15",3,89,195,new int[]{7,6,4},"#ff4000","#ff4000","#ff4000",1001,2001,"ipl/logo_ipl_csk",new int[]{74,76,10,36,1,216,6,3,214,13,234}),
			new Team("IPL15_Bengaluru","Bengaluru","","IPL15",2,87,174,new int[]{1,7,15},"#ff4000","#ff4000","#ff4000",1001,2001,"ipl/logo_ipl_rcb",new int[]{323,66,2,322,31,315,319,71,28,329,325}),
			new Team("IPL15_Hyderabad","Hyderabad","","IPL15",1,79,142,new int[]{12,4,12},"#ff4000","#ff4000","#ff4000",1001,2001,"ipl/logo_ipl_srh",new int[]{5,29,51,344,334,46,340,44,79,7,153}),
			new Team("IPL15_Kolkata","Kolkata","","IPL15",2,82,164,new int[]{10,7,2},"#ff4000","#ff4000","#ff4000",1001,2001,"ipl/logo_ipl_kkr",new int[]{219,220,218,224,122,222,70,225,67,39,15}),
			new Team("IPL15_Mumbai","Mumbai","","IPL15",3,86,189,new int[]{6,13,19},"#ff4000","#ff4000","#ff4000",1001,2001,"ipl/logo_ipl_mi",new int[]{276,284,275,14,279,274,285,289,83,286,100}),
			new Team("IPL15_Rajasthan","Rajasthan","","IPL15",1,83,149,new int[]{6,19,2},"#ff4000","#ff4000","#ff4000",1001,2001,"ipl/logo_ipl_rr",new int[]{9,30,27,296,303,294,20,4,297,88,309}),
			new Team("IPL15_Delhi","Delhi","","IPL15",1,81,145,new int[]{6,4,1},"#ff4000","#ff4000","#ff4000",1001,2001,"ipl/logo_ipl_dd",new int[]{257,254,37,259,256,91,267,265,268,12,45}),
			new Team("IPL15_Punjab","Punjab","","IPL15",1,79,142,new int[]{4,17,4},"#ff4000","#ff4000","#ff4000",1001,2001,"ipl/logo_ipl_kxip",new int[]{237,238,239,26,38,17,24,8,240,241,242}),
			new Team("IPL16_Gujarat","Gujarat","","IPL17",2,82,180,new int[]{18,12,4},"#ff4000","#ff4000","#ff4000",1001,2001,"ipl/logo_ipl2016_guj",new int[]{1,2,3,4,5,6,7,8,9,10,11}),
			new Team("IPL16_Bengaluru","Bengaluru","","IPL17",3,89,178,new int[]{1,7,15},"#ff4000","#ff4000","#ff4000",1001,2001,"ipl/logo_ipl_rcb",new int[]{212,312,412,112,238,239,218,219,238,239,218}),
			new Team("IPL16_Hyderabad","Hyderabad","","IPL17",1,79,142,new int[]{12,4,12},"#ff4000","#ff4000","#ff4000",1001,2001,"ipl/logo_ipl_srh",new int[]{326,327,328,335,336,337,342,324,346,312,301}),
			new Team("IPL16_Kolkata","Kolkata","","IPL17",2,82,164,new int[]{10,7,2},"#ff4000","#ff4000","#ff4000",1001,2001,"ipl/logo_ipl_kkr",new int[]{240,241,242,243,244,245,246,247,248,249,250}),
			new Team("IPL16_Mumbai","Mumbai","","IPL17",3,88,193,new int[]{6,13,19},"#ff4000","#ff4000","#ff4000",1001,2001,"ipl/logo_ipl_mi",new int[]{237,238,239,218,219,220,4,5,6,7,8}),
			new Team("IPL16_Pune","Pune","","IPL17",1,83,149,new int[]{2,10,1},"#ff4000","#ff4000","#ff4000",1001,2001,"ipl/logo_ipl2016_pune",new int[]{495,496,497,498,499,500,501,502,503,504,505}),
			new Team("IPL16_Delhi","Delhi","","IPL17",1,81,145,new int[]{6,4,1},"#ff4000","#ff4000","#ff4000",1001,2001,"ipl/logo_ipl_dd",new int[]{495,496,497,498,499,500,501,502,503,504,505}),
			new Team("IPL16_Punjab","Punjab","","IPL17",2,82,147,new int[]{4,17,4},"#ff4000","#ff4000","#ff4000",1001,2001,"ipl/logo_ipl_kxip",new int[]{1,2,3,4,5,6,7,8,9,10,11}),
			new Team("BBL16_MelbourneS","Melbourne S","","BBL16",2,83,124,new int[]{3,16,3},"#ff4000","#ff4000","#ff4000",1001,2001,"bbl/logo_MelbourneS",new int[]{1,2,3,4,5,6,7,8,9,10,11}),
			new Team("BBL16_MelbourneR","Melbourne R","","BBL16",2,80,120,new int[]{4,4,16},"#ff4000","#ff4000","#ff4000",1001,2001,"bbl/logo_MelbourneR",new int[]{212,312,412,112,238,239,218,219,238,239,218}),
			new Team("BBL16_Adelaide","Adelaide","","BBL16",1,79,118,new int[]{13,16,13},"#ff4000","#ff4000","#ff4000",1001,2001,"bbl/logo_Adelaide",new int[]{326,327,328,335,336,337,342,324,346,312,301}),
			new Team("BBL16_Brisbane","Brisbane","","BBL16",1,80,120,new int[]{21,16,21},"#ff4000","#ff4000","#ff4000",1001,2001,"bbl/logo_Brisbane",new int[]{240,241,242,243,244,245,246,247,248,249,250}),
			new Team("BBL16_Hobart","Hobart","","BBL16",1,79,118,new int[]{10,16,10},"#ff4000","#ff4000","#ff4000",1001,2001,"bbl/logo_Hobart",new int[]{237,238,239,218,219,220,4,5,6,7,8}),
			new Team("BBL16_Perth","Perth","","BBL16",1,81,121,new int[]{12,16,12},"#ff4000","#ff4000","#ff4000",1001,2001,"bbl/logo_Perth",new int[]{495,496,497,498,499,500,501,502,503,504,505}),
			new Team("BBL16_SydneyS","Sydney S","","BBL16",2,82,123,new int[]{5,16,12},"#ff4000","#ff4000","#ff4000",1001,2001,"bbl/logo_SydneyS",new int[]{495,496,497,498,499,500,501,502,503,504,505}),
			new Team("BBL16_SydneyT","Sydney T","","BBL16",2,80,120,new int[]{9,16,9},"#ff4000","#ff4000","#ff4000",1001,2001,"bbl/logo_SydneyT",new int[]{1,2,3,4,5,6,7,8,9,10,11}),
			new Team("WoBL16_MelbourneS","Melbourne S","","WoBL16",2,83,124,new int[]{12,6,1},"#ff4000","#ff4000","#ff4000",1001,2001,"bbl/logo_MelbourneS",new int[]{1,2,3,4,5,6,7,8,9,10,11}),
			new Team("WoBL16_MelbourneR","Melbourne R","","WoBL16",2,80,120,new int[]{11,2,5},"#ff4000","#ff4000","#ff4000",1001,2001,"bbl/logo_MelbourneR",new int[]{212,312,412,112,238,239,218,219,238,239,218}),
			new Team("WoBL16_Adelaide","Adelaide","","WoBL16",1,79,118,new int[]{2,4,5},"#ff4000","#ff4000","#ff4000",1001,2001,"bbl/logo_Adelaide",new int[]{326,327,328,335,336,337,342,324,346,312,301}),
			new Team("WoBL16_Brisbane","Brisbane","","WoBL16",1,80,120,new int[]{12,1,2},"#ff4000","#ff4000","#ff4000",1001,2001,"bbl/logo_Brisbane",new int[]{240,241,242,243,244,245,246,247,248,249,250}),
			new Team("WoBL16_Hobart","Hobart","","WoBL16",1,79,118,new int[]{8,2,1},"#ff4000","#ff4000","#ff4000",1001,2001,"bbl/logo_Hobart",new int[]{237,238,239,218,219,220,4,5,6,7,8}),
			new Team("WoBL16_Perth","Perth","","WoBL16",1,81,121,new int[]{9,16,9},"#ff4000","#ff4000","#ff4000",1001,2001,"bbl/logo_Perth",new int[]{495,496,497,498,499,500,501,502,503,504,505}),
			new Team("WoBL16_SydneyS","Sydney S","","WoBL16",2,82,123,new int[]{3,16,3},"#ff4000","#ff4000","#ff4000",1001,2001,"bbl/logo_SydneyS",new int[]{495,496,497,498,499,500,501,502,503,504,505}),
			new Team("WoBL16_SydneyT","Sydney T","","WoBL16",2,80,120,new int[]{12,6,1},"#ff4000","#ff4000","#ff4000",1001,2001,"bbl/logo_SydneyT",new int[]{1,2,3,4,5,6,7,8,9,10,11}),
			new Team("WC19_India","India","","WC19",3,82,188,new int[]{13,6,12},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_india",new int[]{326,327,328,335,336,337,342,324,346,312,301}),
			new Team("WC19_Australia","Australia","","WC19",3,85,195,new int[]{7,3,7},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_australia",new int[]{326,327,328,335,336,337,342,324,346,312,301}),
			new Team("WC19_England","England","","WC19",3,87,200,new int[]{13,17,1},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_england",new int[]{326,327,328,335,336,337,342,324,346,312,301}),
			new Team("WC19_SriLanka","Sri Lanka","","WC19",3,80,184,new int[]{6,7,6},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_srilanka",new int[]{326,327,328,335,336,337,342,324,346,312,301}),
			new Team("WC19_Pakistan","Pakistan","","WC19",3,81,186,new int[]{9,3,17},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_pakistan",new int[]{326,327,328,335,336,337,342,324,346,312,301}),
			new Team("WC19_Afghanistan","Afghanistan","","WC19",1,73,124,new int[]{6,1,4},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_afghanistan",new int[]{326,327,328,335,336,337,342,324,346,312,301}),
			new Team("WC19_Bangladesh","Bangladesh","","WC19",1,78,132,new int[]{9,3,1},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_bangladesh",new int[]{326,327,328,335,336,337,342,324,346,312,301}),
			new Team("WC19_WestIndies","West Indies","","WC19",1,71,120,new int[]{1,7,2},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_westindies",new int[]{326,327,328,335,336,337,342,324,346,312,301}),
			new Team("WC19_NewZealand","New Zealand","","WC19",2,84,168,new int[]{16,14,15},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_newzealand",new int[]{326,327,328,335,336,337,342,324,346,312,301}),
			new Team("WC19_SouthAfrica","South Africa","","WC19",2,83,166,new int[]{3,18,3},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_southafrica",new int[]{326,327,328,335,336,337,342,324,346,312,301}),
			new Team("IPL20_Chennai","Chennai","","IPL20",3,89,195,new int[]{7,6,4},"#ff4000","#ff4000","#ff4000",1001,2001,"ipl/logo_ipl_csk",new int[]{1,2,3,4,5,6,7,8,9,10,11}),
			new Team("IPL20_Bengaluru","Bengluru","","IPL20",2,87,174,new int[]{1,7,15},"#ff4000","#ff4000","#ff4000",1001,2001,"ipl/logo_ipl_rcb",new int[]{212,312,412,112,238,239,218,219,238,239,218}),
			new Team("IPL20_Hyderabad","Hyderabad","","IPL20",1,79,142,new int[]{12,4,12},"#ff4000","#ff4000","#ff4000",1001,2001,"ipl/logo_ipl_srh",new int[]{326,327,328,335,336,337,342,324,346,312,301}),
			new Team("IPL20_Kolkata","Kolkata","","IPL20",2,82,164,new int[]{10,7,2},"#ff4000","#ff4000","#ff4000",1001,2001,"ipl/logo_ipl_kkr",new int[]{240,241,242,243,244,245,246,247,248,249,250}),
			new Team("IPL20_Mumbai","Mumbai","","IPL20",3,86,189,new int[]{6,13,19},"#ff4000","#ff4000","#ff4000",1001,2001,"ipl/logo_ipl_mi",new int[]{237,238,239,218,219,220,4,5,6,7,8}),
			new Team("IPL20_Rajasthan","Rajasthan","","IPL20",1,83,149,new int[]{6,19,2},"#ff4000","#ff4000","#ff4000",1001,2001,"ipl/logo_ipl_rr",new int[]{495,496,497,498,499,500,501,502,503,504,505}),
			new Team("IPL20_Delhi","Delhi","","IPL20",1,81,145,new int[]{6,4,1},"#ff4000","#ff4000","#ff4000",1001,2001,"ipl/logo_ipl_dd",new int[]{495,496,497,498,499,500,501,502,503,504,505}),
			new Team("IPL20_Punjab","Punjab","","IPL20",1,79,142,new int[]{4,17,4},"#ff4000","#ff4000","#ff4000",1001,2001,"ipl/logo_ipl_kxip",new int[]{1,2,3,4,5,6,7,8,9,10,11}),
			new Team("Legends99_India","India","","Legends99",3,92,220,new int[]{12,6,1},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_india",new int[]{1,2,3,4,5,6,7,8,9,10,11}),
			new Team("Legends99_Pakistan","Pakistan","","Legends99",3,90,216,new int[]{12,6,1},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_pakistan",new int[]{1,2,3,4,5,6,7,8,9,10,11}),
			new Team("Legends99_Australia","Australia","","Legends99",3,96,230,new int[]{11,2,5},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_australia",new int[]{212,312,412,112,238,239,218,219,238,239,218}),
			new Team("Legends99_England","England","","Legends99",3,90,216,new int[]{2,4,5},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_england",new int[]{326,327,328,335,336,337,342,324,346,312,301}),
			new Team("Legends99_SouthAfrica","South Africa","","Legends99",3,94,225,new int[]{12,1,2},"#ff4000","#ff4000","#ff4000",1001,2001,"cwc/logo_cwc_southafrica",new int[]{240,241,242,243,244,245,246,247,248,249,250}),
			new Team("TutorialPlayerTeam","World","XI","",0,99,0,new int[]{13,17,7},"#ff4000","#ff4000","#ff4000",1001,2001,"xi/logo_WorldXI",new int[]{32,29,31,57,46,76,140,20,44,28,48}),
			new Team("TutorialOppositionTeam","Asia","XI","",0,80,0,new int[]{12,9,6},"#0040ff","#0040ff","#0040ff",1001,2001,"xi/logo_SubcontinentXI",new int[]{14,238,2,104,106,94,107,12,88,3,100}),
			new Team("SeriesTeam1","Sample","United","",0,0,0,new int[]{12,6,1},"","","",1001,2001,"",new int[]{1,2,3,4,5,6,7,8,9,10,11}),
			new Team("SeriesTeam2","Sample","United","",0,0,0,new int[]{12,6,1},"","","",1001,2001,"",new int[]{1,2,3,4,5,6,7,8,9,10,11}),
			new Team("SeriesTeam3","Sample","United","",0,0,0,new int[]{12,6,1},"","","",1001,2001,"",new int[]{1,2,3,4,5,6,7,8,9,10,11}),
			new Team("SeriesTeam4","Sample","United","",0,0,0,new int[]{12,6,1},"","","",1001,2001,"",new int[]{1,2,3,4,5,6,7,8,9,10,11}),
			new Team("SeriesTeam5","Sample","United","",0,0,0,new int[]{12,6,1},"","","",1001,2001,"",new int[]{1,2,3,4,5,6,7,8,9,10,11}),
			new Team("SeriesTeam6","Sample","United","",0,0,0,new int[]{12,6,1},"","","",1001,2001,"",new int[]{1,2,3,4,5,6,7,8,9,10,11}),
			new Team("SampleTeam1","Sample","United","",0,0,0,new int[]{12,6,1},"","","",1001,2001,"",new int[]{1,2,3,4,5,6,7,8,9,10,11}),
			new Team("SampleTeam2","Another","Team","",0,0,0,new int[]{11,2,5},"","","",1001,2001,"",new int[]{212,312,412,112,238,239,218,219,238,239,218}),
			new Team("IndiaEasy","India C","Squad","",0,0,0,new int[]{2,4,5},"","","",1001,2001,"",new int[]{326,327,328,335,336,337,342,324,346,312,301}),
			new Team("IndiaMedium","India B","Squad","",0,0,0,new int[]{12,1,2},"","","",1001,2001,"",new int[]{240,241,242,243,244,245,246,247,248,249,250}),
			new Team("IndiaHard","India A","Squad","",0,0,0,new int[]{8,2,1},"","","",1001,2001,"",new int[]{237,238,239,218,219,220,4,5,6,7,8}),
			new Team("SydneyThunder","Sydney","Thunder","",0,0,0,new int[]{9,16,9},"","","",1001,2001,"",new int[]{495,496,497,498,499,500,501,502,503,504,505}),
			new Team("MelbourneStars","Melbourne","Stars","",0,0,0,new int[]{3,16,3},"","","",1001,2001,"",new int[]{495,496,497,498,499,500,501,502,503,504,505}),
			new Team("BrisbaneHeat","Brisbane","Heat","",0,0,0,new int[]{8,16,8},"","","",1001,2001,"",new int[]{495,496,497,498,499,500,501,502,503,504,505}),
			new Team("HobartHurricanes","Hobart","Hurricanes","",0,0,0,new int[]{10,16,10},"","","",1001,2001,"",new int[]{495,496,497,498,499,500,501,502,503,504,505}),
			new Team("PerthScorchers","Perth","Scorchers","",0,0,0,new int[]{12,16,12},"","","",1001,2001,"",new int[]{495,496,497,498,499,500,501,502,503,504,505}),
			new Team("MelbourneRenegades","Melbourne","Renegades","",0,0,0,new int[]{4,16,4},"","","",1001,2001,"",new int[]{495,496,497,498,499,500,501,502,503,504,505}),
			};
		}

		/// <summary>
		/// Supports foreach over the sheet. Each call creates a new enumerator with its own
		/// position, so nested or repeated loops do not disturb one another.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return new SheetEnumerator(this);
		}

		/// <summary>
		/// Reports the array size, which is 97 both before and after Init because the field starts
		/// as a 97-slot array.
		/// </summary>
		public int Length { get { return _rows.Length; } }
		/// <summary>
		/// Plain array access with no range check of its own. An index below 0 or above 96 throws
		/// IndexOutOfRangeException, and before Init a valid index returns null.
		/// </summary>
		public Team this[int index] { get { return _rows[index]; } }
		/// <summary>
		/// Finds a row by exact id with a linear scan. It costs up to 97 comparisons and returns
		/// the first match, so if two rows shared an id the later one could never be reached here.
		/// </summary>
		public Team this[string id] {
			get {
				// Walks indices 0 to 96 in Init order and stops at the first hit.
				for(int i = 0; i<_rows.Length; ++i)
				{
					// String == compares by value with ordinal, case-sensitive rules, so
					// "wc15_india" does not match "WC15_India". Before Init, _rows[0] is null and
					// reading its id throws NullReferenceException.
					if(_rows[i].id==id) return _rows[i];
				}
				// An unknown id yields null rather than an exception, so callers must check the
				// result. For example, this["Nope"] scans all 97 rows and then returns null.
				return null;
			}
		}
		/// <summary>
		/// Uses the same scan and comparison as the string indexer but reports only whether a match
		/// exists. Calling this and then the indexer scans the array twice; a single indexer call
		/// with a null check gives the same answer in one pass.
		/// </summary>
		public bool ContainsKey(string key)
		{
			// Iterates in Init order and stops at the first row whose id equals key.
			for(int i = 0; i<_rows.Length; ++i)
			{
				if(_rows[i].id==key) return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the internal array itself, not a copy. Writing an element through the result
		/// changes what every lookup in this class returns. After a later Init, the returned array
		/// is no longer the one in use.
		/// </summary>
		public Team[] ToArray()
		{
			return _rows;
		}

		/// <summary>
		/// Picks a random row from the whole table, including the tutorial, series and sample rows
		/// at the end, using Unity's shared random state.
		/// </summary>
		public Team Random()
		{
			// For int arguments UnityEngine.Random.Range excludes the maximum. With 97 rows the
			// index therefore falls between 0 and 96 and never runs off the end.
			return _rows[UnityEngine.Random.Range(0,_rows.Length)];
		}



		/// <summary>
		/// Each named property returns the row at a hard-coded index matching its position in Init.
		/// For example, tri15_India reads slot 0, which Init fills with the row whose id is
		/// "Tri15_India". There is no lookup by id, so these stay correct only while the Init order
		/// is unchanged.
		/// </summary>
		public Team tri15_India { get{ return _rows[0]; } }
		public Team tri15_Australia { get{ return _rows[1]; } }
		public Team tri15_England { get{ return _rows[2]; } }
		public Team wC15_India { get{ return _rows[3]; } }
		public Team wC15_Australia { get{ return _rows[4]; } }
		public Team wC15_England { get{ return _rows[5]; } }
		public Team wC15_SriLanka { get{ return _rows[6]; } }
		public Team wC15_Pakistan { get{ return _rows[7]; } }
		public Team wC15_Afghanistan { get{ return _rows[8]; } }
		public Team wC15_Bangladesh { get{ return _rows[9]; } }
		public Team wC15_WestIndies { get{ return _rows[10]; } }
		public Team wC15_NewZealand { get{ return _rows[11]; } }
		public Team wC15_SouthAfrica { get{ return _rows[12]; } }
		public Team wC15_Zimbabwe { get{ return _rows[13]; } }
		public Team wC15_Ireland { get{ return _rows[14]; } }
		public Team wC15_Scotland { get{ return _rows[15]; } }
		public Team wC15_UAE { get{ return _rows[16]; } }
		public Team asia15_India { get{ return _rows[17]; } }
		public Team asia15_Pakistan { get{ return _rows[18]; } }
		public Team asia15_SriLanka { get{ return _rows[19]; } }
		public Team asia15_Bangladesh { get{ return _rows[20]; } }
		public Team asia15_Afghanistan { get{ return _rows[21]; } }
		public Team asia15_Nepal { get{ return _rows[22]; } }
		public Team iPL15_Chennai { get{ return _rows[23]; } }
		public Team iPL15_Bengaluru { get{ return _rows[24]; } }
		public Team iPL15_Hyderabad { get{ return _rows[25]; } }
		public Team iPL15_Kolkata { get{ return _rows[26]; } }
		public Team iPL15_Mumbai { get{ return _rows[27]; } }
		public Team iPL15_Rajasthan { get{ return _rows[28]; } }
		public Team iPL15_Delhi { get{ return _rows[29]; } }
		public Team iPL15_Punjab { get{ return _rows[30]; } }
		/// <summary>
		/// These eight properties cover slots 31 to 38. Their ids start with IPL16, while the
		/// collection argument for those rows in Init is "IPL17"; the property names follow the id
		/// prefix.
		/// </summary>
		public Team iPL16_Gujarat { get{ return _rows[31]; } }
		public Team iPL16_Bengaluru { get{ return _rows[32]; } }
		public Team iPL16_Hyderabad { get{ return _rows[33]; } }
		public Team iPL16_Kolkata { get{ return _rows[34]; } }
		public Team iPL16_Mumbai { get{ return _rows[35]; } }
		public Team iPL16_Pune { get{ return _rows[36]; } }
		public Team iPL16_Delhi { get{ return _rows[37]; } }
		public Team iPL16_Punjab { get{ return _rows[38]; } }
		/// <summary>
		/// Slots 39 to 46 hold BBL16 rows and slots 47 to 54 hold WoBL16 rows. The two groups share
		/// display names, logo textures, ratings and player lists, and differ only in their id
		/// prefix, collection and colors arrays.
		/// </summary>
		public Team bBL16_MelbourneS { get{ return _rows[39]; } }
		public Team bBL16_MelbourneR { get{ return _rows[40]; } }
		public Team bBL16_Adelaide { get{ return _rows[41]; } }
		public Team bBL16_Brisbane { get{ return _rows[42]; } }
		public Team bBL16_Hobart { get{ return _rows[43]; } }
		public Team bBL16_Perth { get{ return _rows[44]; } }
		public Team bBL16_SydneyS { get{ return _rows[45]; } }
		public Team bBL16_SydneyT { get{ return _rows[46]; } }
		public Team woBL16_MelbourneS { get{ return _rows[47]; } }
		public Team woBL16_MelbourneR { get{ return _rows[48]; } }
		public Team woBL16_Adelaide { get{ return _rows[49]; } }
		public Team woBL16_Brisbane { get{ return _rows[50]; } }
		public Team woBL16_Hobart { get{ return _rows[51]; } }
		public Team woBL16_Perth { get{ return _rows[52]; } }
		public Team woBL16_SydneyS { get{ return _rows[53]; } }
		public Team woBL16_SydneyT { get{ return _rows[54]; } }
		public Team wC19_India { get{ return _rows[55]; } }
		public Team wC19_Australia { get{ return _rows[56]; } }
		public Team wC19_England { get{ return _rows[57]; } }
		public Team wC19_SriLanka { get{ return _rows[58]; } }
		public Team wC19_Pakistan { get{ return _rows[59]; } }
		public Team wC19_Afghanistan { get{ return _rows[60]; } }
		public Team wC19_Bangladesh { get{ return _rows[61]; } }
		public Team wC19_WestIndies { get{ return _rows[62]; } }
		public Team wC19_NewZealand { get{ return _rows[63]; } }
		public Team wC19_SouthAfrica { get{ return _rows[64]; } }
		public Team iPL20_Chennai { get{ return _rows[65]; } }
		public Team iPL20_Bengaluru { get{ return _rows[66]; } }
		public Team iPL20_Hyderabad { get{ return _rows[67]; } }
		public Team iPL20_Kolkata { get{ return _rows[68]; } }
		public Team iPL20_Mumbai { get{ return _rows[69]; } }
		public Team iPL20_Rajasthan { get{ return _rows[70]; } }
		public Team iPL20_Delhi { get{ return _rows[71]; } }
		public Team iPL20_Punjab { get{ return _rows[72]; } }
		public Team legends99_India { get{ return _rows[73]; } }
		public Team legends99_Pakistan { get{ return _rows[74]; } }
		public Team legends99_Australia { get{ return _rows[75]; } }
		public Team legends99_England { get{ return _rows[76]; } }
		public Team legends99_SouthAfrica { get{ return _rows[77]; } }
		/// <summary>
		/// From slot 78 onward, rows have an empty collection string, rarity 0 and maxRating 0. The
		/// two tutorial rows still carry colour strings, a logo texture and an overallRating. From
		/// seriesTeam1 on, the colour strings and logo texture are empty too.
		/// </summary>
		public Team tutorialPlayerTeam { get{ return _rows[78]; } }
		public Team tutorialOppositionTeam { get{ return _rows[79]; } }
		public Team seriesTeam1 { get{ return _rows[80]; } }
		public Team seriesTeam2 { get{ return _rows[81]; } }
		public Team seriesTeam3 { get{ return _rows[82]; } }
		public Team seriesTeam4 { get{ return _rows[83]; } }
		public Team seriesTeam5 { get{ return _rows[84]; } }
		public Team seriesTeam6 { get{ return _rows[85]; } }
		public Team sampleTeam1 { get{ return _rows[86]; } }
		public Team sampleTeam2 { get{ return _rows[87]; } }
		public Team indiaEasy { get{ return _rows[88]; } }
		public Team indiaMedium { get{ return _rows[89]; } }
		public Team indiaHard { get{ return _rows[90]; } }
		public Team sydneyThunder { get{ return _rows[91]; } }
		public Team melbourneStars { get{ return _rows[92]; } }
		public Team brisbaneHeat { get{ return _rows[93]; } }
		public Team hobartHurricanes { get{ return _rows[94]; } }
		public Team perthScorchers { get{ return _rows[95]; } }
		/// <summary>
		/// Last slot, index 96, which is Length - 1. Adding a row to Init also needs the array size
		/// raised in both places and a new property pointing at index 97.
		/// </summary>
		public Team melbourneRenegades { get{ return _rows[96]; } }
		/// <summary>
		/// Non-generic enumerator over the outer sheet. Because it is nested, it can read the
		/// private _rows field directly.
		/// </summary>
		class SheetEnumerator : IEnumerator
		{
			/// <summary>
			/// Keeps the sheet rather than the array, so every MoveNext and Current reads t._rows
			/// afresh. If Init runs mid-loop, the remaining items come from the new array.
			/// </summary>
			SheetTeam t;
			/// <summary>
			/// A value of -1 means the position is before the first row. MoveNext must be called
			/// once before Current is valid, which foreach does automatically.
			/// </summary>
			int idx = -1;
			public SheetEnumerator(SheetTeam t)
			{
				this.t = t;
			}
			/// <summary>
			/// Advances only while a next row exists. With 97 rows, idx goes 0, 1, ..., 96 across
			/// 97 true results. At idx 96 the test 96 &lt; 96 fails, and false is returned without
			/// moving.
			/// </summary>
			public bool MoveNext()
			{
				if(idx < t._rows.Length-1)
				{
					// Moves before returning true, so the first successful call lands on index 0.
					++idx;
					return true;
				}
				else
				{
					// idx stays at the last index once the end is reached. Repeated MoveNext calls
					// keep returning false, and Current keeps returning the final row.
					return false;
				}
			}

			/// <summary>
			/// Rewinds to before the first row so the same enumerator can be walked again from slot
			/// 0.
			/// </summary>
			public void Reset() { idx = -1; }

			/// <summary>
			/// Typed as object, as IEnumerator requires, so consumers must cast the value back to
			/// Team.
			/// </summary>
			public object Current
			{
				get
				{
					// No range check here. Reading Current before the first MoveNext, or right
					// after Reset, uses index -1 and throws IndexOutOfRangeException.
					return t._rows[idx];
				}
			}
		}
	}

}
