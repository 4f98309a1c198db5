/*
 * Builds one quickmatch tier card: a row for each match in the tier, the tier's reward and
 * heading, locked or complete overlays, and a claim-reward button. nextMatchIndex sets the state
 * of every row and of the tier. Rows before it are complete and the row at it is playable. Debug
 * mode makes every row playable and the tier neither locked nor complete.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIQuickmatchTier : MonoBehaviour
{
    public Transform matchParent;
    public UIQuickmatchTierMatch matchPrototype;
    public TextMeshProUGUI txtRewardAmount;
    public TextMeshProUGUI txtHeading;
    public GameObject stateLocked;
    public GameObject stateComplete;
    public Button btnClaimReward;

    public void Setup(int tierIndex, int nextMatchIndex, int rawMatchIndex, SCQuickmatchTier tier, System.Action<int, int, int> onClick) {
        List<Transform> matches = SCUtil.PopulateUIList(matchPrototype.transform, matchParent, tier.matchCount);
        for (int i = 0; i < matches.Count; i++)
        {

            UIQuickmatchTierMatch match = matches[i].GetComponent<UIQuickmatchTierMatch>();
            // Copied on each pass so each row's click reports its own index; rawMatchIndex is
            // added as an offset, so row 2 with rawMatchIndex 6 reports 8.
            int matchIndex = i;
            match.Setup(i+1, !SCUtil.isDebugMode && nextMatchIndex > i, SCUtil.isDebugMode || (nextMatchIndex == i), () => {
                onClick(tierIndex, matchIndex, matchIndex+rawMatchIndex);
            });

        }
        txtRewardAmount.text = tier.rewardAmount.ToString("n0");
        // tierIndex is zero-based, so tier 0 is headed "TIER 1".
        txtHeading.text = "TIER " + (tierIndex + 1);

        // With five matches, a nextMatchIndex of 5 or more marks the tier complete, and any
        // negative value marks it locked.
        bool isTierComplete = !SCUtil.isDebugMode && nextMatchIndex >= tier.matchCount;
        bool isTierLocked = !SCUtil.isDebugMode && nextMatchIndex < 0;
        stateLocked.SetActive(isTierLocked);

        stateComplete.SetActive(isTierComplete);
        btnClaimReward.gameObject.SetActive(SCMainData.file.progressData.CanClaimReward(tierIndex, isTierComplete) );
        btnClaimReward.onClick.RemoveAllListeners();
        btnClaimReward.onClick.AddListener(() => {
            SCAnalytics.TrackEvent("QuickmatchClaimReward", new Dictionary<string, object>() { { "tier", tierIndex } });
            MenuSystemController.Instance.GoToReceiveGold(new SCReward(SCReward.eRewardType.Currency, tier.rewardAmount, SCUserData.CurrencyType.GD.ToString()));
            // The claim is recorded and saved right after the reward screen opens, and the button
            // is hidden.
            SCMainData.file.progressData.ClaimReward(tierIndex);
            btnClaimReward.gameObject.SetActive(false);
            SCMainData.SaveFile();
        });
    }

}
