/*
 * Show stores the close callback, restarts the timer, points btnContinue at Close and lets a
 * subclass fill the text through SetValues; the default shows args[0] or nothing. UpdateLogic
 * advances the timer by the time it is given.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// A popup of the match HUD: closed by its button, or by itself after closeAfter seconds when that is set.
public class SCUIPopupPanel : MonoBehaviour
{
    public TextMeshProUGUI txtMessage;
    public Button btnContinue;
    public float closeAfter;

    private Action onClosed;
    private float timeLeft;

    public void Show(Action onClosed, object[] args)
    {
        this.onClosed = onClosed;
        timeLeft = closeAfter;
        gameObject.SetActive(true);
        // Cleared first, so showing the panel again does not add a second Close listener.
        btnContinue.onClick.RemoveAllListeners();
        btnContinue.onClick.AddListener(Close);
        SetValues(args);
        Debug.Log("Popup " + GetType().Name + ": " + txtMessage.text);
    }

    protected virtual void SetValues(object[] args)
    {
        txtMessage.text = args.Length > 0 ? args[0].ToString() : "";
    }

    public void UpdateLogic(float deltaTime)
    {
        if (closeAfter <= 0f)
            return;
        timeLeft -= deltaTime;
        if (timeLeft <= 0f)
            Close();
    }

    public void Close()
    {
        // A hidden panel ignores Close, so the button and the timer together run onClosed only
        // once.
        if (!gameObject.activeSelf)
            return;
        gameObject.SetActive(false);
        Action closed = onClosed;
        onClosed = null;
        if (closed != null)
            closed();
    }
}
