/*
 * Main hub menu. Each time Open runs, it opens the series map and jumps to one series' details
 * when a series ID is passed as the first parameter. It also rebinds every button, shows the
 * random-match and quickmatch buttons by comparing the player's level with server thresholds, and
 * fills the team name, overall rating, kit colours and logo from the saved squad. It then asks the
 * backend for server time. The UpdateTime callback reads the canShowQuickmatches flag set during
 * Open to decide whether to start the quickmatch countdown to the next day boundary. Close hides
 * the 3D menu objects before the base close runs.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

public class Menu_SeriesMap : MenuGroup
{
    public UISeriesMap seriesMap;
    public Button btnRandomMatches;
    public Button btnQuickmatches;
    public UITimerLabel timerQuickmatches;
    public GameObject quickmatchesNewIcon;
    public Button btnMySquad;
    public Button btnCustomise;
    public Button btnStore;
    public Button btnFeedback;
    public TextMeshProUGUI txtVersion;
    public SCLogoCreator logo;
    [Header("Team name and ovr")]
    public TextMeshProUGUI txtName1;
    public TextMeshProUGUI txtName2;
    public TextMeshProUGUI txtOvr;
    public Image[] imgColors;
    public RawImage renderTexture;

    /// <summary>
    /// Set in Open and read later by the UpdateTime callback, so it is assigned before
    /// GetServerTime is called.
    /// </summary>
    bool canShowQuickmatches = false;

    public override void Open
        (params object[] parameters)
    {
        base.Open(parameters);
        seriesMap.Open
            ();
        // Precondition: a first parameter, if given, must be a string series ID, since it is cast
        // to string for both the log and the details call.
        if (parameters != null
            && parameters.Length != 0)
        {
            Debug.Log("Direct link to open series details for " + (string) parameters[0]);
            OpenToSeriesDetails
                ((string)parameters[0]);
        }

        // Listeners are cleared before adding because Open can run many times on the same menu;
        // without this each open would stack another handler and one click would fire several
        // times.
        btnRandomMatches.onClick.RemoveAllListeners
            ();
        btnRandomMatches.onClick.AddListener(() => { MenuSystemController.Instance.GoToRandomMatches(); });
        
        btnQuickmatches.onClick.RemoveAllListeners
            ();
        btnQuickmatches.onClick.AddListener(() =>
        {
            if (MPCenter.isLoggedIn)
                MenuSystemController.Instance.GoToQuickmatches();
            else
                MenuSystemController.Instance.Question("Go online to play this mode",
                    "This game mode requires an active internet connection to load the latest information.", null, null, true);
        });

        // Both unlocks compare the Level currency with a server-configured minimum using >=, so a
        // player exactly at the threshold sees the button.
        var show = SCMainData.file.userData.Get(SCUserData.CurrencyType.Level) >= SCServerSettings.GetInt(SCServerSettings.LEVEL_TO_UNLOCK_RANDOMMATCHES);
        btnRandomMatches.gameObject.SetActive(show);
        
        canShowQuickmatches = SCMainData.file.userData.Get(SCUserData.CurrencyType.Level) >= SCServerSettings.GetInt(SCServerSettings.LEVEL_TO_UNLOCK_QUICKMATCHES);
        btnQuickmatches.gameObject.SetActive(canShowQuickmatches);

        // The squad reference taken here is the one the Customise button's lambda later passes on.
        var _mySquad = SCMainData.file.mySquad;
        int[] cricketerIDs = _mySquad.cricketersList.Select(r => r.id).ToArray();
        MenuSystemController.Instance.threeDeeMenuObjects.ShowSeriesMapCharacters(cricketerIDs, _mySquad.myTeam);

        btnMySquad.onClick.RemoveAllListeners
            ();
        btnMySquad.onClick.AddListener(() => { MenuSystemController.Instance.GoToMySquad(); });
        
        btnCustomise.onClick.RemoveAllListeners
            ();
        btnCustomise.onClick.AddListener(() => { MenuSystemController.Instance.GoToCustomiseTeam(_mySquad); });
        
        btnStore.onClick.RemoveAllListeners
            ();
        btnStore.onClick.AddListener(() =>
        {
            MenuSystemController.Instance.GoToGoldBuy(Menu_GoldBuy.Tab.Packs);
        });
        
        btnFeedback.onClick.RemoveAllListeners
            ();
        btnFeedback.onClick.AddListener(() =>
        {
            // Opens the device mail client with a subject that carries the app version, OS, device
            // model and player ID.
            Application.OpenURL("mailto:feedback@example.com?subject=Feedback (v"+SCVersion.version+"|"+SystemInfo.operatingSystem+"|"+SystemInfo.deviceModel+"|"+MPCenter.PlayerID+")&body=Hi! My feedback is: ");
        });

        //put version and userid on screen for bug reporting
        txtVersion.text = "Version " + SCVersion.version+"/"+SCVersion.androidCode+"\nUserID " +MPCenter.PlayerID;

        txtName1.text = _mySquad.GetTitle
            ();
        txtName2.text = _mySquad.GetSubtitle
            ();
        txtOvr.text = "" + _mySquad.GetOvr
            ();

        SCDataTypes.KitCustomisationItem[] kitColors = _mySquad.myTeam.GetKitColors
            ();
        // The loop runs over imgColors, so GetKitColors must return at least as many entries as
        // there are colour images.
        for (int i = 0; i < imgColors.Length; i++)
        {
            imgColors[i].color = kitColors[i]
                .GetColor
                    ();
        }

        logo.SetLogo(_mySquad.myTeam
            );
        
        SCMainData.file.userData.RefreshCurrencies();
        
        // The quickmatch timer is not set here; it is set in UpdateTime once the server time is
        // passed to it.
        SCBackend.GetServerTime(UpdateTime);
    }

    /// <summary>
    /// Treats time as DateTime ticks: sessionNumber is the count of whole days since tick zero, and
    /// rest is the ticks left until the next day boundary. Example: a time of 2.5 days in ticks
    /// gives sessionNumber 2 and rest 0.5 days, so midnight falls at exactly day 3.
    /// </summary>
    void UpdateTime(long time)
    {
        if (canShowQuickmatches)
        {
            var dayTicks = TimeSpan.TicksPerDay;
            SCQuickmatch.sessionNumber = time / dayTicks;
            var rest = dayTicks - (time % dayTicks);

            var midnight = new DateTime(time).AddTicks(rest);
            
            // The new icon starts visible only if quickmatches haven't been started, and is
            // switched on when the countdown reaches the day boundary.
            quickmatchesNewIcon.SetActive(SCMainData.file.progressData.HasntStartedQuickmatches());
            timerQuickmatches.SetTimeExpire(midnight, () =>
            {
                quickmatchesNewIcon.SetActive(true);
            });
        }
    }
    
    public override void Close
        ()
    {
        // The 3D squad characters shown in Open are hidden before the base close.
        MenuSystemController.Instance.threeDeeMenuObjects.HideAll();
        base.Close
            ();
    }

    public void OpenToSeriesDetails
        (string seriesID)
    {
        seriesMap.OpenSeriesDetails
            (seriesID);
    }
}
