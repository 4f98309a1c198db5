/*
 * Holds one innings: the batting and bowling sides plus a run and ball countdown toward a target.
 * SetTarget must run before PlayedBall, because it seeds the remaining counts that PlayedBall
 * decrements.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Inning
{
    public List<string> battingParticipantIDs;      //For future building
    public List<string> bowlingParticipantIDs;      //For future building
    public SCBattingTeam battingTeam;
    public SCBowlingTeam bowlingTeam;    

    public int ballsLeft;
    public int runsLeft;
    public int targetRuns;
    public int targetBalls;

    public Inning()
    {
        battingParticipantIDs = new List<string>();
        bowlingParticipantIDs = new List<string>();
    }

    public void SetupInningTeams(int[] batters, int[] bowlers, bool aiControlledBatters = false)
    {
        battingTeam = new SCBattingTeam(batters);
        // The bowling side counts as AI-controlled, and so is ordered by bowling overall, only
        // when the batters are not AI-controlled.
        bowlingTeam = new SCBowlingTeam(bowlers, !aiControlledBatters);
    }

    

    internal string GetTarget()
    {
        return "" + targetRuns;
    }

    internal void PlayedBall(int runsScored)
    {
        // Example: after SetTarget(30, 18), a ball scoring 4 leaves runsLeft at 26 and ballsLeft
        // at 17; neither count is clamped at zero.
        ballsLeft--;
        runsLeft -= runsScored;
    }

    internal void SetTarget(int runsToWin, int ballsLeft)
    {
        targetRuns = runsToWin;
        runsLeft = targetRuns;
        targetBalls = ballsLeft;
        this.ballsLeft = targetBalls;
    }
}
