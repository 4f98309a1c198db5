using UnityEngine;
using System;

[Serializable]
public class SCTournamentData
{
    public string id;
    public string title;
    public string[] teams;

    public int groupCount;
    public int groupMatchesAgainstEachTeam;
    public int groupWinnerCount;
    public int pointsPerWin;
    public int pointsPerTie;
    public int pointsPerLoss;

    public string iconResource;
}
