/*
 * A yes/no popup. Open takes a heading, text, an accept action, a decline action and a flag that
 * hides Decline, as parameters 0 to 4.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Menu_PopupQuestion : MenuGroup
{
	public Button btnDecline;
	public Button btnAccept;
	public TextMeshProUGUI txtHeading;
	public TextMeshProUGUI txtText;

	public override void Open(params object[] parameters)
	{
		base.Open(parameters);

		txtHeading.text = parameters[0].ToString();
		txtText.text = parameters[1].ToString();
		Action acceptAction = (Action) parameters[2];
		Action declineAction = (Action) parameters[3];
		bool doNotLeaveScreen = (bool) parameters[4];

		btnAccept.onClick.RemoveAllListeners();
		btnAccept.onClick.AddListener(() =>
		{
			SCMenuAudio.Instance.Play(SCMenuAudio.Instance.btnGood);
			// Each button plays its sound and closes the popup before running its action, and a
			// null action only closes.
			MenuSystemController.Instance.menuSystem.ClosePopupMenu();
			if (acceptAction != null)
			{
				acceptAction();
			}
		});

		btnDecline.onClick.RemoveAllListeners();
		btnDecline.onClick.AddListener(() =>
		{
			SCMenuAudio.Instance.Play(SCMenuAudio.Instance.btnBad);
			MenuSystemController.Instance.menuSystem.ClosePopupMenu();
			if (declineAction != null)
			{
				declineAction();
			}
		});

		// When the flag is true, Accept is the only way out.
		btnDecline.gameObject.SetActive(!doNotLeaveScreen);
	}
}
