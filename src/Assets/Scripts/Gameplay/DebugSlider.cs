using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Needs a Slider on the same GameObject; every value change is routed to Slide.
/// </summary>
public class DebugSlider : MonoBehaviour {

    Slider slider;
    public Slider.SliderEvent sd;
    public string arg = "param";
    // Use this for initialization
    void Start()
    {
        slider = GetComponent<Slider>();
        
        //Add listener for when the value of the Slider changes, to take action
        slider.onValueChanged.AddListener(Slide);

    }

    public void Slide(float value)
    {
    }


}
