/*
 * Lets the player pick the squad's home city from a dropdown of every city id. Apply stores the
 * choice on the squad, marks the city tutorial step done, closes the popup and then runs the
 * optional callback from parameters[0]. Back is ignored, so Apply is the only way out.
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

public class Menu_PopupChooseCity : MenuGroup
{
	public TMP_Dropdown dropdownCity;
	public Button btnApply;

	private SCSquad squad;

	private SCDataTypes.Cities selectedCity;
	private Action onComplete;

	public override void Open(params object[] parameters)
	{
		base.Open(parameters);

		squad = SCMainData.file.mySquad;

		dropdownCity.options = new List<TMP_Dropdown.OptionData>();

		dropdownCity.AddOptions(SCData.cities.ToArray().Select(r => r.id).ToList());

		if (parameters.Length > 0)
		{
			onComplete = (Action) parameters[0];
		}

		if (squad.hasSetCity)
		{
			// Dropdown indexes match positions in SCData.cities, which SetCity relies on to map an
			// index back to a city.
			dropdownCity.value = SCData.cities.ToArray().ToList().IndexOf(squad.city);
			SetCity(dropdownCity.value);
		}
		else
		{
			dropdownCity.captionText.text = "Select city";
			SetCity(dropdownCity.value);
		}

		dropdownCity.onValueChanged.RemoveAllListeners();
		dropdownCity.onValueChanged.AddListener((value) => { SetCity(value); });

		// This runs after the SetCity calls, so on open Apply is hidden when a city is already
		// set. Any dropdown change shows it again.
		btnApply.gameObject.SetActive(!squad.hasSetCity);

		btnApply.onClick.RemoveAllListeners();
		btnApply.onClick.AddListener(() =>
		{
			// The earlier state is passed to ClosePopupMenu, so a first choice and a later change
			// close differently.
			bool previouslySetCity = squad.hasSetCity;
			squad.hasSetCity = true;
			squad.city = selectedCity;
			SCAnalytics.TrackEvent("CityChosen", new Dictionary<string, object>
			{
				{"city", selectedCity.id}
			});
			SCMainData.file.progressData.FinishedTutorialStep(SCProgressData.TutorialProgress.SelectCity);

			MenuSystemController.Instance.menuSystem.ClosePopupMenu(previouslySetCity);

			if (onComplete != null)
			{
				onComplete();
			}
		});
	}

	private void SetCity(int value)
	{
		selectedCity = SCData.cities[value];
		btnApply.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Left empty, so the back button does nothing while this popup is open.
	/// </summary>
	protected override void PressBackButton()
	{ }
}
