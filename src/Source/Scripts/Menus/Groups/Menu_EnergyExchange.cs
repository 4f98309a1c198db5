/*
 * Shows a popup that exchanges GD for MR one for one, using the int passed as the first Open
 * parameter; for example, 5 costs 5 GD and grants 5 MR. The buy button checks the balance and, if
 * it is enough, asks for confirmation before it subtracts GD and adds MR. If the balance is short,
 * it opens the store on the Gold tab instead.
 */
using UnityEngine;
using UnityEngine.UI;


public class Menu_EnergyExchange : MenuGroup {

    public Button btnWatchAd;
    public Button btnBuyGold;
    public Text txtGoldAmount;

    public override void Open(params object[] parameters)
    {
        base.Open(parameters);

        int energyRequired = (int)parameters[0];
        int goldToExchange = energyRequired;

        txtGoldAmount.text = goldToExchange + "";

        // Listeners are removed before adding, so reopening the popup does not stack handlers from
        // earlier opens.
        btnWatchAd.onClick.RemoveAllListeners();
        btnWatchAd.onClick.AddListener(() => {
            SCMainData.file.userData.AddCurrency(SCUserData.CurrencyType.MR, 1);
        });

        btnBuyGold.onClick.RemoveAllListeners();
        btnBuyGold.onClick.AddListener(() => {
            if (SCMainData.file.userData.Has(SCUserData.CurrencyType.GD, goldToExchange)) {
                MenuSystemController.Instance.QuestionPurchase(() => {
                    SCMainData.file.userData.Subtract(SCUserData.CurrencyType.GD, goldToExchange);
                    SCMainData.file.userData.AddCurrency(SCUserData.CurrencyType.MR, energyRequired);
                });
            } else {
                Debug.LogError("NOT ENOUGH GOLD, GO TO STORE");
                MenuSystemController.Instance.GoToGoldBuy(Menu_GoldBuy.Tab.Gold);
            }
        });
    }
}
