/*
 * A pre-match popup showing both teams and a difficulty rating. Play closes it, returns to the
 * previous menu and runs the callback from parameters[3].
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Menu_PopupMatchDetails : MenuGroup
{
	public CanvasGroup fade;
	public SCUITeam myTeam;
	public SCUITeam theirTeam;
	public TextMeshProUGUI txtDifficulty;
	public Button btnPlay;
	public List<GameObject> difficultyObjects;

	private void Awake()
	{
		speedOfTravel = 100000;
		distanceOfTravel = 0;
	}

	public override void Open(params object[] parameters)
	{
		base.Open(parameters);

		SCMatch match = parameters[0] as SCMatch;
		SCMatchData matchData = parameters[1] as SCMatchData;
		int pendingEnergyCost = (int) parameters[2];
		Action onComplete = parameters[3] as Action;

		btnPlay.onClick.RemoveAllListeners();
		btnPlay.onClick.AddListener(() =>
		{
			MenuSystemController.Instance.menuSystem.ClosePopupMenu(false);
			MenuSystemController.Instance.menuSystem.GoToPreviousMenu(true);

			onComplete();
		});

		int myOverall = SCMainData.file.mySquad.GetOvr();

		// When the match data overrides the player's team, the batting team is shown and rated
		// instead of the squad.
		if (matchData.IsOverridingMyTeam())
		{
			myTeam.Set(match.GetBattingTeam());
			myOverall = match.GetBattingTeam().GetOvr();
		}
		else
		{
			myTeam.Set(SCMainData.file.mySquad);
		}

		theirTeam.Set(match.GetBowlingTeam());

		float winChance = SCAutoplayGameControl.GetWinChance(myOverall, match.GetBowlingTeam().GetOvr());
		// A win chance above 0.9 is Easy, above 0.45 is Medium, and anything else is Hard. For
		// example, 0.6 gives 1, so indicators 0 and 1 are full and the rest fade to 0.15. Each
		// indicator needs a CanvasGroup.
		int difficulty = winChance > 0.9f ? 0 : winChance > 0.45f ? 1 : 2;
		string[] difficultyText = new string[] {"Easy", "Medium", "Hard"};
		txtDifficulty.text = difficultyText[difficulty];
		for (int i = 0; i < difficultyObjects.Count; i++)
		{
			difficultyObjects[i].GetComponent<CanvasGroup>().alpha = i <= difficulty ? 1 : 0.15f;
		}
	}
}
