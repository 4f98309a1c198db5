/*
 * Shows a cricketer's contract screen for the CricketerModified passed in parameters[0], with one
 * extension option per entry in the contract extension settings, each priced by the card tier.
 * Choosing an option, or the free renew once its countdown ends, goes through OnExtendClick. That
 * checks the CR balance and asks for confirmation when the cost is above zero, then renews the
 * contract, deducts the cost and leaves the menu. Close removes the renew listener and destroys
 * every option Open built.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using MyBox;
using TMPro;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Menu_PlayerContract : MenuGroup
{
	public UISquadCricketerDetails details;
	public CanvasGroup panelRenew;
	[Header("Extend options")]
	public UIContractExtendOption uiContractOptionPrototype;

	private List<UIContractExtendOption> listContract = new List<UIContractExtendOption>();

	[Header("Renew")]
	public UITimerLabel timerRenew;
	public UICurrencyButton btnGetRenew;

	private CricketerModified cricketer;

	public override void Open(params object[] parameters)
	{
		base.Open(parameters);

		// The cast throws if parameters[0] is absent or of another type.
		cricketer = (CricketerModified) parameters[0];

		details.SetCricketer(cricketer);

		// The renew panel and countdown show only for an expired contract, and OnTimerEnd runs
		// when that countdown ends.
		if ((cricketer).IsContractExpired)
		{
			panelRenew.alpha = 1;
			timerRenew.gameObject.SetActive(true);
			timerRenew.SetTimeExpire((cricketer).GetTimeWhenFreeRenew(), OnTimerEnd);
		}
		else
		{
			panelRenew.alpha = 0;
		}

		btnGetRenew.Set(SCUserData.CurrencyType.CR, "Free");
		// The free renew stays disabled until OnTimerEnd enables it. A contract that has not
		// expired starts no countdown, so its renew button stays disabled.
		btnGetRenew.button.interactable = false;
		btnGetRenew.SetListener(OnRenewClick);

		// destroy others
		foreach (Transform tfm in uiContractOptionPrototype.transform.parent)
		{
			// Clones left from an earlier Open are removed, and the prototype itself is kept as
			// the template.
			if (tfm != uiContractOptionPrototype.transform)
				GameObject.Destroy(tfm.gameObject);
		}

		listContract.Clear();
		// The prototype is active only while cloning, so the copies start active. It is hidden
		// again at the end so that only the copies show.
		uiContractOptionPrototype.gameObject.SetActive(true);
		for (int i = 0; i < SCData.costSettings.settings.contractExtendMatches.Length; i++)
		{
			listContract.Add(Instantiate(uiContractOptionPrototype));
			// Assigning transform.parent keeps the world transform, so scale and position are
			// reset afterwards to fit the layout.
			listContract[i].transform.parent = uiContractOptionPrototype.transform.parent;
			listContract[i].transform.localScale = Vector3.one;
			listContract[i].transform.localPosition = Vector3.zero;

			// A tier not listed below keeps a multiplier of 1.
			float score = 1;

			SCDataTypes.PlayerCardType cardType = (cricketer).GetCricketer().GetCardType();
			if (cardType == SCData.playerCardType.bronze || cardType == SCData.playerCardType.bronzeRare)
			{
				score = SCData.costSettings.settings.contractExtenderBronze;
			}
			else if (cardType == SCData.playerCardType.silver || cardType == SCData.playerCardType.silverRare)
			{
				score = SCData.costSettings.settings.contractExtenderSilver;
			}
			else if (cardType == SCData.playerCardType.gold || cardType == SCData.playerCardType.goldRare)
			{
				score = SCData.costSettings.settings.contractExtenderGold;
			}
			else if (cardType == SCData.playerCardType.allstar)
			{
				score = SCData.costSettings.settings.contractExtenderAllstar;
			}
			else if (cardType == SCData.playerCardType.legendary)
			{
				score = SCData.costSettings.settings.contractExtenderLegend;
			}

			// The int cast truncates. For example, a tier value of 33 with a multiplier of 1.5
			// gives 49.5, which becomes a cost of 49.
			int cost = (int) (score * SCData.costSettings.settings.contractExtendCostMultiplier[i]);

			// Option i pairs contractExtendMatches[i] with contractExtendCostMultiplier[i], so the
			// multiplier array must be at least as long as the matches array.
			listContract[i].SetContract(SCData.costSettings.settings.contractExtendMatches[i], cost, OnExtendClick);
		}

		uiContractOptionPrototype.gameObject.SetActive(false);
	}

	public override void Close()
	{
		base.Close();

		// Only the renew listener is removed here, and the option clones are cleared and destroyed
		// below.
		btnGetRenew.RemoveListeners();

		for (int i = 0; i < listContract.Count; i++)
		{
			listContract[i].Clear();
			Destroy(listContract[i].gameObject);
		}

		listContract.Clear();
	}

	/// <summary>
	/// Both paid extensions and the free renew enter here. With enough CR, a positive cost asks for
	/// confirmation first and a zero cost renews at once. Otherwise the player is sent to the cash
	/// tab of the gold shop.
	/// </summary>
	private void OnExtendClick(int matches, int cost)
	{
		if (SCMainData.file.userData.Has(SCUserData.CurrencyType.CR, cost))
		{
			if (cost > 0)
			{
				MenuSystemController.Instance.QuestionPurchase(() => { PurchaseExtender(matches, cost); });
			}
			else
			{
				PurchaseExtender(matches, cost);
			}
		}
		else
		{
			MenuSystemController.Instance.GoToGoldBuy(Menu_GoldBuy.Tab.Cash);
		}
	}

	/// <summary>
	/// Logs the purchase, renews for the given match count, deducts the cost from CR and leaves the
	/// menu.
	/// </summary>
	private void PurchaseExtender(int matches, int cost)
	{
		SCAnalytics.TrackEvent("ContractExtendClick",
			new Dictionary<string, object> {{"id", cricketer.GetCricketer().FullName()}, {"cost", cost}});

		(cricketer).RenewContract(matches, cost);
		SCMainData.file.userData.Subtract(SCUserData.CurrencyType.CR, cost);

		PressBackButton();
	}

	private void OnRenewClick()
	{
		SCAnalytics.TrackEvent("ContractFreeRenewClick",
			new Dictionary<string, object> {{"id", cricketer.GetCricketer().FullName()}});
		// The free renew is a one-match extension at cost 0, which skips the confirmation step.
		OnExtendClick(1, 0);
	}

	/// <summary>
	/// Called when the renew countdown ends, this shows the panel and unlocks the free renew.
	/// </summary>
	private void OnTimerEnd()
	{
		timerRenew.gameObject.SetActive(false);
		panelRenew.alpha = 1;
		btnGetRenew.button.interactable = true;
		btnGetRenew.Set(SCUserData.CurrencyType.CR, "Free");
	}

	/// <summary>
	/// Asks for confirmation. On accept it removes the cricketer by id, leaves the menu, then runs
	/// onComplete. On decline it only leaves the menu.
	/// </summary>
	private void RemoveCricketer(Action onComplete)
	{
		MenuSystemController.Instance.Question("warning",
			cricketer.GetCricketer().FullName() + " will be removed from your squad permanently.", () =>
			{
				// analytics
				SCAnalytics.TrackEvent("RemoveFromSquad", new Dictionary<string, object>
				{
					{"id", cricketer.GetCricketer().FullName()},
					{"overall", cricketer.GetCricketer().GetOvr()},
					{"teamOverall", SCMainData.file.mySquad.GetOvr()},
					{"squadSize", SCMainData.file.mySquad.maxCricketers},
					{"isSquadFull", SCMainData.file.mySquad.IsSquadFull()},
				});

				// The analytics above are sent before removal, so they describe the squad with
				// this cricketer still in it.
				SCMainData.file.mySquad.RemoveCricketer(cricketer.id);

				PressBackButton();

				onComplete();
			},
			() => { PressBackButton(); },
			false
		);
	}
}
