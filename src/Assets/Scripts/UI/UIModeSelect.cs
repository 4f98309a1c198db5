/*
 * Wires the mode-select buttons to scene loads and, on start, registers a debug match built from
 * fixed values as the current static match. The international button loads the match level and the
 * all-stars button loads the lobby.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIModeSelect : MonoBehaviour
{

    public Button btnInternational;
    public Button btnAllstars;
    void Start()
    {
        // Listeners are cleared before adding so each button runs only the load registered here.
        btnInternational.onClick.RemoveAllListeners();
        btnInternational.onClick.AddListener(() =>
        {
            SCUtil.LoadLevelMatch();
        });
        btnAllstars.onClick.RemoveAllListeners();
        btnAllstars.onClick.AddListener(() =>
        {
            SCUtil.LoadLevelLobby();

        });

        bool hasElite = false;
        int batBonusScore = 80;

        int myScore = 999;


        SCTeam opponent = new SCTeam("BEST", "TEAM", new int[] { 6, 6, 6 },
        SCData.kitCustomisationItem.kit_stripes.index,
         SCData.kitCustomisationItem.logo_005.index,
        new List<int>()
        );

        SCTeam myTeam = new SCTeam("BEST", "TEAM2", new int[] { 4, 2, 1 },
        SCData.kitCustomisationItem.kit_stripes.index,
         SCData.kitCustomisationItem.logo_001.index,
        new List<int>()
        );


        // The match is assigned during Start, so it is already set when either button is pressed.
        SCMatchTracker.currentStaticMatch = DownloadMatchData.DebugSetupMatch("ASD", myScore, 900, batBonusScore, myTeam, opponent, SCMatchData.eMatchType.aITargetChase, !hasElite);
    }


}
