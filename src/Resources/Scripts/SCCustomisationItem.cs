/*
 * A customisation entry whose hex colour string is parsed once and then cached. A static lookup
 * returns the first kit item in SCData with a given index, or logs a warning and returns null.
 */
using UnityEngine;

[System.Serializable]
public class SCCustomisationItem
{
    public string id;
    public int index;
    public string color;
    public string name;
    public eCustomisationType customisationType;

    private Color _color = Color.clear;

    public enum eCustomisationType
    {
        color,
        kitPattern,
        logoDesign,
        Outfit,
    }

    public Color GetColor()
    {
        // Color.clear means not parsed yet. An empty or unreadable string gives white, and a
        // colour that parses to clear is parsed again on every call.
        if (_color == Color.clear)
        {
            _color = Color.white;
            if (!string.IsNullOrEmpty(color))
            {
                SCUtil.TryParseColor(this.color, out _color);
            }
        }
        return _color;
    }

    public string GetCostString()
    {
        // The kit sheet has no cost column: every item is free.
        return "";
    }

    public static SCDataTypes.KitCustomisationItem GetKitByUniqueIndex(int index)
    {
        for (int i = 0; i < SCData.kitCustomisationItem.Length; i++)
        {
            if (SCData.kitCustomisationItem[i].index == index)
            {
                return SCData.kitCustomisationItem[i];
            }
        }
        Debug.LogWarning("No kit customisation item with index " + index);
        return null;
    }
}
