/*
 * Sets the bags button to one state by priority: a ready pack shows OPEN!, else an unlocking pack
 * shows a countdown, else a queued pack shows UNLOCK!, else nothing. All indicators are reset
 * first, so only the chosen state's indicators appear.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIButtonBags : MonoBehaviour
{
    public Button btnBags;
    public TextMeshProUGUI txtState;
    public UITimerLabel timer;
    public UIPackItem pack;
    public GameObject exclamation;
    public GameObject readyImage;
    public GameObject startImage;

    public void Set(System.Action onClick)
    {

        SCPackSlotProgressData packSlots = SCMainData.file.progressData.packSlots;

        SCPackSlotData unlocking = packSlots.GetCurrentlyUnlockingPack();
        SCPackSlotData readyToOpen = packSlots.HasPackReadyToOpen();

        exclamation.SetActive(false);

        txtState.gameObject.SetActive(true);

        readyImage.gameObject.SetActive(false);

        startImage.gameObject.SetActive(false);

        if (readyToOpen != null)
        {
            timer.SetShow(false);
            txtState.text = "OPEN!";

            exclamation.SetActive(true);

            pack.SetBag(readyToOpen);

            readyImage.gameObject.SetActive(true);
        } else
          if (unlocking != null)
        {
            timer.SetShow(true);
            txtState.text = "";
            // When the countdown expires, Set runs again with the same handler, so the button
            // re-evaluates which state applies.
            timer.SetTimeExpire(packSlots.GetTimeToUnlock(unlocking), () => { Set(onClick); });

            pack.SetBag(unlocking);
        }
        else if (packSlots.HasPackQueuedToUnlock())
        {
            timer.SetShow(false);
            txtState.text = "UNLOCK!";
            SCPackSlotData queuedPack = packSlots.GetFirstQueuedPack();
            pack.SetBag(queuedPack);

            exclamation.SetActive(true);

            startImage.gameObject.SetActive(true);
        }
        else
        {
            timer.SetShow(false);
            txtState.text = "";
        }

        // A null onClick leaves the existing listeners in place; otherwise they are replaced, so
        // repeated Set calls do not stack handlers.
        if (onClick != null)
        {
            btnBags.onClick.RemoveAllListeners();
            btnBags.onClick.AddListener(() => { onClick(); });
        }


    }
}
