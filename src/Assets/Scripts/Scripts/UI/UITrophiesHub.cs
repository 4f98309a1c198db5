/*
 * Drives the trophies hub. SetProgress shows the points and fills a bar between the last and next
 * milestones; after a hub match it first plays a victory or defeat overlay. The play button builds
 * a quick match against a random team from the player's collection. It also sets a static flag
 * that the next SetProgress reads and then clears. The claim button awards a pack, records the
 * claim, saves and redraws.
 */
using DG.Tweening;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UITrophiesHub: MonoBehaviour
{
    public UITrophiesHubMilestoneComplete milestoneComplete;
    public UITrophiesMatchComplete matchComplete;
    public TextMeshProUGUI txtPoints;
    public TextMeshProUGUI txtPointsNext;
    public TextMeshProUGUI txtPointsChange;
    public Image progressbar;
    public Image progressbarChange;
    public RawImage rankImage;
    public Button btnPlay;
    public Button btnClaimReward;

    private SCTrophiesProgressData trophiesProgress;
    private SCMatch lastMatchCompleteShown;

    public void Start()
    {
        btnPlay.onClick.RemoveAllListeners();
        btnPlay.onClick.AddListener(OnClickPlayMatch);
        if (btnClaimReward)
        {
            btnClaimReward.onClick.RemoveAllListeners();
            btnClaimReward.onClick.AddListener(OnClickClaimReward);
        }
    }

    internal void SetProgress(SCTrophiesProgressData trophiesProgress)
    {
        txtPoints.text = trophiesProgress.points.ToString("n0");
        txtPointsNext.text = trophiesProgress.pointsNext.ToString("n0") ?? "";
        txtPointsChange.text = (trophiesProgress.lastPointsChange >= 0 ? "+" : "") + trophiesProgress.lastPointsChange.ToString("n0") ;
        txtPointsChange.gameObject.SetActive(trophiesProgress.lastPointsChange != 0);

        // Fills are fractions of the span between milestones. For example, with pointsLast 100,
        // pointsNext 200, points 150 and change +20: range is 100, pointsNow 50 and pointsAfter
        // 30. The bar starts at 0.3 and tweens to 0.5, while the change bar shows 0.5 at once.
        int range = trophiesProgress.pointsNext - trophiesProgress.pointsLast;
        int pointsNow = trophiesProgress.points - trophiesProgress.pointsLast;
        int pointsAfter = pointsNow - trophiesProgress.lastPointsChange;
        float fillAmountNow = (pointsNow / (float)range);
        float fillAmountAfter = (pointsAfter / (float)range);
        float delayAmount = 1;

        matchComplete.Reset();
        if (SCTrophiesProgressData.isPlaying && trophiesProgress.LastMatchComplete !=null)
        {
            // Matches are compared by reference, so the overlay plays once per completed match.
            // Its clip length then delays the bar tween, which otherwise waits one second.
            if (trophiesProgress.LastMatchComplete != lastMatchCompleteShown)
            {
                lastMatchCompleteShown = trophiesProgress.LastMatchComplete;
                matchComplete.Setup(lastMatchCompleteShown.DidPlayerWinMatch(), trophiesProgress.lastPointsChange);
                delayAmount = matchComplete.animation.clip.length;
                
            }
        }
        progressbar.fillAmount = fillAmountAfter;
        progressbar.DOFillAmount(fillAmountNow, 1).SetEase(Ease.OutExpo).SetDelay(delayAmount);
        progressbarChange.fillAmount = fillAmountNow;

        // Cleared so later refreshes don't replay the overlay.
        SCTrophiesProgressData.isPlaying = false;
        milestoneComplete.gameObject.SetActive(trophiesProgress.isProgressComplete);
        this.trophiesProgress = trophiesProgress;
    }
    public void SetMilestoneComplete()
    {
        milestoneComplete.gameObject.SetActive(true);
    }

    private void OnClickPlayMatch()
    {
        SCTrophiesProgressData.isPlaying = true;
        // The first of the sorted shards is the team played, and its upgrade level is written onto
        // the shared team data.
        var teamShard = SCMainData.file.progressData.teamShardProgress.GetSortedTeams()[0];
        var myTeam = SCData.team[teamShard.teamID];
        myTeam.level = teamShard.upgradeLevel;
        var matchData = DownloadMatchData.MakeCopyOfMatchData(SCData.match["Quickmatch_" + 2.ToString("00")]);
        // Opponents come from the player's collection minus the player's own team. At least one
        // must remain, or indexing the empty list throws.
        var opponentTeams = SCData.team.ToArray().Where(r => r.collection == myTeam.collection).ToList();
        opponentTeams.RemoveAll(r => r.id == myTeam.id);
        var opponentTeam = opponentTeams[UnityEngine.Random.Range(0, opponentTeams.Count)];
        matchData.opponentTeamID = opponentTeam.id;
        // For example, trophies level 3 gives 72 plus a random offset from -5 to 5, because the
        // int Range upper bound is exclusive, so the result is 67 to 77.
        matchData.opponentOverall = 60+(SCMainData.file.progressData.trophiesProgress.level * 4) +  UnityEngine.Random.Range(-5, 6);
        matchData.overrideMyTeamID = myTeam.id;

        var match = DownloadMatchData.GetMatchFromSheet(matchData,myTeam);
        MenuSystemController.Instance.PlayMatch(match, matchData);
    }

    private void OnClickClaimReward()
    {
        MenuSystemController.Instance.AwardPack(SCData.pack.level2, null,true);
        trophiesProgress.ClaimCompleteReward();
        SCMainData.SaveFile();
        SetProgress(trophiesProgress);
    }
}
