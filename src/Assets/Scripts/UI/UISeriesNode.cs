/*
 * Fills one series card: the title, progress text, a bar tweened from zero, a lock or completed
 * badge, and the logo. With a progress record, the text and bar come from that record. Without
 * one, the card shows 0 of all matches and is locked unless the player's level and total stars
 * allow the series.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using SCDataTypes;

public class UISeriesNode : MonoBehaviour {

    public TextMeshProUGUI textInfo;
    public TextMeshProUGUI matchesComplete;
    public Image seriesLogo;
    public Image seriesLogoBackground;
    public Button button;
    public Slider slider;
    public Image locked;
    public Image completed;

    internal void SetSeries(SCSeries s,SCSeriesProgress scp=null,int index=-1)
    {
        textInfo.text = s.GetTitle();

        float perc = 0;

        completed.gameObject.SetActive(false);
        locked.gameObject.SetActive(false);

        SetUnlocked(true);

        if(scp!=null)
        {
            perc = scp.CompletionPercent();
            matchesComplete.text = scp.SeriesCompletionString();

            // Completion overrides the progress text with "Done" and shows the completed badge.
            if(SCMainData.file.progressData.HasCompletedSeries(s))
            {
                matchesComplete.text = "Done";
                completed.gameObject.SetActive(true);
            }               
        }
        else
        {



            matchesComplete.text = (0) + "/" + s.GetMatches().Length;

            SetUnlocked(SCMainData.file.progressData.CanPlaySeries(s, SCMainData.file.userData.Get(SCUserData.CurrencyType.Level), SCMainData.file.progressData.GetTotalStarsEarned()));

        }

        // Reset to zero so the bar animates up to the percentage over two seconds each time the
        // card is filled.
        slider.value = 0;

        slider.DOValue(perc, 2f);

        if(seriesLogo!=null)
        {
            seriesLogo.sprite = s.GetSeriesLogoSprite();
        }

        if (seriesLogoBackground != null)
        {
            seriesLogoBackground.sprite = seriesLogo.sprite;
        }
    }

    private void SetUnlocked(bool isUnlocked)
    {
        locked.gameObject.SetActive(!isUnlocked);
    }
}
