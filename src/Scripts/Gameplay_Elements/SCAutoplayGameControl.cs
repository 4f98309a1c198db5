/*
 * Decides a match without play. On Start it reads the current match from SCMatchTracker and shows
 * both teams' logos, names and overalls, along with the user's win chance. After delayUntilFinish
 * seconds it rolls the result from the gap in overalls, reports it and loads the lobby. If no
 * match is tracked, nothing is shown and no result is produced.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SCAutoplayGameControl : MonoBehaviour
{

    public SCLogoCreator myLogo;
    public TextMeshProUGUI myName;
    public TextMeshProUGUI myOverall;

    public SCLogoCreator theirLogo;
    public TextMeshProUGUI theirName;
    public TextMeshProUGUI theirOverall;

    public TextMeshProUGUI winChanceUI;

    public float delayUntilFinish = 2;

    SCMatch matchData = null;
    SCTeam myTeam = null;
    SCTeam otherTeam = null;

    private void Start()
    {
        Setup();
    }

    public void Setup() { 
        if(SCMatchTracker.currentStaticMatch != null)
        {
            matchData = SCMatchTracker.currentStaticMatch;
        }
        
        if(matchData != null)
        {
            // myTeam is the side the user controls, picked by IsUserBatting; otherTeam is always
            // the opposite side.
            myTeam = matchData.IsUserBatting() ? matchData.GetBattingTeam() : matchData.GetBowlingTeam();
            otherTeam = matchData.IsUserBatting() ? matchData.GetBowlingTeam() : matchData.GetBattingTeam();

            float winChance = GetWinChance(myTeam.GetOvr(), otherTeam.GetOvr());
            // The format "##0" rounds to a whole percent, so 0.85 is shown as "85%".
            winChanceUI.text = (winChance * 100).ToString("##0") + "%";

            myLogo.SetLogo(myTeam);
            theirLogo.SetLogo(otherTeam);

            myName.text = myTeam.GetName();
            theirName.text = otherTeam.GetName();

            myOverall.text = "" + myTeam.GetOvr();
            theirOverall.text = "" + otherTeam.GetOvr();

            // The DOTween delayed call keeps this screen up before the result is applied;
            // CompleteMatch relies on myTeam and otherTeam being set above.
            DOVirtual.DelayedCall(delayUntilFinish, CompleteMatch);
        }
    }

    private void CompleteMatch()
    {
        bool userWin = SimulateMatch(myTeam.GetOvr(), otherTeam.GetOvr());
        // The result has to be stored on matchData before MatchComplete hands the match back to
        // the tracker.
        matchData.matchResult = userWin ? (matchData.IsUserBatting() ? SCMatchData.SCMatchResult.UserWin : SCMatchData.SCMatchResult.EnemyWin) : (matchData.IsUserBatting() ? SCMatchData.SCMatchResult.EnemyWin : SCMatchData.SCMatchResult.UserWin);
        SCMatchTracker.MatchComplete(matchData);
        SCUtil.LoadLevelLobby();
    }

    public static bool SimulateMatch(int ovrA, int ovrB)
    {
        float winChance = GetWinChance(ovrA, ovrB);
        // Random.value spans 0 to 1 inclusive, so a chance of 0.98 wins on any roll up to 0.98.
        return UnityEngine.Random.value <= winChance;
    }

    /// <summary>
    /// Maps the difference in overalls to fixed bands. Ahead by more than 5 gives 0.98, by 2 to 5
    /// gives 0.9, and by 0 or 1 gives 0.85. Behind by exactly 1 gives 0.5, by 2 to 5 gives 0.1, and
    /// by more than 5 gives 0.02. Example: 80 against 78 passes 80 &gt; 79, so the result is 0.9.
    /// </summary>
    public static float GetWinChance(int myOvr, int theirOvr)
    {
        float winChance;
        if (myOvr > theirOvr + 5)
        {
            winChance = 0.98f;
        }
        else if (myOvr > theirOvr + 1)
        {
            winChance = 0.9f;
        }
        else if (myOvr >= theirOvr)
        {
            winChance = 0.85f;
        }
        else if (myOvr < theirOvr - 5)
        {
            winChance = 0.02f;
        }
        else if (myOvr < theirOvr - 1)
        {
            winChance = 0.1f;
        }
        else
        {
            winChance = 0.5f;
        }

        return winChance;
    }
}
