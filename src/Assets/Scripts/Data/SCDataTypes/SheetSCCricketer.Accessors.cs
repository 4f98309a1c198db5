/*
 * Gives read access to one array of SCCricketer rows: enumeration through SheetEnumerator, a row
 * count, lookup by position or by each row's name field, a uniformly random pick, and 361 named
 * properties, each bound to one fixed index from 0 to 360. Every member reads the same row array
 * and none writes to it. The named properties therefore depend only on the array's order. Position
 * lookups are single array reads, while name lookups and ContainsKey scan from index 0 on every
 * call. The array must already be assigned before any member here is used, since each one
 * dereferences it directly.
 */
using System.Collections;
using UnityEngine;
using SCDataTypes;

namespace SCDataTypes {
public partial class SheetSCCricketer : IEnumerable {

	/// <summary>
	/// A new SheetEnumerator is created on every call and handed this sheet, so nested or repeated
	/// foreach loops do not share a cursor. The class implements only the non-generic IEnumerable,
	/// so foreach sees each item as object. A loop written as foreach (SCCricketer c in sheet)
	/// relies on an implicit cast for each element.
	/// </summary>
	public IEnumerator GetEnumerator() {
		return new SheetEnumerator(this);
	}

	/// <summary>
	/// Reads the array's own length on every access, so it always matches the array currently held.
	/// With 361 rows it returns 361, and the largest valid index for the int indexer is then 360.
	/// </summary>
	public int Length {
	    get {
	        return this._rows.Length;
	    }
	}

	/// <summary>
	/// A plain array read with no bounds check of its own. Any index below 0 or at or above Length
	/// throws IndexOutOfRangeException rather than returning null. For example, index 361 fails on
	/// a 361-row sheet. The returned reference is the stored row itself.
	/// </summary>
	public SCCricketer this[int index] {
	    get {
	        return this._rows[index];
	    }
	}

	/// <summary>
	/// The string indexer compares id with each row's name from index 0 upward and returns the
	/// first match. If two rows share a name, the lower index wins. It returns null when nothing
	/// matches, so callers must null-check. ContainsKey runs the same scan but yields only a bool,
	/// so calling it and then the indexer scans twice. ToArray returns the held array itself, not a
	/// new one, so assigning an element of the result replaces that row for every member here,
	/// including the named properties.
	/// </summary>
	public SCCricketer this[string id] { get { for (int i = 0; i < _rows.Length; ++i) { if (_rows[i].name == id) { return _rows[i]; } } return null; } } public bool ContainsKey(string key) { for (int i = 0; i < _rows.Length; ++i) { if (_rows[i].name == key) { return true; } } return false; } public SCCricketer[] ToArray() { return _rows; }
	/// <summary>
	/// UnityEngine.Random.Range with int arguments excludes its upper bound, so the pick lies in 0
	/// to Length - 1 and each row is equally likely. With 361 rows it draws from 0 to 360. With an
	/// empty array, Range(0, 0) returns 0 and the indexing then throws. The draw uses Unity's
	/// shared random state, so seeding that state elsewhere changes which rows come out here.
	/// </summary>
	public SCCricketer Random()
	{
		return _rows[UnityEngine.Random.Range(0, _rows.Length)];
	}

	/// <summary>
	/// Each named property returns one hard-coded position, not a lookup by name. The indices run
	/// 0, 1, 2 and so on in declaration order, with no gaps, up to 360. Reordering, inserting or
	/// removing rows in the data shifts every later property onto a different row without any
	/// error. A shorter array makes the higher properties throw IndexOutOfRangeException.
	/// </summary>
	public SCCricketer mahendraSinghDhoni { get { return _rows[0]; } }

	public SCCricketer viratKohli { get { return _rows[1]; } }

	public SCCricketer ravichandranAshwin { get { return _rows[2]; } }

	public SCCricketer stuartBinny { get { return _rows[3]; } }

	public SCCricketer shikharDhawan { get { return _rows[4]; } }

	public SCCricketer ravindraJadeja { get { return _rows[5]; } }

	public SCCricketer bhuvneshwarKumar { get { return _rows[6]; } }

	public SCCricketer axarPatel { get { return _rows[7]; } }

	public SCCricketer ajinkyaRahane { get { return _rows[8]; } }

	public SCCricketer sureshRaina { get { return _rows[9]; } }

	public SCCricketer ambatiRayudu { get { return _rows[10]; } }

	public SCCricketer mohammedShami { get { return _rows[11]; } }

	public SCCricketer mohitSharma { get { return _rows[12]; } }

	public SCCricketer rohitSharma { get { return _rows[13]; } }

	public SCCricketer umeshYadav { get { return _rows[14]; } }

	public SCCricketer michaelClarke { get { return _rows[15]; } }

	public SCCricketer georgeBailey { get { return _rows[16]; } }

	public SCCricketer patCummins { get { return _rows[17]; } }

	public SCCricketer xavierDoherty { get { return _rows[18]; } }

	public SCCricketer jamesFaulkner { get { return _rows[19]; } }

	public SCCricketer aaronFinch { get { return _rows[20]; } }

	public SCCricketer bradHaddin { get { return _rows[21]; } }

	public SCCricketer joshHazlewood { get { return _rows[22]; } }

	public SCCricketer mitchellJohnson { get { return _rows[23]; } }

	public SCCricketer mitchMarsh { get { return _rows[24]; } }

	public SCCricketer glennMaxwell { get { return _rows[25]; } }

	public SCCricketer steveSmith { get { return _rows[26]; } }

	public SCCricketer mitchellStarc { get { return _rows[27]; } }

	public SCCricketer davidWarner { get { return _rows[28]; } }

	public SCCricketer shaneWatson { get { return _rows[29]; } }

	/// <summary>
	/// Index 30 is the 31st row. Only the row's position decides what this property returns; the
	/// row's name value plays no part.
	/// </summary>
	public SCCricketer aBdeVilliers { get { return _rows[30]; } }

	public SCCricketer hashimAmla { get { return _rows[31]; } }

	public SCCricketer kyleAbbott { get { return _rows[32]; } }

	public SCCricketer farhaanBehardien { get { return _rows[33]; } }

	public SCCricketer quintondeKock { get { return _rows[34]; } }

	public SCCricketer fafduPlessis { get { return _rows[35]; } }

	public SCCricketer jPDuminy { get { return _rows[36]; } }

	public SCCricketer davidMiller { get { return _rows[37]; } }

	public SCCricketer morneMorkel { get { return _rows[38]; } }

	public SCCricketer wayneParnell { get { return _rows[39]; } }

	public SCCricketer aaronPhangiso { get { return _rows[40]; } }

	public SCCricketer vernonPhilander { get { return _rows[41]; } }

	public SCCricketer rileeRossouw { get { return _rows[42]; } }

	public SCCricketer daleSteyn { get { return _rows[43]; } }

	public SCCricketer imranTahir { get { return _rows[44]; } }

	public SCCricketer eoinMorgan { get { return _rows[45]; } }

	public SCCricketer moeenAli { get { return _rows[46]; } }

	public SCCricketer jamesAnderson { get { return _rows[47]; } }

	public SCCricketer garyBallance { get { return _rows[48]; } }

	public SCCricketer ianBell { get { return _rows[49]; } }

	public SCCricketer raviBopara { get { return _rows[50]; } }

	public SCCricketer stuartBroad { get { return _rows[51]; } }

	public SCCricketer josButtler { get { return _rows[52]; } }

	public SCCricketer stevenFinn { get { return _rows[53]; } }

	public SCCricketer alexHales { get { return _rows[54]; } }

	public SCCricketer chrisJordan { get { return _rows[55]; } }

	public SCCricketer joeRoot { get { return _rows[56]; } }

	public SCCricketer jamesTaylor { get { return _rows[57]; } }

	public SCCricketer jamesTredwell { get { return _rows[58]; } }

	public SCCricketer chrisWoakes { get { return _rows[59]; } }

	public SCCricketer jasonHolder { get { return _rows[60]; } }

	public SCCricketer suliemanBenn { get { return _rows[61]; } }

	public SCCricketer darrenBravo { get { return _rows[62]; } }

	public SCCricketer jonathanCarter { get { return _rows[63]; } }

	public SCCricketer sheldonCottrell { get { return _rows[64]; } }

	public SCCricketer chrisGayle { get { return _rows[65]; } }

	public SCCricketer sunilNarine { get { return _rows[66]; } }

	public SCCricketer deneshRamdin { get { return _rows[67]; } }

	public SCCricketer kemarRoach { get { return _rows[68]; } }

	public SCCricketer andreRussell { get { return _rows[69]; } }

	public SCCricketer darrenSammy { get { return _rows[70]; } }

	public SCCricketer marlonSamuels { get { return _rows[71]; } }

	public SCCricketer lendlSimmons { get { return _rows[72]; } }

	public SCCricketer dwayneSmith { get { return _rows[73]; } }

	public SCCricketer jeromeTaylor { get { return _rows[74]; } }

	public SCCricketer brendonMcCullum { get { return _rows[75]; } }

	public SCCricketer kaneWilliamson { get { return _rows[76]; } }

	public SCCricketer coreyAnderson { get { return _rows[77]; } }

	public SCCricketer trentBoult { get { return _rows[78]; } }

	public SCCricketer grantElliott { get { return _rows[79]; } }

	public SCCricketer martinGuptill { get { return _rows[80]; } }

	public SCCricketer tomLatham { get { return _rows[81]; } }

	public SCCricketer mitchellMcClenaghan { get { return _rows[82]; } }

	public SCCricketer nathanMcCullum { get { return _rows[83]; } }

	public SCCricketer kyleMills { get { return _rows[84]; } }

	public SCCricketer adamMilne { get { return _rows[85]; } }

	public SCCricketer lukeRonchi { get { return _rows[86]; } }

	public SCCricketer timSouthee { get { return _rows[87]; } }

	public SCCricketer rossTaylor { get { return _rows[88]; } }

	public SCCricketer danielVettori { get { return _rows[89]; } }

	/// <summary>
	/// Index 90 is the 91st row, which sits at the same position that Random returns when it draws
	/// 90.
	/// </summary>
	public SCCricketer angeloMathews { get { return _rows[90]; } }

	public SCCricketer lahiruThirimanne { get { return _rows[91]; } }

	public SCCricketer dineshChandimal { get { return _rows[92]; } }

	public SCCricketer tillakaratneDilshan { get { return _rows[93]; } }

	public SCCricketer ranganaHerath { get { return _rows[94]; } }

	public SCCricketer mahelaJayawardene { get { return _rows[95]; } }

	public SCCricketer dimuthKarunaratne { get { return _rows[96]; } }

	public SCCricketer nuwanKulasekara { get { return _rows[97]; } }

	public SCCricketer surangaLakmal { get { return _rows[98]; } }

	public SCCricketer lasithMalinga { get { return _rows[99]; } }

	public SCCricketer jeevanMendis { get { return _rows[100]; } }

	public SCCricketer thisaraPerera { get { return _rows[101]; } }

	public SCCricketer dushmanthaChameera { get { return _rows[102]; } }

	public SCCricketer kumarSangakkara { get { return _rows[103]; } }

	public SCCricketer sachithraSenanayake { get { return _rows[104]; } }

	public SCCricketer misbahulHaq { get { return _rows[105]; } }

	public SCCricketer shahidAfridi { get { return _rows[106]; } }

	public SCCricketer ehsanAdil { get { return _rows[107]; } }

	public SCCricketer sarfrazAhmed { get { return _rows[108]; } }

	public SCCricketer umarAkmal { get { return _rows[109]; } }

	public SCCricketer mohammadHafeez { get { return _rows[110]; } }

	public SCCricketer mohammadIrfan { get { return _rows[111]; } }

	public SCCricketer rahatAli { get { return _rows[112]; } }

	public SCCricketer sohailKhan { get { return _rows[113]; } }

	public SCCricketer younisKhan { get { return _rows[114]; } }

	public SCCricketer sohaibMaqsood { get { return _rows[115]; } }

	public SCCricketer wahabRiaz { get { return _rows[116]; } }

	public SCCricketer yasirShah { get { return _rows[117]; } }

	public SCCricketer ahmedShehzad { get { return _rows[118]; } }

	public SCCricketer harisSohail { get { return _rows[119]; } }

	public SCCricketer mashrafeMortaza { get { return _rows[120]; } }

	public SCCricketer shakibAlHasan { get { return _rows[121]; } }

	public SCCricketer taskinAhmed { get { return _rows[122]; } }

	public SCCricketer anamulHaque { get { return _rows[123]; } }

	public SCCricketer mominulHaque { get { return _rows[124]; } }

	public SCCricketer alAminHossain { get { return _rows[125]; } }

	public SCCricketer nasirHossain { get { return _rows[126]; } }

	public SCCricketer rubelHossain { get { return _rows[127]; } }

	public SCCricketer tamimIqbal { get { return _rows[128]; } }

	public SCCricketer taijulIslam { get { return _rows[129]; } }

	public SCCricketer mohammadMahmudallah { get { return _rows[130]; } }

	public SCCricketer mushfiqurRahim { get { return _rows[131]; } }

	public SCCricketer sabbirRahman { get { return _rows[132]; } }

	public SCCricketer soumyaSarkar { get { return _rows[133]; } }

	public SCCricketer arafatSunny { get { return _rows[134]; } }

	public SCCricketer eltonChigumbura { get { return _rows[135]; } }

	public SCCricketer regisChakabva { get { return _rows[136]; } }

	public SCCricketer tendaiChatara { get { return _rows[137]; } }

	public SCCricketer chamuChibhabha { get { return _rows[138]; } }

	public SCCricketer craigErvine { get { return _rows[139]; } }

	public SCCricketer tafadzwaKamungozi { get { return _rows[140]; } }

	public SCCricketer hamiltonMasakadza { get { return _rows[141]; } }

	public SCCricketer stuartMatsikenyeri { get { return _rows[142]; } }

	public SCCricketer solomonMire { get { return _rows[143]; } }

	public SCCricketer tawandaMupariwa { get { return _rows[144]; } }

	public SCCricketer tinashePayangara { get { return _rows[145]; } }

	public SCCricketer sikandarRaza { get { return _rows[146]; } }

	public SCCricketer brendonTaylor { get { return _rows[147]; } }

	public SCCricketer prosperUtseya { get { return _rows[148]; } }

	public SCCricketer seanWilliams { get { return _rows[149]; } }

	public SCCricketer nikitaMiller { get { return _rows[150]; } }

	/// <summary>
	/// The 01 suffix keeps this property distinct from the one bound to index 112. The two are
	/// separate rows at separate positions. The string indexer matches on each row's name field,
	/// not on property names, so the suffix has no effect on name lookups.
	/// </summary>
	public SCCricketer rahatAli01 { get { return _rows[151]; } }

	public SCCricketer ishantSharma { get { return _rows[152]; } }

	public SCCricketer williamPorterfield { get { return _rows[153]; } }

	public SCCricketer andrewBalbirnie { get { return _rows[154]; } }

	public SCCricketer peterChase { get { return _rows[155]; } }

	public SCCricketer alexCusack { get { return _rows[156]; } }

	public SCCricketer georgeDockrell { get { return _rows[157]; } }

	public SCCricketer edJoyce { get { return _rows[158]; } }

	public SCCricketer andrewMcBrine { get { return _rows[159]; } }

	public SCCricketer johnMooney { get { return _rows[160]; } }

	public SCCricketer kevinOBrien { get { return _rows[161]; } }

	public SCCricketer niallOBrien { get { return _rows[162]; } }

	public SCCricketer maxSorensen { get { return _rows[163]; } }

	public SCCricketer paulStirling { get { return _rows[164]; } }

	public SCCricketer stuartThompson { get { return _rows[165]; } }

	public SCCricketer garyWilson { get { return _rows[166]; } }

	public SCCricketer craigYoung { get { return _rows[167]; } }

	public SCCricketer prestonMommsen { get { return _rows[168]; } }

	public SCCricketer kyleCoetzer { get { return _rows[169]; } }

	public SCCricketer richieBerrington { get { return _rows[170]; } }

	public SCCricketer freddieColeman { get { return _rows[171]; } }

	public SCCricketer matthewCross { get { return _rows[172]; } }

	public SCCricketer joshDavey { get { return _rows[173]; } }

	public SCCricketer alasdairEvans { get { return _rows[174]; } }

	public SCCricketer hamishGardiner { get { return _rows[175]; } }

	public SCCricketer majidHaq { get { return _rows[176]; } }

	public SCCricketer michaelLeask { get { return _rows[177]; } }

	public SCCricketer matthewMachan { get { return _rows[178]; } }

	public SCCricketer calumMacLeod { get { return _rows[179]; } }

	public SCCricketer safyaanSharif { get { return _rows[180]; } }

	public SCCricketer robertTaylor { get { return _rows[181]; } }

	public SCCricketer iainWardlaw { get { return _rows[182]; } }

	public SCCricketer mohammadTauqir { get { return _rows[183]; } }

	public SCCricketer kurramKhan { get { return _rows[184]; } }

	public SCCricketer fahadAlHashmi { get { return _rows[185]; } }

	public SCCricketer amjadAli { get { return _rows[186]; } }

	public SCCricketer shaimanAnwar { get { return _rows[187]; } }

	public SCCricketer nasirAziz { get { return _rows[188]; } }

	public SCCricketer andriBerenger { get { return _rows[189]; } }

	public SCCricketer krishnaChandran { get { return _rows[190]; } }

	public SCCricketer manjulaGuruge { get { return _rows[191]; } }

	public SCCricketer saqlainHaider { get { return _rows[192]; } }

	public SCCricketer amjadJaved { get { return _rows[193]; } }

	public SCCricketer rohanMustafa { get { return _rows[194]; } }

	public SCCricketer mohammadNaveed { get { return _rows[195]; } }

	public SCCricketer swapnilPatil { get { return _rows[196]; } }

	public SCCricketer kamranShahzad { get { return _rows[197]; } }

	public SCCricketer mohammadNabi { get { return _rows[198]; } }

	public SCCricketer javedAhmadi { get { return _rows[199]; } }

	public SCCricketer aftabAlam { get { return _rows[200]; } }

	public SCCricketer mirwaisAshraf { get { return _rows[201]; } }

	public SCCricketer usmanGhani { get { return _rows[202]; } }

	public SCCricketer hamidHassan { get { return _rows[203]; } }

	public SCCricketer nasirJamal { get { return _rows[204]; } }

	public SCCricketer nawrozMangal { get { return _rows[205]; } }

	public SCCricketer gulbadinNaib { get { return _rows[206]; } }

	public SCCricketer samiullahShenwari { get { return _rows[207]; } }

	public SCCricketer asgharStanikzai { get { return _rows[208]; } }

	public SCCricketer najibullahZadran { get { return _rows[209]; } }

	public SCCricketer shapoorZadran { get { return _rows[210]; } }

	public SCCricketer dawlatZadran { get { return _rows[211]; } }

	public SCCricketer afsarZazai { get { return _rows[212]; } }

	/// <summary>
	/// Index 213 is the 214th row. Any row added before it in the data moves this property to a
	/// different row.
	/// </summary>
	public SCCricketer ashishNehra { get { return _rows[213]; } }

	public SCCricketer michaelHussey { get { return _rows[214]; } }

	public SCCricketer dwayneBravo { get { return _rows[215]; } }

	public SCCricketer irfanPathan { get { return _rows[216]; } }

	public SCCricketer manishPandey { get { return _rows[217]; } }

	public SCCricketer gautamGambhir { get { return _rows[218]; } }

	public SCCricketer robinUthappa { get { return _rows[219]; } }

	public SCCricketer chrisLynn { get { return _rows[220]; } }

	public SCCricketer suryakumarYadav { get { return _rows[221]; } }

	public SCCricketer vaibhavRawal { get { return _rows[222]; } }

	public SCCricketer yusufPathan { get { return _rows[223]; } }

	public SCCricketer ryantenDoeschate { get { return _rows[224]; } }

	public SCCricketer jamesNeesham { get { return _rows[225]; } }

	public SCCricketer johanBotha { get { return _rows[226]; } }

	public SCCricketer azharMahmood { get { return _rows[227]; } }

	public SCCricketer kuldeepYadav { get { return _rows[228]; } }

	public SCCricketer piyushChawla { get { return _rows[229]; } }

	public SCCricketer kCCariappa { get { return _rows[230]; } }

	public SCCricketer bradHogg { get { return _rows[231]; } }

	public SCCricketer mithunManhas { get { return _rows[232]; } }

	public SCCricketer ishwarPandey { get { return _rows[233]; } }

	public SCCricketer mattHenry { get { return _rows[234]; } }

	public SCCricketer samuelBadree { get { return _rows[235]; } }

	public SCCricketer muraliVijay { get { return _rows[236]; } }

	public SCCricketer virenderSehwag { get { return _rows[237]; } }

	public SCCricketer wriddhimanSaha { get { return _rows[238]; } }

	public SCCricketer anureetSingh { get { return _rows[239]; } }

	public SCCricketer karanveerSingh { get { return _rows[240]; } }

	public SCCricketer sandeepSharma { get { return _rows[241]; } }

	public SCCricketer shaunMarsh { get { return _rows[242]; } }

	public SCCricketer mananVohra { get { return _rows[243]; } }

	public SCCricketer shivamSharma { get { return _rows[244]; } }

	public SCCricketer shardulThakur { get { return _rows[245]; } }

	public SCCricketer parvinderAwana { get { return _rows[246]; } }

	public SCCricketer beuranHendricks { get { return _rows[247]; } }

	public SCCricketer yogeshGolwalkar { get { return _rows[248]; } }

	public SCCricketer rishiDhawan { get { return _rows[249]; } }

	public SCCricketer gurkeeratSingh { get { return _rows[250]; } }

	public SCCricketer nikhilNaik { get { return _rows[251]; } }

	public SCCricketer manojTiwary { get { return _rows[252]; } }

	public SCCricketer mayankAgarwal { get { return _rows[253]; } }

	public SCCricketer saurabhTiwary { get { return _rows[254]; } }

	public SCCricketer kedarJadhav { get { return _rows[255]; } }

	public SCCricketer shreyasIyer { get { return _rows[256]; } }

	public SCCricketer travisHead { get { return _rows[257]; } }

	public SCCricketer yuvrajSingh { get { return _rows[258]; } }

	public SCCricketer albieMorkel { get { return _rows[259]; } }

	public SCCricketer jayantYadav { get { return _rows[260]; } }

	public SCCricketer marcusStoinis { get { return _rows[261]; } }

	public SCCricketer cMGautam { get { return _rows[262]; } }

	public SCCricketer srikarBharat { get { return _rows[263]; } }

	public SCCricketer amitMishra { get { return _rows[264]; } }

	public SCCricketer dominicJoseph { get { return _rows[265]; } }

	public SCCricketer nathanCoulterNile { get { return _rows[266]; } }

	public SCCricketer zaheerKhan { get { return _rows[267]; } }

	public SCCricketer jaydevUnadkat { get { return _rows[268]; } }

	public SCCricketer shahbazNadeem { get { return _rows[269]; } }

	public SCCricketer gurinderSandhu { get { return _rows[270]; } }

	public SCCricketer kKJiyas { get { return _rows[271]; } }

	public SCCricketer siddeshLad { get { return _rows[272]; } }

	/// <summary>
	/// Like the other 01 properties, this reads its own row at 273, separate from index 10. If both
	/// rows hold the same name value, the string indexer would return the one at 10, because the
	/// scan stops at the lower index.
	/// </summary>
	public SCCricketer ambatiRayudu01 { get { return _rows[273]; } }

	public SCCricketer unmuktChand { get { return _rows[274]; } }

	/// <summary>
	/// Bound to 275, apart from the property at 72. A name lookup that matches both rows returns
	/// index 72 first.
	/// </summary>
	public SCCricketer lendlSimmons01 { get { return _rows[275]; } }

	public SCCricketer aidenBlizzard { get { return _rows[276]; } }

	public SCCricketer shreyasGopal { get { return _rows[277]; } }

	public SCCricketer kieronPollard { get { return _rows[278]; } }

	public SCCricketer hardikPandya { get { return _rows[279]; } }

	public SCCricketer colinMunro { get { return _rows[280]; } }

	public SCCricketer nitishRana { get { return _rows[281]; } }

	public SCCricketer adityaTare { get { return _rows[282]; } }

	public SCCricketer parthivPatel { get { return _rows[283]; } }

	public SCCricketer harbhajanSingh { get { return _rows[284]; } }

	public SCCricketer jaspritBumrah { get { return _rows[285]; } }

	public SCCricketer jagadeeshaSuchith { get { return _rows[286]; } }

	public SCCricketer vinayKumar { get { return _rows[287]; } }

	public SCCricketer pragyanOjha { get { return _rows[288]; } }

	public SCCricketer pawanSuyal { get { return _rows[289]; } }

	public SCCricketer marchantdeLange { get { return _rows[290]; } }

	public SCCricketer abhimanyuMithun { get { return _rows[291]; } }

	public SCCricketer akshayWakhare { get { return _rows[292]; } }

	public SCCricketer karunNair { get { return _rows[293]; } }

	public SCCricketer rajatBhatia { get { return _rows[294]; } }

	public SCCricketer deepakHooda { get { return _rows[295]; } }

	public SCCricketer chrisMorris { get { return _rows[296]; } }

	public SCCricketer dineshSalunkhe { get { return _rows[297]; } }

	public SCCricketer ankitSharma { get { return _rows[298]; } }

	public SCCricketer abhishekNayar { get { return _rows[299]; } }

	public SCCricketer pardeepSahu { get { return _rows[300]; } }

	public SCCricketer sagarTrivedi { get { return _rows[301]; } }

	public SCCricketer sanjuSamson { get { return _rows[302]; } }

	public SCCricketer dishantYagnik { get { return _rows[303]; } }

	public SCCricketer pravinTambe { get { return _rows[304]; } }

	public SCCricketer rahulTewatia { get { return _rows[305]; } }

	public SCCricketer kaneRichardson { get { return _rows[306]; } }

	public SCCricketer benCutting { get { return _rows[307]; } }

	public SCCricketer dhawalKulkarni { get { return _rows[308]; } }

	public SCCricketer vikramjeetMalik { get { return _rows[309]; } }

	public SCCricketer rustyTheron { get { return _rows[310]; } }

	public SCCricketer brainderSran { get { return _rows[311]; } }

	public SCCricketer mandeepSingh { get { return _rows[312]; } }

	public SCCricketer nicMaddinson { get { return _rows[313]; } }

	public SCCricketer sarfarazKhan { get { return _rows[314]; } }

	public SCCricketer vijayZol { get { return _rows[315]; } }

	public SCCricketer subramaniamBadrinath { get { return _rows[316]; } }

	public SCCricketer shishirBhavane { get { return _rows[317]; } }

	public SCCricketer davidWiese { get { return _rows[318]; } }

	public SCCricketer jalajSaxena { get { return _rows[319]; } }

	public SCCricketer yogeshTakawale { get { return _rows[320]; } }

	public SCCricketer dineshKarthik { get { return _rows[321]; } }

	public SCCricketer manvinderBisla { get { return _rows[322]; } }

	public SCCricketer ashokDinda { get { return _rows[323]; } }

	public SCCricketer yuzvendraChahal { get { return _rows[324]; } }

	public SCCricketer harshalPatel { get { return _rows[325]; } }

	public SCCricketer iqbalAbdulla { get { return _rows[326]; } }

	public SCCricketer abuNechim { get { return _rows[327]; } }

	public SCCricketer varunAaron { get { return _rows[328]; } }

	public SCCricketer seanAbbott { get { return _rows[329]; } }

	public SCCricketer sandeepWarrier { get { return _rows[330]; } }

	/// <summary>
	/// Bound to 331, separate from the property at 85. Writing through either one's returned object
	/// does not touch the other row.
	/// </summary>
	public SCCricketer adamMilne01 { get { return _rows[331]; } }

	public SCCricketer sreenathAravind { get { return _rows[332]; } }

	public SCCricketer kLRahul { get { return _rows[333]; } }

	public SCCricketer rickyBhui { get { return _rows[334]; } }

	public SCCricketer hanumaVihari { get { return _rows[335]; } }

	public SCCricketer ashishReddy { get { return _rows[336]; } }

	public SCCricketer moisesHenriques { get { return _rows[337]; } }

	public SCCricketer parvezRasool { get { return _rows[338]; } }

	public SCCricketer karnSharma { get { return _rows[339]; } }

	public SCCricketer laxmiRatanShukla { get { return _rows[340]; } }

	public SCCricketer padmanabhanPrasanth { get { return _rows[341]; } }

	public SCCricketer bipulSharma { get { return _rows[342]; } }

	public SCCricketer namanOjha { get { return _rows[343]; } }

	public SCCricketer praveenKumar { get { return _rows[344]; } }

	public SCCricketer chamaMilind { get { return _rows[345]; } }

	public SCCricketer siddarthKaul { get { return _rows[346]; } }

	public SCCricketer fawadAhmed { get { return _rows[347]; } }

	public SCCricketer nathanLyon { get { return _rows[348]; } }

	/// <summary>
	/// Bound to 349, separate from the property at 242. Renaming either property changes nothing
	/// about which row it reads.
	/// </summary>
	public SCCricketer shaunMarsh01 { get { return _rows[349]; } }

	public SCCricketer peterNevill { get { return _rows[350]; } }

	public SCCricketer chrisRogers { get { return _rows[351]; } }

	public SCCricketer peterSiddle { get { return _rows[352]; } }

	public SCCricketer adamVoges { get { return _rows[353]; } }

	public SCCricketer alastairCook { get { return _rows[354]; } }

	public SCCricketer adamLyth { get { return _rows[355]; } }

	public SCCricketer benStokes { get { return _rows[356]; } }

	public SCCricketer markWood { get { return _rows[357]; } }

	public SCCricketer adilRashid { get { return _rows[358]; } }

	public SCCricketer michaelSwart { get { return _rows[359]; } }

	/// <summary>
	/// Index 360 is the highest fixed index, so the array needs at least 361 rows for every named
	/// property to work. With exactly 361 rows, this property returns the same row as this[Length -
	/// 1].
	/// </summary>
	public SCCricketer stephanMyburgh { get { return _rows[360]; } }
}

} /// namespace
