/*
 * Holds the batting side's state through an innings: the ordered batters, which two list indices
 * are at the crease (onStrike[0] is the striker) and the longest streak of boundaries. Each ball
 * starts with StartBallPlacement, which snapshots the pair, followed by PlayBall. A dismissal
 * after that goes through BatterOut against the snapshot, and NextBatter then fills the empty
 * slot. Score, wickets and shot totals are summed from the batters on every call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SCBattingTeam
{
    public List<SCBatter> batters;
    /// <summary>
    /// These are indices into batters, not cricketer ids; the openers are entries 0 and 1.
    /// </summary>
    public int[] onStrike = new int[] { 0, 1 };
    /// <summary>
    /// A copy of onStrike taken at StartBallPlacement, so a dismissal refers to the ends as they
    /// were when the ball was bowled, even if the runs have since rotated strike.
    /// </summary>
    public int[] lastBallOnStrike = new int[] { 0, 1 };
    private int _lastBatterOut;

    private int bestBoundariesInRow;
    private int currentBoundariesInRow;

    public SCBattingTeam()
    {
        batters = new List<SCBatter>();
        onStrike = new int[] { 0, 1 };
        lastBallOnStrike = new int[] { 0, 1 };
        currentBoundariesInRow = 0;
    }

    /// <summary>
    /// Relies on the field initialisers for onStrike and lastBallOnStrike; batters enter in the
    /// order of the given ids.
    /// </summary>
    public SCBattingTeam(int[] _cricketers)
    {
        batters = new List<SCBatter>();
        for (int i = 0; i < _cricketers.Length; i++)
        {
            batters.Add(new SCBatter(_cricketers[i]));
        }
    }

    /// <summary>
    /// Passes true if the batting team has to switch
    /// </summary>
    /// <returns></returns>
    public bool PlayBall(int runsScored)
    {
        // Any ball that is not a boundary, dots included, resets the current streak, while the
        // best streak is kept. Example: 4, 6, 1, 4 leaves current at 1 and best at 2.
        if(runsScored == 4 || runsScored == 6)
        {
            currentBoundariesInRow++;
            bestBoundariesInRow = Mathf.Max(bestBoundariesInRow, currentBoundariesInRow);
        }
        else
        {
            currentBoundariesInRow = 0;
        }

        // The runs go to the striker before strike rotates, so the batter who scored keeps them.
        if (batters[onStrike[0]].PlayBall(runsScored))
        {
            RotateStrike();
            return true;
        }
        else
        {
            return false;
        }
    }

    internal int GetSixes()
    {
        int sixes = 0;
        for (int i = 0; i < batters.Count; i++)
        {
            sixes += batters[i].sixes;
        }
        return sixes;
    }

    internal int GetFours()
    {
        int fours = 0;
        for (int i = 0; i < batters.Count; i++)
        {
            fours += batters[i].fours;
        }
        return fours;
    }

    internal int GetSingles()
    {
        int singles = 0;
        for (int i = 0; i < batters.Count; i++)
        {
            singles += batters[i].singles;
        }
        return singles;
    }

    internal int GetDoubles()
    {
        int doubles = 0;
        for (int i = 0; i < batters.Count; i++)
        {
            doubles += batters[i].doubles;
        }
        return doubles;
    }

    internal int GetThrees()
    {
        int threes = 0;
        for (int i = 0; i < batters.Count; i++)
        {
            threes += batters[i].threes;
        }
        return threes;
    }

    internal int GetBoundariesInRow()
    {
        return bestBoundariesInRow;
    }

    public void RotateStrike()
    {
        int temp = onStrike[0];
        onStrike[0] = onStrike[1];
        onStrike[1] = temp;
    }

    public int GetScore()
    {
        int score = 0;
        foreach(SCBatter b in batters)
        {
            score += b.GetScore();
        }
        return score;
    }

    public int GetWickets()
    {
        int wickets = 0;
        foreach (SCBatter b in batters)
        {
            if (b.outStatus != SCBatter.HowOut.NotOut)
                wickets++;
        }
        return wickets;
    }

    public void BatterOut(int which, SCBatter.HowOut howOut, int whoOuted, int whoHelped = -1)
    {
        // which is 0 for the striker and 1 for the non-striker at delivery; _lastBatterOut keeps
        // that index for LastBatterOut.
        _lastBatterOut = lastBallOnStrike[which];
        batters[lastBallOnStrike[which]].Out(howOut, whoOuted, whoHelped);
    }

    public bool EitherBatterOut()
    {
        return batters[onStrike[0]].outStatus != SCBatter.HowOut.NotOut || batters[onStrike[1]].outStatus != SCBatter.HowOut.NotOut;
    }

    public int NextBatter()
    {
        if(batters[onStrike[0]].outStatus != SCBatter.HowOut.NotOut)
        {
            // After w wickets, batters 0 to w have come in, so index w + 1 is the next one; after
            // the first wicket, index 2 comes in. The striker slot is checked first, and the
            // method returns the cricketer id, not the index.
            onStrike[0] = GetWickets() + 1;
            return batters[onStrike[0]].id;
        }
        else
        {
            onStrike[1] = GetWickets() + 1;
            return batters[onStrike[1]].id;
        }
    }

    public SCBatter GetStrikeBatter()
    {
        return batters[onStrike[0]];
    }

    internal SCBatter GetRunner()
    {
        return batters[onStrike[1]];
    }

    public SCBatter LastBatterOut()
    {
        return batters[_lastBatterOut];
    }

    public override string ToString()
    {
        if(batters != null && batters.Count > 1)
        {
            return ((string)batters[onStrike[0]] + "*   " + ((string)batters[onStrike[1]]) ?? "" );
        }
        else if(batters != null)
        {
            return "Batters: " + batters.Count;
        }
        else
        {
            return "No batters";
        }
    }

    internal bool AllOut()
    {
        // With 11 batters the side is all out at 10 wickets.
        return GetWickets() >= (batters.Count -1);
    }

    public static implicit operator string(SCBattingTeam m)
    {
        return m.ToString();
    }

    internal void StartBallPlacement()
    {
        // The Clone is required: assigning onStrike directly would share one array, and
        // RotateStrike would then change the snapshot as well.
        lastBallOnStrike = (int[])onStrike.Clone();        
    }

    internal int GetWicketsLeft()
    {
        // Example: 11 batters and 3 wickets give (11 - 2) - 3 = 6.
        return (batters.Count - 2) - GetWickets();
    }
}
