/// <summary>
/// The four kinds of character look item: skin, hair colour, hair style and hat.
/// </summary>
public enum SCCustomiseItemType
{
    skinColor,
    hairColor,
    hairStyle,
    hatStyle,
}
