/*
 * Main menu hub. Each Open refreshes currencies, rebinds the five navigation buttons to
 * MenuSystemController calls, draws the squad logo and sets a null back-button function.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu_Main : MenuGroup {

    public Button btnSeriesMap, btnMySquad, btnRandomMatches, btnStorePacks, btnArtStyle;
    public SCLogoCreator logo;
    
    public override void Open(params object[] parameters)
    {
        base.Open(parameters);

        SCMainData.file.userData.RefreshCurrencies();

        // Open can run many times on the same buttons, so every binding removes old listeners
        // first; otherwise each open would add one more call per click.
        btnSeriesMap.onClick.RemoveAllListeners();
        btnSeriesMap.onClick.AddListener(() => {
            MenuSystemController.Instance.GoToSeriesMap();
        });

        btnMySquad.onClick.RemoveAllListeners();
        btnMySquad.onClick.AddListener(() => {
            MenuSystemController.Instance.GoToMyTeam();
        });

        btnRandomMatches.onClick.RemoveAllListeners();
        btnRandomMatches.onClick.AddListener(() => {
            MenuSystemController.Instance.GoToRandomMatches();
        });
        
        btnStorePacks.onClick.RemoveAllListeners();
        btnStorePacks.onClick.AddListener(() => {
            // The store button opens the gold store on the Packs tab, not on the default Gold tab.
            MenuSystemController.Instance.GoToGoldBuy(Menu_GoldBuy.Tab.Packs);
        });

        btnArtStyle.onClick.RemoveAllListeners();
        btnArtStyle.onClick.AddListener(() => {
            MenuSystemController.Instance.GoToArtStyleChecker();
        });
        
        logo.SetLogo(SCMainData.file.mySquad.myTeam);

        SetBackButtonFunction(null);
    }

    protected override void Update()
    {
        base.Update();
    }


}
