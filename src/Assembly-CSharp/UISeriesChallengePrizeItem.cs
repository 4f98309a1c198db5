/*
 * Shows one series prize slot: the reward pack image, a claimed mark, a lock until the series is
 * completed, and a looping animation while the prize can be claimed.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISeriesChallengePrizeItem : MonoBehaviour
{
    public RawImage rewardImage;
    public Button button;
    public GameObject claimed;
    public GameObject locked;
    public Animation animationAvailable;

    public void Set(SCSeriesProgress progress, System.Action onClicked)
    {
        if (button != null)
        {
            button.onClick.RemoveAllListeners();
            // Replaces earlier listeners; a null callback makes the click do nothing.
            button.onClick.AddListener(() => { if (onClicked != null) { onClicked(); } });
        }

        var series = progress.GetSeries();
        var reward = series.GetRewardPack();
        if (rewardImage && reward != null)
        {
            rewardImage.texture = reward.GetPackTexture();
        }

        if (claimed)
        {
            claimed.SetActive(progress.IsPrizeClaimed());
        }

        if (locked)
        {
            locked.SetActive(!SCMainData.file.progressData.HasCompletedSeries(series));
        }

        if (animationAvailable)
        {
            // Plays only when the series is completed and the prize is unclaimed. Otherwise it
            // rewinds to the first frame and stops, so the item rests still.
            if (SCMainData.file.progressData.HasCompletedSeries(series) && !progress.IsPrizeClaimed())
            {
                animationAvailable.Play();
            }
            else
            {
                animationAvailable.Rewind();
                animationAvailable.Stop();
            }
        }
    }
}
