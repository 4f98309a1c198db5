/*
 * Prepends every message raised through UIGameplayDebugTest.OnDebugPrinted to a UI text, so the
 * newest line shows first.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugPrints : MonoBehaviour {
    public Text debugText;
    public static DebugPrints Instance;

    private void Awake()
    {
        // Only the first instance to wake becomes Instance, but every instance subscribes to the
        // event.
        if (Instance == null) Instance = this;
        UIGameplayDebugTest.OnDebugPrinted += DebugPrint;
    }

    private void OnDestroy()
    {
        UIGameplayDebugTest.OnDebugPrinted -= DebugPrint;
    }

    public void DebugPrint(string s)
    {
        debugText.text = s + "\n" + debugText.text;
    }

}
