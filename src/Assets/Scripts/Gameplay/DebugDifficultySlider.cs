using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Needs a Slider on the same GameObject; each change overwrites SCUtil.overrideDifficulty.
/// </summary>
public class DebugDifficultySlider : MonoBehaviour
{
    Slider slider;

    void Start()
    {
        slider = GetComponent<Slider>();

        //Add listener for when the value of the Slider changes, to take action
        slider.onValueChanged.AddListener(DifficultyOverride);

    }

    void DifficultyOverride(float difficultyValue)
    {
        SCUtil.overrideDifficulty = difficultyValue;
    }
}
