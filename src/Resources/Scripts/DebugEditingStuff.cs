/*
 * Reloads the currently loaded scene whenever RestartScene is called.
 */
using UnityEngine;

public class DebugEditingStuff : MonoBehaviour {
	
	public void RestartScene()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
}
