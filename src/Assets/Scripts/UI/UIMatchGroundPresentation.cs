/*
 * Fills a two-sided match presentation from the static current match when the object starts, with
 * the batting team on side 1 and the bowling team on side 2.
 */
using UnityEngine;
using TMPro;

public class UIMatchGroundPresentation : MonoBehaviour
{
    public TextMeshPro
        txtTeam1Title,
        txtTeam1Subtitle,
        txtTeam1Ovr,
        txtTeam2Title,
        txtTeam2Subtitle,
        txtTeam2Ovr;

    public SCLogoCreator
        logoTeam1,
        logoTeam2;

    void Start()
    {
        SCMatch currentMatch = SCMatchTracker.currentStaticMatch;

        // With no current match the texts and logos keep whatever they were authored with.
        if (currentMatch != null)
        {
            var batTeam = currentMatch.GetBattingTeam();
            var bowlTeam = currentMatch.GetBowlingTeam();

            this.logoTeam1.SetLogo(batTeam);
            this.logoTeam2.SetLogo(bowlTeam);
            this.txtTeam1Title.text = batTeam.name1;
            this.txtTeam1Subtitle.text = batTeam.name2;
            this.txtTeam2Title.text = bowlTeam.name1;
            this.txtTeam2Subtitle.text = bowlTeam.name2;
            this.txtTeam1Ovr.text = "" + batTeam.GetOvr();
            this.txtTeam2Ovr.text = "" + bowlTeam.GetOvr();
        }
    }
}
