/*
 * Drives one card widget that can show a cricketer, a currency amount, a pack or a team shard,
 * with one data group visible at a time. Each setter first calls HideEverything, which resets
 * every group, shows the cover and turns off the contract boxes; it then calls HideCover and fills
 * in its own group, so setters can run in any order on the same card. SetReward sorts a reward
 * into one of these setters. ShowButtons lifts the card to the top of the "Canvas" object to show
 * upgrade, swap and energise actions. HideButtonsAll, which runs after any action click, puts the
 * card back where it was.
 */
using PlayFab;
using PlayFab.ClientModels;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIPlayerCard : MonoBehaviour
{
    public CanvasGroup canvasGroup;

    public GameObject cardParent;
    public Image selected;

    public Animation animater;

    public Image cardUI;

    public Button fadeBackground;

    [Header("Groups")]
    public Image cardData;

    public Image currencyData;
    public Image packData;

    public Image teamData;

    [Header("Cricketer")]
    public Image cardCover;

    public Image contractBox;
    public Image contractExpiredBox;
    public TextMeshProUGUI txtContractPeriod;
    public UITimerLabel contractTimer;
    public UILevelProgress levelProgress;
    [Header("Cricketer Details")]
    public TextMeshProUGUI overall;

    public TextMeshProUGUI nameText;
    public TextMeshProUGUI ovrBat;
    public TextMeshProUGUI ovrBowl;
    public Image flag;
    public Image batBall;

    [Header("Leveling")]
    public TextMeshProUGUI txtDuplicatesRequired;

    public UILevelProgress duplicatesProgressBar;
    [Header("Upgrade/Swap flow")]
    public Button btnUpgrade;

    public Button btnSwap;
    public Image upgradeParent;
    public Image swapParent;

    [Header("Energy Increase flow")]
    public Button btnEnergise;

    public Image energiseParent;
    public TextMeshProUGUI txtEnergiseCost;

    [Header("Currency")]
    public TextMeshProUGUI txtCurrencyAmount;

    [Header("Team Shard")]
    public TextMeshProUGUI txtTeamName;

    public TextMeshProUGUI txtSeriesName;
    public TextMeshProUGUI txtTeamOverall;
    public TextMeshProUGUI txtTeamCount;
    public SCLogoCreator teamLogo;
    public RawImage seriesLogo;

    public Image backgroundRarity;
    public Image tagRarity;
    public UILevelProgress teamShardUpgrade;
    public Image upgradeReady;
    public Image teamShardLocked;

    public UICharacterSprite character;

    private SCReward reward;
    private SCCurrency currency;

    /// <summary>
    /// Holds the base cricketer currently drawn; SetCharacter(CricketerModified) compares against
    /// it to avoid redrawing the same player.
    /// </summary>
    private Cricketer cricketer;
    private CricketerModified cricketerModified;
    private SCPack pack;
    private SCTeamShard teamShard;
    private bool hasSetCharacter;

    private Button button;
    /// <summary>
    /// lastPos, lastParent and siblingIndex hold the placement that ShowButtons records and
    /// HideButtonsAll restores.
    /// </summary>
    private Vector3 lastPos;
    private Transform lastParent;
    private int siblingIndex;

    public SCReward Reward { get => reward; }
    public SCCurrency Currency { get => currency; }
    public Cricketer Cricketer { get => cricketer; }

    public CricketerModified CricketerModified { get => cricketerModified; }

    public SCPack Pack { get => pack; }

    public SCTeamShard TeamShard { get => teamShard; }

    private void OnEnable()
    {
    }

    private void Awake()
    {
        // Needs a Button on the same GameObject; every click on the card plays the clicked
        // animation and sound.
        button = GetComponent<Button>();
        button.onClick.AddListener(AnimateClicked);
        // The three action groups start hidden until ShowButtons is called.
        HideButton(upgradeParent.gameObject);
        HideButton(swapParent.gameObject);
        HideButton(energiseParent.gameObject);
    }

    /// <summary>
    /// Returns a flag for team rewards only; every other reward type returns false.
    /// </summary>
    public bool SetReward(SCReward reward, bool additionToTeamShard = false)
    {
        bool alreadyCollected = false;

        switch (reward.rewardType)
        {
            case SCReward.eRewardType.Cricketer:
                cricketer = reward.GetData() as Cricketer;
                SetCharacter(cricketer);
                break;

            case SCReward.eRewardType.Currency:
                currency = reward.GetData() as SCCurrency;
                SetCurrency(currency);
                break;

            case SCReward.eRewardType.Pack:
                pack = reward.GetData() as SCPack;
                SetPack(pack);
                break;

            case SCReward.eRewardType.Team:
                teamShard = reward.GetData() as SCTeamShard;
                // Looks up the player's saved shard for the same team so an added reward can show
                // the running total rather than the reward alone.
                SCTeamShard collectedShard = SCMainData.file.progressData.teamShardProgress.shardsCollected.Find(r => r.teamID == teamShard.teamID);
                if (collectedShard != null & additionToTeamShard)
                {
                    // True only when the saved count equals the reward count at upgrade level 0.
                    // For example, a saved shard of 5 at level 0 with a reward of 5 gives true,
                    // while a saved count of 8 gives false.
                    alreadyCollected = (collectedShard.count == teamShard.count) && (collectedShard.upgradeLevel == 0);
                    SetTeam(collectedShard);
                }
                else
                {
                    // Without a saved shard, or when not adding to one, the flag is true and the
                    // reward shard itself is shown.
                    alreadyCollected = true;
                    SetTeam(teamShard);
                }
                break;
        }

        return alreadyCollected;
    }

    internal void SetTeamShard(SCTeamShard shard)
    {
        this.teamShard = shard;
        SetTeam(this.teamShard);
    }

    public void HideEverything()
    {
        // Turns off all four data groups but keeps the card frame on, so the caller's setter only
        // has to enable its own group.
        cardData.gameObject.SetActive(false);
        currencyData.gameObject.SetActive(false);
        packData.gameObject.SetActive(false);
        teamData.gameObject.SetActive(false);
        cardParent.gameObject.SetActive(true);
        fadeBackground.gameObject.SetActive(false);

        contractBox.gameObject.SetActive(false);
        contractExpiredBox.gameObject.SetActive(false);

        // Leaves the cover at full alpha; the setters that follow remove it with HideCover.
        ShowCover();
    }

    private void SetPack(SCPack pack)
    {
        HideEverything();
        HideCover();
        if (cardUI)
        {
            cardUI.sprite = pack.GetPackSprite();
        }
        packData.gameObject.SetActive(true);
    }

    private void SetCurrency(SCCurrency currency)
    {
        HideEverything();
        HideCover();

        currencyData.gameObject.SetActive(true);
        txtCurrencyAmount.text = currency.amount.ToString("n0");
        if (cardUI)
        {
            // The sprite name is built from the currency enum's name, so every currency value
            // needs a matching card asset.
            cardUI.sprite = Resources.Load<Sprite>(SCData.storage.cards.path + "/card_currency_" + currency.currency.ToString());
        }
    }

    private void SetTeam(SCTeamShard teamShard)
    {
        HideEverything();
        HideCover();
        teamData.gameObject.SetActive(true);
        SCDataTypes.Team team = SCData.team[teamShard.teamID];
        int count = teamShard.count;
        int shardsToUpgrade = teamShard.GetShardsToUpgrade();

        txtTeamName.text = team.GetName();
        // Shows progress as count over the upgrade requirement, for example "3/10".
        txtTeamCount.text = count.ToString("n0") + "/" + shardsToUpgrade.ToString("n0");
        txtTeamOverall.text = team.GetOvr(teamShard.upgradeLevel).ToString("n0");
        // The series label is one-based, so upgrade level 0 shows "1".
        txtSeriesName.text = (teamShard.upgradeLevel + 1).ToString();
        teamShardUpgrade.SetDiscreteProgress(count, shardsToUpgrade);

        if (seriesLogo)
        {
            seriesLogo.texture = Resources.Load<Texture>(SCData.storage.seriesLogos.path + "/" + SCData.teamCollections[team.collection].logo);
        }

        teamLogo.SetLogo(team);

        if (cardUI)
        {
            cardUI.sprite = Resources.Load<Sprite>(SCData.storage.cards.path + "/card_" + team.collection);
        }

        if (backgroundRarity)
        {
            // team.rarity is one-based against the teamGacha array: rarity 1 reads teamGacha[0].
            // The lowercased rarity name picks both the background sprite and the tag sprite.
            backgroundRarity.sprite = Resources.Load<Sprite>(SCData.storage.cards.path + "/Team/card-bg-" + SCData.teamGacha[team.rarity - 1].rarityName.ToLower());
        }

        if (tagRarity)
        {
            tagRarity.sprite = Resources.Load<Sprite>(SCData.storage.cards.path + "/Team/card-rarity-" + SCData.teamGacha[team.rarity - 1].rarityName.ToLower());
        }

        // The lock overlay shows when this exact shard is not found in the saved collected list.
        if (!SCMainData.file.progressData.teamShardProgress.shardsCollected.Contains(teamShard))
        {
            teamShardLocked.gameObject.SetActive(true);
        }
        else
        {
            teamShardLocked.gameObject.SetActive(false);
        }

        upgradeReady.gameObject.SetActive(teamShard.HasEnoughShardsToUpgrade());
    }

    public void SetCharacter(CricketerModified c)
    {
        this.cricketerModified = c;

        // Resolves the base cricketer behind the modified one. The full redraw runs only when it
        // differs from the one already shown; that redraw hides levelProgress and the contract
        // boxes, so this method re-enables them afterwards.
        Cricketer cricketer = MasterCricketerList.GetCricketer(c);
        if (this.cricketer != cricketer)
        {
            SetCharacter(cricketer);
        }
        if (levelProgress != null)
        {
            levelProgress.gameObject.SetActive(true);
            levelProgress.SetProgress(this.cricketerModified);
        }

        contractExpiredBox.gameObject.SetActive(false);
        contractBox.gameObject.SetActive(false);

        // A positive match count shows the contract box with that count. Otherwise the expired box
        // runs a countdown to the free renewal time.
        if (c.contractMatchesLeft > 0 && contractBox)
        {
            contractBox.gameObject.SetActive(true);
            txtContractPeriod.text = "" + c.contractMatchesLeft;
        }
        else if (contractExpiredBox)
        {
            contractExpiredBox.gameObject.SetActive(true);
            // When the countdown ends, the card marks the contract with "!", renews squad
            // contracts, saves the file, and calls this method again so the card reflects the
            // renewed count.
            contractTimer.SetTimeExpire(c.GetTimeWhenFreeRenew(), () =>
            {
                contractExpiredBox.gameObject.SetActive(false);
                contractBox.gameObject.SetActive(true);
                txtContractPeriod.text = "!";
                SCMainData.file.mySquad.CheckAndRenewContracts();
                SCMainData.SaveFile();
                this.SetCharacter(c);
            });
        }

        if (txtDuplicatesRequired != null)
        {
            // Reads as matches left over the maximum, for example "3/10", and the bar below uses
            // the same two numbers.
            txtDuplicatesRequired.text = c.contractMatchesLeft.ToString("N0") + "/" + c.GetMaxContracts().ToString("N0");
        }

        if (duplicatesProgressBar)
        {
            duplicatesProgressBar.SetDiscreteProgress(c.contractMatchesLeft, c.GetMaxContracts());
        }

        if (txtEnergiseCost)
        {
            txtEnergiseCost.text = c.ContractRefillCost().ToString("N0");
        }
    }

    /// <summary>
    /// Must run after SetCharacter(CricketerModified), because it reads cricketerModified to decide
    /// whether energise is offered.
    /// </summary>
    internal void ShowButtons(System.Action<CricketerModified> onCricketerUpgrade, System.Action<CricketerModified> onCricketerSwap, System.Action<CricketerModified> onCricketerEnergise)
    {
        this.ShowButton(upgradeParent.gameObject, btnUpgrade, onCricketerUpgrade);
        this.ShowButton(swapParent.gameObject, btnSwap, onCricketerSwap);
        // Energise only appears while the contract is below its maximum.
        if (!this.cricketerModified.IsContractFull())
        {
            this.ShowButton(energiseParent.gameObject, btnEnergise, onCricketerEnergise);
        }

        // Records the current placement, then re-parents the card to the object named "Canvas" as
        // its last child so it draws above its former siblings. The world position is then set
        // back to where it was.
        lastPos = transform.position;
        lastParent = transform.parent;
        siblingIndex = transform.GetSiblingIndex();
        transform.SetParent(GameObject.Find("Canvas").transform);
        transform.SetAsLastSibling();
        transform.position = lastPos;
    }

    /// <summary>
    /// Restores the placement that ShowButtons saved. Before ShowButtons has run, lastParent is
    /// null and the card is moved to the scene root.
    /// </summary>
    public void HideButtonsAll()
    {
        HideButton(upgradeParent.gameObject);
        HideButton(swapParent.gameObject);
        HideButton(energiseParent.gameObject);
        fadeBackground.gameObject.SetActive(false);
        transform.SetParent(lastParent);
        transform.SetSiblingIndex(siblingIndex);
        transform.position = lastPos;
    }

    internal void AnimateEnter()
    {
        this.animater.Play("UI_Anim_PlayerCardEnter");
    }

    internal void AnimateClicked()
    {
        this.animater.Play("UI_Anim_PlayerCardClicked");
        SCMenuAudio.Instance.Play(SCMenuAudio.Instance.teamSelectCard);
    }

    /// <summary>
    /// Redraws the card for a base cricketer. This overload hides the level progress and contract
    /// boxes, so callers with a modified cricketer use the other overload.
    /// </summary>
    public void SetCharacter(Cricketer c)
    {
        HideEverything();
        HideCover();

        if (levelProgress != null)
        {
            levelProgress.gameObject.SetActive(false);
        }

        cardData.gameObject.SetActive(true);
        overall.text = c.GetOvr() + "";
        nameText.text = c.GetInfo(SCCricketerInfo.CricketerInfoType.NameFirst).ToUpper() + "\n" + c.GetInfo(SCCricketerInfo.CricketerInfoType.NameLast).ToUpper();
        ovrBat.text = c.GetBattingOvr() + "";
        ovrBowl.text = c.GetBowlingOvr() + "";

        // Keeper takes precedence. A player who both bats and bowls gets "batball", a batter only
        // gets "bat", and anyone else gets "ball".
        string imageType = (c.IsKeeper()) ? "keeper" : ((c.IsBatter() && c.IsBowler()) ? "batball" : ((c.IsBatter()) ? "bat" : "ball"));
        this.batBall.sprite = Resources.Load<Sprite>(SCData.storage.icons.path + "/" + imageType);

        SCDataTypes.CharacterCustomisation skinColour = null;
        string nationality = c.GetInfo(SCCricketerInfo.CricketerInfoType.Nationality);
        // The nationality string selects a skin customisation. Any nationality not listed falls to
        // the last branch. The same string later names the flag sprite.
        if (nationality == "India" || nationality == "Pakistan" || nationality == "Afghanistan" || nationality == "UAE" || nationality == "Nepal")
        {
            skinColour = SCData.characterCustomisation.indianLight;
        }
        else if (nationality == "Sri Lanka" || nationality == "Bangladesh")
        {
            skinColour = SCData.characterCustomisation.indianDark;
        }
        else if (nationality == "England" || nationality == "New Zealand" || nationality == "South Africa" || nationality == "Ireland" || nationality == "Scotland" || nationality == "Netherlands")
        {
            skinColour = SCData.characterCustomisation.caucasianPale;
        }
        else if (nationality == "Zimbabwe" || nationality == "West Indies")
        {
            skinColour = SCData.characterCustomisation.indianLight;
        }
        else
        {
            skinColour = SCData.characterCustomisation.caucasianTanned;
        }

        if (cardUI)
        {
            cardUI.sprite = Resources.Load<Sprite>(SCData.storage.cards.path + "/" + c.GetCardType().assetName);
        }

        SCDataTypes.CharacterCustomisation hat = SCData.characterCustomisation.hat_flatcap;
        SCDataTypes.CharacterCustomisation hair = SCData.characterCustomisation.hair_none;
        // Hair is black when the chosen skin is asian, indianDark or indianLight, and blondDark
        // for every other skin.
        SCDataTypes.CharacterCustomisation hairColour = (skinColour == SCData.characterCustomisation.asian || skinColour == SCData.characterCustomisation.indianDark || skinColour == SCData.characterCustomisation.indianLight) ? SCData.characterCustomisation.black : SCData.characterCustomisation.blondDark;

        character.SetCharacterSprite(skinColour, hat, hair, hairColour, Color.black, Color.black);
        hasSetCharacter = true;

        this.flag.sprite = Resources.Load<Sprite>(SCData.storage.flags.path + "/" + nationality);

        HideCover();
        SetSelected(false);
        if (contractBox)
        {
            contractBox.gameObject.SetActive(false);
        }
        if (contractExpiredBox)
        {
            contractExpiredBox.gameObject.SetActive(false);
        }
        // Stored last, after the drawing, so the comparison in the modified overload matches only
        // a card that has finished drawing.
        cricketer = c;
    }

    internal void SetTranslucent(bool isTranslucent)
    {
        cardParent.gameObject.SetActive(!isTranslucent);
        // Translucent mode hides the card frame and fades the whole group to 10% alpha; turning it
        // off restores both.
        canvasGroup.alpha = isTranslucent ? 0.1f : 1f;
    }

    internal void ShowCover(float alpha = 1f)
    {
        this.cardCover.gameObject.SetActive(true);
        this.cardCover.color = new Color(1f, 1f, 1f, alpha);
    }

    internal void HideCover()
    {
        this.cardCover.gameObject.SetActive(false);
        // Uncovering also clears translucency, so every setter leaves the card fully opaque.
        SetTranslucent(false);
    }

    public void SetSelected(bool isSelected)
    {
        this.selected.gameObject.SetActive(isSelected);
    }

    private void ShowButton(GameObject parent, Button actionButton, System.Action<CricketerModified> onClick)
    {
        parent.SetActive(true);
        // Clears earlier listeners so repeated ShowButtons calls do not stack callbacks.
        actionButton.onClick.RemoveAllListeners();
        actionButton.onClick.AddListener(
            () =>
            {
                if (onClick != null)
                {
                    // Passes cricketerModified as it stands at click time. Afterwards the buttons
                    // hide and the card returns to its saved placement.
                    onClick(this.cricketerModified);
                }
                SCMenuAudio.Instance.Play(SCMenuAudio.Instance.teamSelectCard);
                this.HideButtonsAll();
            });
    }

    private void HideButton(GameObject parent)
    {
        parent.SetActive(false);
    }
}
