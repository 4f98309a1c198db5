/*
 * Debug overlay that pauses TimeManager while shown and unpauses when hidden; it starts hidden,
 * enables its inner debug object only in debug mode, and unpauses before sending the player to the
 * lobby.
 */
using UnityEngine;

public class UIDebugPanel : MonoBehaviour
{
    public GameObject debugGameObject;

    private void Start()
    {
        this.Hide();
        this.debugGameObject.SetActive(SCUtil.isDebugMode);
    }

    public void Show()
    {
        base.gameObject.SetActive(true);
        TimeManager.Pause();
    }

    public void Hide()
    {
        base.gameObject.SetActive(false);
        TimeManager.Unpause();
    }

    public void QuitMatch()
    {
        TimeManager.Unpause();
        SCUtil.LoadLevelLobby();
	}
}
