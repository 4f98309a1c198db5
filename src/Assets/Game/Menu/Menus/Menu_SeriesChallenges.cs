/*
 * Lets the player browse challenge series grouped by tier and open the matches of one series. Open
 * picks the tier of the first started but incomplete series, resets to the tier list view, and can
 * jump straight into a given series. Focus and SetCurrentTier build the series buttons through
 * SetNodes. A started series opens its details when clicked, and an unstarted one is started
 * first. ShowTiers and ShowDetails switch between the two views. The back button closes the
 * innermost open layer first: match details, then series details, then the menu.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.Events;
using System;

public class Menu_SeriesChallenges : MenuGroup {

    [Header("Header")]
    public UIProgressbar progress;
    public TextMeshProUGUI txtTierName;
    public RawImage imgTierImage;

    public Image lineBetweenSeries;

    [Header("Views")]
    public GameObject view_TierList;
    public GameObject view_ChallengeListDetails;

    [Header("Tier List")]
    public UIChallengeSeriesButton seriesButtonsPrototype;
    public UIChallengeSeriesButton seriesButtonsContinuePrototype;
    public Button btnPrevTier;
    public Button btnNextTier;

    [Header("Series Details")]
    public Button btnPrevMatch;
    public Button btnNextMatch;
    public UIChallengeSeriesButton currentSeriesButton;
    public UIChallengeSeriesMatchDetails seriesDetails;
    public UISeriesDetails scrollingMatches;

    SCSeriesProgress currentSeries;
    SCDataTypes.SeriesTier currentTier;
    int currentTierIndex = 0;

    bool isDetailsOpen = false;
    /// <summary>
    /// No field backs this property; it reads and sets the active state of the selected-match
    /// details object inside scrollingMatches.
    /// </summary>
    bool isMatchDetailsOpen {
        get => scrollingMatches.selectedMatchDetails.gameObject.activeSelf;
        set => scrollingMatches.selectedMatchDetails.gameObject.SetActive(value);
    }

    /// <summary>
    /// Listeners are added once in Start rather than on each Open, so reopening the menu does not
    /// stack them.
    /// </summary>
    void Start() {
        btnNextTier.onClick.AddListener(NextTier);
        btnPrevTier.onClick.AddListener(PrevTier);

        btnNextMatch.onClick.AddListener(NextMatch);
        btnPrevMatch.onClick.AddListener(PrevMatch);
    }

    public override void Open(params object[] parameters) {
        base.Open(parameters);

        SCSeriesProgress potentialSeriesToShow = null;
        // The first parameter is optional, and anything that is not an SCSeriesProgress becomes
        // null through "as".
        if (parameters.Length > 0) {
            potentialSeriesToShow = parameters[0] as SCSeriesProgress;
        }

        currentSeries = null;
        currentTierIndex = 0;
        isDetailsOpen = false;

        // Find current series and show that tier
        for (int i = 0; i < SCData.series.Length; i++) {
            SCSeriesProgress seriesProgress = SCMainData.file.progressData.GetSeriesProgress(SCData.series[i]);

            if (seriesProgress != null) {
                bool isComplete = seriesProgress.IsSeriesComplete();

                // Series are checked in SCData order, and the first one that is started and not
                // complete sets the tier. Series that were never started have no progress and are
                // skipped. If none qualifies, currentTierIndex stays 0 and currentTier keeps its
                // earlier value.
                if (currentSeries == null && !isComplete) {
                    currentSeries = seriesProgress;
                    currentTier = SCData.seriesTier[currentSeries.GetSeries().seriesTier];
                    currentTierIndex = currentTier.index;
                }
            }
        }

        // The views are reset before the optional jump, so SelectSeries can then switch to
        // details.
        ShowTiers();

        if (potentialSeriesToShow != null) {
            // Straight to matches, bam
            SelectSeries(potentialSeriesToShow);
        }
    }

    public override void Focus() {
        base.Focus();
        // Falls back to the tier at currentTierIndex. Focus still builds buttons for every series
        // in SCData.series, while SetCurrentTier uses only the series of one tier.
        if (currentTier == null)
            currentTier = SCData.seriesTier[currentTierIndex];

        List<SCSeries> serieses = SCData.series.ToArray().Select(r => (SCSeries)r).ToList();


        SetNodes(serieses);


    }

    protected override void PressBackButton() {
        // Each press closes one layer: match details first, then the series details view, and only
        // then the menu itself.
        if (isMatchDetailsOpen) {
            isMatchDetailsOpen = false;
            return;
        }

        if (isDetailsOpen) {
            ShowTiers();
            return;
        }

        base.PressBackButton();
    }

    public void SetCurrentTier(SCDataTypes.SeriesTier seriesTier) {

        txtTierName.text = seriesTier.name;

        // SetNodes rebuilds the buttons for this tier, and ShowTiers then switches back to the
        // tier list view.
        SetNodes(GetSeriesFromTier(seriesTier));


        ShowTiers();
    }

    void SetNodes(List<SCSeries> list) {
        // Need to parent it then populate the list. makes sense?
        seriesButtonsContinuePrototype.transform.parent = seriesButtonsPrototype.transform.parent.parent;

        // The continue prototype is moved from the buttons' parent up to that parent's parent, and
        // then one button per series is populated under the buttons' parent.
        List<Transform> buttons = SCUtil.PopulateUIList(seriesButtonsPrototype.transform, seriesButtonsPrototype.transform.parent, list.Count);

        int starSetNode = 0;
        int reqNarSetNode = 0;

        for (int i = 0; i < buttons.Count; i++) {
            UIChallengeSeriesButton btn = buttons[i].GetComponent<UIChallengeSeriesButton>();

            // Because i is always within range here, nextBased always equals i, so the "next"
            // series is the same entry as the current one.
            int nextBased = i;
            bool isOutOfRange = nextBased < 0 || nextBased >= list.Count;
            if (isOutOfRange) {
                nextBased = i;
            }

            SCSeriesProgress potentialSeries = null;
            SCSeriesProgress potentialNextSeries = null;
            if (i < list.Count) {
                potentialSeries = SCMainData.file.progressData.GetSeriesProgress(list[i]);
            }

            if (!isOutOfRange) {
                potentialNextSeries = SCMainData.file.progressData.GetSeriesProgress(list[nextBased]);
            }

            SetSeriesButton(potentialSeries, btn, list[i]);

            // Buttons for tier-1 series get a fixed size of 366 × 413.
            if (list[i].seriesTier == 1) {
                btn.GetComponent<RectTransform>().sizeDelta = new Vector2(366, 413);
            }


            // A separator line is cloned after every odd-indexed button (after buttons 1, 3, 5 and
            // so on) and placed just after it among the siblings.
            if (i % 2 == 1) {
                Image line = Instantiate(lineBetweenSeries);
                line.transform.parent = buttons[i].parent;

                line.transform.SetSiblingIndex(buttons[i].GetSiblingIndex() + 1);
                line.transform.localScale = Vector3.one;
                line.gameObject.SetActive(true);
            }

            float lineFill = 0f;
            int reqStarsSpecial = list[nextBased].reqStarsSpecial;
            int divisions = (reqStarsSpecial - reqNarSetNode);
            lineFill = (starSetNode - reqNarSetNode) / ((float)divisions + .0001f);

            reqNarSetNode = reqStarsSpecial;

            if (potentialNextSeries != null) {
                starSetNode += potentialNextSeries.GetStarsEarned();
            }
        }

        // Finally, if child is active, set the pivot positioning
        seriesButtonsContinuePrototype.gameObject.SetActive(false);
        // The button container's anchored position is reset to the origin after every rebuild.
        seriesButtonsPrototype.transform.parent.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;

    }

    /// <summary>
    /// A started series opens its details when clicked; an unstarted one is started by the click
    /// and then opened.
    /// </summary>
    void SetSeriesButton(SCSeriesProgress scp, UIChallengeSeriesButton seriesButton, SCSeries series) {
        seriesButton.gameObject.SetActive(true);
        if (scp != null) {
            // Series started
            seriesButton.Set(scp);
            seriesButton.SetClick(() => {
                SelectSeries(scp);
            });
        } else {
            // Series not started
            seriesButton.Set(series);
            seriesButton.SetClick(() => {
                StartNewSeries(series);
            });
        }
    }

    /// <summary>
    /// StartSeries creates the progress record, which is then fetched and selected. The click
    /// handler ignores the returned value.
    /// </summary>
    SCSeriesProgress StartNewSeries(SCSeries sCSeries) {
        SCMainData.file.progressData.StartSeries(sCSeries);
        SCSeriesProgress prog = SCMainData.file.progressData.GetSeriesProgress(sCSeries);
        SelectSeries(prog);
        return prog;
    }

    /// <summary>
    /// The header button, the match scroller and the details panel are all filled from the same
    /// progress before the view switches.
    /// </summary>
    public void SelectSeries(SCSeriesProgress series) {
        currentSeriesButton.Set(series);
        scrollingMatches.Set(series);
        seriesDetails.Set(series);

        ShowDetails();
    }


    public void PrevTier() {
        SetNewTier(currentTierIndex - 1);
    }

    public void NextTier() {
        SetNewTier(currentTierIndex + 1);
    }

    public void SetNewTier(int index) {
        currentTierIndex = index;
        // Clamping makes Prev on the first tier or Next on the last tier reload the same tier.
        // With three tiers, an index of 3 becomes 2.
        currentTierIndex = Mathf.Clamp(currentTierIndex, 0, SCData.seriesTier.Length - 1);

        currentTier = SCData.seriesTier[currentTierIndex];

        SetCurrentTier(currentTier);
    }
    
    public void PrevMatch() {
    }

    public void NextMatch() {
    }

    public List<SCSeries> GetSeriesFromTier(SCDataTypes.SeriesTier tier) {
        List<SCSeries> seriesInTier = new List<SCSeries>();
        for (int i = 0; i < SCData.series.Length; i++) {
            // A series belongs to a tier when its seriesTier equals the tier's index.
            if (SCData.series[i].seriesTier == tier.index)
                seriesInTier.Add(SCData.series[i]);
        }

        return seriesInTier;
    }

    public void ShowTiers() {
        isDetailsOpen = false;
        // The two views are mutually exclusive, and match details are always hidden. The sound
        // plays on every call, including the one made from Open.
        view_TierList.SetActive(!isDetailsOpen);
        view_ChallengeListDetails.SetActive(isDetailsOpen);

        isMatchDetailsOpen = false;

        SCMenuAudio.Instance.Play(SCMenuAudio.Instance.seriesCloseASeries);
    }

    public void ShowDetails() {
        isDetailsOpen = true;
        view_TierList.SetActive(!isDetailsOpen);
        view_ChallengeListDetails.SetActive(isDetailsOpen);

        isMatchDetailsOpen = false;

        SCMenuAudio.Instance.Play(SCMenuAudio.Instance.seriesOpenASeries);
    }


}
