/*
 * Counts down to an expiry time on a label. SetTimeExpire stores the target and callback and shows
 * the label. Update then recomputes the remaining time about once per second, and when the time is
 * up it invokes the callback and hides the label.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UITimerLabel : MonoBehaviour
{
    public CanvasGroup visibility;
    public TextMeshProUGUI txtTimer;

    private DateTime timeExpire;
    private float timeBetweenUpdates = 1;
    private bool hasSet;
    private float currentTime;
    private TimeSpan currentTimespan;
    private System.Action onTimerComplete;

    public void SetTimeExpire(DateTime timeExpire, System.Action onTimerComplete)
    {
        this.timeExpire = timeExpire;
        this.onTimerComplete = onTimerComplete;
        hasSet = true;
        // A negative countdown makes the next Update refresh at once instead of waiting a full
        // interval.
        currentTime = -1;
        SetShow(true);
    }


    private void Update()
    {
        if (hasSet)
        {
            if (currentTime < 0)
            {
                // The expiry is compared with DateTime.Now, so it must be given in local time.
                currentTimespan = timeExpire - DateTime.Now;
                txtTimer.text = GetFormatted(currentTimespan);
                currentTime = timeBetweenUpdates;

                if (currentTimespan.Ticks <= 0)
                {
                    if (onTimerComplete != null)
                    {
                        onTimerComplete.Invoke();
                    }
                    SetShow(false);
                }
            }
            else
            {
                currentTime -= Time.deltaTime;
            }
        }
    }

    public static string GetFormatted(TimeSpan t)
    {
        // For example, 90 minutes gives "1h 30m" and 45 seconds gives "0m 45s".
        if (t.TotalHours >= 1)
        {
            return string.Format("{0}h {1:D2}m", (int)t.TotalHours, t.Minutes, t.Seconds);
        }
        else
        {
            return string.Format("{0}m {1:D2}s", t.Minutes, t.Seconds);
        }
    }


    public void SetShow(bool isShown)
    {
        if (visibility)
        {
            visibility.gameObject.SetActive(isShown);
        }
    }
}
