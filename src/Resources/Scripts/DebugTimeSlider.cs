using UnityEngine;
using UnityEngine.UI;

public class DebugTimeSlider : MonoBehaviour
{
    Slider slider;

    /// <summary>
    /// Needs a Slider on this GameObject; each value goes straight to
    /// SCUtil.SetTimeMultiplierOverride.
    /// </summary>
    void Start()
    {
        slider = GetComponent<Slider>();

        //Add listener for when the value of the Slider changes, to take action
        slider.onValueChanged.AddListener(SCUtil.SetTimeMultiplierOverride);
    }
}
