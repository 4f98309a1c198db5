/*
 * Fills the in-match scorebox from SCGameControl events. Match setup sets both team logos. Each
 * score update rewrites the totals, target and wicket text, then shows either the score or the
 * target panel and, if asked, the striker and bowler panels with their cards. A hide event turns
 * the whole box off.
 */
using TMPro;
using UnityEngine;

public class UIScorebox : MonoBehaviour
{
    public SCGameControl gameControl;
    public GameObject parent;

    [Header("Panels")]
    public GameObject boxMain;

    public GameObject panel_Score;
    public GameObject panel_Target;
    public GameObject panel_Wickets;
    public GameObject panel_Players;

    [Header("Batting Score")]
    public TextMeshProUGUI score;

    public TextMeshProUGUI overs;
    public SCLogoCreator logoBattingTeam;

    [Header("Target")]
    public TextMeshProUGUI targetRuns;

    public TextMeshProUGUI targetBalls;

    [Header("Wickets")]
    public TextMeshProUGUI wickets;

    public SCLogoCreator logoBowlingTeam;
    public GameObject wicketWarning;

    [Header("Player1")]
    public TextMeshProUGUI player1Name;

    public TextMeshProUGUI player1Score;
    public TextMeshProUGUI player1Secondary;

    [Header("Player2")]
    public TextMeshProUGUI player2Name;

    public TextMeshProUGUI player2Score;
    public TextMeshProUGUI player2Secondary;

    [Header("Cards")]
    public UIPlayerCard player1Card;

    public UIPlayerCard player2Card;

    private void OnEnable()
    {
        // Subscribes on enable and unsubscribes on disable so a disabled scorebox receives no
        // updates.
        gameControl.OnUpdateScore += UpdateScorebox;
        gameControl.OnHideScore += HideScorebox;
        gameControl.OnMatchSetup += MatchSetup;
    }

    private void OnDisable()
    {
        gameControl.OnUpdateScore -= UpdateScorebox;
        gameControl.OnHideScore -= HideScorebox;
        gameControl.OnMatchSetup -= MatchSetup;
    }

    public void MatchSetup(SCMatch match)
    {
        logoBattingTeam.SetLogo(match.GetBattingTeam());
        logoBowlingTeam.SetLogo(match.GetBowlingTeam());
    }

    public void UpdateScorebox(SCMatch match, bool batterIsAI, bool bowlerIsAI, bool showScore, bool showTarget, bool showPlayers, bool showPlayerCards)
    {
        parent.SetActive(true);

        // Score reads runs then wickets, for example "120-3". Overs come from the bowling side's
        // balls bowled.
        score.text = match.battingTeam().GetScore() + "-" + match.battingTeam().GetWickets();
        overs.text = SCUtil.ConvertOvers(match.bowlingTeam().ballsBowled);

        targetRuns.text = match.runsToWin() + "";
        targetBalls.text = match.ballsLeft() + "";

        int wicketsLeft = match.battingTeam().GetWicketsLeft();
        // The warning shows when no wickets are left. The counter shows wicketsLeft + 1, so zero
        // left displays "1".
        wicketWarning.SetActive(match.battingTeam().GetWicketsLeft() == 0);
        wickets.text = (wicketsLeft + 1) + "";

        if (!showScore)
        {
            boxMain.SetActive(false);
        }
        else
        {
            boxMain.SetActive(true);
            // The target panel and the score panel are exclusive: showTarget picks which one is
            // visible.
            this.panel_Target.SetActive(showTarget);
            this.panel_Score.SetActive(!showTarget);

            UpdateWhosBatting(!batterIsAI);
        }

        if (!showPlayers)
        {
            panel_Players.SetActive(false);
        }
        else
        {
            panel_Players.SetActive(true);
            // The left panel is the batter on strike, showing runs and balls faced. The right
            // panel is the current bowler.
            player1Name.text = match.battingTeam().GetStrikeBatter().GetCricketer().PrefName();
            player1Score.text = match.battingTeam().GetStrikeBatter().GetScore() + "";
            player1Secondary.text = match.battingTeam().GetStrikeBatter().ballsFaced + "";

            player2Name.text = match.bowlingTeam().GetCurrentBowler().GetCricketer().PrefName();
            player2Score.text = match.bowlingTeam().GetCurrentBowler().GetBowlingScoreText() + "";
            player2Secondary.text = match.bowlingTeam().GetCurrentBowler().GetOversBowledText() + "";

            if(showPlayerCards)
            {
                player1Card.gameObject.SetActive(true);
                player2Card.gameObject.SetActive(true);

                // Cards receive base cricketers, so they show no level progress or contract boxes.
                player1Card.SetCharacter(match.battingTeam().GetStrikeBatter().GetCricketer());
                player2Card.SetCharacter(match.bowlingTeam().GetCurrentBowler().GetCricketer());
            }
            else
            {
                player1Card.gameObject.SetActive(false);
                player2Card.gameObject.SetActive(false);
            }
        }
    }

    private void HideScorebox()
    {
        parent.SetActive(false);
    }

    public void UpdateWhosBatting(bool isPlayer)
    {
    }
}
