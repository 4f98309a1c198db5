/*
 * Binds a button to a team: it shows the team in the slot, replaces earlier listeners, and on
 * click passes that team to the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

public class UITournamentTeamSelectButton : MonoBehaviour
{
    public SCUITeam team;

    public void Set(SCTeam data, Action<SCTeam> onClick)
    {
        team.Set(data);
        var btn= GetComponent<Button>();
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            onClick.Invoke(data);
        });
    }
}
