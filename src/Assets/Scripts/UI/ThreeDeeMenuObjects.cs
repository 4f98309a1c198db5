/*
 * Switches the 3D menu scenes between the intro, a single squad cricketer and a series-map
 * line-up. Each Show method first calls HideAll, which disables every camera and scene root listed
 * here. It then enables only its own root and camera and fills the cricketer models. The stadium
 * backdrop and the menu camera parent are toggled together by ShowStadium and HideStadium.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ThreeDeeMenuObjects : MonoBehaviour {

    [Header("Backdrops")]
    public GameObject gameObjectStadium;

    [Header("Intro")]
    public GameObject gameObjectIntro;
    public GameObject cameraParentMenus;
    public Camera cameraIntro;
    public GameObject gameIntroCanvas;

    [Header("Customise")]
    public Transform customiseCameraPivot;

    [Header("My Squad Cricketer")]
    public GameObject gameObjectMySquad;
    public Camera mySquadCamera;
    public CricketerCreator mySquadCricketer;


    [Header("SeriesMap")]
    public GameObject gameObjectSeriesMap;
    public Camera cameraSeriesMap;
    public List<CricketerCreator>cricketersSeriesMap;

    public ThreeDeeTeamCollectionDetails teamCollectionsDetails;

    public void HideAll()

    {
        cameraParentMenus.gameObject.SetActive(false);
        mySquadCamera.enabled = false;
        cameraSeriesMap.enabled = false;
        cameraIntro.enabled = false;
        gameObjectIntro.SetActive(false);
        gameObjectMySquad.gameObject.SetActive(false);
        gameIntroCanvas.gameObject.SetActive(false);
        gameObjectSeriesMap.gameObject.SetActive(false);
        gameObjectStadium.gameObject.SetActive(false);
        HideStadium();        
    }

    public void ShowStadium()
    {
        gameObjectStadium.SetActive(true);
        cameraParentMenus.gameObject.SetActive(true);
    }

    public void HideStadium()
    {
        gameObjectStadium.SetActive(false);
        cameraParentMenus.gameObject.SetActive(false);
    }

    internal void ShowIntro()
	{
        HideAll();
        gameObjectIntro.SetActive(true);
        cameraIntro.enabled = true;
        gameIntroCanvas.gameObject.SetActive(true);
        // The stadium backdrop is re-enabled directly here, so the menu camera parent stays off,
        // unlike with ShowStadium.
        gameObjectStadium.gameObject.SetActive(true);
    }

    internal void ShowMySquad(Cricketer c, SCTeam team)
	{
        HideAll();
        gameObjectMySquad.SetActive(true);
        mySquadCamera.enabled = true;
        mySquadCricketer.Create(c, team, false, false, false, false);
        mySquadCricketer.PlayAnimation(CricketerCreator.eAnimation.SuperIdle);
    }

    internal void ShowSeriesMapCharacters(int[] players, SCTeam team)
    {
        HideAll();

        gameObjectSeriesMap.SetActive(true);
        cameraSeriesMap.enabled = true;

        // Only as many players are shown as there are model slots: five ids with three slots fill
        // three models.
        for (int i = 0; i < Mathf.Min(players.Length, cricketersSeriesMap.Count); i++)
        {
            cricketersSeriesMap[i].Create(MasterCricketerList.GetCricketer(players[i]), team, false, false, false, false);
            
            // A per-iteration copy is needed because the lambda would otherwise capture the shared
            // loop variable.
            int index = i;
            // Idle starts are staggered by 0.15 s per slot plus up to 0.25 s at random, so slot 2
            // starts between 0.3 and 0.55 s.
            DOVirtual.DelayedCall(0.15f * i+ UnityEngine.Random.value*0.25f, () =>
            {
                cricketersSeriesMap[index].PlayAnimation(CricketerCreator.eAnimation.SuperIdle);
            });
        }
    }
}
