/*
 * Holds the saved state of one tournament and moves it through its rounds. SetupNewProgress deals
 * the teams into groups and builds each group's round-robin fixtures. CompleteMatch records either
 * the player's real result or a simulated one, and SimulateAllCurrentGroups fills in every other
 * unplayed match. GroupProgressToNext sorts each group by points, keeps its top teamsAdvance
 * teams, splits them into new groups, each playing a single match between every pair of its teams,
 * and archives the finished round until one team remains. Standings are never stored:
 * TournamentTeamStats recounts them from match results whenever needed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SCDataTypes;

[Serializable]
public class TournamentMatchData
{
    public TournamentTeamData teamA;
    public TournamentTeamData teamB;
    /// <summary>
    /// Unplayed matches count toward no win, loss or tie.
    /// </summary>
    public TournamentMatchWinner result = TournamentMatchWinner.NotPlayed;

    internal TournamentTeamData GetWinner()
    {
        // Any result other than TeamA returns teamB, including Tie and NotPlayed.
        if (result == TournamentMatchWinner.TeamA)
        {
            return teamA;
        }else
        {
            return teamB;
        }
    }
}

[Serializable]
public class TournamentTeamData
{
    public SCTeam team;
    public int runs = 0;
    public int wickets = 0;

    public bool IsTeam(SCTeam other)
    {
        // Compares by team ID, so two separate records of the same team match.
        return other.id.Equals(team.id);
    }

    internal bool IsTeam(TournamentTeamData team)
    {
        return IsTeam(team.team);
    }
}

[Serializable]
public class TournamentProgressData
{
    public SCTournamentData setup;

    /// <summary>
    /// One entry per finished round, oldest first; any entry means the knockout rounds have begun.
    /// </summary>
    public List<List<TournamentGroupData>> previousGroups = new List<List<TournamentGroupData>>();
    /// <summary>
    /// Keeps the first group stage, while currentGroups is replaced each round; SetupNewProgress
    /// points both at the same list.
    /// </summary>
    public List<TournamentGroupData> groups;
    public List<TournamentGroupData> currentGroups;

    public SCTeam playerTeam;
    /// <summary>
    /// Position in the player's current group's match list, shared by all matches in that group and
    /// reset to 0 at each new round.
    /// </summary>
    public int currentMatchIndex = 0;

    internal void SetupNewProgress(SCTournamentData currentTournamentData, List<SCTeam> teams, SCTeam playerTeam)
    {
        this.setup = currentTournamentData;
        // For example, 8 teams, groupCount 2 and one match against each team give two groups of 4
        // with 6 matches each.
        List<List<SCTeam>> teamsbyGroup = TournamentLogic.SplitTeamsIntoGroups(setup.groupCount, teams);

        groups = new List<TournamentGroupData>();
        for (int i = 0; i < setup.groupCount; i++)
        {
            TournamentGroupData g = new TournamentGroupData();
            g.PopulateMatchesAndTeams(teamsbyGroup[i], setup.groupMatchesAgainstEachTeam, setup.groupWinnerCount);
            groups.Add(g);
        }
        this.playerTeam = playerTeam;

        currentGroups = groups;
    }

    internal List<TournamentGroupData> GetCurrentGroups()
    {
        return currentGroups;
    }

    /// <summary>
    /// Called after a match with the result has finished
    /// </summary>
    /// <param name="matchData"></param>
    internal void CompleteMatch(TournamentMatchData matchData, SCMatch actualMatch)
    {
        // The simulated result is the default and is replaced below when a real match is supplied.
        matchData.result = (SCAutoplayGameControl.SimulateMatch(matchData.teamA.team.GetOvr(), matchData.teamB.team.GetOvr()) ? TournamentMatchWinner.TeamA : TournamentMatchWinner.TeamB);

        if (actualMatch != null)
        {
            bool teamABowling = false;
            // teamA counts as bowling whenever it is not the batting team.
            if (!matchData.teamA.IsTeam(actualMatch.GetBattingTeam()))
            {
                teamABowling = true;
            }
            // The batting/bowling outcome is mapped onto teamA/teamB. For example, teamA batting
            // with BowlingTeamWon gives TeamB, and any other match result gives Tie.
            matchData.result = (actualMatch.matchResult == SCMatchData.SCMatchResult.BattingTeamWon ? (teamABowling == false ? TournamentMatchWinner.TeamA : TournamentMatchWinner.TeamB) :
                actualMatch.matchResult == SCMatchData.SCMatchResult.BowlingTeamWon ? (teamABowling ? TournamentMatchWinner.TeamA : TournamentMatchWinner.TeamB) : TournamentMatchWinner.Tie); 
        }

        // Only the player's next match moves the index; simulated matches leave it alone.
        if (matchData == GetNextMatch())
            currentMatchIndex++;

        // The group is found by the match reference itself.
        TournamentGroupData g = GetMyGroup(matchData);
        SortGroupByPoints(g);
    }

    private void SortGroupByPoints(TournamentGroupData group)
    {
        // Sorts by points, highest first, recomputing both teams' stats for each comparison.
        // List.Sort is not stable, so teams level on points may swap places.
        group.teams.Sort(delegate (TournamentTeamData a, TournamentTeamData b) {
            var statsA = new TournamentTeamStats(a, group, this);
            var statsB = new TournamentTeamStats(b, group, this);

            //Order by highest to lowest points
            return statsB.points.CompareTo(statsA.points);
        });
    }

    public bool SimulateAllCurrentGroups()
    {
        bool simulatedAny = false;
        // If the player has no next match, this is null and every unplayed match in the round is
        // simulated.
        TournamentMatchData playMatch = GetNextMatch();
        foreach (var g in GetCurrentGroups())
        {
            foreach (var match in g.matches)
            {
                if (playMatch != match)
                    if (match.result == TournamentMatchWinner.NotPlayed)
                    {
                        CompleteMatch(match, null);
                        simulatedAny = true;
                    }
            }
        }
        // Returns false when every other match in the round already had a result.
        return simulatedAny;
    }

    internal bool IsKnockoutStages()
    {
        return previousGroups.Count > 0;
    }

    internal TournamentMatchData GetNextMatch()
    {
        // Returns null when the player's team is in no current group or the index has passed the
        // last match. The match at the index may be between two other teams, which IsMyMatchNext
        // checks.
        TournamentGroupData g = GetMyGroup();
        if (g != null)
        {
            if (g.matches.Count > currentMatchIndex)
                return g.matches[currentMatchIndex];
        }
        return null;
    }

    /// <summary>
    /// Check if the next match is the match the player team is playing
    /// </summary>
    /// <returns></returns>
    internal bool IsMyMatchNext()
    {
        TournamentMatchData m = GetNextMatch();
        return m != null && (m.teamA.IsTeam(playerTeam) || m.teamB.IsTeam(playerTeam));
    }

    internal TournamentTeamStats GetTeamStats(TournamentGroupData group, TournamentTeamData team)
    {
        return new TournamentTeamStats(team, group, this);
    }

    public TournamentGroupData GetMyGroup()
    {
        return GetMyGroup(playerTeam);
    }

    internal TournamentGroupData GetMyGroup(SCTeam team)
    {
        // Returns the first current group holding a team with the same ID, or null.
        return GetCurrentGroups().Find(r => r.teams.Exists(s => s.IsTeam(team)));
    }

    private TournamentGroupData GetMyGroup(TournamentMatchData matchData)
    {
        return GetCurrentGroups().Find(r => r.matches.Exists(s => s.Equals(matchData)));
    }

    internal bool IsTournamentComplete()
    {
        // GroupProgressToNext creates this single-group, single-team state when one winner
        // remains.
        return GetCurrentGroups().Count == 1 && GetCurrentGroups()[0].teams.Count == 1;
    }

    /// <summary>
    /// Get the group, then find the match played before the currentMatchIndex.
    /// i.e. if currentMatchIndex = 0, return matches[0] because index -1 does not exist
    /// </summary>
    /// <returns></returns>
    internal TournamentMatchData GetPreviousMatch(TournamentGroupData group)
    {
        if (currentMatchIndex > 0)
        {
            if (group.matches.Count > currentMatchIndex - 1)
                return group.matches[currentMatchIndex - 1];
        } else
        {
            if (group.matches.Count > currentMatchIndex)
                return group.matches[currentMatchIndex];
        }
        // Also returns null when the group has fewer matches than the index needs.
        return null;
    }

    public void GroupProgressToNext()
    {
        List<TournamentTeamData> allWinners = new List<TournamentTeamData>();
        List<TournamentGroupData> oldGroups = GetCurrentGroups();

        bool outputtingWinners = false;

        //Get all teams winners from all groups
        for (int i = 0; i < oldGroups.Count; i++)
        {
            // Sorting first makes the first teamsAdvance entries the top teams; each group needs
            // at least that many teams.
            SortGroupByPoints(oldGroups[i]);

            //Teams progress from each group
            for (int j = 0; j < oldGroups[i].teamsAdvance; j++)
            {
                allWinners.Add(oldGroups[i].teams[j]);
            }
        }

        //Group stage completed
        if (allWinners.Count == 1)
        {
            // One winner left: it sits alone in a final group with no matches, which
            // IsTournamentComplete recognises.
            List<TournamentGroupData> newGroup = new List<TournamentGroupData>
            {
                new TournamentGroupData()
                {
                    teams = new List<TournamentTeamData>() { allWinners[0] }
                }
            };

            newGroup[0].PopulateMatches(0);

            currentGroups = newGroup;
            outputtingWinners = true;
        }
        else if (allWinners.Count > 1)
        {

            //Split winning teams into pairs of matches (Round of 16, 8, 4, 2, 1); an odd count leaves one group of three
            List<List<TournamentTeamData>> winningTeamsByGroup = TournamentLogic.SplitTeamsIntoGroups(allWinners.Count / 2, allWinners);

            List<TournamentGroupData> nextGroups = new List<TournamentGroupData>();
            for (int i = 0; i < winningTeamsByGroup.Count; i++)
            {
                TournamentGroupData g = new TournamentGroupData();
                g.PopulateMatchesAndTeams(winningTeamsByGroup[i], 1, 1);
                nextGroups.Add(g);
            }
            currentGroups = nextGroups;
            outputtingWinners = true;
        }

        // With no winners at all, the round, index and history stay unchanged.
        if (outputtingWinners)
        {
            currentMatchIndex = 0;
            previousGroups.Add(oldGroups);
        }
    }

    internal List<List<TournamentGroupData>> GetAllGroupsSoFar()
    {
        List<List<TournamentGroupData>> allGroups = new List<List<TournamentGroupData>>();
        // The result lists previous rounds oldest first, then the current round.
        allGroups.AddRange(previousGroups);
        allGroups.Add(GetCurrentGroups());

        return allGroups;
    }
}


[Serializable]
public class TournamentGroupData
{
    /// <summary>
    /// One team advances unless PopulateMatchesAndTeams sets another count.
    /// </summary>
    public int teamsAdvance = 1;
    public List<TournamentMatchData> matches;
    public List<TournamentTeamData> teams;

    public void PopulateMatchesAndTeams(List<SCTeam> scTeams, int matchesAgainstEachTeam, int teamsAdvance)
    {
        // This overload wraps each SCTeam in a fresh record with zero runs and wickets.
        teams = new List<TournamentTeamData>();        
        matches = new List<TournamentMatchData>();

        foreach (var t in scTeams)
        {
            TournamentTeamData td = new TournamentTeamData();
            td.team = t;
            teams.Add(td);
        }
        this.teamsAdvance = teamsAdvance;
        PopulateMatches(matchesAgainstEachTeam);
    }

    public void PopulateMatchesAndTeams(List<TournamentTeamData> teams, int matchesAgainstEachTeam, int teamsAdvance)
    {
        // The given list is used directly rather than copied.
        this.teams = teams;
        this.teamsAdvance = teamsAdvance;
        PopulateMatches(matchesAgainstEachTeam);
    }

    /// <summary>
    /// Builds every pairing once, repeated matchesAgainstEachTeam times. For teams A, B, C and a
    /// count of 1 the matches are A-B, A-C, B-C; n teams give n(n-1)/2 times the count.
    /// </summary>
    public void PopulateMatches(int matchesAgainstEachTeam)
    {
        matches = new List<TournamentMatchData>();

        //Teams whose matches have already been created
        List<TournamentTeamData> others = new List<TournamentTeamData>();

        //Round Robin matches to each team
        foreach (var otherTeam in teams)
        {
            foreach (var team in teams)
            {
                // Identity is by team ID, so a team never plays itself.
                if (!team.IsTeam(otherTeam))
                {
                    //If the team is not already in the matches list
                    if (others.Find(r => r.IsTeam(team)) == null)
                    {
                        for (int i = 0; i < matchesAgainstEachTeam; i++)
                        {
                            //Add a match
                            TournamentMatchData t = new TournamentMatchData();
                            t.teamA = otherTeam;
                            t.teamB = team;
                            matches.Add(t);
                        }
                    }
                }
            }

            others.Add(otherTeam);
        }
    }
}

[Serializable]
public class TournamentTeamStats
{
    public int wins;
    public int losses;
    public int ties;
    public int points;

    public TournamentTeamStats(TournamentTeamData team, TournamentGroupData group, TournamentProgressData progress)
    {
        // Only this group's matches involving the team are counted.
        List<TournamentMatchData> matches = group.matches.FindAll(r => r.teamA.IsTeam(team) || r.teamB.IsTeam(team));
        wins = 0;
        losses = 0;
        ties = 0;

        foreach (var m in matches)
        {
            // The team wins when the winning side is its own side.
            bool win = (m.result == TournamentMatchWinner.TeamA && m.teamA.IsTeam(team)) || (m.result == TournamentMatchWinner.TeamB && m.teamB.IsTeam(team));
            bool tie = m.result == TournamentMatchWinner.Tie;
            if (win)
            {
                wins++;
            } else if (tie)
            {
                ties++;
            } else if (m.result != TournamentMatchWinner.NotPlayed) 
            {
                losses++;   
            }
        }
        // For example, 2 points per win, 1 per tie and 0 per loss, with 3 wins, 1 tie and 1 loss,
        // gives 7 points.
        points = wins * progress.setup.pointsPerWin + losses * progress.setup.pointsPerLoss + ties * progress.setup.pointsPerTie;
    }
}
