/*
 * A reveal popup for the reward in parameters[0]. A currency reward is credited on Open, before
 * anything is shown, then the card is uncovered by the show-off animation. The popup closes when
 * the clip ends.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Menu_PopupReceiveGold : MenuGroup
{
	public UIPlayerCard playerCard;
	public Button button;
	public Animation showoffAnimation;
	public CanvasGroup alpha;

	private bool hasClicked;

	public override void Open(params object[] parameters)
	{
		base.Open(parameters);

		alpha.alpha = 1; 
		showoffAnimation.Rewind();
		showoffAnimation.Stop();

		SCReward reward = (SCReward) parameters[0];

		playerCard.SetReward(reward, false);

		if (reward.rewardType == SCReward.eRewardType.Currency)
		{
			SCMainData.file.userData.AddCurrency(reward.CastCurrencyType(), reward.value);
		}

		MenuSystemController.Instance.topBar.HideBags();
		playerCard.ShowCover(1);
		playerCard.AnimateEnter();

		hasClicked = false;

		button.onClick.RemoveAllListeners();
		button.onClick.AddListener(() =>
		{
			if (!hasClicked)
			{
				FirstClick();
			}
		});

		// The reveal starts at once, and hasClicked then makes button clicks do nothing, so no
		// second close gets scheduled.
		FirstClick();
	}

	private void FirstClick()
	{
		showoffAnimation.Rewind();
		showoffAnimation.Play();
		DOVirtual.DelayedCall(showoffAnimation.clip.length, Complete);
		playerCard.HideCover();
		hasClicked = true;
	}

	private void Complete()
	{
		MenuSystemController.Instance.menuSystem.ClosePopupMenu();
	}
}
