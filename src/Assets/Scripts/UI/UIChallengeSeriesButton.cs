/*
 * A button for one challenge series. Set fills the name, logos, star counts and progress text from
 * the series and the saved progress data, and decides which overlays show: locked, coming soon,
 * ready to unlock and prize ready. A click either performs a one-time unlock or forwards to the
 * callback given through SetClick. The unlock records the series, saves, optionally plays an
 * animation, then opens the gold reward screen with the series unlock cash. Set hides the
 * totaliser bar, so SetTotaliser and SetTotaliserCounter must be called after Set.
 */
using DG.Tweening;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;

public class UIChallengeSeriesButton : UnityEngine.UI.Button
{

    public UnityEngine.UI.Image imgSeriesLogo;
    public UnityEngine.UI.Image imgSeriesLogo2;
    public TextMeshProUGUI txtSeriesName;
    public TextMeshProUGUI txtProgressNumbers;
    public GameObject lockedObject;
    public TextMeshProUGUI txtLockedStars;
    public TextMeshProUGUI txtStarsCurrent;
    public GameObject comingSoonObject;
    public GameObject readyUnlockObject;
    public Animation unlockAnimation;
    public GameObject prizeReadyObject;
    public UIChallengeStarTotaliserBar totaliser;





    /// <summary>
    /// The series last passed to Set; Click reads it to unlock and pay out, so Set must run before
    /// the button is clicked.
    /// </summary>
    SCSeries series;
    private System.Action onClickAction;

    public void SetTotaliser(float perc)
    {
        totaliser.gameObject.SetActive(true);
        totaliser.Set(perc);
    }

    public void SetClick(System.Action onClick)
    {
        this.onClickAction = onClick;
        // Each call adds another listener to the button, so calling SetClick twice makes one click
        // run Click twice.
        this.onClick.AddListener(Click);
    }

    private void Click()
    {

        // The unlock branch runs when a ready-unlock overlay is assigned and the save data says
        // the series is still locked; every other click goes to the SetClick callback.
        if (readyUnlockObject && !SCMainData.file.progressData.HasUnlockedSeries(this.series))
        {
            SCMainData.file.progressData.UnlockSeries(this.series);
            readyUnlockObject.gameObject.SetActive(false);
            // Saving here persists the unlock before the reward screen opens, so a later click
            // skips this branch.
            SCMainData.SaveFile();
            if (unlockAnimation)
            {
                unlockAnimation.gameObject.SetActive(true);
                unlockAnimation.Play();
                SCMenuAudio.Instance.StartUnlockSeries();

                // The reward screen waits for the clip plus 0.2 seconds; a 1.5 second clip opens
                // it after 1.7 seconds.
                DOVirtual.DelayedCall(unlockAnimation.clip.length + 0.2f, () =>
                {
                    MenuSystemController.Instance.GoToReceiveGold(new SCReward(SCReward.eRewardType.Currency, this.series.unlockCash, SCUserData.CurrencyType.CR.ToString()));
                });
            }
            else
            {
                MenuSystemController.Instance.GoToReceiveGold(new SCReward(SCReward.eRewardType.Currency, this.series.unlockCash, SCUserData.CurrencyType.CR.ToString()));
            }
        }
        else
        {
            if (this.onClickAction != null)
                this.onClickAction();
        }
    }

    internal void Set(SCSeriesProgress scp)
    {
        if (totaliser)
        {
            totaliser.gameObject.SetActive(false);
        }

        Set(scp.GetSeries());
        // This overwrites the "0/N" text written by Set(series); for example, nextMatchIndex 3 in
        // an 8-match series gives "3/8 COMPLETE".
        txtProgressNumbers.text = scp.nextMatchIndex.ToString() + "/" + scp.GetSeries().matchesData.Length + " COMPLETE";
    }

    internal void Set(SCSeries series)
    {
        this.series = series;

        if (totaliser)
        {
            totaliser.gameObject.SetActive(false);
        }

        txtSeriesName.text = series.GetTitle(false);

        var seriesLogoSprite = series.GetSeriesLogoSprite();
        if (seriesLogoSprite != null)
        {
            imgSeriesLogo.sprite = seriesLogoSprite;
            if (imgSeriesLogo2 != null)
            {
                imgSeriesLogo2.sprite = seriesLogoSprite;
            }
        }

        int totalStarsEarned = SCMainData.file.progressData.GetTotalStarsEarned();
        int earnedStarsFromSeries = SCMainData.file.progressData.GetStarsFromSeries(series);
        int totalStarsInSeries = series.GetStarsTotal();

        // The button is locked when CanPlaySeriesStars rejects the player's total stars across all
        // series, not just this one.
        lockedObject.SetActive(!SCMainData.file.progressData.CanPlaySeriesStars(series, totalStarsEarned));
        txtLockedStars.text = "" + totalStarsEarned + "/" + series.reqStarsSpecial;
        txtProgressNumbers.text = "0" + "/" + series.GetMatches().Length + " COMPLETE";
        if (txtStarsCurrent)
        {
            txtStarsCurrent.text = earnedStarsFromSeries + "/" + totalStarsInSeries;
        }
        // Disabling the Button component while locked stops it from handling clicks.
        this.enabled = !this.lockedObject.activeSelf;
        if (this.comingSoonObject)
        {
            this.comingSoonObject.SetActive(!series.showInGame);
        }
        if (this.readyUnlockObject)
        {
            // This overlay shows only when the series is playable, shown in game and not yet
            // unlocked; that is the same state in which Click performs the unlock.
            this.readyUnlockObject.SetActive(!lockedObject.activeSelf && series.showInGame && !SCMainData.file.progressData.HasUnlockedSeries(series));
        }
        if (this.prizeReadyObject)
        {
            // The prize overlay shows once the series is completed and its prize has not been
            // claimed.
            this.prizeReadyObject.SetActive(SCMainData.file.progressData.HasCompletedSeries(series) && !SCMainData.file.progressData.GetSeriesProgress(series).IsPrizeClaimed());
        }
    }

    internal void SetTotaliserCounter(int starsSoFar)
    {
        totaliser.SetStarsCounter(starsSoFar);
    }
}
