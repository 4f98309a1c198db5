/*
 * Static helpers that turn a tournament definition into saved progress and deal teams randomly
 * into groups. CreateNewTournament resolves each team ID, starts the tournament in the save data
 * and writes the save file at once. LoadTournament and GetTourament look up existing progress by
 * tournament ID. Both SplitTeamsIntoGroups overloads run the same dealing loop, one for plain
 * teams and one for tournament team records.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SCDataTypes;
using System.Linq;

public class TournamentLogic
{
    internal static TournamentMatchData currentMatch;
    internal static bool isPlaying;
    internal static TournamentProgressData progress;

    /// <summary>
    /// This doesn't currently create evenly balanced teams in each group.
    /// Some teams may have a different number of matches to others
    /// </summary>
    /// <returns></returns>
    public static List<List<SCTeam>> SplitTeamsIntoGroups(int groupCount, List<SCTeam> teams)
    {
        // Deals one randomly chosen remaining team to each group in turn until none are left.
        // Group sizes therefore differ by at most one, and earlier groups take the extras: 7 teams
        // into 3 groups gives 3, 2, 2. The input is copied first, so the caller's list keeps its
        // teams.
        List<List<SCTeam>> output = new List<List<SCTeam>>();

        for (int i = 0; i < groupCount; i++)
        {
            output.Add(new List<SCTeam>());
        }

        List<SCTeam> cloneTeams = new List<SCTeam>();
        cloneTeams.AddRange(teams);

        while (cloneTeams.Count > 0)
        {
            for (int i = 0; i < output.Count; i++)
            {
                int index = UnityEngine.Random.Range(0, cloneTeams.Count);
                SCTeam t = cloneTeams[index];
                output[i].Add(t);
                cloneTeams.Remove(t);

                // Stops mid-pass once the last team is placed, so later groups in that pass get
                // nothing more.
                if (cloneTeams.Count <= 0)
                {
                    break;
                }
            }
        }

        return output;
    }

    /// <summary>
    /// Uses the same dealing as the SCTeam overload; the existing records themselves are placed
    /// into groups.
    /// </summary>
    public static List<List<TournamentTeamData>> SplitTeamsIntoGroups(int groupCount, List<TournamentTeamData> teams)
    {
        List<List<TournamentTeamData>> output = new List<List<TournamentTeamData>>();

        for (int i = 0; i < groupCount; i++)
        {
            output.Add(new List<TournamentTeamData>());
        }

        List<TournamentTeamData> cloneTeams = new List<TournamentTeamData>();
        cloneTeams.AddRange(teams);

        while (cloneTeams.Count > 0)
        {
            for (int i = 0; i < output.Count; i++)
            {
                int index = UnityEngine.Random.Range(0, cloneTeams.Count);
                TournamentTeamData t = cloneTeams[index];
                output[i].Add(t);
                cloneTeams.Remove(t);

                if (cloneTeams.Count <= 0)
                {
                    break;
                }
            }
        }

        return output;
    }

    public static TournamentProgressData LoadTournament(SCTournamentData tournament)
    {
        // Returns the first saved tournament with the same setup ID, or null when there is none.
        return SCMainData.file.progressData.currentTournaments.Find(r => r.setup.id == tournament.id);
    }

    public static TournamentProgressData CreateNewTournament(SCTournamentData tournament, SCTeam myTeam)
    {
        SCTournamentData actualTournament = tournament;
        List<SCTeam> teams = new List<SCTeam>();

        for (int i = 0; i < actualTournament.teams.Length; i++)
        {
            // Each ID must exist in SCData.team.
            teams.Add(SCData.team[actualTournament.teams[i]]);
        }

        var outputData = SCMainData.file.progressData.StartTournament(actualTournament, teams, myTeam);
        // Saves straight away, so the new tournament persists before any match is played.
        SCMainData.SaveFile();
        return outputData;
    }

    internal static TournamentProgressData GetTourament(SCTournamentData tournament)
    {
        TournamentProgressData tournamentProgress = null;
        if(SCMainData.file.progressData.currentTournaments.Find(r => r.setup.id == tournament.id) != null)
        {
            tournamentProgress = LoadTournament(tournament);
        }

        return tournamentProgress;
    }
}
