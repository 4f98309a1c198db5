/*
 * Runs the squad screen. It shows the main squad and the bench from SCMainData.file.mySquad and
 * lets the player act on a selected squad card: upgrade, swap, energise, remove, or open the
 * contract and leveling menus. Bench cards can be swapped in, promoted, or picked for absorbing
 * into the cricketer shown in the details panel. RefreshLists rebuilds both local lists from the
 * squad data and applies them as filters to the list widgets. It runs on Focus and on every squad
 * OnPlayersChanged event between Open and Close. HideBench and HideDetails clear the pending swap
 * and absorb state, so closing the bench this way cancels an unfinished swap.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class Menu_MySquadXI : MenuGroup {
    public Button btnPlayerContract;
    public Button btnPlayerLeveling;
    public TextMeshProUGUI txtSquadSize;
    public Button btnRemoveCricketer;
    public Button btnSwap;
    public Button btnContinue;
    public Button btnCloseDetails;
    public Button btnCancelSelection;

    public UISquadCricketerDetails cricketerDetails;
    public DebugUIPlayerList squadPlayerList;
    public Animation animationSlideIn;

    public TextMeshProUGUI teamName;
    public SCLogoCreator logo;
    public TextMeshProUGUI ovrBatting;
    public TextMeshProUGUI ovrBowling;
    public TextMeshProUGUI overall;

    [Header("Bench")]
    public DebugUIPlayerList benchPlayerList;
    public Button btnBenchShow;
    public Button btnBenchHide;
    public Image benchUI;
    public UIPlayerCard cardSwappable;
    public GameObject benchSwapUI;

    public Button cricketerDetailsParent;
    public Button btnStore;

    /// <summary>
    /// Squad cricketer whose card currently shows action buttons; Contract, Leveling, Remove and
    /// Swap all act on it and return early when it is null.
    /// </summary>
    private Cricketer selectedCricketer;
    private UIPlayerCard selectedCricketerCard;

    /// <summary>
    /// Squad cricketer waiting for a partner. Swap sets it, the next squad or bench card click
    /// consumes it, and HideBench or HideDetails drops it.
    /// </summary>
    private Cricketer swappableCricketer;
    /// <summary>
    /// True from CricketerStartAbsorb until HideBench; while set, bench clicks choose an absorb
    /// candidate instead of swapping or promoting.
    /// </summary>
    private bool isAbsorbMode;

    /// <summary>
    /// Local copies of the squad and bench lists, used as filters for the two list widgets and
    /// rebuilt by RefreshLists.
    /// </summary>
    private List<CricketerModified> squadCricketersList = new List<CricketerModified>();
    private List<CricketerModified> benchCricketersList = new List<CricketerModified>();
    /// <summary>
    /// Bench cricketer picked for absorbing. While it sits here it is taken out of
    /// benchCricketersList so the bench widget hides it; it never holds more than one entry.
    /// </summary>
    private List<CricketerModified> absorbCricketerList = new List<CricketerModified>();
    private SCMatchData matchData;

    private void OnEnable() {
        squadPlayerList.OnPlayerClicked += SelectedPlayer;
        benchPlayerList.OnPlayerClicked += SelectedBenchedPlayer;

        btnPlayerContract.onClick.AddListener(ViewSelectedPlayerContract);
        btnPlayerLeveling.onClick.AddListener(ViewSelectedPlayerLeveling);
        btnCancelSelection.gameObject.SetActive(false);
        // Clearing before adding keeps repeated enables from stacking duplicate handlers; Contract
        // and Leveling instead rely on the matching RemoveListener calls in OnDisable.
        btnCancelSelection.onClick.RemoveAllListeners();
        btnCancelSelection.onClick.AddListener(OnClickCancelSelection);

        btnRemoveCricketer.onClick.RemoveAllListeners();
        // RemoveCricketer calls its callback without a null check after confirmation, so an empty
        // delegate is passed.
        btnRemoveCricketer.onClick.AddListener(() => { RemoveCricketer(delegate () { }); });

        btnSwap.onClick.RemoveAllListeners();
        // Swap ignores its argument.
        btnSwap.onClick.AddListener(() => { Swap(null); });

        cricketerDetailsParent.onClick.RemoveAllListeners();
        cricketerDetailsParent.onClick.AddListener(HideDetails);

        btnBenchHide.onClick.RemoveAllListeners();
        btnBenchHide.onClick.AddListener(HideBench);

        btnCloseDetails.onClick.RemoveAllListeners();
        btnCloseDetails.onClick.AddListener(HideDetails);

        btnBenchShow.onClick.RemoveAllListeners();
        btnBenchShow.onClick.AddListener(ShowBench);

        btnStore.onClick.RemoveAllListeners();
        btnStore.onClick.AddListener(() => { MenuSystemController.Instance.GoToGoldBuy(Menu_GoldBuy.Tab.Packs); });
    }

    /// <summary>
    /// Does nothing unless both the cricketer and its card are set; otherwise hides that card's
    /// buttons and clears the selection.
    /// </summary>
    private void OnClickCancelSelection() {
        if (selectedCricketer != null && selectedCricketerCard != null) {
            selectedCricketerCard.HideButtonsAll();
            selectedCricketer = null;
            selectedCricketerCard = null;
            btnCancelSelection.gameObject.SetActive(false);
        }
    }

    private void OnDisable() {
        squadPlayerList.OnPlayerClicked -= SelectedPlayer;
        benchPlayerList.OnPlayerClicked -= SelectedBenchedPlayer;

        btnPlayerContract.onClick.RemoveListener(ViewSelectedPlayerContract);
        btnPlayerLeveling.onClick.RemoveListener(ViewSelectedPlayerLeveling);
    }

    public override void Open(params object[] parameters) {
        HideBench();
        // parameters[0] must be a bool that decides whether Continue shows; an optional
        // SCMatchData in parameters[1] is what Continue passes to squad select. Without it,
        // matchData keeps the value from an earlier Open.
        bool hasContinue = (bool)parameters[0];
        if (parameters.Length > 1) {
            matchData = (SCMatchData)parameters[1];
        }
        btnContinue.gameObject.SetActive(hasContinue);
        btnContinue.onClick.RemoveAllListeners();
        btnContinue.onClick.AddListener(() => {
            if (matchData != null) {
                MenuSystemController.Instance.GoToSquadSelect(matchData);
            }
        });
        // Paired with the unsubscribe in Close, so squad changes only refresh this screen while it
        // is open.
        SCMainData.file.mySquad.OnPlayersChanged += RefreshLists;
        base.Open(parameters);
    }

    public override void Close() {
        MenuSystemController.Instance.threeDeeMenuObjects.HideAll();
        SCMainData.file.mySquad.OnPlayersChanged -= RefreshLists;
        base.Close();
    }

    public override void Focus() {
        base.Focus();
        RefreshLists();
        HideDetails();
        selectedCricketer = null;
        // The bench button is shown only when the bench has cricketers.
        btnBenchShow.gameObject.SetActive(SCMainData.file.mySquad.HasCricketersInBench());
    }

    /// <summary>
    /// List.Find returns the first entry with the id, or null, so this is true when any entry
    /// matches.
    /// </summary>
    public bool ContainsPlayer(List<CricketerModified> cm, int id) {
        return NotNull(GetPlayer(cm, id));
    }

    public bool NotNull(CricketerModified cm) {
        return cm != null;
    }

    public CricketerModified GetPlayer(List<CricketerModified> cm, int id) {
        return cm.Find(r => r.id == id);
    }

    private void SelectedPlayer(UIPlayerCard card) {
        var cricketer = card.Cricketer;
        // A pending swap: the clicked squad card is exchanged with swappableCricketer, then the
        // swap, bench and details state are reset.
        if (swappableCricketer != null) {
            SCMainData.file.mySquad.SwapCricketer(swappableCricketer, cricketer);
            cardSwappable.ShowCover(1f);
            swappableCricketer = null;
            RefreshLists();
            HideBench();
            HideDetails();
            btnCancelSelection.gameObject.SetActive(false);
        } else {
            // Clicking another card moves the selection; cancelling first hides the old card's
            // buttons before its reference is overwritten. Clicking the selected card again
            // deselects it.
            if (cricketer != selectedCricketer) {
                OnClickCancelSelection();
                selectedCricketer = cricketer;
                selectedCricketerCard = card;
                card.ShowButtons(OnCricketerUpgrade, OnCricketerSwap, OnCricketerEnergise);
                btnCancelSelection.gameObject.SetActive(true);
            } else {
                card.HideButtonsAll();
                OnClickCancelSelection();
            }
        }
    }

    private void OnCricketerEnergise(CricketerModified cm) {
        // If the player has at least the refill cost in CR, the contract is extended, the card
        // redrawn, the cost deducted and Continue re-checked; otherwise the Cash tab of the gold
        // store opens.
        int cost = cm.ContractRefillCost();
        if (SCMainData.file.userData.Has(SCUserData.CurrencyType.CR, cost)) {
            cm.FreeExtendContract();
            selectedCricketerCard.SetCharacter(cm);
            SCMainData.file.userData.Subtract(SCUserData.CurrencyType.CR, cost);
            CheckMatchCanBePlayed();
        } else {
            MenuSystemController.Instance.GoToGoldBuy(Menu_GoldBuy.Tab.Cash);
        }
    }

    private void OnCricketerSwap(CricketerModified cm) {
        Swap(null);
    }

    private void OnCricketerUpgrade(CricketerModified cm) {
        ShowCricketerDetails(cm);
    }

    private void ShowCricketerDetails(CricketerModified cm) {
        // The details panel gets callbacks for upgrade completion, absorb start, absorb finish and
        // returning an absorb candidate to the bench.
        cricketerDetails.SetCricketer(cm, () => { CricketerWasUpgraded(cm); }, CricketerStartAbsorb, CricketerFinishAbsorb, ReturnAbsorbPlayerBackToBench);
        if (animationSlideIn != null) {
            animationSlideIn.Play();
        }
        cricketerDetailsParent.gameObject.SetActive(true);
        // From() tweens from Y 200 to the panel's current position; alpha is zeroed first so the
        // fade starts invisible.
        cricketerDetails.transform.DOMoveY(200f, 0.5f).From().SetEase(Ease.OutExpo);
        cricketerDetails.GetComponent<CanvasGroup>().alpha = 0f;
        cricketerDetails.GetComponent<CanvasGroup>().DOFade(1f, 0.6f).SetEase(Ease.OutExpo);

        // Any absorb candidate left from a previous view goes back into the bench list so the
        // bench widget shows it again.
        benchCricketersList.AddRange(absorbCricketerList);
        absorbCricketerList.Clear();
        benchPlayerList.SetFilter(benchCricketersList);
    }

    private void CricketerFinishAbsorb() {
        HideBench();
    }

    private void CricketerStartAbsorb(CricketerModified cm) {
        isAbsorbMode = true;
        ShowBench();
    }

    private void CricketerWasUpgraded(CricketerModified cm) {
        // RefreshLists also hides the details panel, so it is reopened for the same cricketer
        // afterwards.
        RefreshLists();
        OnCricketerUpgrade(cm);
    }

    private void HideDetails() {
        cricketerDetailsParent.gameObject.SetActive(false);
        swappableCricketer = null;
        HideBench();
    }

    private void ViewSelectedPlayerContract() {
        if (selectedCricketer != null) {
            MenuSystemController.Instance.menuSystem.GoToMenu(typeof(Menu_PlayerContract), GetCricketer(selectedCricketer));
        }
    }

    private void ViewSelectedPlayerLeveling() {
        if (selectedCricketer != null) {
            MenuSystemController.Instance.menuSystem.GoToMenu(typeof(Menu_PlayerLeveling), GetCricketer(selectedCricketer));
        }
    }

    private CricketerModified GetCricketer(Cricketer c) {
        return SCMainData.file.mySquad.GetCricketerModified(c);
    }

    private void RemoveCricketer(System.Action onComplete) {
        if (selectedCricketer == null) {
            return;
        }
        // After confirmation the cricketer is removed by intID, the callback runs, and Focus
        // rebuilds the lists and clears the selection.
        MenuSystemController.Instance.Question("warning", selectedCricketer.FullName() + " will be removed from your squad permanently.", () => {
            SCMainData.file.mySquad.RemoveCricketer(selectedCricketer.intID);
            onComplete();
            Focus();
            HideDetails();
        }, () => { }, false);
    }

    private void Swap(System.Action onComplete) {
        if (selectedCricketer == null) {
            return;
        }
        // swappableCricketer is set before ShowBench because ShowBench uses it to decide whether
        // the swap strip appears.
        swappableCricketer = selectedCricketer;
        cardSwappable.SetCharacter(swappableCricketer);
        cardSwappable.HideCover();
        ShowBench();
    }

    public void RefreshLists() {
        Debug.Log("Refresh List");
        squadCricketersList.Clear();
        foreach (CricketerModified cm in SCMainData.file.mySquad.cricketersList) {
            squadCricketersList.Add(cm);
        }

        // Shows the count against the limit, e.g. 9 cricketers with a maximum of 11 gives "9/11".
        txtSquadSize.text = string.Format("{0}/{1}", SCMainData.file.mySquad.cricketersList.Count, SCMainData.file.mySquad.maxCricketers);
        // Also drops any pending swap and hides the bench, because the lists below are being
        // replaced.
        HideDetails();

        squadPlayerList.SetRequired(SCMainData.file.mySquad.maxCricketers);
        squadPlayerList.UseCricketersFromSquad = true;
        squadPlayerList.SetFilter(squadCricketersList);
        squadPlayerList.RefreshPlayerList();

        benchCricketersList.Clear();
        foreach (CricketerModified cm in SCMainData.file.mySquad.cricketersBenchList) {
            benchCricketersList.Add(cm);
        }
        benchPlayerList.SetFilter(benchCricketersList);

        teamName.text = SCMainData.file.mySquad.GetTitle() + "\n" + SCMainData.file.mySquad.GetSubtitle();
        // "#0" prints the ratings with no decimal places.
        overall.text = SCMainData.file.mySquad.GetOvr().ToString("#0");
        ovrBatting.text = SCMainData.file.mySquad.GetBattingOvr().ToString("#0");
        ovrBowling.text = SCMainData.file.mySquad.GetBowlingOvr().ToString("#0");

        logo.SetLogo(SCMainData.file.mySquad.myTeam);

        CheckMatchCanBePlayed();
    }

    private void CheckMatchCanBePlayed() {
        btnContinue.interactable = SCMainData.file.mySquad.IsFirstXIMatchReady();
    }

    private void HideBench() {
        benchUI.gameObject.SetActive(false);
        // Leaving the bench always cancels a pending swap and ends absorb mode, in this screen and
        // in the details panel.
        swappableCricketer = null;
        isAbsorbMode = false;
        cricketerDetails.DisableAbsorbMode();
    }

    private void ShowBench() {
        benchUI.gameObject.SetActive(true);
        // Alpha is reset so each opening fades in from transparent.
        benchUI.GetComponent<CanvasGroup>().alpha = 0f;
        benchUI.GetComponent<CanvasGroup>().DOFade(1f, 0.5f).SetEase(Ease.InOutExpo);
        benchSwapUI.SetActive(swappableCricketer != null);
    }

    /// <summary>
    /// Undoes TryAbsorb: the cricketer moves from the absorb list back to the bench list, and the
    /// filter is reapplied so the widget shows it.
    /// </summary>
    private void ReturnAbsorbPlayerBackToBench(CricketerModified cm) {
        absorbCricketerList.Remove(cm);
        benchCricketersList.Add(cm);
        benchPlayerList.SetFilter(benchCricketersList);
    }

    private void SelectedBenchedPlayer(UIPlayerCard card) {
        var cricketer = card.Cricketer;
        var cm = card.CricketerModified;
        // In absorb mode a new pick replaces the current one: the old candidate returns to the
        // bench first, so at most one is held.
        if (isAbsorbMode) {
            if (absorbCricketerList.Count == 0) {
                TryAbsorb(card);
            } else if (absorbCricketerList.Count == 1) {
                ReturnAbsorbPlayerBackToBench(absorbCricketerList[0]);
                TryAbsorb(card);
            }
        } else {
            // With a pending swap, the clicked bench cricketer trades places with the squad
            // cricketer.
            if (swappableCricketer != null) {
                SCMainData.file.mySquad.SwapBenchCricketer(swappableCricketer, cricketer);
                cardSwappable.ShowCover(1f);
                swappableCricketer = null;
                RefreshLists();

                HideBench();
            } else if (!SCMainData.file.mySquad.IsSquadFull()) {
                MenuSystemController.Instance.Question("promote player", "Promote player to main squad?", () => {
                    SCMainData.file.mySquad.PromoteCricketerFromBench(cricketer);
                    RefreshLists();
                    HideBench();
                }, null, false);
            }
        }
    }

    /// <summary>
    /// Moves the clicked bench cricketer into the absorb list, tells the details panel, and hides
    /// it from the bench widget.
    /// </summary>
    private void TryAbsorb(UIPlayerCard card) {
        CricketerModified cm = card.CricketerModified;
        absorbCricketerList.Add(cm);
        cricketerDetails.AbsorbSelectCricketer(cm);
        benchCricketersList.Remove(cm);
        benchPlayerList.SetFilter(benchCricketersList);
    }
}
