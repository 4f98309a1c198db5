/*
 * Shows level and XP progress. SetProgress tweens a fill bar over 0.7 seconds to the player's
 * fraction of the way between two level thresholds and writes whichever level and XP labels are
 * assigned. SetDiscreteProgress does the same for a plain current/max count. Both keep the bar at
 * least 13% full.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class UILevelProgress : MonoBehaviour
{

    public TextMeshProUGUI txtCurrentLevel;
    public TextMeshProUGUI txtNextLevel;

    public TextMeshProUGUI txtXPCurrentLevel;
    public TextMeshProUGUI txtXPPlayer;
    public TextMeshProUGUI txtXPNextLevel;

    public TextMeshProUGUI txtXPToNext;

    [Header("DIscreteProgress XX/YY")]
    public TextMeshProUGUI txtDiscreteProgress;
    public Image discreteProgressReadyFill;

    public Image imgFillBar;

    public void SetProgress(CricketerModified cricketer, bool resetBar = false)
    {
        // Snapping to empty first makes the following tween fill up from zero.
        if (resetBar)
        {
            imgFillBar.fillAmount = 0.0f;
        }
        SetProgress(cricketer.upgradeLevel, cricketer.xp, cricketer.GetXPRequired(cricketer.upgradeLevel), cricketer.GetXPRequired(cricketer.upgradeLevel + 1));
    }

    public void SetDiscreteProgress(int current, int max)
    {
        // For example, 3 of 5 gives 0.6 and the text "3/5"; the ready fill shows once current
        // reaches max.
        float progress = (float)current / (float)max;

        if (imgFillBar)
            imgFillBar.DOFillAmount(GetPercentageClamped(progress), 0.7f);

        if (txtDiscreteProgress)
        {
            txtDiscreteProgress.text = current.ToString("N0") + "/" + max.ToString("N0");
        }
        if (discreteProgressReadyFill)
        {
            discreteProgressReadyFill.gameObject.SetActive(current >= max);
        }
    }

    public void SetProgress(int currentLevel, int xp, int currentLevelXP, int nextLevelXP)
    {

        // The fraction is measured from the current level's threshold; xp 1500 between thresholds
        // 1000 and 2000 gives 0.5.
        float progress = (float)(xp - currentLevelXP) / (float)(nextLevelXP - currentLevelXP);

        if (imgFillBar)
            imgFillBar.DOFillAmount(GetPercentageClamped(progress), 0.7f);

        if (txtCurrentLevel)
            txtCurrentLevel.text = "" + (currentLevel);
        if (txtNextLevel)
            txtNextLevel.text = "" + (currentLevel + 1);

        if (txtXPCurrentLevel)
        {
            txtXPCurrentLevel.text = currentLevelXP.ToString("n0") + " XP";
        }
        if (txtXPPlayer)
        {
            txtXPPlayer.text = (xp).ToString("n0") + " XP";
        }
        if (txtXPNextLevel)
        {
            txtXPNextLevel.text = nextLevelXP.ToString("n0") + " XP";
        }
        if (txtXPToNext)
        {
            // Shows the XP still needed; xp 1500 with next threshold 2000 gives "+500 XP to next
            // level".
            txtXPToNext.text = "+" + ((nextLevelXP - xp).ToString("n0")) + " XP to next level";
        }
    }

    private float GetPercentageClamped(float perc)
    {
        // Only a floor is applied: 0.05 becomes 0.13, so the bar never looks empty.
        return Mathf.Max(0.13f, perc);
    }
}
