/*
 * Fills one standings row with a team's name, record, points and logo, and highlights the player's
 * team. The row is animated if the team played in the group's latest match.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UITournamentTableItem : MonoBehaviour
{
    public TextMeshProUGUI txtName;
    public TextMeshProUGUI wins;
    public TextMeshProUGUI losses;
    public TextMeshProUGUI ties;
    public TextMeshProUGUI points;

    public SCLogoCreator logo;
    public Image myTeamBackground;

    public void Set(TournamentProgressData progress, TournamentGroupData group, TournamentTeamData team)
    {
        var teamStats= progress.GetTeamStats(group,team);
        txtName.text = team.team.GetName();
        // Reads the points currently shown, so the label must already hold an integer string or
        // int.Parse throws FormatException.
        int pointsPrev = int.Parse(points.text);
        points.text = teamStats.points + "";

        wins.text = teamStats.wins + "";
        losses.text = teamStats.losses + "";
        ties.text = teamStats.ties + "";

        TournamentMatchData latestGroupMatch  = progress.GetPreviousMatch(group);

        if (latestGroupMatch != null)
        {
            // Both teams of the latest match get a name colour tween starting from green, while
            // only the winner's points label gets a scale punch.
            if (latestGroupMatch.teamA.IsTeam(team) || latestGroupMatch.teamB.IsTeam(team))
            {
                TournamentTeamData winner = latestGroupMatch.GetWinner();
                if (winner.IsTeam(team))
                {
                    points.transform.DOPunchScale(Vector3.one*1.5f, 1, 2, 1);
                }
                txtName.DOColor(Color.green, 1.5f).From();
            }
        }

        myTeamBackground.gameObject.SetActive(team.IsTeam(progress.playerTeam));

        logo.SetLogo(team.team);
    }
}
