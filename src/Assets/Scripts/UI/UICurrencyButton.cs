/*
 * A button that shows a currency amount. For CR, GD, XP and MR it swaps the icon and the button
 * background to sprites assigned per currency. Any other currency, or a missing icon image, leaves
 * the sprites as they were, but the text is always set. SetListener gives the button exactly one
 * handler.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UICurrencyButton : MonoBehaviour
{
    public Button button;
    public TextMeshProUGUI text;
    public Image imgCurrencySprite;

    public Sprite colorGold;
    public Sprite colorCash;
    public Sprite colorXP;
    public Sprite colorPack;

    public Sprite spriteGold;
    public Sprite spriteCash;
    public Sprite spriteXP;
    public Sprite spritePack;

    public void Set(SCUserData.CurrencyType c, string textStr)
    {

        if (imgCurrencySprite)
        {
            // Each currency changes two sprites together, the small icon and the button's
            // background image.
            switch (c)
            {
                case SCUserData.CurrencyType.CR:
                    imgCurrencySprite.sprite = spriteCash;
                    button.image.sprite = colorCash;
                    break;
                case SCUserData.CurrencyType.GD:
                    imgCurrencySprite.sprite = spriteGold;
                    button.image.sprite = colorGold;
                    break;
                case SCUserData.CurrencyType.XP:
                    imgCurrencySprite.sprite = spriteXP;
                    button.image.sprite = colorXP;
                    break;
                case SCUserData.CurrencyType.MR:
                    imgCurrencySprite.sprite = spritePack;
                    button.image.sprite = colorPack;
                    break;

            }
        }
        Set(textStr);
    }

    public void Set(string textStr)
    {

        this.text.text = textStr;
    }

    public void SetListener(System.Action onClick)
    {
        // Clearing first means repeated calls replace the handler rather than stacking it; a null
        // onClick leaves a listener that does nothing.
        RemoveListeners();
        if (button)
            this.button.onClick.AddListener(() =>
            {
                if (onClick != null)
                    onClick();
            });
    }

    public void RemoveListeners()
    {
        if (button)
            button.onClick.RemoveAllListeners();
    }
}
