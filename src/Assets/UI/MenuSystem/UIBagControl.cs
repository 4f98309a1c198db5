using System;
using System.Collections.Generic;
using UnityEngine;

public class UIBagControl : MonoBehaviour {

    private List<UIPackItem> packs = new List<UIPackItem>();

    public UIPackItem prototype;
    public Transform grid;
    public UIPackInfoSpeedUp packInfo;

    public void Setup(Action onChange)
    {

        SCPackSlotProgressData d = SCMainData.file.progressData.packSlots;

        int c = d.SlotCount;
        List<SCPackSlotData> items = d.packsToOpen;

        Action onSetup = () => { Setup(onChange); } ;

        List<Transform> go = SCUtil.PopulateUIList(prototype.transform, grid, c);

        packInfo.Hide();

        packs.Clear();

        for (int i = 0; i < go.Count; i++)
        {
            UIPackItem p = go[i].GetComponent<UIPackItem>();

            int local_i = i;

            packs.Add(p);

            if (items.Count <= i)
            {
                p.SetEmpty();
            }
            else 
            {

                if (items[i].state == SCPackSlotData.UnlockState.Locked)
               {
                    p.SetBag(items[i], null);

                    p.SetOnClick(() =>
                    {
                        SCMainData.file.progressData.packSlots.StartUnlockingSlot(local_i);

                        SCMenuAudio.Instance.Play(SCMenuAudio.Instance.bagsStartUnlock);
                        Setup(onChange);

                        onChange();
                    });

                }
                else if (items[i].state == SCPackSlotData.UnlockState.Unlocking)
                {
                    p.SetBag(items[i], onSetup);

                    p.SetOnClick(() => {
                     
                        packInfo.Setup(items[local_i], () =>
                            {
                                CompletePackUnlock(local_i,onChange);

                            }, () =>
                            {
                                SCPackSlotData pk = items[local_i];

                                if (pk.hasReducedTime == false)
                                {
                                    SCMainData.file.progressData.packSlots.WatchVideoReduceTime(pk);

                                    Setup(onChange);

                                    MenuSystemController.Instance.topBar.Show();
                                    MenuSystemController.Instance.topBar.ClickBags();


                                }
                            
                            },onSetup);
                    });

                }
                else if(items[i].state == SCPackSlotData.UnlockState.UnlockedAndReady)
                {
                    p.SetBag(items[i], ()=> { Setup(onChange); });

                    p.SetOnClick(() =>
                    {
                        SCPack pack = SCMainData.file.progressData.packSlots.CompletePackUnlock(local_i);
                        MenuSystemController.Instance.AwardPack(pack, null ,false);

                        Setup(onChange);
                    }
                    );
                }

            }               

          
        }
    }

    private void CompletePackUnlock(int local_i, Action onChange)
    {
        SCPack pack = SCMainData.file.progressData.packSlots.CompletePackUnlock(local_i);
        MenuSystemController.Instance.AwardPack(pack, null, false);

        Setup(onChange);
        ClickHide();
    }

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
