/*
 * Shows the heading and text from parameters[0] and [1] next to a rotating spinner.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Menu_PopupLoading : MenuGroup
{
	public TextMeshProUGUI txtHeading;
	public TextMeshProUGUI txtText;
	public Image spinner;
	public float speedOfSpinner = 0.5f;

	private void Awake()
	{
		speedOfTravel = 100000;
		distanceOfTravel = 0;
	}

	public override void Open(params object[] parameters)
	{
		base.Open(parameters);

		txtHeading.text = parameters[0].ToString();
		txtText.text = parameters[1].ToString();
	}

	protected override void Update()
	{
		base.Update();

		// Rotates about the z axis by speedOfSpinner degrees per second, so at 0.5 a full turn
		// takes 720 seconds.
		spinner.transform.Rotate(Vector3.forward * speedOfSpinner * Time.deltaTime);
	}
}
