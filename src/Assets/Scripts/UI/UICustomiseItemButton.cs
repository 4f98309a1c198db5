/*
 * A button for one customisation item. Set shows the item's name and cost, tints every logo with
 * the item colour and routes clicks to the callback with the item id.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UICustomiseItemButton : UnityEngine.UI.Button
{
    public TextMeshProUGUI txtName;
    public TextMeshProUGUI txtCost;
    public Image[] logos;

    public void Set(SCCustomisationItem item, System.Action<string> onClick)
    {

        txtName.text = item.name;
        txtCost.text = item.GetCostString();
        foreach (var logo in logos)
        {
            // Each logo keeps its own alpha and takes only the RGB of the item colour, so faded
            // logos stay faded.
            var alpha = logo.color.a;
            logo.color = item.GetColor();
            logo.color = new Color(logo.color.r, logo.color.g, logo.color.b, alpha);
            if (item.customisationType == SCCustomisationItem.eCustomisationType.Outfit)
            {
                // Outfit items also swap every logo's sprite to a thumbnail loaded from Resources.
                logo.sprite = Resources.Load<Sprite>(SCData.storage.icons.path + "/" + "customisation-thumbnail-color");
            }
        }

        // Old listeners are removed so a reused button reports only its current item.
        this.onClick.RemoveAllListeners();
        this.onClick.AddListener(() =>
        {
            if (onClick != null)
                onClick(item.id);
        });

    }
}
