/*
 * A star totaliser bar. Set writes the fill fraction directly, and SetStarsCounter shows a star
 * count label and slides it horizontally to follow the fill.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIChallengeStarTotaliserBar : MonoBehaviour
{
    public Image fill;
    public GameObject starCounter;
    public TextMeshProUGUI txtStarsCount;
    private void Awake()
    {
        // The counter stays hidden until the first SetStarsCounter call.
        starCounter.gameObject.SetActive(false);
    }
    public void SetStarsCounter(int stars)
    {
        starCounter.gameObject.SetActive(true);
        this.txtStarsCount.text = "" + stars;

        RectTransform rectTransform = starCounter.GetComponent<RectTransform>();
        // The target x is fill times twice the counter's width; fill 0.25 with width 100 gives x
        // 50, reached over one second.
        var offset = fill.fillAmount * rectTransform.sizeDelta.x * 2.0f;
        rectTransform.DOAnchorPosX(offset, 1.0f);
    }

    public void Set(float perc)
    {
        this.fill.fillAmount = perc;
    }
}
