/*
 * Rebuilds a list of customisation buttons by cloning a prototype. Every sibling of the prototype
 * is destroyed, then one clone is made per item. An optional "BACK" entry labelled "<<<" can be
 * put first. Each clone reports the clicked item's id to the callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class UICustomisationItemParent : MonoBehaviour
{
    public UICustomiseItemButton btnPrototype;

    public void CreateList(List<SCCustomisationItem> items, System.Action<string> onClick, bool addBackButtonAtTop = false)
    {

        // Every child under the prototype's parent except the prototype is removed, including
        // objects not created here.
        foreach (Transform child in btnPrototype.transform.parent)
        {
            if (child.gameObject != btnPrototype.gameObject)
            {
                GameObject.Destroy(child.gameObject);
            }
        }

        // The prototype is activated so clones start active, then hidden again at the end so it
        // never shows as an entry.
        btnPrototype.gameObject.SetActive(true);

        // Items are copied into a new list so inserting the back entry leaves the caller's list
        // unchanged.
        List<SCCustomisationItem> itemsToDisplay = new List<SCCustomisationItem>();

        for (int i = 0; i < items.Count; i++)
        {
            itemsToDisplay.Add(items[i]);
        }
        if (addBackButtonAtTop)
        {
            SCCustomisationItem back = new SCCustomisationItem();
            back.id = "BACK";
            back.name = "<<<";
            itemsToDisplay.Insert(0, back);
        }
        for (int i = 0; i < itemsToDisplay.Count; i++)
        {
            UICustomiseItemButton button = Instantiate(btnPrototype);
            // SetParent keeps world position by default, so the local transform is reset to line
            // the clone up in the layout.
            button.transform.SetParent(btnPrototype.transform.parent);
            button.transform.localPosition = Vector3.zero;
            button.transform.localRotation = Quaternion.identity;
            button.transform.localScale = Vector3.one;
            button.Set(itemsToDisplay[i], (string id) =>
            {
                if (onClick != null)
                    onClick(id);
            });
        }
        btnPrototype.gameObject.SetActive(false);
    }
}
