/*
 * PlayCutscene stores a callback and a duration, and Update counts the duration down in scaled
 * frame time, calling the callback once at zero. Clear drops the callback and hides the object.
 */
using System;
using UnityEngine;

public class SCGameCutscene : MonoBehaviour
{
    private Action onDone;
    private float timeLeft;

    public void PlayCutscene(float seconds, Action onDone)
    {
        Debug.Log("Cutscene " + name + ": " + seconds + "s");
        this.onDone = onDone;
        timeLeft = seconds;
    }

    public void Clear()
    {
        onDone = null;
        gameObject.SetActive(false);
    }

    private void Update()
    {
        if (onDone == null)
            return;
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0f)
        {
            Action done = onDone;
            // Cleared before the call, so a callback that starts a new cutscene keeps its new
            // callback.
            onDone = null;
            done();
        }
    }
}
