/*
 * Debug frame-rate readout. Each Update adds the frame's rate to static accumulators. About every
 * half second the mean is published as FPS and the mean frame time as averageFrameTime, and the
 * whole-number string is written to the label. Outside debug mode, or without a text component,
 * the counter disables itself.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(TextMeshProUGUI))]
public class Util_FPSCounter : MonoBehaviour
{
    public static float FPS
    {
        get;
        private set;
    }

    public static string fpsToIntString
    {
        get
        {
            return string.Format("{0:F0} <sub>FPS</sub>", FPS);
        }
    }

    public static string fpsToFloatString
    {
        get
        {
            return string.Format("{0:F2} <sub>FPS</sub>", FPS);
        }
    }

    /// <summary>
    /// The accumulators are static, so every active counter feeds the same totals.
    /// </summary>
    static float updateInterval = 0.5F;

    static float accum = 0; // FPS accumulated over the interval
    static int frames = 0; // Frames drawn over the interval
    static float timeleft=0; // Left time for current interval
    static int counter = 0;
    static float averageFrameValue = 0;

    TextMeshProUGUI fpsText;

    private void Awake()
    {
        fpsText = GetComponent<TextMeshProUGUI>();
        if(SCUtil.isDebugMode==false || fpsText==null)
        {
            enabled = false;
            gameObject.SetActive(false);
        }
    }

    public void Update()
    {
        // timeleft starts at 0, so the very first frame publishes a one-frame sample.
        timeleft -= Time.deltaTime;
        // For example, 30 frames at 1/60 s with timeScale 1 add up to 1800, so FPS becomes 60.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
        averageFrameValue += Time.deltaTime;
        counter++;
        // Update the total value when interval has passed
        if (timeleft <= 0.0)
        {
            FPS = accum / frames;
            averageFrameTime = averageFrameValue / counter;
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
            averageFrameValue = 0;
            counter = 0;

            if (fpsText)
            {
                fpsText.text = fpsToIntString;
            }
        }
    }

    public static float averageFrameTime
    {
        get;
        private set;
    }
}
