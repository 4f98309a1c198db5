/*
 * Builds a three-tab store from backend item lists and routes purchases made in it. Open records
 * which tab to show, starts a loading screen and sends three GetStoreItems requests. Each
 * request's callback fills one scroll area by cloning a template button once per item. Only the
 * cash callback ends the loading screen and selects the preselected tab; the gold and pack
 * callbacks neither wait for it nor signal it. A click leads to a real-money purchase through the
 * user data, a confirmed in-game currency swap, or a pack purchase that awards a pack.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Menu_GoldBuy : MenuGroup {

    public enum Tab { Gold, Cash, Packs};

    /// <summary>
    /// Maps CR to Cash and GD to Gold; every other currency falls through to Packs.
    /// </summary>
    public static Tab GetTab(SCUserData.CurrencyType currency)
    {
        switch (currency){
            case SCUserData.CurrencyType.CR:
                return Tab.Cash;
            case SCUserData.CurrencyType.GD:
                return Tab.Gold;
            default:
                return Tab.Packs;
        }
    }

    public UIBuyCurrencyButton btnBuyGold;
    public UIBuyCurrencyButton btnBuyCash;
    public UIPackButton btnBuyPack;
    public Button btnExit;

    public Transform parentScrollAreaGold, parentScrollAreaCash, parentScrollAreaPack;
    public Animation storeParentObject;
    public CanvasGroup[] tabs;
    public Button[] tabButtons;

    UIBuyCurrencyButton[] buttons;
    System.Action onLoadingComplete;
    /// <summary>
    /// Reset to Gold on every Open, so a tab chosen on an earlier visit does not carry over.
    /// </summary>
    Tab preselectedTab = Tab.Gold;

    public override void Open(params object[] parameters)
    {

        preselectedTab = Tab.Gold;
        if (parameters.Length > 0) {
            // The first parameter is unboxed as a Tab, so callers must pass a Tab value.
            preselectedTab = (Tab)parameters[0];
        }

        MenuSystemController.Instance.Loading("loading", "loading store");
        // The three requests complete through callbacks, and this method does not fix the order in
        // which they finish.
        SCBackend.GetStoreItems("StoreGold", this.BuildGoldStore);
        SCBackend.GetStoreItems("StoreCash", this.BuildCashStore);
        SCBackend.GetStoreItems("StorePacks", this.BuildPackStore);


        for (int i = 0; i < tabButtons.Length; i++) {
            // The loop variable is copied because a for-loop variable is shared by every lambda;
            // without the copy, each button would open the index left after the loop ends.
            int index = i;
            tabButtons[i].onClick.RemoveAllListeners();
            tabButtons[i].onClick.AddListener(() => {
                OpenTab(index);
            });
        }

        btnExit.onClick.RemoveAllListeners();
        btnExit.onClick.AddListener(PressBackButton);

        base.Open(parameters);
    }

    void OpenTab(Tab tab)
    {
        OpenTab((int)tab);
    }

    /// <summary>
    /// Activates only the canvas group at index, and an index outside the array hides them all.
    /// OpenTab(Tab) casts the enum, so the tabs array must follow the enum order: Gold 0, Cash 1,
    /// Packs 2.
    /// </summary>
    void OpenTab(int index)
    {
        for (int i = 0; i < tabs.Length; i++) {
            tabs[i].gameObject.SetActive(i == index);
        }
    }

    void BuildGoldStore(StorePackData obj)
    {
        this.BuildStore(obj, btnBuyGold, parentScrollAreaGold);
    }

    /// <summary>
    /// Keeps three backend items. It lists the SCData packs flagged showInStore, takes a start
    /// value from SCUtil seeded by today's day of year, and picks that pack and the next two,
    /// wrapping with the modulo. For example, with a start of 4 and 5 packs, the indices are 4, 0
    /// and 1; with 2 packs and a start of 1, they are 1, 0 and 1, so an item repeats.
    /// </summary>
    void BuildPackStore(StorePackData obj)
    {
        List<StoreItemData> packs = obj.data;

        //eliminate
        List<StoreItemData> filteredPacks = new List<StoreItemData>();
        List<SCPack> ps = new List<SCPack>();
        foreach (SCPack pack in SCData.pack) {
            if (pack.showInStore) {
                ps.Add(pack);
            }
        }


        //chose 3 today based on id
        for (int i = 0; i < 3; i++) {
            // Find returns null when no backend item has the chosen id, and BuildStore later hides
            // the button for that null entry.
            StoreItemData spd = packs.Find((x) => {
                int ps_id = (SCUtil.GetRandomValueFromASeed(System.DateTime.Today.DayOfYear, 0, ps.Count, false) + i) % ps.Count;
                string id = ps[ps_id].id;
                return (x.id == id);
            });
            filteredPacks.Add(spd);
        }

        // Replaces the backend list in place, so obj.data now holds exactly three entries, some of
        // which may be null or repeated.
        obj.data = filteredPacks;
        this.BuildStore(obj, btnBuyPack, parentScrollAreaPack);
    }

    void BuildCashStore(StorePackData obj)
    {
        this.BuildStore(obj, btnBuyCash, parentScrollAreaCash);
        // Loading ends only here, whether or not the gold and pack lists have arrived yet.
        FinishedLoading();
    }

    void FinishedLoading()
    {
        MenuSystemController.Instance.LoadingEnd();
        storeParentObject.gameObject.SetActive(true);

        // Each tab is activated in turn, then the last call leaves only the preselected tab
        // active.
        for (int i = 0; i < tabButtons.Length; i++) {
            OpenTab(i);
        }
        OpenTab(preselectedTab);
    }

    //just have a list of bundles
    void BuildStore(StorePackData spd, UIBuyCurrencyButton templateButton, Transform parentScrollArea)
    {
        // Object.Destroy takes effect at the end of the frame, so removing children while
        // iterating the Transform is allowed; the template itself is kept for cloning.
        foreach (Transform t in parentScrollArea) {
            if (t.gameObject != templateButton.gameObject)
                Object.Destroy(t.gameObject);
        }

        float totalWidth = 0;
        // The template is enabled while cloning so clones start active, and it is disabled
        // afterwards so only the clones show.
        templateButton.gameObject.SetActive(true);
        for (int i = 0; i < spd.data.Count; i++) {
            UIBuyCurrencyButton gb = Instantiate<UIBuyCurrencyButton>(templateButton);
            gb.transform.SetParent(parentScrollArea);
            gb.transform.localScale = Vector3.one;
            gb.transform.localRotation = Quaternion.identity;
            int price = 0;
            SCUserData.CurrencyType priceCurrency = SCUserData.CurrencyType.CR;

            string priceText = "";
            // Prices are checked in the order RM, GD, CR, and each match overwrites the previous
            // one, so an item with several prices ends with the last one found. RM 199 alone shows
            // "$1.99". With no price, the text stays empty and the item counts as costing 0 CR.
            if (SetCurrencyPrice(spd.data[i], SCUserData.CurrencyType.RM, ref priceCurrency, ref price)) {
                priceText = "$" + (price / 100d).ToString();
            }
            if (SetCurrencyPrice(spd.data[i], SCUserData.CurrencyType.GD, ref priceCurrency, ref price)) {
                priceText = "" + (price).ToString("n0");
            }
            if (SetCurrencyPrice(spd.data[i], SCUserData.CurrencyType.CR, ref priceCurrency, ref price)) {
                priceText = "" + (price).ToString("n0");
            }

            int amount = 0;
            SCUserData.CurrencyType valueCurrency = SCUserData.CurrencyType.CR; ;
            // GD is queried after CR, so when the backend reports both, the GD amount and currency
            // win; when it reports neither, the amount stays 0 in CR.
            SetValue(spd.data[i], SCUserData.CurrencyType.CR, ref amount, ref valueCurrency);
            SetValue(spd.data[i], SCUserData.CurrencyType.GD, ref amount, ref valueCurrency);

            // Each handler captures its own copy of i, so a click refers to its own item and not
            // the final loop value.
            int local_i = i;
            if (spd != null && spd.data[i] != null) {
                gb.gameObject.SetActive(true);
                gb.Set(spd.data[i].id, amount, priceText, () => {
                    // The template type decides the flow: clones of the pack template go to
                    // ClickBuyPack, and all others go to ClickBuyCurrency.
                    if (gb is UIPackButton) {
                        ClickBuyPack(spd.data[local_i].id, price, priceCurrency);
                    } else {
                        ClickBuyCurrency(spd.data[local_i].id, price, amount, priceCurrency, valueCurrency);

                    }
                });
                // Only active buttons add their width, so hidden null entries take no space in the
                // scroll area.
                totalWidth += gb.GetComponent<RectTransform>().sizeDelta.x;
            } else {
                gb.gameObject.SetActive(false);
            }
        }
        templateButton.gameObject.SetActive(false);
        parentScrollArea.GetComponent<RectTransform>().sizeDelta = new Vector2(totalWidth, parentScrollArea.GetComponent<RectTransform>().sizeDelta.y);
    }

    /// <summary>
    /// Overwrites amount and valueCurrency only when the backend reports a value above zero for the
    /// requested currency; a null item changes nothing.
    /// </summary>
    void SetValue(StoreItemData storeItemData, SCUserData.CurrencyType currencyRequested, ref int amount, ref SCUserData.CurrencyType valueCurrency)
    {
        if (storeItemData == null)
            return;

        uint a = SCBackend.GetCurrencyValueOfBundleItem(storeItemData.id, currencyRequested);
        if (a > 0) {
            amount = (int)a;
            valueCurrency = currencyRequested;
        }
    }

    /// <summary>
    /// RM prices go through PurchaseItem, and the bought currency is credited only when its
    /// callback reports success. Other price currencies are checked against the balance, then
    /// credited and debited inside the confirmation callback. Every branch posts analytics events
    /// with the same four fields.
    /// </summary>
    void ClickBuyCurrency(string id, int price, int amount, SCUserData.CurrencyType priceCurrency, SCUserData.CurrencyType valueCurrency)
    {
        Debug.Log("BUY CURRENCY PACK : " + id);
        Debug.Log("BUY " + amount + " " + valueCurrency + " for  " + price + " " + priceCurrency);

        //PURCHASES WITH MONEY
        if (priceCurrency == SCUserData.CurrencyType.RM) {
            SCAnalytics.TrackEvent("SpendRealMoneyTry", new Dictionary<string, object>() { { "currency", valueCurrency.ToString() }, { "amount", amount }, { "price", price }, { "priceCurrency", priceCurrency.ToString() } });
            SCMainData.file.userData.PurchaseItem(id, delegate (bool success) {
                Debug.Log("CALLBACK FROM PLAYFAB FOR SUCCESFFUL PURCHASE: " + success.ToString());
                if (success) {
                    SCAnalytics.TrackEvent("SpendRealMoneyComplete", new Dictionary<string, object>() { { "currency", valueCurrency.ToString() }, { "amount", amount }, { "price", price }, { "priceCurrency", priceCurrency.ToString() } });
                    SCMainData.file.userData.AddCurrency(valueCurrency, amount);
                }
            });
        } else {
            //PURCHASES WITH IN GAME CURRENCY
            SCAnalytics.TrackEvent("PurchaseCurrencyTry", new Dictionary<string, object>() { { "currency", valueCurrency.ToString() }, { "amount", amount }, { "price", price }, { "priceCurrency", priceCurrency.ToString() } });
            if (SCMainData.file.userData.Has(priceCurrency, price)) {
                MenuSystemController.Instance.QuestionPurchase(() => {
                    SCAnalytics.TrackEvent("PurchaseCurrencyComplete", new Dictionary<string, object>() { { "currency", valueCurrency.ToString() }, { "amount", amount }, { "price", price }, { "priceCurrency", priceCurrency.ToString() } });
                    SCMainData.file.userData.AddCurrency(valueCurrency, amount);
                    SCMainData.file.userData.Subtract(priceCurrency, price);
                });
            } else {
                // When the balance is short, the store reopens on the tab for the missing
                // currency: CR goes to Cash, and GD or anything else goes to Gold.
                MenuSystemController.Instance.GoToGoldBuy(priceCurrency == SCUserData.CurrencyType.GD ? Tab.Gold : (priceCurrency == SCUserData.CurrencyType.CR ? Tab.Cash : Tab.Gold));
            }
        }
    }

    /// <summary>
    /// Looks up virtualPrices by the enum name as a string, for example "GD". On a hit it
    /// overwrites price and outCurrency and returns true; otherwise it leaves both refs unchanged
    /// and returns false.
    /// </summary>
    bool SetCurrencyPrice(StoreItemData spdData, SCUserData.CurrencyType currency, ref SCUserData.CurrencyType outCurrency, ref int price)
    {
        if (spdData != null && spdData.virtualPrices != null && spdData.virtualPrices.ContainsKey(currency + "")) {
            price = (int)spdData.virtualPrices[currency + ""];
            outCurrency = currency;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Does nothing when GetPack finds no pack. When the balance is short, it only switches this
    /// open store to the tab for the price currency instead of reopening the menu.
    /// </summary>
    void ClickBuyPack(string packID, int cost, SCUserData.CurrencyType currency)
    {
        SCPack chosenPack = SCBackend.GetPack(packID);
        if (chosenPack != null) {
            if (SCMainData.file.userData.Has(currency, cost)) {
                MenuSystemController.Instance.QuestionPurchase(() => {
                    SCAnalytics.TrackEvent("BuyPack", new Dictionary<string, object>() { { "id", chosenPack.id }, { "price", cost }, { "priceCurrency", currency.ToString() } });
                    SCMainData.file.userData.Subtract(currency, cost);
                    MenuSystemController.Instance.AwardPack(chosenPack, null, true);
                });
            } else {
                OpenTab(GetTab(currency));
            }
        }
    }

}
