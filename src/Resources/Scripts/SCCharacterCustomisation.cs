/*
 * Describes one character customisation option with a colour string that is parsed on demand and
 * cached.
 */
using UnityEngine;

[System.Serializable]
public class SCCharacterCustomisation
{
    public string id;
    public string color;
    public eCustomisationType customisationType;
    public string imageName;

    /// <summary>
    /// Color.clear marks the colour as not yet computed, so a colour that resolves to clear is
    /// parsed again on each GetColor call.
    /// </summary>
    private Color _color = Color.clear;

    public SCCharacterCustomisation()
    {

    }

    public SCCharacterCustomisation(string id, string color, eCustomisationType customisationType, string imageName)
    {
        this.id = id;
        this.color = color;
        this.customisationType = customisationType;
        this.imageName = imageName;
    }

    public enum eCustomisationType
    {
        skinColor,
        hairColor,
        hairStyle,
        hatStyle,
    }

    public Color GetColor()
    {
        if (_color == Color.clear)
        {
            // White is the result when the colour string is empty; otherwise SCUtil.TryParseColor
            // writes the parsed value through its out parameter.
            _color = Color.white;
            if (!string.IsNullOrEmpty(color))
            {
                SCUtil.TryParseColor(this.color, out _color);
            }
        }
        return _color;
    }
}
