/*
 * Shows the run button and its progress sliders while a human-controlled batter may run. It
 * follows SCGameBatter's static events, subscribing on enable and unsubscribing on disable.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRunControl : MonoBehaviour
{
    public Button btnRun;
    public Slider sliderIndicator;
    public Slider sliderIndicator2;

    private void OnEnable()
    {
        SCGameBatter.OnRunningAble += Show;
        SCGameBatter.OnRunningDisable += Hide;
        SCGameBatter.OnRunning += Running;
    }

    private void OnDisable()
    {
        SCGameBatter.OnRunningAble -= Show;
        SCGameBatter.OnRunningDisable -= Hide;
        SCGameBatter.OnRunning -= Running;
    }

    public void Show(SCGameBatter batter)
    {
        // AI batters get no button. A click starts that batter running and hides the button, and
        // the sliders then track OnRunning progress.
        if (!batter.isAI)
        {
            btnRun.gameObject.SetActive(true);
            btnRun.onClick.RemoveAllListeners();
            btnRun.onClick.AddListener(() => { batter.StartRunning(); btnRun.gameObject.SetActive(false); });
            sliderIndicator.gameObject.SetActive(true);
            sliderIndicator2.gameObject.SetActive(true);
        }
    }

    public void Hide()
    {
        btnRun.gameObject.SetActive(false);
        // Resets both sliders to zero so the next run starts empty.
        sliderIndicator.value = 0;
        sliderIndicator2.value = 0;
        sliderIndicator.gameObject.SetActive(false);
        sliderIndicator2.gameObject.SetActive(false);
    }

    private void Running(float percentage)
    {
        sliderIndicator.value = percentage;
        sliderIndicator2.value = percentage;
    }
}
