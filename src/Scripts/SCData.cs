/*
 * Holds one static instance of each data sheet and initialises them all in the static constructor,
 * so the first use of any SCData member loads every sheet before that member is returned.
 */
using OfflineTranslations;
using SCDataTypes;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SCData
{
    public static SheetCharacterCustomisation characterCustomisation = new SheetCharacterCustomisation();
    public static SheetKitCustomisationItem kitCustomisationItem = new SheetKitCustomisationItem();
    public static SheetNames names = new SheetNames();
    public static SheetLeveling leveling = new SheetLeveling();
    public static SheetPlayerCardType playerCardType = new SheetPlayerCardType();
    public static SheetStorage storage = new SheetStorage();
    public static SheetIAP iAP = new SheetIAP();
    public static SheetTeamGacha teamGacha = new SheetTeamGacha();

    /// <summary>
    /// Indexed by pack id in SCGachaPull, and supplies introPack to FreePackManager.
    /// </summary>
    public static SheetPack pack = new SheetPack();

    public static SheetTeam team = new SheetTeam();
    public static SheetTeamCollections teamCollections = new SheetTeamCollections();
    public static SheetStarRequirements starRequirements = new SheetStarRequirements();
    public static SheetMatch match = new SheetMatch();
    public static SheetSeries series = new SheetSeries();
    public static SheetSeriesTier seriesTier = new SheetSeriesTier();
    public static SheetInternationalTournaments internationalTournaments = new SheetInternationalTournaments();
    public static SheetCostSettings costSettings = new SheetCostSettings();
    public static SheetNationality nationality = new SheetNationality();
    public static SheetCities cities = new SheetCities();

    public static SheetSCCricketer sCCricketer = new SheetSCCricketer();

    /// <summary>
    /// Runs once, after the inline initialisers above have created every sheet, and calls each
    /// sheet's Init in declaration order; touching any member, such as SCData.pack from
    /// FreePackManager's constructor, triggers the whole load.
    /// </summary>
    static SCData()
    {
        characterCustomisation.Init();
        kitCustomisationItem.Init();
        names.Init();
        leveling.Init();
        playerCardType.Init();
        storage.Init();
        iAP.Init();
        teamGacha.Init();
        pack.Init();
        team.Init();
        teamCollections.Init();
        starRequirements.Init();
        match.Init();
        series.Init();
        seriesTier.Init();
        internationalTournaments.Init();
        costSettings.Init();
        nationality.Init();
        cities.Init();
        sCCricketer.Init();
    }
}
