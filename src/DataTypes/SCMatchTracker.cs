/*
 * Records the outcome of a finished match: it logs analytics, works out the XP earned and credits
 * it to the user. It then lets the squad update the cricketers who played, marks the first-match
 * tutorial step done and saves. The results stay in static fields until the next match completes,
 * so screens can read them through GetXPEarnedInMatch and matchStats.
 */
using System.Collections.Generic;
using UnityEngine;

public class SCMatchTracker
{

    public static SCMatch currentStaticMatch = null;

    /// <summary>
    /// Only the XP entry is reset and added to per match; the other currencies are left as they
    /// are.
    /// </summary>
    public static Dictionary<SCUserData.CurrencyType, int> earnedCurrency = new Dictionary<SCUserData.CurrencyType, int>()
    {
        { SCUserData.CurrencyType.CR, 0 },
        { SCUserData.CurrencyType.MR, 0 },
        { SCUserData.CurrencyType.GD, 0 },
        { SCUserData.CurrencyType.XP, 0 },
        { SCUserData.CurrencyType.Level, 0 }
    };

    public static Dictionary<string, int> matchStats = new Dictionary<string, int>();

    internal static void MatchComplete(SCMatch matchData)
    {
        currentStaticMatch = matchData;

        SCAnalytics.TrackEvent("MatchComplete", new Dictionary<string, object>() {
            { "id", matchData.id },
            { "didWin", matchData.DidPlayerWinMatch() },
            { "runsToWin", matchData.runsToWin() },
            { "ballsLeft", matchData.ballsLeft() },
            { "overall", matchData.GetBattingTeam().GetOvr() }
        });

        // A fresh dictionary per match keeps AddStat from hitting a duplicate key left from the
        // previous match.
        matchStats = new Dictionary<string, int>();
        earnedCurrency[SCUserData.CurrencyType.XP] = 0;

        // One XP per unit, so a win earns 60 XP and a loss 10.
        AddStat("Result", 1, matchData.DidPlayerWinMatch() ? 60 : 10);

        SCMainData.file.userData.AddCurrency(SCUserData.CurrencyType.XP, earnedCurrency[SCUserData.CurrencyType.XP]);

        SCMainData.file.mySquad.MatchComplete(matchData);

        SCMainData.file.progressData.FinishedTutorialStep(SCProgressData.TutorialProgress.FirstMatch);

        SCMainData.SaveFile();
    }

    /// <summary>
    /// Adds valuePerStat times statCount to the XP tally and records statCount, not the product,
    /// under the stat name. Zero or negative products are skipped. Dictionary.Add throws if the
    /// same name is added twice in one match.
    /// </summary>
    private static void AddStat(string statname, int valuePerStat, int statCount)
    {
        int statamount = valuePerStat * statCount;
        if (statamount > 0)
        {
            earnedCurrency[SCUserData.CurrencyType.XP] += statamount;
            matchStats.Add(statname, statCount);
        }
    }

    public static int GetXPEarnedInMatch()
    {
        return earnedCurrency[SCUserData.CurrencyType.XP];
    }
}
