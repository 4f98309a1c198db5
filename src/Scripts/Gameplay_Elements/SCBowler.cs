/*
 * Keeps one bowler's figures for an innings (balls bowled, runs conceded and wickets) and looks up
 * the cricketer's details through MasterCricketerList, caching the result.
 */
using System;
using UnityEngine;

[Serializable]
public class SCBowler
{
    public int id;

    /// <summary>
    /// This field is private and not marked for serialization, so a deserialized bowler has it null
    /// and GetCricketer fetches it again by id.
    /// </summary>
    Cricketer myCricketerData;

    public int wickets;
    public int ballsBowled;
    public int runsGiven;


    public SCBowler() { }

    public SCBowler(int _cricketerParticipant)
    {
        id = _cricketerParticipant;
        myCricketerData = MasterCricketerList.GetCricketer(_cricketerParticipant);
    }

    internal Cricketer GetCricketer()
    {
        if (myCricketerData == null)
        {
            myCricketerData = MasterCricketerList.GetCricketer(id);
        }
        return myCricketerData;
    }

    public static implicit operator string(SCBowler m)
    {
        return m.ToString();
    }

    public override string ToString()
    {
        if(GetCricketer() != null)
            return GetCricketer().PrefName() + " (" + GetBowlingScoreText() + ")";
        else
            return "...  (" + GetBowlingScoreText() + ")";
    }

    internal string GetBowlingScoreText()
    {
        // Wickets come first, then runs, so 2 wickets for 35 runs reads "2/35".
        return wickets + "/" + runsGiven;
    }

    internal string GetOversBowledText()
    {
        return SCUtil.ConvertOvers(ballsBowled);
    }

    internal bool IsBowlingSpin()
    {
        Cricketer.BowlType myBowlType = GetCricketer().info.GetBowlType();
        // Only leg spin and off spin count as spin; every other bowl type returns false.
        return myBowlType == Cricketer.BowlType.LegSpin || myBowlType == Cricketer.BowlType.OffSpin;
    }

    public void WicketTaken()
    {
        wickets++;
    }

    public void BallBowled()
    {
        ballsBowled++;
    }

    public void RunsGiven(int runs)
    {
        runsGiven += runs;
    }
}
