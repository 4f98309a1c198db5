/*
 * Builds a team name from a title and a subtitle, each cycled through SCData.names by its own
 * button, with an option to use the city name as the title. Choices live in working fields copied
 * from the squad on Open. Only Apply writes them back, closes the popup, marks the naming tutorial
 * step done and runs the optional callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Plugins.Options;
using MyBox;
using MyBox.Internal;
using RTLTMPro;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Menu_PopupChooseTeamName : MenuGroup
{
	public TextMeshProUGUI txtHeading;
	public TextMeshProUGUI txtName1;
	public TextMeshProUGUI txtName2;
	public Button btnName1;
	public Button btnName2;
	public TextMeshProUGUI txtCityNameButtonText;
	public Button btnUseCityName;
	public Button btnApply;

	private SCSquad squad;

	private SCDataTypes.Names titleSelected;
	private SCDataTypes.Names subtitleSelcted;
	private bool useCityName;
	private Action onComplete;
	private bool firstTime;

	public override void Open(params object[] parameters)
	{
		base.Open(parameters);

		squad = SCMainData.file.mySquad;
		titleSelected = squad.title;
		subtitleSelcted = squad.subtitle;
		useCityName = squad.usesCityName;

		firstTime = !squad.hasSetTeamName;

		if (parameters.Length > 0)
		{
			onComplete = (Action) parameters[0];
		}

		OpenTeamName();
	}

	private void OpenTeamName()
	{
		txtCityNameButtonText.text = "Use '" + squad.GetCityName() + "'";

		txtName1.text = squad.GetTitle();
		txtName2.text = squad.GetSubtitle();
		btnApply.gameObject.SetActive(false);

		btnName1.onClick.RemoveAllListeners();
		btnName1.onClick.AddListener(() =>
		{
			useCityName = false;
			titleSelected = GetNextName(titleSelected, true);
			txtName1.text = squad.GetTitle(titleSelected, useCityName);

			ToggleShowButtonChangeCityName(true);

			// On a first naming, Apply appears only once the other half has also changed, so both
			// must be picked. On later visits any change shows it.
			if (!firstTime || (firstTime && subtitleSelcted != squad.subtitle))
			{
				btnApply.gameObject.SetActive(true);
			}
		});

		btnName2.onClick.RemoveAllListeners();
		btnName2.onClick.AddListener(() =>
		{
			subtitleSelcted = GetNextName(subtitleSelcted, false);
			txtName2.text = squad.GetTeamSubtitle(subtitleSelcted);

			if (!firstTime || (firstTime && titleSelected != squad.title))
			{
				btnApply.gameObject.SetActive(true);
			}
		});

		// The city-name button is hidden while the city name is in use, and cycling the title
		// turns city naming off and shows the button again.
		ToggleShowButtonChangeCityName(!useCityName);

		btnUseCityName.onClick.RemoveAllListeners();
		btnUseCityName.onClick.AddListener(() =>
		{
			useCityName = true;
			txtName1.text = squad.GetTitle(titleSelected, useCityName);

			ToggleShowButtonChangeCityName(false);
		});

		// This overrides the earlier hide, so a returning player can apply at once.
		btnApply.gameObject.SetActive(!firstTime);

		btnApply.onClick.RemoveAllListeners();
		btnApply.onClick.AddListener(() =>
		{
			SCAnalytics.TrackEvent("TeamNameChosen", new Dictionary<string, object>
			{
				{"firstName", titleSelected.id},
				{"secondName", subtitleSelcted.id}
			});
			squad.SetTitle(titleSelected);
			squad.SetSubtitle(subtitleSelcted);
			squad.SetUseCityName(useCityName);

			MenuSystemController.Instance.menuSystem.ClosePopupMenu(!firstTime);
			SCMainData.file.progressData.FinishedTutorialStep(SCProgressData.TutorialProgress.SelectName);

			if (onComplete != null)
			{
				onComplete();
			}
		});
	}

	private void ToggleShowButtonChangeCityName(bool show)
	{
		btnUseCityName.gameObject.SetActive(show);
	}

	/// <summary>
	/// Returns the next name of the same kind, title or subtitle, wrapping past the end and
	/// skipping the other kind. A null start uses the first of its kind. For example, with names
	/// T0, S0, T1, S1 and current T1 at index 2, index 3 is a subtitle, so it wraps and returns T0.
	/// The 500-step cap bounds the loop, and an id not found returns currentName.
	/// </summary>
	private SCDataTypes.Names GetNextName(SCDataTypes.Names currentName, bool isTitle)
	{
		if (currentName == null)
		{
			currentName = isTitle ? SCData.names.ToArray().First(r => r.isSubtitle == false) :
				SCData.names.ToArray().First(r => r.isSubtitle == true);
		}

		for (int i = 0; i < SCData.names.Length; i++)
		{
			if (SCData.names[i].id.Equals(currentName.id))
			{
				int newIndex = (i + 1) % SCData.names.Length;
				int checkLimit = 500;

				while ((isTitle ? SCData.names[newIndex].isSubtitle : !SCData.names[newIndex].isSubtitle) && checkLimit > 0)
				{
					newIndex = (newIndex + 1) % SCData.names.Length;
					checkLimit--;
				}

				return SCData.names[newIndex];
			}
		}

		return currentName;
	}
	
	/// <summary>
	/// Back works only once a team name has been set, so the first naming cannot be skipped.
	/// </summary>
	protected override void PressBackButton()
	{
		if (SCMainData.HasSetTeamName)
		{
			base.PressBackButton();
		}
	}
}
