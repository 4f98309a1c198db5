/*
 * Tracks one player's progress through a series: how far along its match list they are and which
 * stars each match has earned. Progress is a single index, nextMatchIndex, and a match counts as
 * complete when its position is below it; the completion, next-match and playability checks all
 * derive from that. SetMatchComplete applies a won match, merging its new stars and moving the
 * index forward. The series definition is looked up by id in SCData.series on each call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SCSeriesProgress
{
    public string id;
    /// <summary>
    /// The number of leading matches done; the match at position j is complete when this exceeds j.
    /// </summary>
    public int nextMatchIndex;

    /// <summary>
    /// Keyed by match position in the series; each list holds the distinct star numbers earned in
    /// that match.
    /// </summary>
    public Dictionary<int, List<int>> starsEarned = new Dictionary<int, List<int>>();

    /// <summary>
    /// Set by ClaimPrize and reported by IsPrizeClaimed.
    /// </summary>
    public bool did;

    public SCSeriesProgress()
    {

    }

    public SCSeriesProgress(SCSeries series)
    {
        id = series.id;
    }

    public int GetStarsEarned()
    {
        int count = 0;

        foreach (KeyValuePair<int, List<int>> kvP in starsEarned)
        {
            count += kvP.Value.Count;
        }

        return count;
    }

    internal float CompletionPercent()
    {
        return (float)nextMatchIndex / (float)GetSeries().GetMatches().Length;
    }

    internal bool IsPrizeClaimed()
    {
        return did;
    }

    public void ClaimPrize()
    {
        did = true;
    }

    /// <summary>
    /// The fraction of the series' total stars earned, so 6 of 12 gives 0.5.
    /// </summary>
    internal float CompletionPercentStars()
    {
        return (float)GetStarsEarned() / (float)GetSeries().GetStarsTotal();
    }

    public SCSeries GetSeries()
    {
        return SCData.series[id];
    }

    internal string SeriesCompletionString()
    {
        return Mathf.Clamp(nextMatchIndex, 0, GetSeries().GetMatches().Length) + "/" + GetSeries().GetMatches().Length;
    }

    /// <summary>
    /// A match not found in the series is checked as position 0.
    /// </summary>
    internal bool IsMatchComplete(SCMatchData m)
    {
        int i = 0;

        var matches = GetSeries().GetMatches();

        if (matches == null)
        {
            return false;
        }

        for (int j = 0; j < matches.Length; j++)
        {
            if (matches[j].id == m.id)
            {
                i = j;
                break;
            }
        }

        return nextMatchIndex > i;
    }

    internal bool IsSeriesComplete()
    {
        foreach (SCMatchData match in GetSeries().GetMatches())
        {
            if (!IsMatchComplete(match))
                return false;
        }

        return true;
    }

    internal SCMatchData GetNextMatch()
    {
        foreach (SCMatchData match in GetSeries().GetMatches())
        {
            if (!IsMatchComplete(match))
                return match;
        }

        return null;
    }

    internal bool CanPlayMatch(SCMatchData matchData)
    {
        return IsMatchComplete(matchData) || GetNextMatch() == matchData;
    }

    /// <summary>
    /// Returns false on a loss or when the match is not in the series. On a win at position i, the
    /// index becomes at least i + 1, capped at the match count. At index 2, winning position 4 of 5
    /// gives 5 and returns true; replaying position 0 keeps 2 and returns false, though new stars
    /// are still stored.
    /// </summary>
    internal bool SetMatchComplete(SCMatch staticMatch)
    {
        Debug.Log("Currently next match is set to " + nextMatchIndex);

        if (!staticMatch.DidPlayerWinMatch())
            return false;

        var shouldCompleteSeries = false;

        SCMatchData[] matches = GetSeries().GetMatches();
        for (int i = 0; i < matches.Length; i++)
        {
            if (matches[i].id == staticMatch.id)
            {
                if (!starsEarned.ContainsKey(i))
                {
                    starsEarned.Add(i, new List<int>());
                    if (staticMatch.DidPlayerWinMatch())
                        shouldCompleteSeries = true;
                }

                List<int> stars = staticMatch.CheckCompletedStars(matches[i]);

                Debug.Log("Match completed " + stars.Count + " stars");

                for (int k = 0; k < stars.Count; k++)
                {
                    Debug.Log("In this match you completed star #" + stars[k]);
                    if (!starsEarned[i].Contains(stars[k]))
                    {
                        Debug.Log("Added Star #" + stars[k]);
                        starsEarned[i].Add(stars[k]);
                    }
                }

                Debug.Log("This match now has " + starsEarned[i].Count + " stars");

                var oldIndex = nextMatchIndex;

                nextMatchIndex = Mathf.Max(nextMatchIndex, Math.Min(i + 1, matches.Length));

                Debug.Log("Set next match to  " + nextMatchIndex);

                return oldIndex != nextMatchIndex;
            }
        }

        return shouldCompleteSeries;
    }

    /// <summary>
    /// When the match has stars, it returns the stored list itself, so changes to it alter saved
    /// progress; otherwise it returns a new empty list.
    /// </summary>
    internal List<int> GetStars(SCMatchData m)
    {
        int index = -1;
        for (int i = 0; i < GetSeries().matchesData.Length; i++)
        {
            if (GetSeries().matchesData[i].id == m.id)
            {
                index = i;
                break;
            }
        }

        if(index != -1 && starsEarned.ContainsKey(index))
        {
            return starsEarned[index];
        }

        return new List<int>();
    }

    internal SCMatchData FindMatchDataByMatch(SCMatch currentStaticMatch)
    {
        var matches = GetSeries().GetMatches();

        for (int i = 0; i < matches.Length; i++)
        {
            if (matches[i].id == currentStaticMatch.id)
            {
                return GetSeries().GetMatches()[i];
            }
        }

        return null;
    }
}
