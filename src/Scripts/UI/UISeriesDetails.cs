/*
 * Drives the series details panel that the map opens. Set stores the progress and shows either the
 * completion badge, the locked message, or a scrollable row of match items plus a prize item. When
 * a next match exists, its data is shown at once, and after a short delay a match item is selected
 * automatically, which scrolls the row and fills the selected-match panel. Most references are
 * optional and checked before use. The prize item leads to OnPrizeClicked, which claims the pack,
 * awards it and saves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;

public class UISeriesDetails : MonoBehaviour {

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
	public UIChallengeSeriesMatchDetails selectedMatchDetails;
	public UISeriesChallengePrizeItem prize;
	public Image seriesCompleted;
	public Button btnSeriesCompleteReward;
	public Image dummyRewardsButton;
	public CanvasGroup canvasgroup;

	[Header("Locked")]
	public GameObject lockedGroup;
	public TextMeshProUGUI txtUnlockReq;

	[Header("Exit")]
	public Button backgroundExitButton;

	List<UISeriesMatchCompletion> completionObjects;
	SCMatchData selectedMatch;
    /// <summary>
    /// Progress shown by the last Set, read later by OnPrizeClicked.
    /// </summary>
    SCSeriesProgress progress;
    /// <summary>
    /// Index of the highlighted item; it starts at 0 and can point past a shorter rebuilt list,
    /// hence the bounds check in OnSelectMatch.
    /// </summary>
    private int lastIndex;

    private void Awake() {
		if(btnSeriesCompleteReward) {
			btnSeriesCompleteReward.onClick.RemoveAllListeners();
			btnSeriesCompleteReward.onClick.AddListener(GetSeriesRewards);
		}
	}

	void OnEnable() {
		// Each time the panel is enabled it fades in from fully transparent over 0.4 seconds.
		canvasgroup.alpha = 0;
		canvasgroup.DOFade(1,.4f);
	}

	public void Set(SCSeriesProgress progress) {
		this.progress = progress;
		selectedMatch = null;

		if(heading) {
			heading.text = progress.GetSeries().GetTitle();
		}
		for(int i = 0; i < seriesLogo.Count; i++) 
			seriesLogo[i].sprite = progress.GetSeries().GetSeriesLogoSprite();

		if(SCMainData.file.userData.HasPendingSeriesRewards() && progress.IsSeriesComplete()) {
			if(seriesCompleted) {
				seriesCompleted.gameObject.SetActive(true);
			}
			if(btnSeriesCompleteReward) {
				btnSeriesCompleteReward.gameObject.SetActive(SCMainData.file.userData.HasPendingSeriesRewards());
			}
			if(dummyRewardsButton) {
				dummyRewardsButton.gameObject.SetActive(SCMainData.file.userData.HasPendingSeriesRewards());
			}
		}
		else {
			if(seriesCompleted) {
				seriesCompleted.gameObject.SetActive(false);
			}
			if(SCMainData.file.progressData.HasCompletedSeriesRequirement(progress.GetSeries()) == false) {
				if(lockedGroup) {
					lockedGroup.SetActive(true);
				}
				var required = progress.GetSeries().GetRequiredSeriesToComplete();
				if(required != null) {
					txtUnlockReq.text = string.Format("Complete {0} to unlock",required.GetTitle(true));
				}
				else {
					if(txtUnlockReq) {
						txtUnlockReq.text = "";
					}
				}
			}
			else {
				if(lockedGroup) {
					lockedGroup.SetActive(false);
				}
				// Removes items from the last build while keeping the template; inactive children
				// are skipped by this call.
				foreach(var temp in completionElement.transform.parent.GetComponentsInChildren<UISeriesMatchCompletion>()) {
					if(temp.gameObject.activeSelf && temp != completionElement)
						Destroy(temp.gameObject);
				}

				// The template is activated and reset so clones start active and blank, then
				// hidden again at the end.
				completionElement.gameObject.SetActive(true);
				completionElement.Set(false, false, false, null, new List<int>(), 1, null);
				completionObjects = new List<UISeriesMatchCompletion>();
				int lastCompletedMatch = 0;
				int index = 0;
				var matches = progress.GetSeries().GetMatches();
				var stars = progress.GetStarsEarned();

				foreach(var matchData in matches) {
					UISeriesMatchCompletion newObject = Instantiate(completionElement);
					newObject.transform.SetParent(completionElement.transform.parent);
					newObject.transform.localPosition = Vector3.zero;
					newObject.transform.localScale = Vector3.one;
					bool isComplete = progress.IsMatchComplete(matchData);

					// The index is the position in GetMatches, but OnSelectMatch reads
					// matchesData, so both must list matches in the same order.
					newObject.Set(isComplete, progress.GetNextMatch() == matchData, false, matchData, progress.GetStars(matchData), index, (int indexSelected) => {
						OnSelectMatch(indexSelected, progress);
					});

					// Ends as the index of the last completed match in list order, or 0 if none is
					// complete.
					if(isComplete) {
						lastCompletedMatch = index;
					}
					completionObjects.Add(newObject);
					index++;
				}

				// Moved into the match row and placed last so the prize appears after every match
				// item.
				prize.transform.parent = completionElement.transform.parent;
				prize.transform.SetAsLastSibling();
				prize.Set(progress, () => {
					// For an unclaimed prize on a complete series, two menu levels are closed
					// before the claim runs.
					if(!progress.IsPrizeClaimed() && progress.IsSeriesComplete()) {
						MenuSystemController.Instance.GoBack();
						MenuSystemController.Instance.GoBack();
					}

					OnPrizeClicked();
				});
				// The prize item is shown only when the series has a reward pack.
				prize.gameObject.SetActive(progress.GetSeries().GetRewardPack() != null);
				if(playMatchButton) {
					playMatchButton.onClick.RemoveAllListeners();
				}

				var match = progress.GetNextMatch();
				if(match != null) {
					SetSelectedMatchData(match, progress);

					// After 0.6 seconds, ignoring time scale, selects the match after the last
					// completed one. With five matches and matches 0 to 2 complete it picks 3;
					// with all complete it picks 5, clamped to 4; with none complete it stays on
					// 0.
					DOVirtual.DelayedCall(.6f, () => {
						int matchIndexToSelect = 0;
						if(lastCompletedMatch > 0 || progress.IsMatchComplete(matches[0])) {
							matchIndexToSelect = lastCompletedMatch + 1;
						}
						else {
							matchIndexToSelect = lastCompletedMatch;
						}

						OnSelectMatch(Mathf.Min(matchIndexToSelect,matches.Length-1),progress);
					},true);
				}
				if(completionElement) {
					completionElement.gameObject.SetActive(false);
				}
			}
		}
	}

	private void OnPrizeClicked() {
		var series = progress.GetSeries();
		// Only an unclaimed prize of a completed series that has a reward pack is granted. The
		// prize is marked claimed before the pack is awarded, and once the award finishes the
		// series map opens again.
		if(!progress.IsPrizeClaimed() && SCMainData.file.progressData.HasCompletedSeries(series)) {
			SCPack reward = series.GetRewardPack();
			if(reward != null) {
				progress.ClaimPrize();
				MenuSystemController.Instance.AwardPack(reward, () => {
					MenuSystemController.Instance.GoToSeriesMap();
				}
				,false);
				SCMainData.file.userData.ShowPendingSeriesRewards();
				SCMainData.SaveFile();
			}
		}
	}

	private void OnSelectMatch(int matchIndex, SCSeriesProgress progress) {
		// Guards against an index left over from a longer list after Set rebuilt the items.
		if(lastIndex < completionObjects.Count)
			completionObjects[lastIndex].Unselect();

		completionObjects[matchIndex].Select();
		lastIndex = matchIndex;
		selectedMatch = progress.GetSeries().matchesData[matchIndex];

		ScrollTo(matchIndex);

		selectedMatchDetails.gameObject.SetActive(true);
		selectedMatchDetails.Set(progress);
		selectedMatchDetails.SetCurrentMatch(matchIndex);
		SCMenuAudio.Instance.Play(SCMenuAudio.Instance.seriesSelectMatch);
	}

	private void ScrollTo(int matchIndex) {
		var rt = completionGroup.GetComponent<RectTransform>();
		// Slides the row so the item sits 200 units from the left edge: an item at local x 600
		// gives anchored x -400, snapped to whole pixels.
		rt.DOAnchorPos(new Vector2(200f + completionObjects[matchIndex].transform.localPosition.x *-1,0f),.4f,true);
	}

	private void SetSelectedMatchData(SCMatchData selectedMatch, SCSeriesProgress progress) {
		if(opponent) {
			opponent.text = selectedMatch.GetMatchTitle();
		}
		if(opponentLogo) {
			opponentLogo.SetLogo(selectedMatch.GetOpponentTeam());
		}
		int energyCost = 0;
		bool levelReached = selectedMatch.reqLevel <= SCMainData.file.userData.Get(SCUserData.CurrencyType.Level);
		if(levelRequiredButton) {
			levelRequiredButton.gameObject.SetActive(!levelReached);
		}
		if(playMatchButton) {
			playMatchButton.gameObject.SetActive(levelReached);
			// Set clears this button's listeners before calling here, so a single PlayMatch
			// listener remains.
			playMatchButton.onClick.AddListener(() => { PlayMatch(progress, energyCost); });
		}
		if(txtLevelReq) { 
			txtLevelReq.text = "" + selectedMatch.reqLevel;
		}

		if(rewardsGroup) {
			foreach(var temp in rewardsGroup.transform.GetComponentsInChildren<UICurrencyButton>(true)) {
				if(temp.gameObject != rewardTemplate.gameObject)
					Destroy(temp.gameObject);
			}
		}

		if(rewardTemplate) { 
			rewardTemplate.gameObject.SetActive(true);
			foreach(var reward in progress.GetSeries().Rewards) {
				SCUserData.CurrencyType currency = SCUserData.CurrencyType.CR;
				string tempValue = reward.value.ToString("n0");

				// Packs show the MR icon and "?"; other rewards show their value with group
				// separators.
				if(reward.rewardType == SCReward.eRewardType.Pack) {
					currency = SCUserData.CurrencyType.MR;
					tempValue = "?";
				} else {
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
		// saved before playing.
		if(SCMainData.file.progressData.GetSeriesProgress(progress.GetSeries()) == null) {
			activeSeriesProgress = SCMainData.file.progressData.StartSeries(progress.GetSeries());
			SCMainData.SaveFile();
		}

		SCMatchData matchToPlay = (selectedMatch != null) ? selectedMatch : activeSeriesProgress.GetNextMatch();

		MenuSystemController.Instance.PlayMatch(matchToPlay, false);
	}
}
