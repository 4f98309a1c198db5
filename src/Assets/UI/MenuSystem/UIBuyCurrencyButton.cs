/*
 * A Button that shows a currency amount and a price and runs one click handler.
 */
using System;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
public class UIBuyCurrencyButton : Button{

    public TextMeshProUGUI txtAmount;
    public Image imgCurrency;
    public TextMeshProUGUI txtPrice;
    public Image imgPriceCurrency;

    public virtual void Set(string storeItemID, int amount, string price, Action onClick)
	{
        // The n0 format adds group separators with no decimals, such as 12,500 in an English
        // culture.
        txtAmount.text = amount.ToString("n0");
        txtPrice.text = price;

        base.onClick.RemoveAllListeners();

        base.onClick.AddListener(() =>
        {
            if (onClick != null)
            {
                onClick();
            }
        });

    }

}
