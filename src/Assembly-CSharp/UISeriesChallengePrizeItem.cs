using UnityEngine;
using UnityEngine.UI;

public class UISeriesChallengePrizeItem : MonoBehaviour
{
    public RawImage rewardImage;
    public Button button;
    public GameObject claimed;
    public GameObject locked;
    public Animation animationAvailable;

    public void Set(SCSeriesProgress series, System.Action onClicked)
    {
        if (button != null)
        {
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() => { if (onClicked != null) { onClicked(); } });
        }

        var s = series.GetSeries();
        var reward = s.GetRewardPack();
        if (rewardImage && reward != null)
        {
            rewardImage.texture = reward.GetPackTexture();
        }

        if (claimed)
        {
            claimed.SetActive(series.IsPrizeClaimed());
        }

        if (locked)
        {
            locked.SetActive(!SCMainData.file.progressData.HasCompletedSeries(s));
        }

        if (animationAvailable)
        {
            if (SCMainData.file.progressData.HasCompletedSeries(s) && !series.IsPrizeClaimed())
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
