/*
 * Shows the post-match level screen with level, XP, match stats and an animated progress bar. Open
 * takes the XP earned in the match and the new XP total, derives the level, syncs the stored Level
 * currency and builds a DOTween sequence. When the sequence finishes, it calls OnClickContinue.
 * That closes the popup, continues the match flow and, after a level-up, opens a GD reward taken
 * from SCData.leveling at the new level.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class Menu_LevelingUp : MenuGroup {

    public TextMeshProUGUI level;
    public TextMeshProUGUI xp;
    public Text stats;
    public Image progressBar;
    public Button btnContinue;
    public Animation levelUpAnimation;

    int xpEarnedInMatch;
    int currentXP;
    int currentLevel;
    bool didLevelUp;

    public override void Open(params object[] parameters)
    {
        base.Open(parameters);

        // Both parameters must be boxed ints, given in the order earned XP, then total XP.
        xpEarnedInMatch = (int)parameters[0];
        currentXP = (int)parameters[1];
        didLevelUp = false;
        currentLevel = SCLevel.GetLevelForXP(currentXP);
        
        SetData();

        levelUpAnimation.gameObject.SetActive(false);
    }

    void OnClickContinue()
    {
        MenuSystemController.Instance.menuSystem.ClosePopupMenu();
        if (!MenuSystemController.Instance.FinishedMatchFlow()) {
            Debug.LogError("Match didnt end yet the FinishedMatchFlow was called. Either this is debug stuff or weird bug");
            MenuSystemController.Instance.GoToMainMenu();
        }
        if (didLevelUp) {
            MenuSystemController.Instance.GoToReceiveGold(new SCReward(SCReward.eRewardType.Currency, SCData.leveling[currentLevel].goldReward, SCUserData.CurrencyType.GD.ToString()));
        }
    }

    /// <summary>
    /// Fills the texts, then brings the stored Level currency to currentLevel by adding the
    /// difference. For example, stored 3 and computed 5 adds 2; a lower computed level adds a
    /// negative amount.
    /// </summary>
    void SetData()
    {
        level.text = "" + currentLevel;
        xp.text = currentXP + "/" + SCLevel.GetXPForLevel(currentLevel);

        string st = "";
        foreach (var kvp in SCMatchTracker.matchStats) {
            st += "+" + kvp.Value + "\t\t" + kvp.Key + "\n";
        }
        stats.text = st;

        //CALC CURRENT LEVEL

        SCMainData.file.userData.AddCurrency(SCUserData.CurrencyType.Level, currentLevel - SCMainData.file.userData.Get(SCUserData.CurrencyType.Level));
        AnimateProgress();
    }


    /// <summary>
    /// Fill fractions are measured inside XP bands from GetXPForLevel. Take thresholds 100, 250 and
    /// 450 for the levels two below, one below and at currentLevel, 300 XP now and 80 earned, so
    /// 220 before. With a level-up, the old fill is (220-100)/150=0.8 and the new fill is
    /// (300-250)/200=0.25. Without one, the old fill uses the current band and is not clamped.
    /// </summary>
    void AnimateProgress()
    {
        //determine if leveled up
        didLevelUp = SCLevel.DidLeveledUp(currentXP, xpEarnedInMatch);

        float delay = .6f;
        int thisLevelToNextXp = SCLevel.GetXPForLevel(currentLevel);
        int lastLevelToThisXP = SCLevel.GetXPForLevel(currentLevel - 1);
        int twoLevelsLastXP = SCLevel.GetXPForLevel(currentLevel - 2);
        int neededXpForLevel = thisLevelToNextXp - lastLevelToThisXP;
        int earnedXpForLevel = lastLevelToThisXP - twoLevelsLastXP;

        float XPNew = currentXP;
        float XPOld = currentXP - xpEarnedInMatch;

        float percentageNew = Mathf.Clamp01(((float)currentXP - (float)lastLevelToThisXP) / (float)neededXpForLevel);
        float percentageOld = Mathf.Clamp01((XPOld - (float)twoLevelsLastXP) / (float)earnedXpForLevel);
        if (!didLevelUp) {
            percentageOld = (XPOld - (float)lastLevelToThisXP) / (float)neededXpForLevel;
        }


        Debug.Log("PERC OLD: " + percentageOld + " PERC NEW : " + percentageNew);
        Debug.Log("XP: " + twoLevelsLastXP + " : " + lastLevelToThisXP + " (" + XPOld + "/" + XPNew + ") : " + thisLevelToNextXp + " :::: " + neededXpForLevel + " : " + earnedXpForLevel);
        //animate
        progressBar.fillAmount = percentageOld;


        //add the animation here
        Sequence s = DOTween.Sequence();
        // Shows the previous level and fills to full over the gain divided by 500 seconds, at
        // least 0.5 (80 XP gives 0.16, raised to 0.5). It then empties the bar while the level-up
        // clip plays and the new level shows, and fills to the new fraction after the clip length
        // plus 0.5 seconds.
        if (didLevelUp) {
            level.text = "" + (currentLevel - 1);

            s.Append(progressBar.DOFillAmount(1, Mathf.Max((XPNew - XPOld) / 500f, 0.5f)).SetEase(Ease.Linear));

            //then finish our leveling bar
            s.Append(progressBar.DOFillAmount(0, 0.0001f).OnComplete(() => {
                //wait till the bar fills then do the wah wah wah thing
                levelUpAnimation.gameObject.SetActive(true);
                levelUpAnimation.Play();
                level.text = "" + currentLevel;
                progressBar.fillAmount = 0;
            }));

            s.Append(progressBar.DOFillAmount(percentageNew, 0.4f).SetEase(Ease.Linear).SetDelay(levelUpAnimation.clip.length + 0.5f).OnStart(() => {
                levelUpAnimation.gameObject.SetActive(false);
            }));
        } else {
            // Moves from the old to the new fraction over 2 seconds; the ease is applied to the
            // whole sequence, because Append returns it.
            s.Append(progressBar.DOFillAmount(percentageNew, 2f)).SetEase(Ease.InOutCirc).OnUpdate(() => {
            });
        }


        // Starts after a 0.6 second delay, and the screen closes itself through OnClickContinue
        // when the sequence completes.
        s.Play().SetDelay(delay).OnComplete(() => {
            OnClickContinue();
        });
    }
}
