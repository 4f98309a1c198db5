/*
 * Shows one pack slot: its image and name, an unlock countdown, and the start, quick-buy and ready
 * indicators that match the slot's unlock state. SetBag validates the slot first, then picks what
 * to show from its state. When the countdown ends, SetBag calls the caller's callback and redraws
 * the slot. Clicks reach whatever action SetOnClick last stored, and SetEmpty shows the empty look
 * with every indicator hidden.
 */
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIPackItem : MonoBehaviour
{
	public GameObject empty;
	public UITimerLabel timer;
    public Button btn;
    public RawImage packImage;
    public Transform ready;
    public Transform start;
    public Transform quickBuy;
    public TextMeshProUGUI txtPackName;
    public TextMeshProUGUI txtCost;
    public TextMeshProUGUI txtOpen;

    Action onClick;

    void Start()
    {
        btn.onClick.RemoveAllListeners();
        // The listener reads the onClick field at click time, so SetOnClick can change the action
        // after Start without re-wiring.
        btn.onClick.AddListener(OnButtonClicked);
    }

    private void OnButtonClicked()
    {
        if (onClick != null) { onClick(); }

    }

    public void SetEmpty()
    {
        empty.SetActive(true);
		timer.gameObject.SetActive(false);
        if (ready != null)
        {
            ready.gameObject.SetActive(false);
        }
        if (start != null)
        {
            start.gameObject.SetActive(false);
        }
        if (quickBuy != null)
        {
            quickBuy.gameObject.SetActive(false);
        }
    }

    public void SetTimer(DateTime time)
    {
        timer.gameObject.SetActive(true);
        timer.SetTimeExpire(time, () =>
         {
            timer.gameObject.SetActive(false);
        });
    }

    public void SetOnClick(Action onClick)
    {
        this.onClick = onClick;
    }

    internal void SetBag(SCPackSlotData packSlot, Action onTimeFinish = null)
    {
        SCPack packObject = SCBackend.GetPack(packSlot.packID);
		// load image from Resources
		if (packImage != null && !string.IsNullOrEmpty(packObject.imagePath)) {
			packImage.texture = Resources.Load<Texture>(Path.Combine("Packs",packObject.imagePath));
		}
        if (txtPackName != null) { txtPackName.text = packObject.name; }
        // Every indicator is hidden first, so only the ones chosen for the current state end up
        // visible.
        if (ready != null)
        {
            ready.gameObject.SetActive(false);
        }
        if (start != null)
        {
            start.gameObject.SetActive(false);
        }
        if (quickBuy != null)
        {
            quickBuy.gameObject.SetActive(false);
        }
        if (timer){
		timer.gameObject.SetActive(true);
		
        }

        // Runs before the state is read below, so the branches see the slot as validated.
        SCMainData.file.progressData.packSlots.ValidatePack(packSlot);

        if (packSlot.state == SCPackSlotData.UnlockState.Unlocking)
        {
            timer.SetShow(true);
            // Expiry is the unlock start plus the pack's unlock duration. On expiry the callback
            // runs once and SetBag runs again without it, so the redraw picks up the new state and
            // does not repeat the callback.
            timer.SetTimeExpire(packSlot.timeUnlockStart + packObject.GetPackUnlockDuration(), () =>
            {
                if (onTimeFinish != null) { onTimeFinish(); }
                SetBag(packSlot);
            });
            if (quickBuy != null)
            {
                quickBuy.gameObject.SetActive(true);
            }
        }
        else if (packSlot.state == SCPackSlotData.UnlockState.Locked)
        {
            timer.SetShow(false);
            // The start indicator appears only when no other pack is unlocking and
            // HasPackReadyToOpen returns null.
            if ((start != null) && (SCMainData.file.progressData.packSlots.GetCurrentlyUnlockingPack() == null) && (SCMainData.file.progressData.packSlots.HasPackReadyToOpen() == null))
            {
                start.gameObject.SetActive(true);
            }
        }
        else if (packSlot.state == SCPackSlotData.UnlockState.UnlockedAndReady || packSlot.state == SCPackSlotData.UnlockState.Complete)
        {
            if (ready != null)
            {
                ready.gameObject.SetActive(true);
            }
            timer.SetShow(false);
            timer.gameObject.SetActive(false);

        }

    }
}
