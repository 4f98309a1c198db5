/*
 * Manages the fielding side's bowlers through an innings. PlayBall counts each ball it is given
 * and charges that ball and its runs to the current bowler. It returns true at the end of each
 * six-ball over so the caller can call ChangeBowler. When the side is AI-controlled, the bowlers
 * are first sorted by BowlOverall, strongest first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SCBowlingTeam
{
    public int ballsBowled;
    public List<SCBowler> bowlers;
    public int currentBowler;

    public SCBowlingTeam()
    {
        bowlers = new List<SCBowler>();
    }


    public SCBowlingTeam(int[] _cricketers, bool aiControlled = true)
    {
        bowlers = new List<SCBowler>();
        for (int i = 0; i < _cricketers.Length; i++)
        {
            bowlers.Add(new SCBowler(_cricketers[i]));
        }
        if (aiControlled)
        {
            OrderBowlers();
        }
    }

    public int GetBalls()
    {
        return ballsBowled;
    }


    /// <summary>
    /// Passes true if the bowling team has to switch
    /// </summary>
    /// <returns></returns>
    public bool PlayBall(int runsScored)
    {
        ballsBowled++;
        GetCurrentBowler().BallBowled();
        GetCurrentBowler().RunsGiven(runsScored);

        // True on balls 6, 12, 18 and so on, the same test that IsEndOfOver makes.
        return (ballsBowled % 6) == 0;
    }

    internal void WicketTaken()
    {
        GetCurrentBowler().WicketTaken();
    }

    public bool IsEndOfOver()
    {
        return (ballsBowled % 6) == 0;
    }

    public void ChangeBowler()
    {
        // Cycles through at most the first five bowlers: with 11 in the list the order is 0, 1, 2,
        // 3, 4, 0; with 3 bowlers it is 0, 1, 2, 0.
        currentBowler = (currentBowler + 1) % Mathf.Min(bowlers.Count, 5);
    }

    private void OrderBowlers()
    {
        bowlers.Sort(delegate (SCBowler a, SCBowler b)
        {
            // Comparing b to a gives descending order, so the best bowler sits at index 0 and
            // bowls first.
            return b.GetCricketer().GetStat(SCCricketerInfo.CricketerInfoType.BowlOverall).CompareTo(a.GetCricketer().GetStat(SCCricketerInfo.CricketerInfoType.BowlOverall));
        });
    }

    public SCBowler GetCurrentBowler()
    {
        return bowlers[currentBowler];
    }

    internal Cricketer GetKeeper()
    {        
        // Returns the first cricketer marked as keeper. Failing that, it returns the one with the
        // lowest bowling overall below 99, with the earliest winning a tie. If there is none, it
        // falls back to bowlers[0].
        Cricketer keeper = bowlers[0].GetCricketer();
        int lowestBowlingOvr = 99;
        for (int i = 0; i < bowlers.Count; i++)
        {
            Cricketer cricketer = bowlers[i].GetCricketer();
            if (cricketer.IsKeeper())
            {
                return cricketer;
            }
            else
            {
                if(lowestBowlingOvr > cricketer.GetBowlingOvr())
                {
                    lowestBowlingOvr = cricketer.GetBowlingOvr();
                    keeper = cricketer;
                }
            }
        }
        return keeper;
    }
}
