/*
 * Shows the title and one button for each team id of the tournament passed to Open; choosing a
 * team creates fresh progress through TournamentLogic.CreateNewTournament and opens the tournament
 * screen with it.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using SCDataTypes;

public class Menu_TournamentTeamSelect : MenuGroup
{
    public TextMeshProUGUI txtTitle;

    //One button per team of the tournament, copied from the prototype into the list
    public UITournamentTeamSelectButton teamPrototype;
    public Transform teamList;

    SCTournamentData tournament;

    public override void Open(params object[] parameters)
    {
        base.Open(parameters);

        // parameters[0] must be an SCTournamentData, and each of its team ids is looked up in
        // SCData.team.
        tournament = (SCTournamentData)parameters[0];
        txtTitle.text = tournament.title;

        List<Transform> buttons = SCUtil.PopulateUIList(teamPrototype.transform, teamList, tournament.teams.Length);
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].GetComponent<UITournamentTeamSelectButton>().Set(SCData.team[tournament.teams[i]], OnSelectTeam);
        }
    }

    void OnSelectTeam(SCTeam team)
    {
        Debug.Log("Start tournament " + tournament.id + " with team " + team.id);

        SCMenuAudio.Instance.Play(SCMenuAudio.Instance.btnGood);
        // A new progress object is created on every pick; nothing here reuses earlier progress.
        TournamentProgressData progress = TournamentLogic.CreateNewTournament(tournament, team);
        MenuSystemController.Instance.GoToTournament(progress);
    }
}
