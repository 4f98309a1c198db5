/*
 * Keeps a static, process-wide list of generated single-player target-chase matches. It builds
 * three matches when the list is empty, sorts them by target, saves them into the progress data
 * and notifies OnMatchesLoaded subscribers. The static isLoaded flag makes Setup do this work once
 * per process. Debug_DeleteAllMatches clears the list and the flag to force a rebuild.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RandomiseSingleplayerMatches
{
    /// <summary>
    /// Shared by every instance. After Setup, debugrandomMatches refers to this same list.
    /// </summary>
    public static List<SCMatchData> randomMatches = new List<SCMatchData>();

    public delegate void MatchesLoaded(List<SCMatchData> matches);

    public static event MatchesLoaded OnMatchesLoaded;
    private static bool isLoaded = false;
    public static bool didStartRandomMatch = false;

    public List<SCMatchData> debugrandomMatches = new List<SCMatchData>();


    public void Setup()
    {
        if (isLoaded)
        {
            return;
        }

        Debug.Log("Is file missing? " + (SCMainData.file == null));

        Debug.LogWarning("1PLAYER ID: " + MPCenter.PlayerID);
        Debug.Log("1PLAYER NAME: " + MPCenter.PlayerName);

        if (randomMatches.Count <= 0)
        {
            Debug.LogWarning("2PLAYER ID: " + MPCenter.PlayerID);
            Debug.Log("2PLAYER NAME: " + MPCenter.PlayerName);
         
            for (int i = 0; i < 3; i++)
            {
                // Each match has a 10% chance that the player bowls. It gets 2 to 5 batters and 2
                // to 5 bowlers, since the int Random.Range excludes 6, capped at the squad size.
                // There is a 10% chance of one keeper.
                float probabilityPlayerBowling = 0.1f;

                bool playerBowling =
                    Random.value <
                    probabilityPlayerBowling;

                int numberOfBatters =
                    Mathf.Clamp(Random.Range(2, 6), 2, SCMainData.file.mySquad.cricketersList.Count);
                int numberOfBowlers = Mathf.Clamp(Random.Range(2, 6), 2,
                    SCMainData.file.mySquad.cricketersList.Count);
                int numberOfKeepers = (Random.value > 0.9f) ? 1 : 0;

                int numberOfBalls = Random.Range(3, 11);
                int matchOvers = Random.Range(2, 5);

                var nationality = "Australia";

                var team =
                    MasterCricketerList.GetRandomCricketersByCriteria(11, SCData.playerCardType.bronze,
                        new List<int>(), nationality, false, false, false);


                float
                    probabilityOpponentIsCPU = 0.01f;


                SCMatchData.eMatchType matchType = SCMatchData.eMatchType.aITargetChase;


                float randomType = Random.value;

                // The target scales with the batter count at 15 to 29 runs per batter, and balls
                // are 70 to 90% of the target, truncated. Example: 3 batters rolling 20 give 60
                // runs, and a 0.8 factor gives 48 balls.
                int runsToWin = numberOfBatters * Random.Range(15, 30);
                int ballsLeft = (int) (runsToWin * Random.Range(0.7f, 0.9f));

                SCMatchData m = new SCMatchData
                {
                    id = ("RandomMATCH"),
                    matchTitle = "MatchTitle",
                    subtitle = "MatchSubitle",

                    reqLevel = 0,

                    reqBatters = numberOfBatters,
                    reqBowlers = numberOfBowlers,
                    reqKeepers = numberOfKeepers,

                    reqNationality = "",
                    reqNationalityCount = 0,

                    isPlayerBatting = !playerBowling,

                    target = runsToWin,
                    balls = ballsLeft,

                    opponentTeamID = ("Random"),
                    overrideMyTeamID = ("")
                };
         
                m.matchType = matchType;
                m.onlineType = SCMatchData.eOnlineType.offline;

                m.rewardXP = 0;
                m.rewardCash = 0;
                m.rewardGold = 0;

                m.costEnergy = 0;

                Debug.Log("Random id: " + SCMainData.file.userData.lastRandomisedMatch);

                randomMatches.Insert(0, m);
            }
        }

        // Ascending order puts the lowest target at index 0, which is the match GetNextMatch
        // returns.
        randomMatches.Sort((a, b) => a.target.CompareTo(b.target));

        // This save runs even when nothing was generated, so after Setup the stored list matches
        // the static one.
        SCMainData.file.progressData.randomisedMatches = randomMatches;
        SCMainData.SaveFile();

        if (OnMatchesLoaded != null)
        {
            OnMatchesLoaded(randomMatches);
        }

        if (SCUtil.isEditingGameplay)
        {
            SCUtil.isEditingGameplay = false;
        }

        isLoaded = true;


        debugrandomMatches = randomMatches;
    }

    internal static bool IsCurrentMatch()
    {
        return didStartRandomMatch;
    }

    internal SCMatchData GetNextMatch()
    {
        // Throws ArgumentOutOfRangeException if the list is empty.
        return randomMatches[0];
    }


    public void Debug_DeleteAllMatches()
    {
        randomMatches = new List<SCMatchData>();
        SCMainData.file.progressData.randomisedMatches = new List<SCMatchData>();
        // Clearing isLoaded lets Setup run again, which generates three new matches and saves
        // them.
        isLoaded = false;
        Setup();
    }
}
