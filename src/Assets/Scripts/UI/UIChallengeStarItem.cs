/*
 * Shows one star requirement: sets its text and draws the star white, fully opaque when earned and
 * at 30% alpha when not.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UIChallengeStarItem : MonoBehaviour
{
    public Image starImage;
    public TextMeshProUGUI txtDetails;

    public void Set(string text, bool isStarComplete)
    {
        Color color = Color.white;
        color.a = isStarComplete ? 1.0f : 0.3f;
        starImage.color = color;
        txtDetails.text = text;
    }
}
