/*
 * Opens a pack. OpenGacha rolls the rewards and grants them at once: cricketers go to the squad,
 * team shards to progress, and pack cash and gold to currency, then the file is saved. Any pack
 * other than the intro pack then plays a sequence: pre-open, an explosion on the first Next, one
 * showoff card per reward, and finally a grid of all rewards. The intro pack finishes immediately.
 * ClickNext drives the sequence through hasFinishedPreOpen, currentReward and
 * isShowoffAnimationPlay. Back and Continue both call FinishedOpeningPack, which cancels the
 * pending explosion delay, closes the popup and runs the callback passed to Open.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Menu_PackOpening : MenuGroup {
    public CanvasGroup groupShowoff;
    public CanvasGroup groupGrid;
    public CanvasGroup groupPreOpen;
    public UIPlayerCard showoffCard;
    public UIPlayerCard packCover;
    public UIPlayerCard packCoverWhenShowOff;
    public Transform gridCardParent;
    public Button btnContinue;
    public Button btnSquad;
    public Button btnNext;
    public CanvasGroup notifyAddedToBench;
    public Animation animationPackIntroduction;
    public Animation animationPackPreOpen;
    public Animation animationPackShowoff;
    public AnimationClip animationPackShowoff_Normal;
    public AnimationClip animationPackShowoff_New;
    public Animation animationPackGrid;
    public Animation animationOpenExplosion;
    public GameObject newItem;

    private System.Action onComplete;
    private List<SCReward> rewards = new List<SCReward>();
    private SCPack pack;
    private List<int> chosenCricketers = new List<int>();
    /// <summary>
    /// Index into rewards of the card being shown: -1 before the showoff, then counting up until it
    /// equals rewards.Count, when the grid appears.
    /// </summary>
    private int currentReward = -1;

    /// <summary>
    /// Set by the first Next press after the intro animation, so the explosion plays only once.
    /// </summary>
    private bool hasFinishedPreOpen;
    /// <summary>
    /// True while a showoff clip runs; lets a Next press stop a normal clip instead of advancing.
    /// </summary>
    private bool isShowoffAnimationPlay;
    /// <summary>
    /// Pending switch from the explosion to the showoff; killed on finish so it cannot fire after
    /// the popup closes.
    /// </summary>
    private Tween delay;

    public override void Open(params object[] parameters) {
        base.Open(parameters);
        // parameters[0] must be the SCPack and parameters[1] the completion callback.
        pack = (SCPack)parameters[0];
        onComplete = (System.Action)parameters[1];

        btnSquad.gameObject.SetActive(false);

        SCAnalytics.TrackEvent("OpenPack", new Dictionary<string, object>{{"pack", pack.id}});
        SetBackButtonFunction(FinishedOpeningPack);
        btnContinue.onClick.RemoveAllListeners();
        btnContinue.onClick.AddListener(PressBackButton);
        HideNotifyBench();
        
        // Rewards are granted and saved here, before any animation, so leaving early still keeps
        // them.
        OpenGacha(pack);
        if (pack != SCData.pack.introPack) {
            showoffCard.ShowCover(1f);
            packCover.SetReward(new SCReward { rewardType = SCReward.eRewardType.Pack, rewardSubtype = pack.id }, false);
            packCoverWhenShowOff.SetReward(new SCReward { rewardType = SCReward.eRewardType.Pack, rewardSubtype = pack.id }, false);
            packCover.HideCover();
            packCoverWhenShowOff.HideCover();
            
            btnNext.onClick.RemoveAllListeners();
            btnNext.onClick.AddListener(ClickNext);
            btnNext.gameObject.SetActive(true);

            hasFinishedPreOpen = false;
            
            groupGrid.gameObject.SetActive(false);
            groupShowoff.gameObject.SetActive(false);
            groupPreOpen.gameObject.SetActive(true);
            
            animationPackIntroduction.gameObject.SetActive(true);
            animationPackIntroduction.Play();
            
            ShowPreOpen();
        } else {
            FinishedOpeningPack();
        }
    }

    private void ShowPreOpen()
    {
        groupPreOpen.gameObject.SetActive(true);
        
        animationPackPreOpen.Play("UI_Anim_PackPreOpen");
        
        SCMenuAudio.Instance.Play(SCMenuAudio.Instance.packScreenIntro);
    }

    private void ShowShowoff() {
        groupShowoff.gameObject.SetActive(true);
        groupGrid.gameObject.SetActive(false);
        groupPreOpen.gameObject.SetActive(false);
        btnNext.gameObject.SetActive(true);
        
        currentReward = 0;
    }

    private void ShowGrid() {
        SCMenuAudio.Instance.Play(SCMenuAudio.Instance.packUnlockCelebrateFinale);

        groupGrid.gameObject.SetActive(true);
        groupShowoff.gameObject.SetActive(false);
        btnNext.gameObject.SetActive(false);

        animationPackGrid.Play();

        // The true argument includes inactive cards; the first rewards.Count cards are filled and
        // the rest hidden, e.g. 5 rewards and 8 cards show 5 and hide 3.
        UIPlayerCard[] cards = gridCardParent.GetComponentsInChildren<UIPlayerCard>(true);
        for (int a = 0; a < cards.Length; a++) {
            if (rewards.Count > a) {
                cards[a].SetReward(rewards[a], true);
                cards[a].gameObject.SetActive(true);
            } else {
                cards[a].gameObject.SetActive(false);
            }
        }
    }

    private void ClickNext() {
        newItem.SetActive(false);

        // First branch: once the intro has stopped, the explosion plays and AfterShowoffAnimation
        // is scheduled for the end of its clip.
        if (!animationPackIntroduction.isPlaying && !hasFinishedPreOpen) {
            hasFinishedPreOpen = true;
            
            animationOpenExplosion.gameObject.SetActive(true);
            animationOpenExplosion.Play("UI_Anim_PackOpenExplosion", PlayMode.StopAll);
            SCMenuAudio.Instance.Play(SCMenuAudio.Instance.packUnlockBegin);

            delay = DOVirtual.DelayedCall(animationOpenExplosion.clip.length, AfterShowoffAnimation);
        }
        else if (hasFinishedPreOpen && currentReward < rewards.Count && !animationOpenExplosion.isPlaying)
        {
            // A normal clip still playing is stopped by this press without advancing; a new-card
            // clip is not cut short.
            if (isShowoffAnimationPlay && !animationPackShowoff.IsPlaying(animationPackShowoff_New.name))
            {
                animationPackShowoff.Stop();
                isShowoffAnimationPlay = false;
                
                return;
            }
            
            currentReward++;
            showoffCard.HideCover();
            
            HideNotifyBench();
            
            // With 3 rewards, presses move currentReward to 1 and 2, and the press that reaches 3
            // shows the grid.
            if (currentReward >= rewards.Count)
            {
                ShowGrid();
            }
            else
            {
                PlayShowoff();
            }
        }
    }

    private void AfterShowoffAnimation()
    {
        // ShowShowoff sets currentReward to 0, so the first reward is shown.
        ShowShowoff();
        PlayShowoff();
        delay = null;
    }
    
    private void PlayShowoff()
    {
        isShowoffAnimationPlay = true;

        // SetReward reports whether the reward is new, which picks the clip, the sound and the
        // "new" badge.
        bool isNewReward = showoffCard.SetReward(rewards[currentReward], true);

        AnimationClip showoffClip = animationPackShowoff_Normal;

        if (isNewReward)
        {
            showoffClip = animationPackShowoff_New;
            
            SCMenuAudio.Instance.UnlockNewCard();
        }
        else
        {
            SCMenuAudio.Instance.UnlockOldCard();
        }
        
        newItem.SetActive(isNewReward);
        animationPackShowoff.Play(showoffClip.name);

        // When the clip ends the showoff sound plays and the flag clears, letting Next advance
        // normally.
        DOVirtual.DelayedCall(showoffClip.length, () =>
        {
            SCMenuAudio.Instance.Play(SCMenuAudio.Instance.packUnlockShowoff);
            isShowoffAnimationPlay = false;
        });
    }
    
    private void ShowNotifyBench() {
        notifyAddedToBench.DOFade(1f, 0.5f).SetEase(Ease.InOutCubic);
    }

    private void HideNotifyBench() {
        notifyAddedToBench.alpha = 0f;
    }

    public void OpenGacha(SCPack pack) {
        SCGacha g = new SCGacha();
        List<SCReward> rewardsList = g.OpenGacha(pack);
        
        // A fresh list replaces any rewards from a previous pack.
        rewards = new List<SCReward>();
        foreach (SCReward reward in rewardsList) {
            rewards.Add(reward);
            if (reward.rewardType == SCReward.eRewardType.Cricketer) {
                SCMainData.file.mySquad.AddCricketer(reward.GetData() as Cricketer);
            } else if (reward.rewardType == SCReward.eRewardType.Team) {
                SCMainData.file.progressData.teamShardProgress.CollectShard(reward.GetData() as SCTeamShard);
            }
        }

        //if the pack has cash/gold add them as rewards
        if (pack.cash != 0) {
            // The currency is added to rewards so it appears in the showoff and the grid, and it
            // is credited at the same time.
            rewards.Add(new SCReward(SCReward.eRewardType.Currency, pack.cash, SCUserData.CurrencyType.CR.ToString()));
            SCMainData.file.userData.AddCurrency(SCUserData.CurrencyType.CR, pack.cash);
        }
        if (pack.gold != 0) {
            rewards.Add(new SCReward(SCReward.eRewardType.Currency, pack.gold, SCUserData.CurrencyType.GD.ToString()));
            SCMainData.file.userData.AddCurrency(SCUserData.CurrencyType.GD, pack.gold);
        }

        SCMainData.SaveFile();
    }

    public void FinishedOpeningPack() {
        Debug.Log("Finished opening pack!");
        // Stops AfterShowoffAnimation from running after the popup closes.
        if (delay != null) {
            delay.Kill();
        }
        MenuSystemController.Instance.menuSystem.ClosePopupMenu(false);
        Debug.Log("Is onComplete true? " + (onComplete != null));
        if (onComplete != null) {
            onComplete();
        }
    }
}
