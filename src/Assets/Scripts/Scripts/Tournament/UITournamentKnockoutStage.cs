/*
 * Shows one knockout round by filling or clearing its match slots.
 */
using System.Collections.Generic;
using UnityEngine;

public class UITournamentKnockoutStage : MonoBehaviour
{
    public List<UITournamentMatch> matches;

    public void SetStage(List<TournamentMatchData> tournamentMatches)
    { 
        // The loop runs over the slots, so the list must hold at least as many matches as there
        // are slots; extra matches are ignored.
        for (int i = 0; i < matches.Count; i++)
        {
           matches[i].Set(tournamentMatches[i]);
        }
    }

    internal void Clear()
    {
        foreach (var r in matches)
        {
            r.Clear();
        }
    }
}
