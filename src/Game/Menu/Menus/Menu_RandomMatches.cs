/*
 * Shows randomly generated singleplayer matches. Open subscribes to the static OnMatchesLoaded
 * event, creates and sets up a new RandomiseSingleplayerMatches, and wires the delete button to
 * it. Each load refreshes matchList, and Close unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Menu_RandomMatches : MenuGroup {
	
    public UIMatchButton nextRandomMatch;
    public UIMatchList matchList;

    public Button btnDeleteMatches;

    RandomiseSingleplayerMatches randomiser;

    public override void Open(params object[] parameters)
    {
        base.Open(parameters);

        // The event is static, so Close must remove the handler or it stays attached after the
        // menu closes. Subscribing before Setup means a load raised during Setup is still
        // received.
        RandomiseSingleplayerMatches.OnMatchesLoaded += OnLoadMatches;

        // A new randomiser is made on every Open. The delete listener is cleared before being
        // re-added, so it always acts on the latest randomiser.
        randomiser = new RandomiseSingleplayerMatches();
        randomiser.Setup();

        btnDeleteMatches.onClick.RemoveAllListeners();
        btnDeleteMatches.onClick.AddListener(() => {
            randomiser.Debug_DeleteAllMatches();
        });
    }

    public override void Close()
    {
        RandomiseSingleplayerMatches.OnMatchesLoaded -= OnLoadMatches;

        base.Close();
    }

    void OnLoadMatches(List<SCMatchData> matches)
    {
        if (matchList != null)
        {
            matchList.RefreshList(matches, false);
        }

    }
}
