/*
 * Records one delivery: its outcome and runs, the batter's shot inputs, the bowler's delivery
 * inputs and the field settings. ToString turns the record into a compact scorecard token.
 */
using System;
using UnityEngine;

[Serializable]
public class SCBallData
{
    public BallResult result;

    public int ballNumber;
    public int runsScored;

    public int batter;
    public float shotAngle;
    public float shotPower;
    public float shotTiming;

    public int bowler;
    public float ballAngle;
    public float ballSpinSwing;
    public float ballLength;
    public bool bowlingSide_Right;

    public int fieldSetup;
    public int fieldingAlgorithm;

    public SCBallData() {

    }

    public SCBallData(BallResult r, int _runsScored, int b, float shotAng, float shotPwr, float shotTim, int bo, float ballAng, float ballSpSw, float ballLen, bool ballSide, int fieldS, int fieldAlgo)
    {
        result = r;
        runsScored = _runsScored;
        batter = b;
        shotAngle = shotAng;
        shotPower = shotPwr;
        shotTiming = shotTim;
        bowler = bo;
        ballAngle = ballAng;
        ballSpinSwing = ballSpSw;
        ballLength = ballLen;
        bowlingSide_Right = ballSide;
        fieldSetup = fieldS;
        fieldingAlgorithm = fieldAlgo;
    }

    public void SetBowl()
    {

    }

    public void SetBat()
    {

    }

    public override string ToString()
    {
        // Examples: Runs with 2 gives "[2]" and NoBall with 1 gives "[1nb]". Byes and leg byes
        // print like ordinary runs, and Wide and Dot ignore runsScored.
        switch (result)
        {
            case BallResult.Dot: return "[.]";
            case BallResult.Runs: return "[" + runsScored + "]";
            case BallResult.Wide: return "[wd]";
            case BallResult.Wicket: return "[W]";
            case BallResult.NoBall: return "[" + runsScored + "nb]";
            case BallResult.Bye: return "[" + runsScored + "]";
            case BallResult.LegBye: return "[" + runsScored + "]";
            // Reached only by enum values that have no case of their own; these print their name
            // in brackets.
            default: return "[" + result.ToString()+ "]";
        }
    }

    public enum BallResult
    {
        Dot, Runs, Wide, NoBall, Wicket, LegBye, Bye
    }
}
