/*
 * Holds at most one customisation item per item type in a dictionary. Adding overwrites any
 * existing item for that type, and lookups return null when a type has none.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CricketerCustomiser
{
    public Dictionary<SCCustomiseItemType, CustomiseItem> customisers;

    public CricketerCustomiser()
    {
        customisers = new Dictionary<SCCustomiseItemType, CustomiseItem>();
    }

    /// <summary>
    /// Behaves like setting the dictionary indexer: a second item for a type replaces the first.
    /// </summary>
    public void AddItem(SCCustomiseItemType itemType, CustomiseItem item)
    {
        if (customisers.ContainsKey(itemType))
            customisers[itemType] = item;
        else
            customisers.Add(itemType, item);
    }

    /// <summary>
    /// Returns null for a type with no item, so callers must handle a missing slot.
    /// </summary>
    public CustomiseItem GetItem(SCCustomiseItemType itemType)
    {
        if (customisers.ContainsKey(itemType))
            return customisers[itemType];
        else
            return null;
    }
}
