/*
 * Fills the dismissal panel with a batter's figures and a scorecard-style description of how they
 * were out.
 */
using TMPro;
using DG.Tweening;
using UnityEngine;

public class UI_GamePanel_BatterOut : MonoBehaviour {

    public TextMeshProUGUI playerName;
    public TextMeshProUGUI score;
    public TextMeshProUGUI ballsFaced;
    public TextMeshProUGUI strikeRate;
    public TextMeshProUGUI howOut;
    public TextMeshProUGUI fours;
    public TextMeshProUGUI sixes;

    public void Set(string name, int score, int ballsFaced, float strikeRate, SCBatter.HowOut howOut, string bowler, string whoOuted, int fours, int sixes)
    {
        this.playerName.text = name;
        this.score.text = score + "";
        this.ballsFaced.text = ballsFaced + "";
        // Shown to one decimal place, so 133.333 displays as 133.3.
        this.strikeRate.text = "Strike Rate " + strikeRate.ToString("0.0");

        // Both names must be non-null; uppercasing makes the caught-and-bowled comparison and the
        // printed names consistent.
        bowler = bowler.ToUpper();
        whoOuted = whoOuted.ToUpper();

        switch (howOut)
        {
            case SCBatter.HowOut.RunOut:
                this.howOut.text = "run out " + whoOuted;
                break;
            case SCBatter.HowOut.Stumped:
                this.howOut.text = "st " + whoOuted + " b " + bowler;
                break;
            case SCBatter.HowOut.Caught:
                // Catcher X off bowler X gives "c & b X"; catcher Y off bowler X gives "c Y b X".
                this.howOut.text = (whoOuted == bowler ? "c & b " : "c " + whoOuted + " b ") + bowler;
                break;
            case SCBatter.HowOut.Bowled:
                this.howOut.text = "b " + bowler;
                break;
            case SCBatter.HowOut.NotOut:
                this.howOut.text = "not out";
                break;
            default:
                // Other kinds print their lowercased first letter, so a member named Abc gives "a
                // FIELDER b BOWLER".
                this.howOut.text = howOut.ToString().ToLower().Substring(0, 1) + " " + whoOuted + " b " + bowler;
                break;
        }

        // Replaces the bare count set earlier with one carrying a suffix.
        this.ballsFaced.text = ballsFaced + " Balls Faced";
        this.fours.text = fours + " Fours";
        this.sixes.text = sixes + " Sixes";


    }
}
