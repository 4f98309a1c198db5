/*
 * Serializable description of a tournament format: which teams take part, how groups are formed,
 * how many teams leave each group, and the points each result earns.
 */
using UnityEngine;
using System;

namespace SCDataTypes
{
[Serializable]
public class SCTournamentData
{
    public string id;
    public string title;
    /// <summary>
    /// Team IDs, each resolved through SCData.team when a tournament is started.
    /// </summary>
    public string[] teams;

    public int groupCount;
    public int groupMatchesAgainstEachTeam;
    /// <summary>
    /// Becomes each first-round group's teamsAdvance, the number of top teams that move on.
    /// </summary>
    public int groupWinnerCount;
    public int pointsPerWin;
    public int pointsPerTie;
    public int pointsPerLoss;

    public string iconResource;

    public SCTournamentData()
    {
    }

    public SCTournamentData(string id, string title, string[] teams, int groupCount, int groupMatchesAgainstEachTeam, int groupWinnerCount, int pointsPerWin, int pointsPerTie, int pointsPerLoss, string iconResource)
    {
        this.id = id;
        this.title = title;
        this.teams = teams;
        this.groupCount = groupCount;
        this.groupMatchesAgainstEachTeam = groupMatchesAgainstEachTeam;
        this.groupWinnerCount = groupWinnerCount;
        this.pointsPerWin = pointsPerWin;
        this.pointsPerTie = pointsPerTie;
        this.pointsPerLoss = pointsPerLoss;
        this.iconResource = iconResource;
    }
}
}
