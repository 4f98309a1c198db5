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

        SCPackSlotProgressData d = SCMainData.file.progressData.packSlots;

        SCPackSlotData unlocking = d.GetCurrentlyUnlockingPack();
        SCPackSlotData readyToOpen = d.HasPackReadyToOpen();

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
            timer.SetTimeExpire(d.GetTimeToUnlock(unlocking), () => { Set(onClick); });

            pack.SetBag(unlocking);
        }
        else if (d.HasPackQueuedToUnlock())
        {
            timer.SetShow(false);
            txtState.text = "UNLOCK!";
            SCPackSlotData q = d.GetFirstQueuedPack();
            pack.SetBag(q);

            exclamation.SetActive(true);

            startImage.gameObject.SetActive(true);
        }
        else
        {
            timer.SetShow(false);
            txtState.text = "";
        }

        if (onClick != null)
        {
            btnBags.onClick.RemoveAllListeners();
            btnBags.onClick.AddListener(() => { onClick(); });
        }


    }
}
