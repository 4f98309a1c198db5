/*
 * Shows one match of a series at a time, with the series logo, the star requirements, the
 * opponent's name, rating and logo, and a play button that is enabled only when CanPlayMatch
 * allows it. Set opens on the player's next match, and the previous and next buttons step through
 * the matches, clamped to the series bounds. Play starts the series in the save data if needed,
 * launches the displayed match, plays the panel animation and hides the play button. Reopen
 * reverses the animation and restores the button.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UIChallengeSeriesMatchDetails : MonoBehaviour
{
    public UIChallengeStars stars;
    public Image imgSeriesLogo;
    public SCLogoCreator teamLogo;
    public TextMeshProUGUI txtOpponentTeam;
    public TextMeshProUGUI txtOpponentOvr;
    public Button btnPlay;
    public Button btnPrev;
    public Button btnNext;
    public UIProgressbar progress;
    public Button btnCloseBackground;

    public Animation anim;
    public AnimationClip clipReverse;




    /// <summary>
    /// Zero-based index into the series' matches of the match being displayed.
    /// </summary>
    int currentIndex = 0;
    SCSeriesProgress scp;






    void Start()
    {
        if (btnPrev)
            btnPrev.onClick.AddListener(PrevMatch);
        if (btnNext)
            btnNext.onClick.AddListener(NextMatch);
        if (btnPlay)
            btnPlay.onClick.AddListener(PlayMatch);
        if (btnCloseBackground)
            btnCloseBackground.onClick.AddListener(CloseThis);
    }

    private void CloseThis()
    {
        this.gameObject.SetActive(false);
    }

    private void PlayMatch()
    {
        SCSeriesProgress progress = this.scp;
        // With no saved progress the series is started and saved, and the local progress then
        // refers to the new record while this.scp stays unchanged.
        if (SCMainData.file.progressData.GetSeriesProgress(scp.GetSeries()) == null)
        {
            progress = SCMainData.file.progressData.StartSeries(scp.GetSeries());
            SCMainData.SaveFile();
        }

        SCMatchData next = this.scp.GetSeries().GetMatches()[currentIndex];
        // The displayed match is played; progress.GetNextMatch is used only when that array entry
        // is null.
        SCMatchData nextMatch = next != null ? next : progress.GetNextMatch();

        // Reopen is passed to the launch here and also subscribed to the popup's onClose below;
        // Reopen removes its own subscription when it runs.
        MenuSystemController.Instance.PlayTeamCollectionMatch(nextMatch, progress, Reopen);
        if (anim)
        {
            anim.Play();
        }
        if (btnPlay)
            btnPlay.gameObject.SetActive(false);

        Menu_PopupMatchDetails_TeamCollection.onClose += Reopen;
    }

    private void Reopen()
    {
        Menu_PopupMatchDetails_TeamCollection.onClose -= Reopen;
        if (anim)
        {
            anim.Play(clipReverse.name);
        }
        if (btnPlay)
            btnPlay.gameObject.SetActive(true);
    }

    internal void Clear()
    {
        stars.gameObject.SetActive(false);
    }

    public void Set(SCSeriesProgress scp)
    {

        this.scp = scp;
        imgSeriesLogo.sprite = scp.GetSeries().GetSeriesLogoSprite();


        // Resetting the index first and then jumping to nextMatchIndex means a fresh Set always
        // shows the player's next match.
        this.currentIndex = 0;
        SetCurrentMatch(scp.nextMatchIndex);

    }


    public void NextMatch()
    {
        SetCurrentMatch(currentIndex + 1);
    }

    public void PrevMatch()
    {
        SetCurrentMatch(currentIndex - 1);
    }


    public void SetCurrentMatch(int index)
    {

        SCMatchData[] matchesInSeries = scp.GetSeries().GetMatches();

        // The unclamped request is kept for the progress bar; with 8 matches, a request for 9
        // shows index 7 and passes (8, 8, 10).
        int previousIndex = index;

        currentIndex = index;
        currentIndex = Mathf.Clamp(currentIndex, 0, matchesInSeries.Length - 1);
        if (progress)
            progress.SetProgress(currentIndex + 1, matchesInSeries.Length, previousIndex + 1);
        Set(matchesInSeries[currentIndex], scp);
    }

    /// <summary>
    /// Redraws every match-specific field; it can be called directly with a match outside the index
    /// stepping.
    /// </summary>
    public void Set(SCMatchData match, SCSeriesProgress scp)
    {

        this.scp = scp;
        this.stars.gameObject.SetActive(true);
        stars.Set(match, scp);
        SCTeam opponentTeam = match.GetOpponentTeam();
        txtOpponentTeam.text = opponentTeam.GetName();
        if (txtOpponentOvr)
        {
            txtOpponentOvr.text = "" + opponentTeam.GetOvr();
        }
        teamLogo.SetLogo(match.GetOpponentTeam());
        imgSeriesLogo.sprite = scp.GetSeries().GetSeriesLogoSprite();
        if (btnPlay)
        {
            btnPlay.interactable = scp.CanPlayMatch(match);
        }
    }
}
