/*
 * Rebuilds the pack-slot list from saved progress, one item per slot, and wires each item's click
 * to its slot's state. A locked pack starts unlocking. An unlocking pack opens the info panel with
 * complete, watch-video and refresh actions. A ready pack is opened and awarded. Every action ends
 * by calling Setup again, so the list redraws from the changed data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIBagControl : MonoBehaviour {

    /// <summary>
    /// Emptied and refilled on each Setup, in slot order.
    /// </summary>
    private List<UIPackItem> packs = new List<UIPackItem>();

    public UIPackItem prototype;
    public Transform grid;
    public UIPackInfoSpeedUp packInfo;

    public void Setup(Action onChange)
    {

        SCPackSlotProgressData packSlots = SCMainData.file.progressData.packSlots;

        int slotCount = packSlots.SlotCount;
        List<SCPackSlotData> items = packSlots.packsToOpen;

        // Handed to items and the info panel; invoking it redraws the list with the same onChange.
        Action onSetup = () => { Setup(onChange); } ;

        List<Transform> slotItems = SCUtil.PopulateUIList(prototype.transform, grid, slotCount);

        packInfo.Hide();

        packs.Clear();

        for (int i = 0; i < slotItems.Count; i++)
        {
            UIPackItem packItem = slotItems[i].GetComponent<UIPackItem>();

            // A per-slot copy, so each click handler keeps its own index rather than the shared
            // loop variable.
            int slotIndex = i;

            packs.Add(packItem);

            // Slots past the stored packs are empty: four slots holding two packs leave slots 2
            // and 3 empty.
            if (items.Count <= i)
            {
                packItem.SetEmpty();
            }
            else 
            {

                if (items[i].state == SCPackSlotData.UnlockState.Locked)
               {
                    packItem.SetBag(items[i], null);

                    packItem.SetOnClick(() =>
                    {
                        SCMainData.file.progressData.packSlots.StartUnlockingSlot(slotIndex);

                        SCMenuAudio.Instance.Play(SCMenuAudio.Instance.bagsStartUnlock);
                        Setup(onChange);

                        // Only the locked path reports to onChange; the other paths redraw without
                        // it.
                        onChange();
                    });

                }
                else if (items[i].state == SCPackSlotData.UnlockState.Unlocking)
                {
                    packItem.SetBag(items[i], onSetup);

                    packItem.SetOnClick(() => {
                     
                        packInfo.Setup(items[slotIndex], () =>
                            {
                                CompletePackUnlock(slotIndex,onChange);

                            }, () =>
                            {
                                SCPackSlotData packSlot = items[slotIndex];

                                // The video time reduction applies once per pack; later clicks do
                                // nothing.
                                if (packSlot.hasReducedTime == false)
                                {
                                    SCMainData.file.progressData.packSlots.WatchVideoReduceTime(packSlot);

                                    Setup(onChange);

                                    MenuSystemController.Instance.topBar.Show();
                                    MenuSystemController.Instance.topBar.ClickBags();


                                }
                            
                            },onSetup);
                    });

                }
                else if(items[i].state == SCPackSlotData.UnlockState.UnlockedAndReady)
                {
                    packItem.SetBag(items[i], ()=> { Setup(onChange); });

                    packItem.SetOnClick(() =>
                    {
                        SCPack pack = SCMainData.file.progressData.packSlots.CompletePackUnlock(slotIndex);
                        MenuSystemController.Instance.AwardPack(pack, null ,false);

                        Setup(onChange);
                    }
                    );
                }

            }               

          
        }
    }

    private void CompletePackUnlock(int slotIndex, Action onChange)
    {
        SCPack pack = SCMainData.file.progressData.packSlots.CompletePackUnlock(slotIndex);
        MenuSystemController.Instance.AwardPack(pack, null, false);

        Setup(onChange);
        // Unlike the ready-pack click, this path also closes the info panel.
        ClickHide();
    }

    /// <summary>
    /// The first call closes the info panel if it is open; only a call made with the panel closed
    /// hides the whole bag view.
    /// </summary>
    public void ClickHide()
    {
        if (packInfo.canvas.gameObject.activeSelf)
        {
            packInfo.Hide();
        }
        else
        gameObject.SetActive(false);
    }
}
