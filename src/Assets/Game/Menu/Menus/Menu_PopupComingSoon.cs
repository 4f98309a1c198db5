/*
 * A plain popup whose optional button closes it. Listeners are reset on each Open so clicks never
 * stack.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Menu_PopupComingSoon : MenuGroup
{
	public Button button;

	public override void Open(params object[] parameters)
	{
		base.Open(parameters);

		if (button)
		{
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() =>
			{
				MenuSystemController.Instance.menuSystem.ClosePopupMenu();
			});
		}
	}
}
