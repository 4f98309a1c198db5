/*
 * Shows the end-of-match result for a series match: the score line, a win or lose popup, and the
 * stars already earned. After the popup clip, it animates any stars newly earned, one every half
 * second, and then enables Continue. Closing comes from Continue or the top bar's bags-hide event.
 * It first offers the finished match's reward pack if a pack slot is free; otherwise it closes and
 * opens the leveling-up screen. A match that belongs to no saved series skips straight to that
 * close path once rewards are queued.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class Menu_Results : MenuGroup {
	
    [Header("Results")]
    public UIResultsTeam team1;
    public TextMeshProUGUI target;

    public Button btnContinue;

    public List<Animation> stars;
    public List<TextMeshProUGUI> starReqs;

    public Animation popupWin;
    public Animation popupLose;
    public GameObject[] objectsWin;
    public GameObject[] objectsLose;

    public GameObject layoutStars; // if stars change, it'll be a different obj

    SCMatchData data = null;

    private void Awake() {
        btnContinue.onClick.RemoveAllListeners();
        btnContinue.onClick.AddListener(() => {
            ClickCloseScreen();
        });
    }


    private void OnEnable() {
        // The subscription only exists while the object is enabled, so hiding the bags closes this
        // screen only while it is active.
        MenuTopBar.onBagsHide += ClickCloseScreen;
    }

    private void OnDisable() {
        MenuTopBar.onBagsHide -= ClickCloseScreen;
    }

    public override void Open(params object[] parameters) {
        base.Open(parameters);

        SCMatch match = SCMatchTracker.currentStaticMatch;

        List<int> starsCompleted = null;

        // The lookup returns null when the match is not part of a tracked series.
        SCSeriesProgress seriesCompleted = SCMainData.file.progressData.GetSeriesFromMatch(match); // will include pack reward match ids
        if (seriesCompleted != null) {
            data = seriesCompleted.FindMatchDataByMatch(match);

            starsCompleted = seriesCompleted.GetStars(data);

            // After-match rewards are queued in both branches before anything else happens.
            MenuSystemController.Instance.AfterMatchQueueRewards();
        }
        else {
            MenuSystemController.Instance.AfterMatchQueueRewards();

            ClickCloseScreen();
            return;
        }


        bool winBooyakasha = match.DidPlayerWinMatch();

        // Only the first participant and the first innings are shown; the target also comes from
        // innings 0.
        team1.Set(match.participants[0].team.GetName(),
            match.innings[0].battingTeam.GetScore(),
            match.innings[0].battingTeam.GetWickets(),
            match.innings[0].bowlingTeam.ballsBowled);

        target.text = match.innings[0].GetTarget();

        Animation a = winBooyakasha ? popupWin : popupLose;
        a.Play(PlayMode.StopAll);
        foreach (var g in objectsWin) {
            g.SetActive(winBooyakasha);
        }

        foreach (var g in objectsLose) {
            g.SetActive(!winBooyakasha);
        }

        // Continue stays disabled until the last star's delayed callback in PlayStars turns it
        // back on.
        btnContinue.interactable = false;

        for (int i = 0; i < stars.Count; i++) {
            // Stars already completed in the series start visible and still. Stars earned in this
            // match that were not completed before start hidden, so PlayStars can animate them in.
            stars[i].gameObject.SetActive(starsCompleted.Contains(i));
            stars[i].Stop();

            // starReqs may be shorter than stars, and any extra stars get no requirement text.
            if (starReqs.Count > i) {
                starReqs[i].text = data.GetStarRequirements(i);
            }
        }

        if (layoutStars != null)
            layoutStars.SetActive(true);




        // Star playback starts half a second after the result popup clip ends.
        DOVirtual.DelayedCall(a.clip.length + 0.5f, () => {
            PlayStars(match);
        });
    }

    void PlayStars(SCMatch m) {
        // Play star win animations
        List<int> completedStarsThisMatch = m.CheckCompletedStars(data);

        for (int i = 0; i < stars.Count; i++) {
            // The index is copied so each delayed callback uses its own star rather than the
            // loop's last value.
            int indexer = i;

            DOVirtual.DelayedCall(indexer * 0.5f, () => {
                // Only a hidden star that was completed this match animates. With three stars, the
                // callbacks fire at 0, 0.5 and 1.0 s, and the 1.0 s callback also enables
                // Continue.
                if (!stars[indexer].gameObject.activeSelf && completedStarsThisMatch.Contains(indexer)) {
                    stars[indexer].gameObject.SetActive(true);
                    stars[indexer].Play();
                }

                if (indexer == stars.Count - 1) {
                    btnContinue.interactable = true;
                }
            });
        }

    }

    public void ClickCloseScreen() {
        // The reward pack comes from the match stored as pendingMatchCompleted in user data, not
        // from SCMatchTracker.
        SCDataTypes.Match match = SCData.match[SCMainData.file.userData.pendingMatchCompleted];
        if (match != null)
        {
            SCPack packReward = match.GetRewardPack();
            if (packReward != null)
            {
                // With no free pack slot, the pack is skipped and the flow moves on to leveling
                // up.
                if (SCMainData.file.progressData.packSlots.HasSlotAvailable()) {
                    // Dump the pack reward into a button
                    ShowMatchPackReward(packReward);
                    // Returns without closing; ShowMatchPackReward decides when ClickCloseScreen
                    // runs again.
                    return;
                }
            }
        }

        Close();

        // go to level up screen, should be the last and final screen
        MenuSystemController.Instance.GoToLevelingUp(SCMatchTracker.GetXPEarnedInMatch(), SCMainData.file.userData.Get(SCUserData.CurrencyType.XP), SCMainData.file.userData.Get(SCUserData.CurrencyType.Level));

    }

    void ShowMatchPackReward(SCPack rewardPack) {
        if (layoutStars != null)
            layoutStars.SetActive(false);

        SCMainData.file.userData.ShowPendingRewards();


        bool didAddPack = MenuSystemController.Instance.AddPackToSlots(rewardPack);

        MenuSystemController.Instance.topBar.Show();

        // If the pack could not be added, closing continues at once. If a pack is now unlocking,
        // the screen closes after 2 s. Otherwise it stays open until Continue or the bags-hide
        // event.
        if (!didAddPack) {
            ClickCloseScreen();
        } else if (SCMainData.file.progressData.packSlots.HasPackUnlocking()) {
            DOVirtual.DelayedCall(2f, ClickCloseScreen);
        }

        // Saves after the pack has been placed and the pending rewards shown.
        SCMainData.SaveFile();
    }

    
}
