/*
 * Runs the match HUD's popups and pause controls. Setup hides every popup panel, sets up the field
 * map and moves resume and quit into the debug panel, which the pause button shows. Popup finds a
 * panel of the exact type, or makes a bare one, and pushes it on a stack of open panels.
 * UpdateLogic drops hidden panels and ticks the rest, and ClosePopup closes the newest one still
 * open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SCUIControl : MonoBehaviour
{
    public Button btnPause;
    public Button btnResume;
    public Button btnQuit;
    public UIDebugPanel debugPanel;
    public UIGameplayFieldMap fieldMap;

    private List<SCUIPopupPanel> openPanels = new List<SCUIPopupPanel>();

    public void Setup(SCGameControl gameControl)
    {
        foreach (SCUIPopupPanel panel in GetComponentsInChildren<SCUIPopupPanel>(true))
            panel.gameObject.SetActive(false);

        fieldMap.Setup(gameControl.gameFielders);

        btnPause.onClick.AddListener(debugPanel.Show);
        btnResume.transform.SetParent(debugPanel.transform, false);
        btnResume.onClick.AddListener(debugPanel.Hide);
        btnQuit.transform.SetParent(debugPanel.transform, false);
        btnQuit.onClick.AddListener(debugPanel.QuitMatch);
    }

    public void UpdateLogic()
    {
        openPanels.RemoveAll(r => !r.gameObject.activeSelf);
        // Iterates over a copy, because a panel's timer can close it and run its callback, which
        // may call Popup and change the list.
        foreach (SCUIPopupPanel panel in openPanels.ToArray())
            panel.UpdateLogic(Time.deltaTime);
    }

    public void TogglePauseButton(bool isOn)
    {
        btnPause.gameObject.SetActive(isOn);
    }

    public void Popup(Type panel, Action onClosed, params object[] args)
    {
        SCUIPopupPanel popup = Array.Find(GetComponentsInChildren<SCUIPopupPanel>(true), r => r.GetType() == panel);
        if (popup == null)
        {
            popup = (SCUIPopupPanel)new GameObject(panel.Name).AddComponent(panel);
            popup.transform.SetParent(transform, false);
        }
        // Remove and then Add moves a panel that is already open to the top, so ClosePopup closes
        // it first.
        openPanels.Remove(popup);
        openPanels.Add(popup);
        popup.Show(onClosed, args);
    }

    public void ClosePopup()
    {
        openPanels.RemoveAll(r => !r.gameObject.activeSelf);
        if (openPanels.Count > 0)
            openPanels[openPanels.Count - 1].Close();
    }
}
