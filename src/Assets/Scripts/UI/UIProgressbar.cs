/*
 * Shows "current/max" and tweens the fill from prev/max to current/max over 1.4 seconds; for
 * example prev 20 and current 50 of 100 goes from 0.2 to 0.5.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIProgressbar : MonoBehaviour
{
	private float fillTime = 1.4f;

	public TextMeshProUGUI txtProgress;
    public Image imgProgressBar;

    public void SetProgress(int current, int max, int prev = 0)
    {
        txtProgress.text = current.ToString("#,0") + "/" + max.ToString("#,0");


		imgProgressBar.fillAmount = (float)prev/(float)max;
		imgProgressBar.DOFillAmount((float)current/(float)max, fillTime);
    }
}
