/*
 * Shows a loading popup for a match, then fades out and routes to the match or to squad selection.
 * Open takes a heading, text, the SCMatch and its SCMatchData as parameters 0 to 3.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Menu_PopupLoadingMatch : MenuGroup
{
	public TextMeshProUGUI txtHeading;
	public TextMeshProUGUI txtText;
	public Image spinner;
	public Image fadeOut;
	public Animation animation;

	public float speedOfSpinner = 0.5f;

	private SCMatch match;
	private SCMatchData matchData;
	bool hasLoadedMatch = false;

	private void Awake()
	{
		speedOfTravel = 100000;
		distanceOfTravel = 0;
	}

	public override void Open(params object[] parameters)
	{
		base.Open(parameters);

		txtHeading.text = parameters[0].ToString();
		txtText.text = parameters[1].ToString();

		this.match = parameters[2] as SCMatch;
		matchData = parameters[3] as SCMatchData;
	}

	protected override void Update()
	{
		base.Update();
		
		spinner.transform.Rotate(Vector3.forward * speedOfSpinner * Time.deltaTime);
		
		// Fires after the animation clip plus one second on screen, or at once in automatch.
		// hasLoadedMatch stops a second fade from starting on later frames. For example, a 2 s
		// clip starts the fade at 3 s and loads at about 4 s.
		if ((SCUtil.isAutomatch || timeInScreen > animation.clip.length + 1f) && !hasLoadedMatch)
		{
			hasLoadedMatch = true;
			fadeOut.DOFade(1f, 1f).OnComplete(LoadMatch);
		}
	}

	private void LoadMatch()
	{
		SCMatch match = this.match;
		SCMatchTracker.currentStaticMatch = match;

		// A match that is under way and not over, or one that supplies its own team, skips squad
		// selection. Otherwise an 11-player match uses the newer selection screen.
		if (match.hasStartedPlaying && !match.IsMatchOver() ||
			matchData.IsOverridingMyTeam() ||
			matchData.IsUsingTeamCollection())
		{
			MenuSystemController.Instance.GoToMatch();
		}
		else
		{
			if (matchData.GetMaxCricketers() == 11)
			{
				MenuSystemController.Instance.GoToSquadSelectNew(matchData);
			}
			else
			{
				MenuSystemController.Instance.GoToSquadSelect(matchData);
			}
		}
	}
}
