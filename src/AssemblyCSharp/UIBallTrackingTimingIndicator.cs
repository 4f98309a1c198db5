/*
 * Shows a coloured timing marker for each delivery, driven by static batter events. Finishing the
 * power-up records the ball, colours the image by timing and shows it briefly; a hit recolours it,
 * or hides it on a wrong shot, and keeps it up for one second; a new ball hides it. Update runs
 * the hide countdown.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBallTrackingTimingIndicator : MonoBehaviour
{
    public UITrackTransformPosition indicator;
    public Image indicatorImage;

    /// <summary>
    /// Negative means Update mirrors the ball's isShown flag; positive is seconds left before
    /// hiding; zero means idle. Only the initial value is negative.
    /// </summary>
    private float hideTimer = -1;
    private SCGameBall ball;

    void OnEnable()
    {
        SCGameBatter.OnFinishPoweringUp += SetValue;
        SCGameBatter.OnBatNewBall += Hide;
        SCGameBatter.OnHitBall += SwingBat;
    }

    private void OnDisable()
    {
        SCGameBatter.OnFinishPoweringUp -= SetValue;
        SCGameBatter.OnBatNewBall -= Hide;
        SCGameBatter.OnHitBall -= SwingBat;
    }

    private void SetValue(SCGameBall ball, SCGameBatter.ShotPlaces shotPlacement, float timing, bool isRightHanded)
    {
        this.ball = ball;
        float absTiming = Mathf.Abs(timing);

        if (absTiming > SCGameBatter.TIMING_THRESHOLD_PERFECT)
        {
            indicatorImage.color = Color.green;
        }
        else if (absTiming > SCGameBatter.TIMING_THRESHOLD_GOOD)
        {
            indicatorImage.color = Color.yellow;
        }
        else 
        {
            indicatorImage.color = Color.red;
        }

        // Shown for 0.02 seconds of TimeManager time, after which Update hides it and leaves the
        // timer at zero.
        hideTimer = 0.02f;
        Show();
    }

    private void SwingBat(SCGameBatter.StructHitBall hitBall)
    {      
        float absTiming = Mathf.Abs(hitBall.timing);

        // A multiplier under 0.5 counts as a wrong shot.
        if (hitBall.wrongShotMultiplier < 0.5f)
        {
            indicatorImage.gameObject.SetActive(false);
        }
        else if (absTiming > SCGameBatter.TIMING_THRESHOLD_PERFECT)
        {
            indicatorImage.color = Color.green;
        }
        else if (absTiming > SCGameBatter.TIMING_THRESHOLD_GOOD)
        {
            indicatorImage.color = Color.yellow;
        }
        else
        {
            indicatorImage.color = Color.red;
        }
        hideTimer = 1f;
    }

    /// <summary>
    /// The float only matches the OnBatNewBall signature, which is why Update can pass 0f.
    /// </summary>
    private void Hide(float battingSkillVsBowler)
    {
        indicatorImage.gameObject.SetActive(false);
    }

    private void Show()
    {
        indicatorImage.gameObject.SetActive(true);
    }

    void Update()
    {
        if (hideTimer > 0)
        {
            hideTimer -= TimeManager.deltaTime;
            if (hideTimer <= 0)
            {
                Hide(0f);
                hideTimer = 0;
            }
        }
        else if (hideTimer < 0 
            && ball != null
            && indicatorImage.gameObject.activeSelf != ball.isShown)
        {
            indicatorImage.gameObject.SetActive(ball.isShown);
        }
    }
}
