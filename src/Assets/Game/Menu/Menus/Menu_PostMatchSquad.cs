/*
 * Shows post-match XP results for the squad, one cricketer at a time. Open collects the cricketers
 * on the player's team who earned XP. Each click on btnClick then calls SetCard for the next one,
 * and the menu goes back once the list runs out. SetCard covers the card and fades the stats in
 * after a delay. On a level-up it also grants gold and plays the level-up animation, and while
 * that runs isDoingAnimations blocks further clicks. If no cricketer gained XP, the menu goes
 * straight back without showing anything.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class Menu_PostMatchSquad : MenuGroup {

    public UIPlayerCard playerCard;
    public Button btnClick;

    public float timeBeforeRevealCard = 0.2f;

    public CanvasGroup panelStats;
    public TextMeshProUGUI txtStat;
    public TextMeshProUGUI txtStatDesc;

    public UILevelProgress levelProgress;

    public CanvasGroup levelingUp;
    public TextMeshProUGUI txtGoldReward;

    public CanvasGroup contractReduction;
    public float contractYMovement = 100f; 
    public float contractFadeDuration = 1f;

    private Vector3 startingContractPos;

    public DebugUIPlayerList playerList;

    [Header("Animation")]
    public Animation animatedContract;
    List<CricketerModified> updatedCricketers = new List<CricketerModified>();
    int currentIndex = 0;

    SCMatch match;

    public override void Open(params object[] parameters) {
        base.Open(parameters);
        match = (SCMatch) parameters[0];

        updatedCricketers.Clear();

        for (int i = 0; i < match.GetPlayerParticipant().team.players.Length; i++)
        {
            // If any player on the team has no modified-cricketer record, the whole screen is
            // abandoned by going back, even when earlier players were already collected.
            var cricketerMod = SCMainData.file.mySquad.GetCricketerModified(match.GetPlayerParticipant().team.players[i]);
            if (cricketerMod == null) {
                MenuSystemController.Instance.GoBack();
                return;
            }
            int xpGain = match.GetCricketerXP(cricketerMod.id);

            // Only a positive XP gain earns a card; zero or negative gains are left out.
            if (xpGain > 0)
                updatedCricketers.Add(cricketerMod);
        }

        // With an empty list, OnClickNext finds currentIndex >= 0 and goes back. The click
        // listener is never added in that case, and removing it in Close does nothing.
        if (updatedCricketers.Count == 0) {
            // nah, no updates here. Keep marchin
            OnClickNext();
            return;
        }


        currentIndex = 0;

        playerList.SetFilter(updatedCricketers);

        playerCard.ShowCover(1f);
        contractReduction.alpha = 0f;
        panelStats.alpha = 0f;

        // The listener is added on every Open and removed in Close, so each Open/Close pair leaves
        // a single subscription. No card is shown until the first click, because the cover starts
        // fully shown.
        btnClick.onClick.AddListener(OnClickNext);

        levelingUp.gameObject.SetActive(false);
        isDoingAnimations = false;

    }

    public override void Close() {
        base.Close();
        btnClick.onClick.RemoveListener(OnClickNext);
    }

    bool isDoingAnimations = false;
    /// <summary>
    /// Each call shows updatedCricketers[currentIndex] and then increments the index. With three
    /// cricketers, clicks one to three show cards 0 to 2 and the fourth click (index 3) goes back.
    /// A click during the level-up animation returns early and does not advance.
    /// </summary>
    void OnClickNext() {
        if (isDoingAnimations)
            return;

        if (currentIndex >= updatedCricketers.Count) {
            MenuSystemController.Instance.GoBack();
        } else {
            SetCard(updatedCricketers[currentIndex]);
        }

        currentIndex += 1;
    }

    void SetCard(CricketerModified c) {
        playerCard.SetCharacter(c);
        playerCard.ShowCover(1f);

        panelStats.alpha = 0f;

        DOVirtual.DelayedCall(timeBeforeRevealCard, () => {
            playerCard.HideCover();
            panelStats.DOFade(1f, 0.5f);

            levelProgress.SetProgress(c, true);

            // The level-up test uses this match's XP for the cricketer. The gold reward is read
            // from SCData.leveling at the cricketer's upgradeLevel, and the same entry supplies
            // the text below.
            if (c.DidLevelUpWithXPGained(match.GetCricketerXP(c.id))) {
                // Give bonus money for level up
                SCMainData.file.userData.AddCurrency(SCUserData.CurrencyType.GD, SCData.leveling[c.upgradeLevel].goldReward);

                // Play the full level up animation
                isDoingAnimations = true;
                levelingUp.alpha = 1f;
                levelingUp.gameObject.SetActive(true);

                animatedContract.Rewind();
                animatedContract.Play("UI_Anim_LevelUp");

                txtGoldReward.text = "+" + SCData.leveling[c.upgradeLevel].goldReward;

                // Clicks are unblocked half a second after the level-up clip ends.
                DOVirtual.DelayedCall(animatedContract.clip.length + 0.5f, () => {
                    isDoingAnimations = false;
                });
            }

            // isDoingAnimations has just been set if a level-up happened, so a level-up card waits
            // clip length + 2.5 s before the contract animation, while other cards wait 0.5 s. For
            // example, a 1.5 s clip gives a 4 s wait.
            DOVirtual.DelayedCall(isDoingAnimations ? animatedContract.clip.length + 2.5f : 0.5f, () => {
                animatedContract.Rewind();
                animatedContract.Play("UI_Anim_PostMatchContractReduced");
            });
        });



        // These texts are set right away, outside the delayed reveal, while panelStats is still at
        // alpha 0. "n0" formats with group separators and no decimals, so 12345 shows as "12,345".
        txtStat.text = match.GetCricketerXP(c.id).ToString("n0");
        if (txtStatDesc != null)
            txtStatDesc.text = string.Format("+{0} to next level", c.GetXPToNextLevel().ToString("n0"));



    }


}
