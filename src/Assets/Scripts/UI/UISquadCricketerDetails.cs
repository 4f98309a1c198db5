/*
 * Detail panel for one squad cricketer: name and number, contract matches, level upgrades paid in
 * CR, absorbing bench cricketers for upgrade points, and refilling contracts. SetCricketer redraws
 * every field and re-wires every button, and each action calls it again to refresh the panel.
 * StartAbsorbingCricketer enters absorb mode, and outside code picks cricketers through
 * AbsorbSelectCricketer. The finish button then merges them into this cricketer, and
 * DisableAbsorbMode resets the panel.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UISquadCricketerDetails : MonoBehaviour
{
    //Info
    public TextMeshProUGUI txtName;
    public TextMeshProUGUI txtNumber;
    public bool isNameSplitByLine = true;

    //Contract
    [Header("Contract")]
    public UILevelProgress levelProgress;
    public TextMeshProUGUI txtContractMatches;

    //Ugrade
    [Header("Upgrade")]
    public TextMeshProUGUI txtUpgradeDetails;
    public TextMeshProUGUI txtUpgradeCost;
    public Button btnUpgrade;
    public UILevelProgress upgradeProgress;
    public Image notEnoughUpgrade;
    public UILevelProgress upgradeProgressPotentially;
    public TextMeshProUGUI txtUpgradeIncreasePotentially;

    //Absorb
    [Header("Absorb")]
    public Button btnAbsorbStart;
    public UIPlayerCard absorbPlayerCard;
    public GameObject absorbPlayerCardParent;
    public Button btnAbsorbFinish;

    //Max contracts
    [Header("Replenish Energy")]
    public Button btnMaxEnergy;

    //Card
    public UIPlayerCard card;



    /// <summary>
    /// The cricketer from the latest SetCricketer call; the absorb preview reads its upgrade
    /// points.
    /// </summary>
    private CricketerModified cricketerModified;
    /// <summary>
    /// Cricketers picked for absorption but not yet merged; SetCricketer, DisableAbsorbMode and a
    /// finished absorb all empty it.
    /// </summary>
    private List<CricketerModified> absorbCricketerList = new List<CricketerModified>();

    public void SetCricketer(CricketerModified cricketer, System.Action onRefresh = null, System.Action<CricketerModified> onAbsorbStart = null, System.Action onAbsorbFinish = null, System.Action<CricketerModified> onReturnAbsorbPlayer = null)
    {
        // A null cricketer leaves the panel and its listeners as they were.
        if (cricketer == null)
        {
            return;
        }
        this.cricketerModified = cricketer;

        Cricketer cr = cricketer.GetCricketer();
        if (txtName != null)
        {
            // With splitting on, each space becomes a line break, so a two-word name shows on two
            // lines.
            txtName.text = isNameSplitByLine ? (cr.FullName().Replace(" ", "\n")) : cr.FullName();
        }
        if (txtNumber != null)
        {
            txtNumber.text = "#" + cr.GetInfoInt(SCCricketerInfo.CricketerInfoType.KitNumber);
        }
        if (txtContractMatches)
        {
            // The text shows the number of contract matches left.
            txtContractMatches.text = string.Format("{0}", cricketer.contractMatchesLeft, cricketer.contractDuration );
        }
        if (txtUpgradeDetails)
        {
            txtUpgradeDetails.text = cricketer.GetMaxContracts()+ " > " + cricketer.GetMaxContractsAfterUpgrade();
        }
        // The cost is read before any upgrade and captured by the click listener, so the amount
        // charged is the one shown in this redraw.
        int cost = cricketer.GetUpgradeCost();
        if (txtUpgradeCost)
        {
            txtUpgradeCost.text = cost.ToString("N0");
            txtUpgradeCost.color = cricketer.CanUpgradeLevel() ? Color.white : Color.red;
        }
        if (btnUpgrade)
        {
            btnUpgrade.onClick.RemoveAllListeners();
            btnUpgrade.onClick.AddListener(() =>
            {
                // The upgrade and redraw run before the charge, then the captured pre-upgrade cost
                // is subtracted and the file saved. When the balance is short, the store opens on
                // the Cash tab instead.
                if (SCMainData.file.userData.Has(SCUserData.CurrencyType.CR, cost))
                {
                    cricketer.UpgradeLevel();
                    SetCricketer(cricketer, onRefresh, onAbsorbStart, onAbsorbFinish, onReturnAbsorbPlayer);
                    if (onRefresh != null) { onRefresh(); }

                    SCMainData.file.userData.Subtract(SCUserData.CurrencyType.CR, cost);
                    SCMainData.SaveFile();
                }
                else
                {
                    MenuSystemController.Instance.GoToGoldBuy(Menu_GoldBuy.Tab.Cash);
                }
            });
        }
        if (notEnoughUpgrade)
        {
            notEnoughUpgrade.gameObject.SetActive(!cricketer.CanUpgradeLevel());
        }
        if (btnAbsorbStart)
        {
            btnAbsorbStart.onClick.RemoveAllListeners();
            btnAbsorbStart.onClick.AddListener(() =>
            {
                // A press is ignored while a selection is still pending.
                if (absorbCricketerList.Count == 0)
                {
					StartAbsorbingCricketer(onAbsorbStart, cricketer);
                }
            });
        }
        if (btnAbsorbFinish)
        {
            btnAbsorbFinish.gameObject.SetActive(false);
            btnAbsorbFinish.onClick.RemoveAllListeners();
            btnAbsorbFinish.onClick.AddListener(() =>
            {
                // The selected cricketers leave the bench and each one's points go into this
                // cricketer, and the file is saved before the selection is cleared.
                SCMainData.file.mySquad.RemoveCricketersFromBench(absorbCricketerList);
                foreach (CricketerModified absorbed in absorbCricketerList)
                {
                    cricketer.UpgradeFromOtherCricketer(absorbed);
                }
                SCMainData.SaveFile();
                absorbCricketerList.Clear();
                RefreshAbsorbCricketerListUI();
                DisableAbsorbMode();
                if (onAbsorbFinish != null) { onAbsorbFinish(); }
                if (absorbPlayerCardParent)
                {
                    absorbPlayerCardParent.gameObject.SetActive(false);
                }
                SetCricketer(cricketer, onRefresh, onAbsorbStart, onAbsorbFinish, onReturnAbsorbPlayer);

				// If the cricketer still cannot upgrade its level after the merge, absorb mode
				// starts again at once.
				if (!cricketer.CanUpgradeLevel())
				{
					StartAbsorbingCricketer(onAbsorbStart, cricketer);
				}
            });
        }
        // Wired only when a selection is pending at call time; a click passes the first selected
        // cricketer back and covers the card.
        if (absorbPlayerCard && absorbCricketerList.Count > 0)
        {

            Button btnUnAbsorbPlayer = absorbPlayerCard.GetComponent<Button>();
            btnUnAbsorbPlayer.onClick.RemoveAllListeners();
            btnUnAbsorbPlayer.onClick.AddListener(() =>
            {
                if (onReturnAbsorbPlayer != null) { onReturnAbsorbPlayer(absorbCricketerList[0]); }
                absorbPlayerCard.ShowCover();
            });
        }
        if (upgradeProgress)
        {
            upgradeProgress.SetDiscreteProgress(cricketer.upgradePoints, cricketer.GetNextUpgradePoints());
        }
        if (card != null)
        {
            card.SetCharacter(cricketer);
        }
        if (levelProgress)
        {
            levelProgress.SetProgress(cricketer, false);
        }
        // Clearing here means each redraw drops any pending absorb selection.
        absorbCricketerList.Clear();
        if (absorbPlayerCardParent)
        {
            absorbPlayerCardParent.gameObject.SetActive(false);
        }
        if (btnMaxEnergy)
        {
            // Shown only while the contract is not full; refilling renews to the maximum contract
            // count and then redraws.
            btnMaxEnergy.gameObject.SetActive(!cricketer.IsContractFull());
            btnMaxEnergy.onClick.RemoveAllListeners();
            btnMaxEnergy.onClick.AddListener(() =>
            {
                cricketer.RenewContract(cricketer.GetMaxContracts(),0);
                SetCricketer(cricketer, onRefresh, onAbsorbStart, onAbsorbFinish, onReturnAbsorbPlayer);
            });
        }
    }

    /// <summary>
    /// Hands the cricketer to onAbsorbStart, then shows the finish button and the absorb card with
    /// its cover on until a cricketer is picked.
    /// </summary>
    private void StartAbsorbingCricketer(System.Action<CricketerModified> onAbsorbStart, CricketerModified cricketerModified)
    {
        if (onAbsorbStart != null)
        {
            onAbsorbStart(cricketerModified);
        }
        if (btnAbsorbFinish)
        {
            btnAbsorbFinish.gameObject.SetActive(true);
        }
        if (absorbPlayerCardParent)
        {
            absorbPlayerCardParent.gameObject.SetActive(true);
        }
        if (absorbPlayerCard)
        {
            absorbPlayerCard.ShowCover();
        }

	}

	/// <summary>
	/// Called from outside for each picked cricketer. The list can hold several, and all are merged
	/// on finish, but the preview uses only the first.
	/// </summary>
	internal void AbsorbSelectCricketer(CricketerModified c)
    {
        absorbCricketerList.Add(c);
        RefreshAbsorbCricketerListUI();
    }

    private void RefreshAbsorbCricketerListUI()
    {
        // With 3 upgrade points and an increase of 2, the preview bar shows 5 against the next
        // threshold with the label "+2". With no selection the increase stays 0, the card is
        // covered and the preview bar hides.
        int increase = 0;
        if (absorbCricketerList.Count > 0)
        {
            absorbPlayerCard.SetCharacter(absorbCricketerList[0]);
            absorbPlayerCard.HideCover();
            increase = (absorbCricketerList[0].GetUpgradePointsIncreaseFromAbsorption());
        }
        else
        {
            absorbPlayerCard.ShowCover();
        }

        upgradeProgressPotentially.SetDiscreteProgress(cricketerModified.upgradePoints + increase, cricketerModified.GetNextUpgradePoints());
        txtUpgradeIncreasePotentially.text = "+"+increase.ToString("N0");
        upgradeProgressPotentially.gameObject.SetActive(increase != 0);
    }

    /// <summary>
    /// Leaves absorb mode: clears the selection, hides the absorb card, preview bar and finish
    /// button, and shows the start button again.
    /// </summary>
    internal void DisableAbsorbMode()
    {
        absorbPlayerCard.HideCover();
        absorbCricketerList.Clear();
        absorbPlayerCardParent.gameObject.SetActive(false);

        upgradeProgressPotentially.gameObject.SetActive(false);
        btnAbsorbFinish.gameObject.SetActive(false);
        btnAbsorbStart.gameObject.SetActive(true);
    }
}
