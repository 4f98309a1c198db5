/*
 * Toggles the first child as a debug view and broadcasts printed strings through a static event.
 * IsHidden returns true while that child is active in the hierarchy.
 */
using UnityEngine;

public class UIGameplayDebugTest : MonoBehaviour
{
	public SCMatch match;
	public delegate void DebugPrinted(string s);
	
	public static event DebugPrinted OnDebugPrinted;

	public void ShowHide(bool shouldShow)
	{
		transform.GetChild(0).gameObject.SetActive(shouldShow);
	}

	public bool IsHidden()
	{
		return transform.GetChild(0).gameObject.activeInHierarchy;
	}

	public void Print (string s)
	{
		OnDebugPrinted(s);
	}
}
