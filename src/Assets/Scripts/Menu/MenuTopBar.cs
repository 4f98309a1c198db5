/*
 * Drives the menu's top bar. It shows cash, gold, level and XP progress from the saved user data,
 * keeps at most one dropdown list open, and opens or hides the bag panel. While enabled it listens
 * to user-data events: any currency change redraws the stats, and a new pack shows a reward panel
 * and then re-shows the bar after a delay. Setup creates the button and list collections that Show
 * reads, and leaves the bar hidden with no list open.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuTopBar : MonoBehaviour
{
    public MenuSystem menuSystem;

    List<UnityEngine.UI.Button> buttons;
    List<GameObject> dropdownMenus;
    Dictionary<UnityEngine.UI.Button, MenuDropDownList> dictLists;

    /// <summary>
    /// The one dropdown that is open now, or null. ToggleOpenClose uses it to choose between
    /// closing and opening.
    /// </summary>
    MenuDropDownList openedList;

    public Transform barTransform;
    public Button btnDebug;
    public UICurrencyButton btnCash;
    public UICurrencyButton btnGold;
    public UICurrencyButton btnEnergy;
    public UICurrencyButton btnLevel;
    public Button btnOffline;

    public TextMeshProUGUI txtUsername;
    public Image levelBar;
    public TextMeshProUGUI txtXP;

    public Button btnHideMenu;
    public UIButtonBags btnBags;
    public UIBagControl UIBags;
    public Button btnBagHide;
    public UITrophiesHubMilestoneComplete showAfterRewards;

    public static MenuTopBar Instance;
    public static System.Action onBagsHide;

    void Awake()
    {
        // Only the first instance to wake is kept as Instance. Later ones, and calls to Refresh,
        // just re-apply the debug button's visibility.
        if (Instance == null)
        {
            Instance = this;
        }

        btnDebug.gameObject.SetActive(SCUtil.isDebugMode);
    }

    private void OnEnable()
    {
        SCUserData.OnValueChanged += ChangePlayerStat;
        SCUserData.OnNewPackAwarded += ShowBagAdded;
    }

    private void OnDisable()
    {
        SCUserData.OnValueChanged -= ChangePlayerStat;
        SCUserData.OnNewPackAwarded -= ShowBagAdded;
    }

    void ChangePlayerStat(SCUserData.CurrencyType type, int newVal, int change)
    {
        UpdatePlayerStatsText();
    }

    void ShowBagAdded(SCPack pack)
    {
        showAfterRewards.gameObject.SetActive(true);
        showAfterRewards.SetPack(pack);

        // DOTween's last argument ignores time scale, so Show runs after 1.65 real seconds even
        // while the game is paused. Show then hides the reward panel again.
        DOVirtual.DelayedCall(1.65f, () => { Show(); }, true);
    }
    
    /// <summary>
    /// Updates the top bar text for coins/gold/level/xp.
    /// </summary>
    public void UpdatePlayerStatsText()
    {
        // Only btnCash and the data file are checked here. The other buttons and the level bar
        // must be assigned.
        if (btnCash != null && SCMainData.file != null)
        {
            btnCash.Set(SCUserData.CurrencyType.CR, SCMainData.file.userData.Get(SCUserData.CurrencyType.CR).ToString("N0"));
            btnGold.Set(SCUserData.CurrencyType.GD, SCMainData.file.userData.Get(SCUserData.CurrencyType.GD).ToString("N0"));
            btnLevel.Set(SCMainData.file.userData.Get(SCUserData.CurrencyType.Level).ToString());
            SetLevelBar();
        }
    }

    void SetLevelBar()
    {
        int curLevel = SCMainData.file.userData.Get(SCUserData.CurrencyType.Level);
        int curXP = SCMainData.file.userData.Get(SCUserData.CurrencyType.XP);

        // Fill is the progress between the previous level's XP threshold and this level's. For
        // example, with thresholds 100 and 300 and curXP 200, the fill is (200-100)/200 = 0.5 and
        // the text reads "200/300".
        int targetXP = SCLevel.GetXPForLevel(curLevel);
        int prevXP = SCLevel.GetXPForLevel(curLevel - 1);

        int diffXP = (targetXP - prevXP);
        // Clamp01 keeps the fill between 0 and 1 when XP lies outside the two thresholds.
        float targetFill = Mathf.Clamp01(((float)curXP - (float)prevXP) / diffXP);

        txtXP.text = curXP + "/" + targetXP;
        levelBar.fillAmount = targetFill;

    }

    public void Setup()
    {
        buttons = new List<UnityEngine.UI.Button>();
        dropdownMenus = new List<GameObject>();
        dictLists = new Dictionary<UnityEngine.UI.Button, MenuDropDownList>();

        btnLevel.SetListener(null);

        // Clearing the listeners before adding one keeps repeated Setup calls from stacking
        // handlers. ClickBags does the same for btnBagHide.
        btnOffline.onClick.RemoveAllListeners();
        btnOffline.onClick.AddListener(() =>
        {
            MenuSystemController.Instance.GoToSignInFailed("007: Manual sign-in");
        });
        
        if (UIBags)
        {
            UIBags.gameObject.SetActive(false);
        }

        Hide();
        Close();
    }

    public void ToggleOpenClose(MenuDropDownList list)
    {
        // If any list is open, it is closed whatever the argument is. With null, nothing opens,
        // because Open ignores null. GoToMenuGroup relies on this to close the dropdown after
        // navigating.
        if (openedList != null)
        {
            Close();
        }
        else
        {
            Open(list);
        }
    }

    public void Close()
    {
        Close(openedList);
    }

    public void Open(MenuDropDownList list)
    {
        if (list != null)
        {
            openedList = list;
            list.gameObject.SetActive(true);

            btnHideMenu.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The overlay button is always hidden and openedList cleared, even when list is null or is not
    /// the open one.
    /// </summary>
    public void Close(MenuDropDownList list)
    {
        if (list != null)
        {
            list.gameObject.SetActive(false);
        }

        btnHideMenu.gameObject.SetActive(false);
        openedList = null;
    }

    public void GoToMenuGroup(MenuGroup group)
    {
        menuSystem.GoToMenu(group);
        ToggleOpenClose(null);
    }

    /// <summary>
    /// Shows the bar
    /// </summary>
    public void Show()
    {
        barTransform.gameObject.SetActive(true);
        
        // Initial expanded top bar tab
        if (buttons != null && buttons.Count > 0 && buttons[0] != null)
        {
            if (dictLists.ContainsKey(buttons[0]))
            {
                Open(dictLists[buttons[0]]);
            }
        }

        // Update level stat
        UpdatePlayerStatsText();
        // The offline button is shown only while the player is not logged in.
        btnOffline.gameObject.SetActive(!MPCenter.isLoggedIn);

        showAfterRewards.gameObject.SetActive(false);

        if (btnBags) btnBags.Set(ClickBags);
    }

    public void ClickBags()
    {
        if (UIBags != null)
        {
            UIBags.gameObject.SetActive(true);
            UIBags.Setup(Show);

            SCMenuAudio.Instance.Play(SCMenuAudio.Instance.bagsOpenDetails);

            btnBagHide.onClick.RemoveAllListeners();
            btnBagHide.onClick.AddListener(() =>
            {
                HideBags();
            });
        }
    }

    public void HideBags()
    {
        if (UIBags)
        {
            SCMenuAudio.Instance.Play(SCMenuAudio.Instance.bagsCloseDetails);
            UIBags.ClickHide();
            // The onBagsHide event fires only when a bag panel is assigned.
            if (onBagsHide != null) onBagsHide();
        }
    }

    /// <summary>
    /// Hides the bar
    /// </summary>
    public void Hide()
    {
        barTransform.gameObject.SetActive(false);
        Close();
    }

    public void Refresh()
    {
        Awake();
    }

    void Update()
    {
    }
}
