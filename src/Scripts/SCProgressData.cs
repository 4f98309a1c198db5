/*
 * Holds a player's saved progress: tournaments in play and finished, trophy points, the tutorial
 * stage, per-series match and star progress, unlocked and completed series, quickmatch session
 * counters, team shards and pack slots. Series progress lives in currentSeriesProgress as
 * SCSeriesProgress entries keyed by series id, and most series queries look an entry up there. The
 * lock rules combine the player level, total stars across those entries and whether a prerequisite
 * series entry is complete. SetSeriesMatchComplete drives a win into the series entry, records
 * series completion and moves lastPlayedSeries. Quickmatch counters last until CheckSession sees a
 * new session number and resets them.
 */
using System.Collections.Generic;
using System.Linq;
using SCDataTypes;

[System.Serializable]
public class SCProgressData
{
    /// <summary>
    /// Tournaments move from this list to finishedTournaments in FinishTournament, matched by their
    /// setup.
    /// </summary>
    public List<TournamentProgressData> currentTournaments = new List<TournamentProgressData>();
    public List<TournamentProgressData> finishedTournaments = new List<TournamentProgressData>();
    public SCTrophiesProgressData trophiesProgress = new SCTrophiesProgressData();

    public TutorialProgress tutorialProgress;

    //Quickmatches
    public List<SCMatchData> randomisedMatches;
    public List<string> seriesComplete;

    public List<SCSeriesProgress> currentSeriesProgress;
    public List<string> unlockedList;

    /// <summary>
    /// An index into currentSeriesProgress, not a series id; GetLastPlayedSeries reads it directly.
    /// </summary>
    public int lastPlayedSeries;
    public bool isLastPlayedSeries;

    /// <summary>
    /// Counts quickmatches completed in the current session; 0 means none yet, and
    /// ResetQuickmatches zeroes it.
    /// </summary>
    public int quickmatchesNextMatch;
    public long lastSessionNumber;
    /// <summary>
    /// The lowest reward tier still claimable this session; ClaimReward sets it one past the tier
    /// just claimed.
    /// </summary>
    public int quickmatchesLastReward;

    public SCTeamShardProgressData teamShardProgress;
    public SCPackSlotProgressData packSlots;

    public SCProgressData()
    {
        randomisedMatches = new List<SCMatchData>();
        seriesComplete = new List<string>();
        currentSeriesProgress = new List<SCSeriesProgress>();

        unlockedList = new List<string>();

        trophiesProgress = new SCTrophiesProgressData();

        teamShardProgress = new SCTeamShardProgressData();

        packSlots = new SCPackSlotProgressData();
    }

    /// <summary>
    /// Appends a fresh entry for the series, reports the start to analytics and returns the
    /// appended entry.
    /// </summary>
    public SCSeriesProgress StartSeries(SCSeries s)
    {
        currentSeriesProgress.Add(new SCSeriesProgress(s));

        SCAnalytics.TrackEvent("SeriesStart", new Dictionary<string, object>() { { "series", s.id } });

        return currentSeriesProgress[currentSeriesProgress.Count - 1];
    }

    /// <summary>
    /// Clears series progress, the completed list and the last-played pointer; unlockedList and the
    /// quickmatch counters are kept.
    /// </summary>
    internal void DeleteSeriesProgress()
    {
        currentSeriesProgress = new List<SCSeriesProgress>();
        seriesComplete = new List<string>();
        lastPlayedSeries = 0;
        isLastPlayedSeries = false;
    }

    public void CompleteSeries(SCSeries series)
    {
        seriesComplete.Add(series.id);

        SCAnalytics.TrackEvent("SeriesComplete", new Dictionary<string, object>() { { "series", series.id } });
    }

    /// <summary>
    /// Returns 0 for a series with no progress entry.
    /// </summary>
    public int GetStarsFromSeries(SCSeries series)
    {
        SCSeriesProgress p = currentSeriesProgress.Find(r => r.id == series.id);

        if (p == null)
            return 0;

        return p.GetStarsEarned();
    }

    internal int GetTotalStarsEarned()
    {
        int count = 0;

        foreach (SCSeriesProgress p in currentSeriesProgress)
        {
            count += p.GetStarsEarned();
        }

        return count;
    }

    public bool HasStartedSeries(SCSeries series)
    {
        return currentSeriesProgress.Find(r => r.GetSeries().id == series.id) != null;
    }

    /// <summary>
    /// True when some series in SCData.series has its star requirement met but is not yet in
    /// unlockedList. It checks through SCMainData.file.progressData, not necessarily this instance.
    /// </summary>
    public bool IsSeriesWaitingForUnlock()
    {
        foreach (SCSeries s in SCData.series)
        {
            if (SCMainData.file.progressData.CanPlaySeriesStars(s) && !SCMainData.file.progressData.HasUnlockedSeries(s))
            {
                return true;
            }
        }

        return false;
    }

    public bool HasUnlockedSeries(SCSeries series)
    {
        return unlockedList.Contains(series.id);
    }

    public void UnlockSeries(SCSeries series)
    {
        unlockedList.Add(series.id);
    }

    /// <summary>
    /// True when any started series is complete but its prize flag is not set.
    /// </summary>
    public bool WaitingToClaimSeriesPrize()
    {
        foreach (SCSeriesProgress p in currentSeriesProgress)
        {
            if (p.IsSeriesComplete() && !p.IsPrizeClaimed())
                return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the first started series whose match list contains the match id, or null.
    /// </summary>
    internal SCSeriesProgress GetSeriesFromMatch(SCMatch staticMatch)
    {
        foreach (SCSeriesProgress s in currentSeriesProgress)
        {
            if (s.GetSeries().GetMatches().Count(r => r.id == staticMatch.id) > 0)
            {
                return s;
            }
        }

        return null;
    }

    /// <summary>
    /// Advances only when step equals the current stage, so repeated or out-of-order calls do
    /// nothing. The chain is Start, FirstMatch, GetFirstPack, Complete, and no case here moves into
    /// or out of SelectCity or SelectName.
    /// </summary>
    internal void FinishedTutorialStep(TutorialProgress step)
    {
        if (tutorialProgress == step)
        {
            SCAnalytics.TrackEvent("FinishTutorialStep", new Dictionary<string, object>() { { "step", step.ToString() } });
            switch (step)
            {
                case TutorialProgress.Start:
                    tutorialProgress = TutorialProgress.FirstMatch;
                    break;
                case TutorialProgress.FirstMatch:
                    tutorialProgress = TutorialProgress.GetFirstPack;
                    break;
                case TutorialProgress.GetFirstPack:
                    tutorialProgress = TutorialProgress.Complete;
                    break;
            }
        }
    }

    public bool HasCompletedSeries(SCSeries series)
    {
        return seriesComplete.Contains(series.id);
    }

    /// <summary>
    /// Stages compare by their numeric values, which HasNotCompletedTutorial relies on.
    /// </summary>
    public enum TutorialProgress
    {
        Start = 0,
        FirstMatch = 5,
        SelectCity = 10,
        SelectName = 15,
        GetFirstPack = 20,
        Complete = 1000
    }

    /// <summary>
    /// Returns null when nothing is started; otherwise it indexes by lastPlayedSeries.
    /// </summary>
    public SCSeriesProgress GetLastPlayedSeries()
    {
        if (currentSeriesProgress.Count <= 0)
            return null;

        return currentSeriesProgress[lastPlayedSeries];
    }

    public SCSeriesProgress GetCurrentOrLatestSeries()
    {
        SCSeriesProgress p = GetLastPlayedSeries();

        if (p != null)
            return p;

        return GetCurrentSeries();
    }

    /// <summary>
    /// Picks the started series with the lowest fraction of stars earned, so 2 of 12 (0.17) wins
    /// over 9 of 12 (0.75). With nothing started, it starts the first series in SCData.series that
    /// is not completed and passes CanPlaySeries for the current level and stars; First throws if
    /// no series qualifies.
    /// </summary>
    public SCSeriesProgress GetCurrentSeries()
    {
        var ordered = currentSeriesProgress.OrderBy(a => a.CompletionPercentStars()).ToArray();

        if (ordered.Length > 0)
            return ordered[0];

        int level = SCMainData.file.userData.Get(SCUserData.CurrencyType.Level);
        int stars = GetTotalStarsEarned();

        SCDataTypes.Series s = SCData.series.ToArray().First(r => !HasCompletedSeries(r) && CanPlaySeries(r, level, stars));

        return StartSeries(s);
    }

    public SCSeriesProgress GetSeriesProgress(SCSeries series)
    {
        return GetSeriesProgress(series.id);
    }

    public SCSeriesProgress GetSeriesProgress(string seriesID)
    {
        return currentSeriesProgress.Find(r => r.id == seriesID);
    }

    /// <summary>
    /// Compares numerically and includes equality: at FirstMatch (5), asking with SelectName (15)
    /// returns true, and it still returns true at SelectName itself.
    /// </summary>
    internal bool HasNotCompletedTutorial(TutorialProgress selectName)
    {
        return tutorialProgress <= selectName;
    }

    /// <summary>
    /// Returns what SCSeriesProgress.SetMatchComplete returns, which is true when the win moved the
    /// next-match index. Series completion is checked before and after, so CompleteSeries fires
    /// only on the transition and not on replays of a finished series.
    /// </summary>
    internal bool SetSeriesMatchComplete(SCSeriesProgress scp, SCMatch staticMatch)
    {
        var previousSeriesComplete = scp.IsSeriesComplete();

        // On completion, the last-played pointer moves to the series GetCurrentSeries picks, which
        // is the lowest star completion among started entries. Any other outcome, including a
        // loss, points it at scp and sets isLastPlayedSeries.
        bool result = scp.SetMatchComplete(staticMatch);

        //Update last series played
        if (!previousSeriesComplete && result && scp.IsSeriesComplete())
        {
            CompleteSeries(scp.GetSeries());

            lastPlayedSeries = 0;
            isLastPlayedSeries = false;

            var newest = GetCurrentSeries();

            //Find this series progress and set last played to there
            lastPlayedSeries = currentSeriesProgress.IndexOf(newest);
        }
        else
        {
            //Set to this series match progress
            lastPlayedSeries = currentSeriesProgress.IndexOf(scp);
            isLastPlayedSeries = true;
        }

        return result;
    }

    /// <summary>
    /// A series is playable only when its prerequisite rule holds, the level reaches reqLevel and
    /// the star count reaches reqStarsSpecial.
    /// </summary>
    internal bool CanPlaySeries(SCSeries s, int playerLevel, int stars)
    {
        if (!HasCompletedSeriesRequirement(s))
            return false;

        return CanPlaySeriesLevel(s, playerLevel) && CanPlaySeriesStars(s, stars);
    }

    internal bool CanPlaySeriesStars(SCSeries s)
    {
        return GetTotalStarsEarned() >= s.reqStarsSpecial;
    }

    internal bool CanPlaySeriesStars(SCSeries s, int stars)
    {
        return stars >= s.reqStarsSpecial;
    }

    internal bool CanPlaySeriesLevel(SCSeries s, int playerLevel)
    {
        return playerLevel >= s.reqLevel;
    }

    /// <summary>
    /// True when the prerequisite series has a progress entry that is not complete and s has no
    /// entry of its own. These are the only cases where HasCompletedSeriesRequirement fails while p
    /// is present.
    /// </summary>
    public bool IsPreviousSeriesInProgress(SCSeries s)
    {
        SCSeriesProgress p = GetSeriesProgress(s.reqSeriesComplete);

        if (p == null)
            return false;

        return !HasCompletedSeriesRequirement(s) && !p.IsSeriesComplete();
    }

    /// <summary>
    /// Finds the first series in the list whose prerequisite is s and reports whether that series
    /// is completed; returns false when no series follows s.
    /// </summary>
    public bool HasCompletedNextSeries(SCSeries s, List<SCSeries> seriesList)
    {
        for (int i = 0; i < seriesList.Count; i++)
        {
            if (seriesList[i].GetRequiredSeriesToComplete() == s)
            {
                return HasCompletedSeries(seriesList[i]);
            }
        }

        return false;
    }

    /// <summary>
    /// Visibility needs showAtLevel reached, the prerequisite rule met and no prerequisite still in
    /// progress.
    /// </summary>
    internal bool CanShowSeriesInMap(SCSeries s, List<SCSeries> seriesList, int playerLevel)
    {
        if (playerLevel >= s.showAtLevel && HasCompletedSeriesRequirement(s) && !IsPreviousSeriesInProgress(s))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Passes when there is no prerequisite, when s already has a progress entry, or when the
    /// prerequisite's entry exists and is complete.
    /// </summary>
    public bool HasCompletedSeriesRequirement(SCSeries s)
    {
        if (!string.IsNullOrEmpty(s.reqSeriesComplete))
        {
            if (GetSeriesProgress(s) == null)
            {
                SCSeriesProgress p = GetSeriesProgress(s.reqSeriesComplete);

                if (p == null || !p.IsSeriesComplete())
                {
                    return false;
                }
            }
        }

        return true;
    }

    internal void CompleteQuickMatch()
    {
        quickmatchesNextMatch++;
    }

    /// <summary>
    /// With quickmatchesLastReward at 2, a complete tier 2 or 3 can be claimed but tier 1 cannot;
    /// after ClaimReward(2) it becomes 3 and tier 2 is closed.
    /// </summary>
    public bool CanClaimReward(int tier, bool isTierComplete)
    {
        return isTierComplete && quickmatchesLastReward <= tier;
    }

    public void ClaimReward(int tier)
    {
        quickmatchesLastReward = tier + 1;
    }

    internal bool HasntStartedQuickmatches()
    {
        return quickmatchesNextMatch == 0;
    }

    /// <summary>
    /// Returns true and resets the counters when the session number differs from the stored one; an
    /// unchanged number leaves everything as is.
    /// </summary>
    internal bool CheckSession(long sessionNumber)
    {
        if (sessionNumber != lastSessionNumber)
        {
            ResetQuickmatches(sessionNumber);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Analytics is sent before the reset so it reports the finishing session's counts and session
    /// number.
    /// </summary>
    private void ResetQuickmatches(long newSessionNumber)
    {
        //Record analytics
        SCAnalytics.TrackEvent("QuickmatchReset", new Dictionary<string, object>() { { "matchesComplete", (quickmatchesNextMatch - 1) },
                { "quickmatchesLastReward", quickmatchesLastReward }, {"sessionNumber", lastSessionNumber } });

        quickmatchesLastReward = 0;
        quickmatchesNextMatch = 0;
        lastSessionNumber = newSessionNumber;
    }

    internal TournamentProgressData StartTournament(SCTournamentData currentTournamentData, List<SCTeam> teams, SCTeam myTeam)
    {
        TournamentProgressData progress = new TournamentProgressData();

        progress.SetupNewProgress(currentTournamentData, teams, myTeam);

        currentTournaments.Add(progress);

        return progress;
    }

    /// <summary>
    /// Finds the tournament whose next match equals this one and ignores the call when there is
    /// none.
    /// </summary>
    internal void CompleteTournamentMatch(TournamentMatchData match, SCMatch actualMatch)
    {
        TournamentProgressData progress = currentTournaments.Find(r => r.GetNextMatch() == match);

        if (progress != null)
            progress.CompleteMatch(match, actualMatch);
    }

    /// <summary>
    /// Moves the tournament with the same setup from currentTournaments to finishedTournaments.
    /// </summary>
    internal void FinishTournament(TournamentProgressData progressData)
    {
        TournamentProgressData progress = currentTournaments.Find(r => r.setup == progressData.setup);

        finishedTournaments.Add(progress);

        currentTournaments.Remove(progress);
    }
}
