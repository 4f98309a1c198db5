/*
 * Pre-match squad picker with two panels, one for choosing which owned cricketers play and one
 * comparing the chosen side with the opponent. Open reads the SCMatchData passed as the first
 * parameter and takes the required count from it. Setup then resets the ID lists so every squad
 * member is on the bench, after which Open fills selected with the whole squad and shows the
 * comparison panel. Bench clicks move IDs from notselected to selected, or send expired contracts
 * to the contract menu, and team clicks move them back. Each change calls RefreshLists, which
 * enables finishing only when IsCriteriaMet passes. GoToMatch hands the selected IDs to the
 * completion callback and saves.
 */
using System
    ;
using System.Collections.Generic
    ;
using System.Linq
    ;
using UnityEngine
    ;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Menu_SquadSelect : MenuGroup
{
    public GameObject panelSelectSquad;
    public GameObject panelCompareSquads;

    [Header("Select Squad")]
    public UIMatchCricketerCriteriaGroup criteriaGroup;

    public DebugUIPlayerList benchList
        ;

    public DebugUIPlayerList matchSelectionTeamList
        ;

    public TMPro.TextMeshProUGUI mySelectTeamName
        ;

    public TMPro.TextMeshProUGUI mySelectTeamOvr
        ;

    public SCLogoCreator mySelectTeamLogo
        ;

    Text playerCountText;
    public Image tickCircle;
    
    public
        Button
        btnFinishSquadSelect
        ;

    public Button btnGoToMatch
        ;

    [Header("Renew All with Gold")]
    public GameObject panelRenewEntireSquad;

    public UICurrencyButton btnRenewEntireSquad;
    /// <summary>
    /// Gold price for renewing every expired contract; Focus recomputes it, and
    /// BuyRenewAllSquadForGold both charges it and reports it in analytics.
    /// </summary>
    private int renewAllCost = 2;

    [Header("Compare Teams")]
    public
        DebugUIPlayerList
        mySquadList
        ;

    public
        DebugUIPlayerList
        theirSquadList
        ;

    public List<SCLogoCreator> ourLogo
        ;

    public List<SCLogoCreator> opponentLogo
        ;

    public TMPro.TextMeshProUGUI theirTeamName
        ;

    public TMPro.TextMeshProUGUI theirTeamOvr
        ;

    public TMPro.TextMeshProUGUI myTeamName
        ;

    public TMPro.TextMeshProUGUI myTeamOvr
        ;

    /// <summary>
    /// Set in Setup(Action); GoToMatch passes the selected IDs to it.
    /// </summary>
    private Action<List<int>>
        onComplete
        ;

    private SCTeam
        otherTeam
        ;

    /// <summary>
    /// maxPlayers is copied from requiredPlayers in Setup and caps how many cricketers
    /// SelectedPlayer accepts.
    /// </summary>
    int maxPlayers = 1;
    int requiredPlayers = 1;

    SCMatchData matchData;

    /// <summary>
    /// selected and notselected hold integer cricketer IDs and drive the team list and the bench
    /// list; SelectedPlayer and RemovedPlayer move an ID from one to the other.
    /// </summary>
    private List<int>
        selected = new List<int>
            ()
        ;

    private List<int>
        notselected = new List<int>
            ()
        ;

    /// <summary>
    /// Kept in step with selected but holding the modified cricketer records; its count, not
    /// selected's, decides whether the criteria are met.
    /// </summary>
    private List<CricketerModified> selectedModifiedCricketers = new List<CricketerModified>();

    public override void Open
        (params object[] parameters)
    {
        // Precondition: parameters[0] must be an SCMatchData, or the cast throws.
        matchData = (SCMatchData)parameters[0];
        otherTeam = matchData.GetOpponentTeam();
        requiredPlayers = matchData.GetMaxCricketers();

        ShowSquadSelect();

        theirSquadList.SetRequired(requiredPlayers);
        theirSquadList.SetFilter(otherTeam);

        // Must follow the requiredPlayers assignment, because Setup copies that value into
        // maxPlayers and into the team list's required count.
        Setup(MenuSystemController.Instance.FinishSquadSelect)
            ;

        theirTeamName.text = otherTeam.GetName()
            ;

        var myTeam = SCMainData.file.mySquad.myTeam;
        myTeamName.text = myTeam.GetName()
            ;

        mySelectTeamName.text = myTeam.GetName()
            ;

        myTeamOvr.text = "" + SCMainData.file.mySquad.GetOvr()
            ;

        theirTeamOvr.text = "" + otherTeam.GetOvr()
            ;


        mySelectTeamLogo.SetLogo
            (myTeam)
            ;

        foreach (var item in ourLogo)
        {
            item.SetLogo(myTeam)
                ;
        }

        foreach (var item in opponentLogo)
        {
            item.SetLogo(otherTeam)
                ;
        }

        // Setup has just cleared selected, so adding every squad ID here makes the comparison
        // panel open with the full squad.
        selected.AddRange(SCMainData.file.mySquad.cricketersList.Select
                (r => r.id)
            .ToList
                ()
        );
        FinishSquadSelect()
            ;
        
        base.Open
            (parameters);
    }

    public override void Focus
        ()
    {
        base.Focus
            ();

        // Counts cricketers with zero contract matches left; the renew-all price is that count
        // times the multiplier, truncated. Example: 3 expired with a multiplier of 1.5 gives
        // (int)4.5 = 4 gold.
        int contractsExpired = 0;
        for (int i = 0; i < SCMainData.file.mySquad.cricketersList.Count; i++)
        {
            if (SCMainData.file.mySquad.cricketersList[i]
                    .contractMatchesLeft == 0)
            {
                contractsExpired++;
            }
        }

        if (contractsExpired > 0)
        {
            panelRenewEntireSquad.gameObject
                .SetActive(true
                    )
                ;
            renewAllCost = (int)(contractsExpired *
                                 SCData.costSettings.settings.contractRenewEntireSquadCostMultiplier);
            btnRenewEntireSquad.Set(SCUserData.CurrencyType.GD,
                    renewAllCost.ToString(
                        "n0"))
                ;
            // Removing before adding keeps a single handler even though Focus runs every time the
            // menu regains focus.
            btnRenewEntireSquad.button.onClick
                .RemoveListener(BuyRenewAllSquadForGold)
                ;
            btnRenewEntireSquad.button.onClick
                .AddListener(BuyRenewAllSquadForGold)
                ;
        }
        else
        {
            panelRenewEntireSquad.gameObject
                .SetActive(false
                    )
                ;
        }
        
        RefreshLists();
        
        SetBackButtonFunction(()=>{MenuSystemController.Instance.GoBack(false);}
        );
    }

    /// <summary>
    /// Configures the selection limit, callback and buttons for one match, then resets the lists
    /// through the parameterless Setup. The finish button starts disabled until RefreshLists finds
    /// the criteria met.
    /// </summary>
    internal void Setup
        (Action<List<int>>
            actionOnComplete
        )
    {
        //Setup vars to be ready to select
        Debug.Log("Need to select " + requiredPlayers + " players")
            ;
        maxPlayers = requiredPlayers
            ;
        onComplete = actionOnComplete
            ;

        matchSelectionTeamList.SetRequired(maxPlayers)
            ;


        //Load List
        Setup()
            ;

        btnFinishSquadSelect.onClick.RemoveAllListeners()
            ;
        btnFinishSquadSelect.onClick.AddListener(() =>
        {
            FinishSquadSelect()
                ;
        }
        )
            ;

        btnGoToMatch.onClick.RemoveAllListeners()
            ;
        btnGoToMatch.onClick.AddListener(() =>
        {
            GoToMatch()
                ;
        }
        )
            ;

        btnFinishSquadSelect.interactable = false
            ;

        criteriaGroup
            .Setup(matchData);
    }

    /// <summary>
    /// Card click handlers are attached while the object is enabled and detached on disable, so
    /// they don't pile up across activations.
    /// </summary>
    private void OnEnable
        ()
    {
        benchList.OnPlayerClicked += SelectedPlayer
            ;
        matchSelectionTeamList.OnPlayerClicked += RemovedPlayer
            ;
    }

    private void OnDisable
        ()
    {
        benchList.OnPlayerClicked -= SelectedPlayer
            ;
        matchSelectionTeamList.OnPlayerClicked -= RemovedPlayer
            ;
    }

    public void Setup
        ()
    {
        selected.Clear()
            ;
        notselected.Clear()
            ;

        foreach (var item in SCMainData.file.mySquad.cricketersList)
        {
            // SelectedPlayer later removes bench entries by comparing them with intID, so this
            // cast must give the same number as intID.
            var itemid = (int)item;
            notselected.Add(itemid)
                ;
        }

        selectedModifiedCricketers.Clear();

        benchList.UseCricketersFromSquad = true
            ;
        matchSelectionTeamList.UseCricketersFromSquad = true
            ;
        RefreshLists
            ();
    }

    private void RemovedPlayer
        (UIPlayerCard
            card
        )
    {
        Cricketer cricketer = card.Cricketer;
        int id = cricketer.intID
            ;
        Debug.Log(
                "Removed Player " +
                id)
            ;

        // Only an ID that is currently selected is moved back; any other click just refreshes.
        if (selected.Contains(id)
        )
        {
            var modifiedCricketer = selectedModifiedCricketers.Find(r => r.id == id);
            if(modifiedCricketer != null)
                selectedModifiedCricketers.Remove(modifiedCricketer);
            
            selected.Remove(id)
                ;
            notselected.Add(id)
                ;
        }

        RefreshLists()
            ;
    }

    private void SelectedPlayer
        (UIPlayerCard
            card
        )
    {
        Cricketer cricketer = card.Cricketer;
        bool addedCricketer = false;
        // A card is added only if it isn't already picked and the team isn't full; once maxPlayers
        // is reached, further bench clicks only refresh.
        if (!selected.Contains(cricketer.intID)
            && selected.Count < maxPlayers
        )
        {
            // An expired contract is not added; the contract menu opens for that cricketer
            // instead, so the card stays on the bench.
            if (SCMainData.file.mySquad.GetCricketerModified(cricketer.intID)
                .IsContractExpired
            )
            {
                MenuSystemController.Instance.menuSystem.GoToMenu
                    (typeof
                        (Menu_PlayerContract
                        ),
                        SCMainData.file.mySquad.GetCricketerModified
                            (
                                cricketer
                                    .intID
                            )
                    )
                    ;
            }
            else
            {
                selected.Add
                        (cricketer
                            .intID
                        )
                    ;
                
                // Mirrors the add to selected so that IsCriteriaMet checks the same cricketers.
                var modifiedCricketer = SCMainData.file.mySquad.GetCricketerModified(cricketer.intID);
                if(modifiedCricketer != null)
                    selectedModifiedCricketers.Add(modifiedCricketer);

                // RemoveAll clears every copy of the ID from the bench, not just the first.
                notselected.RemoveAll
                        (r =>
                            r
                            == cricketer
                                .intID
                        )
                    ;
                addedCricketer = true;
            }
        }

        RefreshLists()
            ;
        // Only a real addition animates; full-team, duplicate and expired clicks don't.
        if (addedCricketer)
            matchSelectionTeamList.AddedCardToAnimate();
    }

    public void GoToMatch
        ()
    {
        // The callback receives the live selected list itself, and the data file is saved
        // afterwards.
        if (onComplete != null
        )
        {
            onComplete(selected)
                ;
        }

        SCMainData.SaveFile()
            ;
    }

    public void ShowSquadSelect
        ()
    {
        MenuSystemController.Instance.threeDeeMenuObjects.HideStadium();
        
        panelCompareSquads.SetActive(false)
            ;
        panelSelectSquad.SetActive(true)
            ;
    }

    /// <summary>
    /// Shows the comparison panel with the stadium and refilters my side's list to the current
    /// selection; ShowSquadSelect reverses the panels and hides the stadium.
    /// </summary>
    public void FinishSquadSelect
        ()
    {
        MenuSystemController.Instance.threeDeeMenuObjects.ShowStadium();
        
        panelCompareSquads.SetActive(true)
            ;
        panelSelectSquad.SetActive(false)
            ;
        mySquadList.SetFilter(selected)
            ;
    }

    private void BuyRenewAllSquadForGold
        ()
    {
        // Three analytics events, each carrying the cost, mark the click, the confirmation popup
        // and the completed purchase.
        SCAnalytics
            .TrackEvent
                ("GoldSquadRenewClick",
                    new Dictionary<string,
                            object
                        >
                        {
                            {
                                "cost",
                                renewAllCost
                            }
                        }
                )
            ;
        // When gold is short, the gold tab of the store opens instead of the confirmation
        // question.
        if (SCMainData.file.userData
            .Has(SCUserData.CurrencyType
                    .GD,
                renewAllCost
            )
        )
        {
            SCAnalytics
                .TrackEvent
                    ("GoldSquadRenewPopup",
                        new Dictionary<string,
                                object
                            >
                            {
                                {
                                    "cost",
                                    renewAllCost
                                }
                            }
                    )
                ;
            MenuSystemController
                .Instance
                .Question
                    (".renew entire squad",
                        "Your entire squad will be ready to play",
                        () =>
                        {
                            SCAnalytics
                                .TrackEvent
                                    ("GoldSquadRenewComplete",
                                        new Dictionary<string,
                                                object
                                            >
                                            {
                                                {
                                                    "cost",
                                                    renewAllCost
                                                }
                                            }
                                    )
                                ;
                            // On confirmation: charge the gold, extend every contract with zero
                            // matches left, save, then rerun Focus so the renew panel hides and
                            // the lists refresh.
                            SCMainData.file.userData
                                .Subtract
                                    (SCUserData.CurrencyType
                                            .GD,
                                        renewAllCost
                                    )
                                ;
                            for (int i = 0; i < SCMainData.file.mySquad.cricketersList.Count; i++)
                            {
                                if (SCMainData.file.mySquad.cricketersList[i]
                                        .contractMatchesLeft == 0)
                                {
                                    SCMainData.file.mySquad.cricketersList[i]
                                        .FreeExtendContract()
                                        ;
                                }
                            }

                            SCMainData.SaveFile()
                                ;
                            Focus()
                                ;
                        },
                        PressBackButton,
                        false)
                ;
        }
        else
        {
            MenuSystemController.Instance
                .GoToGoldBuy
                    (Menu_GoldBuy.Tab
                        .Gold)
                ;
        }
    }

    protected override void PressBackButton
        ()
    {
        base.PressBackButton()
            ;
    }

    /// <summary>
    /// Redraws both lists from the ID lists, passes the modified records to the criteria display,
    /// sets the finish button, and shows overall ratings computed from the selected IDs only.
    /// </summary>
    public void RefreshLists
        ()
    {
        matchSelectionTeamList
            .SetFilter
                (selected)
            ;

        benchList.SetFilter
                (notselected)
            ;
        
        criteriaGroup.UpdateList(selectedModifiedCricketers);
        
        btnFinishSquadSelect.interactable =
            IsCriteriaMet()
            ;

        // tickCircle is optional; Unity's bool conversion skips it when it is unassigned or
        // destroyed.
        if (tickCircle)
            tickCircle
            .gameObject.SetActive(btnFinishSquadSelect.interactable)
            ;

        myTeamOvr.text = "" + SCTeam.GetOvr
                    (
                        selected.ToArray
                            ()
                    )
                ;

        mySelectTeamOvr.text = "" + SCTeam.GetOvr
                    (
                        selected.ToArray
                            ()
                    )
                ;
    }

    private bool IsCriteriaMet()
    {
        // Requires exactly maxPlayers modified records as well as the match's own criteria, so a
        // selected ID with no modified record keeps finishing disabled.
        return selectedModifiedCricketers.Count == maxPlayers && matchData.IsCriteriaMet(selectedModifiedCricketers);
    }
}
