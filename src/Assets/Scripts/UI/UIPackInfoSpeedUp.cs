/*
 * Fills the speed-up popup for one pack slot and then shows it. The gold button spends a fixed 5
 * GD to unlock the pack through onPackUnlock, or opens the gold store when the balance is short.
 * The video button plays a rewarded ad and calls onVideoWatched only when the ad completes. Hide
 * only deactivates the canvas object, and Setup reactivates it as its last step.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UIPackInfoSpeedUp : MonoBehaviour
{
    public CanvasGroup canvas;
    public Button btnGold;
    public Button btnVideo;
    public TextMeshProUGUI txtHeader;
    public TextMeshProUGUI txtDescription;
    public TextMeshProUGUI txtGoldPrice;
    public TextMeshProUGUI txtVideoTimeReduce;
    public TextMeshProUGUI txtTeamsIncluded;
    public TextMeshProUGUI txtReduceText;
    public UIPackItem pack;
    public UITimerLabel timer;

    public void Hide()
    {
        canvas.gameObject.SetActive(false);
    }

    public void Setup(SCPackSlotData pack, System.Action onPackUnlock, System.Action onVideoWatched, System.Action onTimerFinish)
    {
        int cost = 5;
        SCPack packObject = SCBackend.GetPack(pack.packID);
        // The parameter named pack shadows the field, so this.pack is the UIPackItem preview;
        // onTimerFinish is handed to it for when the unlock timer expires.
        this.pack.SetBag(pack, onTimerFinish);

        if (txtHeader) { txtHeader.text = packObject.name; }
        if (txtDescription) { txtDescription.text = packObject.description; }
        if (txtGoldPrice) { txtGoldPrice.text = cost.ToString("N0"); }
        // Shows "OPEN NOW" when an ad would open the pack, otherwise the fixed minutes an ad
        // removes.
        if (txtReduceText) { txtReduceText.text = pack.WillAdOpenPack() ? "OPEN NOW" : "REDUCE TIME -" +SCPackSlotProgressData.MINUTES_REDUCE_WATCH_VIDEO + " MIN"; }
        if (txtVideoTimeReduce) { }
        if (txtTeamsIncluded) { txtTeamsIncluded.text = packObject.GetTeamsIncluded(); }


		btnGold.onClick.RemoveAllListeners();
		btnGold.onClick.AddListener(() => {
			// The balance is checked before subtracting, so the unlock runs only when the full
			// cost is available.
			if (SCMainData.file.userData.Has(SCUserData.CurrencyType.GD, cost))
			{
				SCMainData.file.userData.Subtract(SCUserData.CurrencyType.GD, cost);
				onPackUnlock();
			}
			else
			{
                Debug.LogError("NOT ENOUGH GOLD, GO TO STORE");
				MenuSystemController.Instance.GoToGoldBuy(Menu_GoldBuy.Tab.Gold);
			}
		});
		btnVideo.onClick.RemoveAllListeners();
		btnVideo.onClick.AddListener(() => {
			SCMainData.file.userData.ads.ShowRewarded(
				onVideoWatched,
				() => {
					MenuSystemController.Instance.Question("Video failed", "The video didn't complete, so the unlock timer has not changed", null, null, true);
				}
			);
		});
        // Once the slot has had its time reduced, the video option is disabled.
        btnVideo.interactable = !pack.hasReducedTime;
        



        canvas.gameObject.SetActive(true);
    }
}
