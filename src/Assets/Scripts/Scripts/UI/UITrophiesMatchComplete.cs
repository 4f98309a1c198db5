/*
 * Result overlay for a hub match. Setup writes victory or defeat and the signed points change,
 * then rewinds and replays the animation. Reset hides the overlay by zeroing the alpha of its
 * CanvasGroup.
 */
using TMPro;
using UnityEngine;

public class UITrophiesMatchComplete: MonoBehaviour
{
    public Animation animation;
    public TextMeshProUGUI txtResult;
    public TextMeshProUGUI txtPoints;

    public void Setup(bool didWin, int pointsChange)
    {
        txtResult.text = didWin ? "VICTORY" : "DEFEAT";
        txtPoints.text = (pointsChange >= 0 ? "+" : "") + pointsChange.ToString("n0");
        animation.Rewind();
        animation.Play();
    }

    internal void Reset()
    {
        GetComponent<CanvasGroup>().alpha = 0;
    }
}
