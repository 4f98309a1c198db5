/*
 * Drives the batting timing meter: a circle slides along a bar to show timing while powering up,
 * and a text label with an animation rates the shot when the bat hits. SetValue moves the circle
 * and restarts a two-second hide timer, SwingBat sets the label, colour and animation, and a new
 * ball hides everything and puts the circle back at the left end.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class UIBattingTimingMeter : MonoBehaviour
{
    public TextMeshProUGUI txtValue;
    public GameObject objectParentShow;
    public Image circle;
    public RectTransform bar;

    public Color colorGood, colorOK, colorBad, colorWrongShot;

    public Animation animations;

    /// <summary>
    /// Fraction of the bar width; -1 is where Hide puts it.
    /// </summary>
    private float circlePosition = -1;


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
        float c = 1f;
        // With c at 1 the target is 1 + timing for negative timing and 1.02 * timing - 1
        // otherwise: timing -0.3 gives 0.7, timing 0.5 gives -0.49. Each call moves 6 * deltaTime
        // of the way, about 0.1 for a 0.016 s frame.
        this.circlePosition = Mathf.Lerp(this.circlePosition, ((((timing < 0f) ? (c + 1f / c + timing) : timing * 1.02f) * c) - c), 6f * TimeManager.deltaTime);
        this.circle.transform.localPosition = new Vector3(this.circlePosition * this.bar.sizeDelta.x, 0f, 0f);
        this.Show();
    }

    private void SwingBat(SCGameBatter.StructHitBall hitBall)
    { 
        float absTiming = Mathf.Abs(hitBall.timing);

        objectParentShow.SetActive(true);

        string s_bad = "Gameplay_Anim_TimingBad", s_good = "Gameplay_Anim_TimingGood";
        Debug.Log("power percent: "+ hitBall.power);
        if (hitBall.wrongShotMultiplier < 0.5f)
        {
            txtValue.text = "WRONG SHOT";
            txtValue.color = colorWrongShot;
            bar.gameObject.SetActive(false);
            animations.Play(s_bad);
        }
        else if (absTiming > SCGameBatter.TIMING_THRESHOLD_PERFECT)
        {
            txtValue.text = "PERFECT";
            txtValue.color = colorGood;
            // A perfect hit with power above 0.9 still plays the bad animation.
            animations.Play(hitBall.power > 0.9f ? s_bad : s_good);
        }
        else if (absTiming > SCGameBatter.TIMING_THRESHOLD_GOOD)
        {
            txtValue.text = "GOOD";
            txtValue.color = colorOK;
            animations.Play(s_good);
        }
        else
        {
            txtValue.text = "POOR";
            txtValue.color = colorBad;
            animations.Play(s_good);
        }
    }

    private void Hide(float battingSkillVsBowler)
    {
        this.bar.gameObject.SetActive(false);
        objectParentShow.SetActive(false);
        circlePosition = -1;
    }

    /// <summary>
    /// Starts at 2, so Update hides the meter two seconds into the component's life even without a
    /// Show.
    /// </summary>
    private float timeTilHide = 2;

    private void Show()
    {
        this.bar.gameObject.SetActive(true);
        this.timeTilHide = 2f;
    }

    void Update()
    {
        if (timeTilHide < 0f)
        {
            Hide(0f);
            timeTilHide = 0;
        }
        else if (timeTilHide > 0f)
        {
            timeTilHide -= TimeManager.deltaTime;
        }
    }
}
