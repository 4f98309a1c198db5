/*
 * Plain data holder naming a customisation item with its type, variant and option.
 */
using UnityEngine;

public class CustomiseItem {
    public string name;
    public SCCustomiseItemType type;
    public int variant;
    public int option;
}
