/*
 * Turns match and series definitions into game objects: JSON text becomes an SCSeries of
 * SCMatchData entries, and an SCMatchData becomes a playable SCMatch with two participants and one
 * inning. SetupMatch is the common path, and both GetMatchFromSheet and DebugSetupMatch feed into
 * it. GetMatchFromSheet can supply a team for the player, while DebugSetupMatch supplies both
 * teams. SetupMatch chooses the player's team and supplies or generates the opponent. It orders
 * the participants so the batting side comes first, then sets the match's title, target and balls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Networking;

public class DownloadMatchData
{
    public static SCSeries DownloadFromResources(string filePath)
    {
        Debug.LogWarning("Now Loading Testing Season");
        // Resources.Load resolves filePath relative to a Resources folder, without a file
        // extension. A missing asset makes this method return null instead of a series.
        TextAsset textAsset = Resources.Load<TextAsset>(filePath);
        if (textAsset != null)
        {
            Debug.LogWarning("Read data, now parsing");
            SCSeries returnseries = ReadSeriesFromJSON(textAsset.text);
            Debug.LogWarning("Parsed, contains " + returnseries.GetMatches().Length + " matches");
            return returnseries;
        }
        return null;
    }

    public static SCSeries ReadSeriesFromJSON(string data)
    {
        var series = new SCSeries();

        Debug.Log("Start downloading JSON data");

        var N = JSON.Parse(data);
        var matches = N["matches"];

        var seriesTitle = (string) N["name"];
        var version = N["version"].AsInt;
        var id = (string) N["ID"];
        var mapIndex = N["mapIndex"].AsInt;
        var reqLevel = N["reqRepLevel"].AsInt;

        series.seriesTitle = seriesTitle;
        series.version = version;
        series.id = id;
        series.mapIndex = mapIndex;
        series.reqLevel = reqLevel;

        // The array length follows the number of entries under "matches", and each entry is parsed
        // in order by GetMatchDataFromJSON.
        series.matchesData = new SCMatchData[matches.Count];

        for (int i = 0; i < matches.Count; i++)
        {
            series.matchesData[i] = GetMatchDataFromJSON(matches[i]);
        }

        return series;

    }


    internal static SCMatch GetMatchFromSheet(SCMatchData m, SCTeam overrideTeam = null)
    {
        Debug.Log("Match has overridePlayerTeam 2: " + m.overrideMyTeamID);
        // The given team replaces only the player's side; the opponent still comes from the match
        // data.
        return SetupMatch(m, overrideTeam);




    }

    public static SCMatchData GetMatchDataFromJSON(JSONNode ma)
    {
        var id = (string) ma["id"];
        var matchTitle = (string) ma["title"];
        var subtitle = (string) ma["subtitle"];
        var reqLevel = ma["reqRepLevel"].AsInt;
        var reqBatters = ma["reqBatters"].AsInt;
        var reqBowlers = ma["reqBowlers"].AsInt;
        var reqKeepers = ma["reqKeepers"].AsInt;
        var reqNationality = (string) ma["reqNationality"];
        var reqNationalityCount = ma["reqNationalityCount"].AsInt;
        var isPlayerBatting = ma["isPlayerBatting"].AsBool;
        var target = ma["target"].AsInt;
        var balls = ma["balls"].AsInt;
        var opponentTeam = (string) ma["opponentTeam"];
        var overrideMyTeam = (string) ma["overrideMyTeam"];

        // Enum.Parse is case-sensitive and throws when the text names no member. One bad
        // matchType, onlineType or rewardType therefore aborts parsing of the whole series.
        var matchType = (SCMatchData.eMatchType) Enum.Parse(typeof(SCMatchData.eMatchType), (string) ma["matchType"]);
        var onlineType = (SCMatchData.eOnlineType) Enum.Parse(typeof(SCMatchData.eOnlineType), (string) ma["onlineType"]);

        var rewards = new List<SCReward>();

        for (int i = 0; i < ma["rewards"].Count; i++)
        {
            var r = ma["rewards"][i];
            rewards.Add(new SCReward(
                (SCReward.eRewardType) Enum.Parse(typeof(SCReward.eRewardType), (string) r["rewardType"]),
                r["rewardValue"].AsInt,
                (string) r["rewardSubtype"]));
        }

        var costEnergy = ma["costEnergy"].AsInt;
        var rewardXP = ma["rewardXP"].AsInt;
        var rewardCash = ma["rewardCash"].AsInt;
        var rewardGold = ma["rewardGold"].AsInt;

        var match = new SCMatchData
        {
            //Match info
            id = id,
            matchTitle = matchTitle,
            subtitle = subtitle,
            reqLevel = reqLevel,
            reqBatters = reqBatters,
            reqBowlers = reqBowlers,
            reqKeepers = reqKeepers,

            reqNationality = reqNationality,
            reqNationalityCount = reqNationalityCount,
            isPlayerBatting = isPlayerBatting,
            target = target,
            balls = balls,
            opponentTeamID = opponentTeam,
            overrideMyTeamID = overrideMyTeam,

            //Settings
            matchType = matchType,
            onlineType = onlineType,

            //Rewards
            rewardXP = rewardXP,
            rewardCash = rewardCash,
            rewardGold = rewardGold,
            costEnergy = costEnergy
        };
        // The rewards parsed above are appended to the list GetRewards returns, once the object
        // exists.
        match.GetRewards().AddRange(rewards);

        return match;
    }


    //making a hard copy of the match data so that changes don't persist within the file
    public static SCMatchData MakeCopyOfMatchData(SCMatchData m)
    {
        // The round trip through JsonUtility keeps only the fields Unity can serialise. Anything
        // else comes back at its default value.
        return JsonUtility.FromJson<SCMatchData>(JsonUtility.ToJson(m));
    }


    public static SCMatch SetupMatch(SCMatchData matchData, SCTeam overrideMyTeam = null,
        SCTeam overrideOpponentTeamFromData = null)
    {
        var realTeam = SCData.team.Random();

        int oppOverall = matchData.opponentOverall;

        // The override is written into matchData.createdOpponentTeam, so the change stays on the
        // caller's data object.
        if (overrideOpponentTeamFromData != null)
        {
            Debug.Log("Get overrideOpponentTeamFromData: " + overrideOpponentTeamFromData.id);
            matchData.createdOpponentTeam = overrideOpponentTeamFromData;
        }

        SCTeam opponentTeam = matchData.GetOpponentTeam();

        // With no opponent from the data, one is generated. Colours, pattern and logo come from a
        // random real team, the name and subtitle come from the non-subtitle and subtitle name
        // pools, and the cricketer IDs are picked using opponentOverall. An empty name pool makes
        // Random.Range return 0, and the array index then throws.
        if (opponentTeam == null)
        {
            SCTeam ownTeam = SCData.team.Random();
            var namesNotSub = SCData.names.ToArray().Where((r) => !r.isSubtitle).ToArray();
            var namesSub = SCData.names.ToArray().Where((r) => r.isSubtitle).ToArray();

            var randTeamName = namesNotSub[UnityEngine.Random.Range(0, namesNotSub.Length)].id;
            var randTeamSubtitle = namesSub[UnityEngine.Random.Range(0, namesSub.Length)].id;
            var cricketersForOVR = MasterCricketerList.GetCricketersForTeamByOverall(oppOverall, 11, 5, 5, 1).Select(r => r.intID)
                .ToList();


            opponentTeam =
                new SCTeam(randTeamName, randTeamSubtitle, ownTeam.colors, ownTeam.pattern, ownTeam.logo,
                    cricketersForOVR);


            Debug.Log("Override opponent with dynamic team!");
        }

        // The player's team is chosen in this order: the explicit argument, then the team named by
        // overrideMyTeamID, then the saved squad's team.
        var myTeam = overrideMyTeam ?? (matchData.IsOverridingMyTeam()
            ? SCData.team[matchData.overrideMyTeamID]
            : SCMainData.file.mySquad.myTeam);

        Debug.Log(myTeam.GetName() + " vs " + opponentTeam.GetName());
        var participants = new List<SCMatchParticipant>();

        var me = new SCMatchParticipant(MPCenter.PlayerID, MPCenter.PlayerName, myTeam);
        var ai = new SCMatchParticipant(MPCenter.CPUID, "AI Player", opponentTeam);

        // The batting side goes first, because SetupInningValues below treats participants[0] as
        // batting and participants[1] as bowling.
        if (matchData.isPlayerBatting)
        {
            participants.Add(me);
            participants.Add(ai);
        }
        else
        {
            participants.Add(ai);
            participants.Add(me);
        }

        var newMatch = new SCMatch(matchData.id, participants, matchData.matchType);

        // The online type is always offline here, whatever matchData.onlineType holds. The third
        // participant is null, since only the coop path uses one.
        newMatch.SetupValuesAndTeams(matchData.GetMatchTitle(), matchData.subtitle, SCMatchData.eOnlineType.offline);
        newMatch.SetupInningValues(participants[0], participants[1], null, matchData.target, matchData.balls);

        // Uses the data's opponentOverall, not a value measured from the generated team.
        newMatch.SetOpponentOverall(matchData.opponentOverall);

        return newMatch;
    }

    public static SCMatch DebugSetupMatch(string matchID, int runsToWin, int ballsLeft, int opponentOverall,
        SCTeam opponentTeam, SCTeam myTeam, SCMatchData.eMatchType matchType, bool isPlayerBatting = true,
        string title = "", string subtitle = "")
    {
        // Builds throwaway match data and passes both teams as overrides. myTeam therefore takes
        // precedence over overrideMyTeamID, and opponentTeam is stored as the created opponent.
        // Both teams must be non-null because their ids are read.
        var md = new SCMatchData();
        md.id = matchID;
        md.matchTitle = title;
        md.subtitle = subtitle;
        md.isPlayerBatting = isPlayerBatting;
        md.target = runsToWin;
        md.balls = ballsLeft;
        md.opponentTeamID = opponentTeam.id;
        md.overrideMyTeamID = myTeam.id;
        md.matchType = matchType;
        md.opponentOverall = opponentOverall;

        return SetupMatch(md, myTeam, opponentTeam);
    }

    internal static SCSeries GetSeriesFromSheet(SCDataTypes.Series s)
    {
        // Fills the series' match list in place by looking up each ID in SCData.match, keeping the
        // order of matchIDs.
        s.matchesData = new SCMatchData[s.matchIDs.Length];

        for (int i = 0; i < s.matchIDs.Length; i++)
        {
            s.matchesData[i] = SCData.match[s.matchIDs[i]];
        }

        return s;
    }
}
