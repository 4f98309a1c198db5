/*
 * Tracks trophy points from matches and flags when the player has reached the next points
 * threshold, until the reward is claimed.
 */
using UnityEngine;

[System.Serializable]
public class SCTrophiesProgressData
{
    public int points;
    public int lastPointsChange;
    public static bool isPlaying;

    /// <summary>
    /// Reads pointsTable one past level: at level 2 this is 700, and pointsLast is 300.
    /// </summary>
    public int pointsNext
    {
        get
        {
            return pointsTable[Mathf.Max(0, level + 1)];
        }
    }

    public int pointsLast
    {
        get
        {
            return pointsTable[Mathf.Max(0, level - 1)];
        }
    }

    /// <summary>
    /// Returns the first position whose xpRequired exceeds points, among all but the last leveling
    /// entry; otherwise returns the entry count.
    /// </summary>
    public int level
    {
        get
        {
            for (int i = 0; i < SCData.leveling.Length - 1; i++)
            {
                if (points < SCData.leveling[i].xpRequired)
                {
                    return i;
                }
            }

            return SCData.leveling.Length;
        }
    }

    public bool isProgressComplete;

    public SCMatch LastMatchComplete { private set; get; }

    private int[] pointsTable = new int[]
    {
        150,
        300,
        500,
        700,
        1200,
        1700,
        2100,
        2700,
        3500
    };

    public SCTrophiesProgressData()
    {

    }

    public void StartMatch()
    {
    }

    /// <summary>
    /// A win adds 50 and a loss takes 10, floored at 0, so from 5 a loss gives 0 and a
    /// lastPointsChange of -5. Reaching pointsNext sets isProgressComplete.
    /// </summary>
    internal void CompleteMatch(SCMatch currentStaticMatch)
    {
        LastMatchComplete = currentStaticMatch;

        int current = points;

        int diff = (currentStaticMatch.DidPlayerWinMatch() ? 50 : -10);

        points += diff;

        //Can't go below 0
        points = Mathf.Max(0, points);

        lastPointsChange = points - current;

        //Ready to upgrade level
        if (points >= pointsNext)
        {
            isProgressComplete = true;
        }
    }

    internal void ClaimCompleteReward()
    {
        isProgressComplete = false;
    }
}
