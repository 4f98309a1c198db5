/*
 * Displays one match as two team slots with a separator that reads "v" before the match is played
 * and "def." once it has any other result.
 */
using TMPro;
using UnityEngine;

public class UITournamentMatch : MonoBehaviour
{
    public SCUITeam teamA;
    public SCUITeam teamB;

    public TextMeshProUGUI txtVersus;

    internal void Set(TournamentMatchData tournamentMatchData)
    {
        teamA.Set(tournamentMatchData.teamA.team);
        teamB.Set(tournamentMatchData.teamB.team);
        txtVersus.text = tournamentMatchData.result == TournamentMatchWinner.NotPlayed ? "v" : "def.";
    }

    internal void Clear()
    {
        teamA.Clear();
        teamB.Clear();
        txtVersus.text = "v";
    }
}
