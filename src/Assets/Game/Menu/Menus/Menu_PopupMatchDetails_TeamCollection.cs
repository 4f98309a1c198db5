/*
 * A pre-match popup where the player picks one of their collected teams. Open filters the
 * collection by the match's required teams, shows one card per eligible team with the strongest
 * first, and selects that first one. Each selection updates the shown team, the card highlight and
 * the difficulty. Play passes the chosen shard to the static onComplete callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Menu_PopupMatchDetails_TeamCollection : MenuGroup
{
	public SCUITeam myTeam;
	public SCUITeam theirTeam;
	public TextMeshProUGUI txtDifficulty;
	public Button btnPlay;
	public TextMeshProUGUI TxtNoTeams;
	public List<GameObject> difficultyObjects;

	private void Awake()
	{
		speedOfTravel = 100000;
		distanceOfTravel = 0;
	}

	public override void Open(params object[] parameters)
	{
		base.Open(parameters);

		matchData = parameters[0] as SCMatchData;
		int pendingEnergyCost = (int) parameters[1];
		SCSeriesProgress seriesProgress = parameters[2] as SCSeriesProgress;
		onComplete = parameters[3] as Action<SCTeamShard>;

		if (theirTeam)
		{
			theirTeam.Set(matchData.GetOpponentTeam());
		}

		btnPlay.onClick.RemoveAllListeners();
		btnPlay.onClick.AddListener(OnClickPlay);
		btnPlay.interactable = true;

		var requiredTeams = matchData.requiredTeams.Split(',');
		var allTeamShards = SCMainData.file.progressData.teamShardProgress.GetSortedTeams();
		List<SCTeamShard> shardsAvailable = new List<SCTeamShard>();
		// A team qualifies when no teams are required, or when its ID contains any comma-separated
		// entry as a substring.
		foreach (var team in allTeamShards)
		{
			// add teams without requirement and allowed teams
			if (string.IsNullOrEmpty(matchData.requiredTeams) ||
				requiredTeams.Count(r => team.teamID.Contains(r)) > 0)
				shardsAvailable.Add(team);
		}

		// Sorted by upgraded overall from highest to lowest, so index 0 is the default pick.
		shardsAvailable.Sort((a, b) => b.GetUpgradedOvr().CompareTo(a.GetUpgradedOvr()));

		teamSelectCards = new List<UIPlayerCard>();
		var teamCards = SCUtil.PopulateUIList(card.transform, grid.transform, shardsAvailable.Count);
		for (int i = 0; i < teamCards.Count; i++)
		{
			// Each iteration gets its own copy, because the lambda would otherwise capture the
			// shared loop variable.
			int local_i = i;
			UIPlayerCard card = teamCards[i].GetComponent<UIPlayerCard>();
			card.SetTeamShard(shardsAvailable[i]);
			teamSelectCards.Add(card);
			card.GetComponent<Button>().onClick.AddListener(() => { SetSelectedTeam(shardsAvailable[local_i]); });
		}

		if (shardsAvailable.Count > 0)
		{
			SetSelectedTeam(shardsAvailable[0]);
			if (TxtNoTeams)
				TxtNoTeams.gameObject.SetActive(false);

			// A single eligible team in series s0101 starts the match without waiting for Play.
			if (shardsAvailable.Count == 1 && seriesProgress.GetSeries().id == SCData.series.s0101.id)
			{
				OnClickPlay();
			}
		}
		else
		{
			btnPlay.interactable = false;
			if (TxtNoTeams)
				TxtNoTeams.gameObject.SetActive(true);
		}
	}

	public UIPlayerCard card;
	public HorizontalLayoutGroup grid;

	private void OnClickPlay()
	{
		MenuSystemController.Instance.menuSystem.ClosePopupMenu();
		MenuSystemController.Instance.menuSystem.GoToPreviousMenu(true);

		onComplete(selectedTeamShard);
	}

	private List<UIPlayerCard> teamSelectCards;
	private SCTeam selectedTeam;
	private SCTeamShard selectedTeamShard;
	private SCMatchData matchData;

	/// <summary>
	/// These are static, so all instances share them and they persist between openings. Open
	/// replaces onComplete each time.
	/// </summary>
	public static System.Action onClose;
	public static System.Action<SCTeamShard> onComplete;

	public override void Close()
	{
		if (onClose != null)
			onClose.Invoke();

		base.Close();
	}

	/// <summary>
	/// Needs teamSelectCards filled first. Difficulty uses the opponent's overall and is skipped
	/// when there is no match data.
	/// </summary>
	private void SetSelectedTeam(SCTeamShard teamShard)
	{
		selectedTeamShard = teamShard;
		selectedTeam = SCData.team[teamShard.teamID];
		int myOverall = selectedTeam.GetOvr();

		myTeam.Set(selectedTeam);

		btnPlay.interactable = true;

		for (int i = 0; i < teamSelectCards.Count; i++)
		{
			teamSelectCards[i].SetSelected(teamSelectCards[i].TeamShard == teamShard);
		}

		if (matchData != null)
		{
			SCTeam teamToCheck = matchData.GetOpponentTeam();
			float winChance = SCAutoplayGameControl.GetWinChance(myOverall, teamToCheck.GetOvr());
			int difficulty = winChance > 0.9f ? 0 : winChance > 0.45f ? 1 : 2;
			string[] difficultyText = new string[] {"Easy", "Medium", "Hard"};
			txtDifficulty.text = difficultyText[difficulty];
			for (int i = 0; i < difficultyObjects.Count; i++)
			{
				difficultyObjects[i].GetComponent<CanvasGroup>().alpha = i <= difficulty ? 1 : 0.15f;
			}
		}
	}
}
