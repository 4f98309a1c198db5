/*
 * A gold purchase button. It shows the gold amount and a price string, and replaces any earlier
 * click handler with the given callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGoldBuyButton : UnityEngine.UI.Button
{
    public Text txtGoldAmount;
    public Image goldImage;
    public Text txtPrice;

    public void Set(int goldAmount, string realPrice, System.Action onClick)
    {
        txtGoldAmount.text = goldAmount.ToString();
        txtPrice.text = realPrice;
        this.onClick.RemoveAllListeners();
        this.onClick.AddListener(() =>
        {
            if (onClick != null)
                onClick();
        });
    }
}
