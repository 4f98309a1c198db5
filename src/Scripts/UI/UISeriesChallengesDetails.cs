/*
 * Shows a series' details panel. Set fills the heading and logos, then picks one of three states:
 * the completion badge when the series is complete with rewards pending, the locked message when
 * the required series is not done, or a row of match items cloned from a template. Choosing a
 * match item marks it selected and refreshes the opponent, level gate, play button and reward
 * icons through SetSelectedMatchData. The play button calls PlayMatch, which starts and saves the
 * series on first play before handing the match to the menu controller.
 */
using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UISeriesChallengesDetails : MonoBehaviour {

	[Header("Heading")]
	public TextMeshProUGUI heading;
	public List<Image> seriesLogo;

	[Header("Opponent")]
	public TextMeshProUGUI opponent;
	public SCLogoCreator opponentLogo;

	[Header("Play Button and Energy")]
	public Button playMatchButton;
	public Text txtEnergyCost;
	public Button levelRequiredButton;
	public TextMeshProUGUI txtLevelReq;

	[Header("Rewards")]
	public HorizontalLayoutGroup rewardsGroup;
	public UICurrencyButton rewardTemplate;

	[Header("Completion")]
	public HorizontalLayoutGroup completionGroup;
	public UISeriesMatchCompletion completionElement;
	public Image seriesCompleted;
	public Button btnSeriesCompleteReward;
	public Image dummyRewardsButton;

	[Header("Locked")]
	public GameObject lockedGroup;
	public TextMeshProUGUI txtUnlockReq;

	[Header("Exit")]
	public Button backgroundExitButton;

	/// <summary>
	/// One item per match in series order, rebuilt by Set; positions match the indices passed to
	/// OnSelectMatch.
	/// </summary>
	List<UISeriesMatchCompletion> completionObjects;
	SCMatchData selectedMatch;
	/// <summary>
	/// Index of the highlighted item, used to unselect it before another is chosen.
	/// </summary>
	int selectedIndex;

	private void Awake() {
		btnSeriesCompleteReward.onClick.RemoveAllListeners();
		btnSeriesCompleteReward.onClick.AddListener(GetSeriesRewards);
	}

	public void Set(SCSeriesProgress progress) {
		// Cleared so OnSelectMatch will not unselect an index from the previous list, and so
		// PlayMatch falls back to the next match.
		selectedMatch = null;
		heading.text = progress.GetSeries().GetTitle();
		for(int i = 0; i < seriesLogo.Count;i++) 
			seriesLogo[i].sprite = progress.GetSeries().GetSeriesLogoSprite();

		if(SCMainData.file.userData.HasPendingSeriesRewards() && progress.IsSeriesComplete()) {
			seriesCompleted.gameObject.SetActive(true);
			btnSeriesCompleteReward.gameObject.SetActive(SCMainData.file.userData.HasPendingSeriesRewards());
			dummyRewardsButton.gameObject.SetActive(SCMainData.file.userData.HasPendingSeriesRewards());
		}
		else {
			seriesCompleted.gameObject.SetActive(false);
			if(SCMainData.file.progressData.HasCompletedSeriesRequirement(progress.GetSeries()) == false) {
				lockedGroup.SetActive(true);
				var required = progress.GetSeries().GetRequiredSeriesToComplete();
				if(required != null) {
					txtUnlockReq.text = string.Format("Complete {0} to unlock",required.GetTitle(true));
				}
				else {
					txtUnlockReq.text = "";
				}
			}
			else {
				lockedGroup.SetActive(false);
				// Removes items from the last build while keeping the template; inactive children
				// are not returned by this call.
				foreach(var temp in completionElement.transform.parent.GetComponentsInChildren<UISeriesMatchCompletion>()) {
					if(temp.gameObject.activeSelf && temp != completionElement)
						Destroy(temp.gameObject);
				}

				// The template is activated and reset so each clone starts active and blank; it is
				// hidden again after the loop.
				completionElement.gameObject.SetActive(true);
				completionElement.Set(false, false, false, null, new List<int>(), 1, null);
				completionObjects = new List<UISeriesMatchCompletion>();
				int index = 0;

				foreach(var matchData in progress.GetSeries().GetMatches()) {
					UISeriesMatchCompletion newObject = Instantiate(completionElement);
					newObject.transform.SetParent(completionElement.transform.parent);
					newObject.transform.localPosition = Vector3.zero;
					newObject.transform.localScale = Vector3.one;

					// The index is the position in GetMatches, while OnSelectMatch looks it up in
					// matchesData, so both must list matches in the same order.
					newObject.Set(progress.IsMatchComplete(matchData), progress.GetNextMatch() == matchData, false, matchData, progress.GetStars(matchData), index, (int indexSelected) => {
						OnSelectMatch(indexSelected, progress);
					});
					completionObjects.Add(newObject);
					index++;
				}

				playMatchButton.onClick.RemoveAllListeners();

				// With no explicit choice the panel shows the next match to play; if there is
				// none, the opponent and reward fields are not refreshed.
				var match = progress.GetNextMatch();
				if(match != null) {
					SetSelectedMatchData(match, progress);
				}
				completionElement.gameObject.SetActive(false);
			}
		}
	}

	internal void Set(SCSeries scSeries) {
	}

	private void OnSelectMatch(int matchIndex, SCSeriesProgress progress) {
		if(selectedMatch != null) {
			UnselectItem();
		}

		selectedIndex = matchIndex;
		selectedMatch = progress.GetSeries().matchesData[matchIndex];
		SelectItem(matchIndex);

		SetSelectedMatchData(selectedMatch, progress);
	}

	private void SelectItem(int matchIndex) {
		completionObjects[matchIndex].Select();
	}

	private void UnselectItem() {
		completionObjects[selectedIndex].Unselect();
	}

	private void SetSelectedMatchData(SCMatchData selectedMatch, SCSeriesProgress progress) {
		opponent.text = selectedMatch.GetMatchTitle();
		opponentLogo.SetLogo(selectedMatch.GetOpponentTeam());
		int energyCost = 0;

		bool levelReached = selectedMatch.reqLevel <= SCMainData.file.userData.Get(SCUserData.CurrencyType.Level);
		levelRequiredButton.gameObject.SetActive(!levelReached);
		playMatchButton.gameObject.SetActive(levelReached);
		txtLevelReq.text = "" + selectedMatch.reqLevel;
		playMatchButton.onClick.RemoveAllListeners();
		playMatchButton.onClick.AddListener(() => { PlayMatch(progress, energyCost); });

		// Clears earlier reward icons, including inactive ones, but keeps the template.
		foreach(var temp in rewardsGroup.transform.GetComponentsInChildren<UICurrencyButton>(true)) {
			if(temp.gameObject != rewardTemplate.gameObject)
				Destroy(temp.gameObject);
		}

		rewardTemplate.gameObject.SetActive(true);
		foreach(var reward in progress.GetSeries().Rewards) {
			SCUserData.CurrencyType currency = SCUserData.CurrencyType.CR;
			string tempValue = reward.value.ToString("n0");

			// Packs are shown with the MR icon and a "?" amount; other rewards show their value
			// with group separators, e.g. 2500 as 2,500 in an English culture.
			if(reward.rewardType == SCReward.eRewardType.Pack) {
				currency = SCUserData.CurrencyType.MR;
				tempValue = "?";
			}
			else {
				currency = reward.CastCurrencyType();
			}

			var newObj = Instantiate(rewardTemplate);
			newObj.transform.SetParent(rewardTemplate.transform.parent);
			newObj.transform.localScale = Vector3.one;
			newObj.transform.localPosition = Vector3.zero;
			newObj.transform.localRotation = Quaternion.identity;

			newObj.Set(currency, tempValue);
		}

		rewardTemplate.gameObject.SetActive(false);
	}

	//button to get rewards after series completion
	private void GetSeriesRewards() {
		// Only hides the reward buttons; it grants nothing itself.
		btnSeriesCompleteReward.gameObject.SetActive(false);
		dummyRewardsButton.gameObject.SetActive(false);
	}

	private void PlayMatch(SCSeriesProgress progress, int energyCost) {
		SCSeriesProgress activeSeriesProgress = progress;
		// A progress made on the fly by the map has no saved entry, so the series is started and
		// saved before its first match is played.
		if(SCMainData.file.progressData.GetSeriesProgress(progress.GetSeries()) == null) {
			activeSeriesProgress = SCMainData.file.progressData.StartSeries(progress.GetSeries());
			SCMainData.SaveFile();
		}

		// An explicitly chosen match wins; otherwise the next match of the saved progress is
		// played.
		SCMatchData matchToPlay = (selectedMatch != null) ? selectedMatch : activeSeriesProgress.GetNextMatch();

		MenuSystemController.Instance.PlayMatch(matchToPlay, false);
	}
}
