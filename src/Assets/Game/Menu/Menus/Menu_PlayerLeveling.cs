/*
 * Opens on the cricketer in parameters[0], filling the details panel and the level progress
 * display for it.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Menu_PlayerLeveling : MenuGroup
{
	public UISquadCricketerDetails details;
	public UILevelProgress levelProgress;

	private CricketerModified cricketer;

	public override void Open(params object[] parameters)
	{
		base.Open(parameters);

		cricketer = (CricketerModified) parameters[0];

		details.SetCricketer(cricketer);

		levelProgress.SetProgress(cricketer, true);
	}
}
