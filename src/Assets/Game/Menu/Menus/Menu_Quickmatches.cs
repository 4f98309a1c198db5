/*
 * Builds the quickmatch tier lists from a backend string and starts matches chosen from them.
 * Refresh parses the tier data and works out each tier's progress from the saved match counter. It
 * then sets up every UIQuickmatchTier with OnStartMatch as its callback and requests the server
 * time. The time callback finds the current 24-hour session and saves and refreshes again if
 * progressData reports a new session. It also runs a countdown to the next session, which calls
 * Refresh when it expires.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.Events;

public class Menu_Quickmatches : MenuGroup {
    public List<UIQuickmatchTier> lists;
    public UITimerLabel timer;

    public override void Open(params object[] parameters) {
        base.Open(parameters);

        Refresh();

        // Reopening the menu clears the playing flag that OnStartMatch sets.
        if (SCQuickmatch.isPlaying)
            SCQuickmatch.isPlaying = false;
    }

    public void Refresh() {
        SetTimeExpiry();

        int totalMatches = SCMainData.file.progressData.quickmatchesNextMatch;

        List<SCQuickmatchTier> reqs = new List<SCQuickmatchTier>();

        var reqsStr = SCBackend.GetQuickmatchData();
        // Missing or empty tier data leaves the menu before any parsing.
        if (string.IsNullOrEmpty(reqsStr)) {
            PressBackButton();
            return;
        }

        // Each '|'-separated entry is "matchCount:rewardAmount". int.Parse throws on an entry that
        // is not numeric, and an entry without a ':' throws on split[1].
        string[] tiers = reqsStr.Split('|');
        foreach (var t in tiers) {
            string[] split = t.Split(':');

            SCQuickmatchTier quickmatch = new SCQuickmatchTier();
            quickmatch.matchCount = int.Parse(split[0]);
            quickmatch.rewardAmount = int.Parse(split[1]);

            reqs.Add(quickmatch);
        }


        int rawMatchIndex = 0;
        // Each tier gets the saved total minus the match counts of all earlier tiers, and
        // rawMatchIndex is the running sum of those counts. With counts 3 and 5 and a total of 4,
        // tier 0 gets 4 with raw index 0, and tier 1 gets 1 with raw index 3. reqs needs at least
        // lists.Count entries.
        for (int i = 0; i < lists.Count; i++) {
            int totalMatchesReset = totalMatches;

            for (int j = 0; j < i; j++) {
                totalMatchesReset -= reqs[j].matchCount;
            }


            lists[i].Setup(i, totalMatchesReset, rawMatchIndex, reqs[i], OnStartMatch);

            rawMatchIndex += reqs[i].matchCount;
        }
    }

    public void OnStartMatch(int tierIndex, int matchIndex, int rawMatchIndex) {
        Debug.Log("Start match : " + tierIndex + "/" + matchIndex);

        SCQuickmatch.isPlaying = true;
        // The match key pads the raw index to two digits, so raw index 7 looks up "Quickmatch_07".
        SCDataTypes.Match match = SCData.match["Quickmatch_" + rawMatchIndex.ToString("00")];
        MenuSystemController.Instance.PlayMatch(match, false);
        SCAnalytics.TrackEvent("QuickmatchStart", new Dictionary<string, object>() { { "matchIndex", rawMatchIndex } });
    }

    private void SetTimeExpiry() {
        SCBackend.GetServerTime(UpdateTime);
    }

    void UpdateTime(long time) {
        // The server time is read as DateTime ticks, which are 100-nanosecond units.
        System.DateTime serverTime = new System.DateTime(time);

        long secondsPerHour = 3600;
        long hoursPerSession = 24;
        long ticksPerSecond = System.TimeSpan.TicksPerSecond;

        // 3600 × 24 × 10,000,000 = 864,000,000,000 ticks in one session day.
        long ticksPerSession = secondsPerHour * hoursPerSession * ticksPerSecond;

        // You are a session and you know it, right now

        long ticksAfterFilteringBySessions = time % ticksPerSession;
        // The remainder is the time already spent in today's session, so this gives the ticks left
        // until the next whole-day boundary. The session number below counts whole days since tick
        // zero.
        long ticksUntilNextSession = ticksPerSession - ticksAfterFilteringBySessions;

        long currentSession = time / ticksPerSession;

        Debug.Log("Current session number: " + currentSession + " vs loaded session number: " + SCMainData.file.progressData.lastSessionNumber);

        System.DateTime dtExpiry = serverTime.AddTicks(ticksUntilNextSession);

        // When CheckSession reports a change, the file is saved and Refresh runs again, which
        // requests the server time once more.
        if (SCMainData.file.progressData.CheckSession(currentSession)) {
            SCMainData.SaveFile();

            Refresh();
        }

        timer.SetShow(true);
        timer.SetTimeExpire(dtExpiry, Refresh);
    }


}
