/*
 * Drives the tournament screen for the TournamentProgressData passed to Open, and Refresh redraws
 * everything from that progress. Playing a match stores the fixture and the progress in static
 * TournamentLogic fields, then starts a match built from a quick-match row; reopening the screen
 * clears the playing flag. Each click on Simulate advances the tournament one step, and Finish
 * hands the progress to the saved file; both save at once.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Menu_Tournament : MenuGroup
{
    public TextMeshProUGUI txtTitle;
    public TextMeshProUGUI txtStatus;

    [Header("Views")]
    public UITournamentTable table;
    public UITournamentKnockout knockout;

    [Header("Buttons")]
    public Button btnPlay;
    public Button btnSimulate;
    public Button btnFinish;

    TournamentProgressData progress;

    void Start()
    {
        // Listeners are added once in Start, while Open can run many times, so reopening does not
        // stack handlers.
        btnPlay.onClick.AddListener(OnClickPlayMatch);
        btnSimulate.onClick.AddListener(OnClickSimulate);
        btnFinish.onClick.AddListener(OnClickFinish);
    }

    public override void Open(params object[] parameters)
    {
        base.Open(parameters);

        // The first parameter must be a TournamentProgressData; anything else makes the cast
        // throw.
        progress = (TournamentProgressData)parameters[0];

        //The match played (if any) has been completed by now
        TournamentLogic.isPlaying = false;

        //The team select screen may lie under this one: back goes to the main hub
        SetBackButtonFunction(() => MenuSystemController.Instance.GoToMainMenu());

        Refresh();
    }

    void Refresh()
    {
        txtTitle.text = progress.setup.title;

        bool isComplete = progress.IsTournamentComplete();
        TournamentMatchData next = progress.GetNextMatch();
        // The player can play only when the tournament is unfinished, the next fixture involves
        // their team and that fixture has no result yet.
        bool canPlay = !isComplete && progress.IsMyMatchNext() && next.result == TournamentMatchWinner.NotPlayed;

        bool isKnockout = progress.IsKnockoutStages();
        table.gameObject.SetActive(!isKnockout);
        knockout.gameObject.SetActive(isKnockout);
        if (isKnockout)
        {
            knockout.SetKnockoutStages(progress);
        }
        else
        {
            // When GetMyGroup returns null, the table falls back to the first current group.
            table.SetTable(progress, progress.GetMyGroup() ?? progress.GetCurrentGroups()[0]);
        }

        if (isComplete)
        {
            txtStatus.text = progress.GetCurrentGroups()[0].teams[0].team.GetName() + " win the " + progress.setup.title;
        }
        else if (canPlay)
        {
            txtStatus.text = next.teamA.team.GetName() + " v " + next.teamB.team.GetName();
        }
        else
        {
            txtStatus.text = "";
        }

        // canPlay already implies the tournament is unfinished, so exactly one of the three
        // buttons is active in every state.
        btnPlay.gameObject.SetActive(canPlay);
        btnSimulate.gameObject.SetActive(!isComplete && !canPlay);
        btnFinish.gameObject.SetActive(isComplete);
    }

    void OnClickPlayMatch()
    {
        TournamentMatchData next = progress.GetNextMatch();
        // The opponent is whichever side of the fixture is not the player's team.
        TournamentTeamData opponent = next.teamA.IsTeam(progress.playerTeam) ? next.teamB : next.teamA;

        Debug.Log("Play tournament match: " + progress.playerTeam.id + " v " + opponent.team.id);

        TournamentLogic.isPlaying = true;
        TournamentLogic.currentMatch = next;
        TournamentLogic.progress = progress;

        // 2.ToString("00") gives "02", so the template is the Quickmatch_02 row; the opponent, the
        // opponent rating and the player's own team are then overwritten on the object
        // MakeCopyOfMatchData returns.
        var matchData = DownloadMatchData.MakeCopyOfMatchData(SCData.match["Quickmatch_" + 2.ToString("00")]);
        matchData.opponentTeamID = opponent.team.id;
        matchData.opponentOverall = opponent.team.GetOvr();
        matchData.overrideMyTeamID = progress.playerTeam.id;

        var match = DownloadMatchData.GetMatchFromSheet(matchData, progress.playerTeam);
        MenuSystemController.Instance.PlayMatch(match, matchData);
    }

    void OnClickSimulate()
    {
        //Matches of my group before my next one are simulated one by one, then the rest of the round;
        //once all are played, the winners go on to the next round
        TournamentMatchData next = progress.GetNextMatch();
        if (next != null && next.result == TournamentMatchWinner.NotPlayed)
        {
            progress.CompleteMatch(next, null);
            Debug.Log("Simulated tournament match: " + next.teamA.team.id + " v " + next.teamB.team.id + " " + next.result);
        }
        else if (progress.SimulateAllCurrentGroups())
        {
            Debug.Log("Simulated tournament matches");
        }
        else
        {
            progress.GroupProgressToNext();
            Debug.Log("Tournament next round: " + progress.GetCurrentGroups().Count + " groups");
        }

        // Every branch changes progress, so the file is saved before the screen redraws.
        SCMainData.SaveFile();
        Refresh();
    }

    void OnClickFinish()
    {
        Debug.Log("Finish tournament: " + progress.setup.id);

        SCMainData.file.progressData.FinishTournament(progress);
        SCMainData.SaveFile();
        MenuSystemController.Instance.GoToMainMenu();
    }
}
