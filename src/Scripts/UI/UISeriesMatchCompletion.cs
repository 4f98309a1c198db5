/*
 * Displays one match item in a series row. Set shows its checkmark, current and selected markers,
 * 1-based number, earned stars and opponent logo, and routes clicks back with the item's index.
 * Select and Unselect toggle only the highlight.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UISeriesMatchCompletion : MonoBehaviour {
	public Image completionCheckbox;
	public Image currentObject;
	public GameObject selectedObject;
	public TextMeshProUGUI number;
	public SCLogoCreator logo;
	public List<Image> stars;
	public Button button;
	public void Set(bool isComplete, bool isCurrent, bool isSelected, SCMatchData match, List<int> finishedStars, int index, Action<int> onSelectMatch) {
		if(button!=null) {
			button.onClick.RemoveAllListeners();
			// The click passes the index captured here; a null callback makes the click do
			// nothing.
			button.onClick.AddListener(() => {
				if(onSelectMatch != null) {
					onSelectMatch(index);
				}
			});
		}
		if(completionCheckbox) { 
			completionCheckbox.gameObject.SetActive(isComplete);
		}
		if(currentObject) { 
			currentObject.gameObject.SetActive(isCurrent);
		}

		if(selectedObject) {
			selectedObject.gameObject.SetActive(isSelected);
		}
		if(number) { 
			number.text = (index +1).ToString();
		}
		// Star i is full white if i is in finishedStars, otherwise 20% opaque; finishedStars must
		// not be null.
		for(int i = 0; i < stars.Count; i++) {
			stars[i].color = (finishedStars.Contains(i)) ? Color.white : new Color(1, 1, 1, .2f);
		}

		if(logo && match!= null) {
			logo.SetLogo(match.GetOpponentTeam());
		}
	}

	internal void Unselect() {
		if(selectedObject)
			selectedObject.gameObject.SetActive(false);
	}

	internal void Select() {
		if(selectedObject)
			selectedObject.gameObject.SetActive(true);
	}
}
