/*
 * Exposes getters for career statistics, covering matches, captaincy, batting, bowling and
 * fielding figures. Every one of them returns zero without reading any state, so callers always
 * see a blank record. The class has no fields or constructor of its own, so any instance behaves
 * the same.
 */
using UnityEngine;

public class SCCricketerStatistics {

    public int GetMatchesPlayed() { return 0; }
    public int GetMatchesWon() { return 0; }
    public int GetMatchesLost() { return 0; }
    public int GetMatchesCaptain() { return 0; }
    public int GetRuns() { return 0; }
    public int GetBallsFaced() { return 0; }
    public int GetWicketsLost() { return 0; }
    public int GetHighestScore() { return 0; }
    public int GetHighestScoreBalls() { return 0; }
    public int Get30s() { return 0; }
    public int Get50s() { return 0; }
    public int Get100s() { return 0; }
    public int GetWicketsTaken() { return 0; }
    public int GetBallsBowled() { return 0; }
    public int GetMaidens() { return 0; }
    public int Get3WI() { return 0; }
    public int Get5WI() { return 0; }
    public int GetCatches() { return 0; }
    public int GetBestPerformanceWickets() { return 0; }
    public int GetBestPerformanceRuns() { return 0; }
}
