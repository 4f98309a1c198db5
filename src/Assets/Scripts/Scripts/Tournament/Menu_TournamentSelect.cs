/*
 * Lists the international tournaments as buttons copied from a prototype; a pick plays the confirm
 * sound and moves to the tournament screen with that SCTournamentData.
 */
using System.Collections.Generic;
using UnityEngine;
using SCDataTypes;

public class Menu_TournamentSelect : MenuGroup
{
    //One button per international tournament, copied from the prototype into the list
    public UITournamentSelectButton tournamentPrototype;
    public Transform tournamentList;

    public override void Open(params object[] parameters)
    {
        base.Open(parameters);

        List<Transform> buttons = SCUtil.PopulateUIList(tournamentPrototype.transform, tournamentList, SCData.internationalTournaments.Length);
        // Button i is bound to tournament i, so the list order follows the sheet order.
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].GetComponent<UITournamentSelectButton>().Set(SCData.internationalTournaments[i], OnSelectTournament);
        }
    }

    void OnSelectTournament(SCTournamentData tournament)
    {
        Debug.Log("Select tournament: " + tournament.id);

        SCMenuAudio.Instance.Play(SCMenuAudio.Instance.btnGood);
        MenuSystemController.Instance.GoToTournament(tournament);
    }
}
