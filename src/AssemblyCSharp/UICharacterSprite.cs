/*
 * Tints a layered character image and loads its hair and hat sprites from Resources, each path
 * being the storage folder plus "/" plus the item's image name. Race only tints the head; the body
 * and head sprites are left as they are.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICharacterSprite : MonoBehaviour
{
    public Image body;
    public Image head;
    public Image hair;
    public Image hat;

    public void SetCharacterSprite(SCDataTypes.CharacterCustomisation thisRace, SCDataTypes.CharacterCustomisation thisHat, SCDataTypes.CharacterCustomisation thisHair, SCDataTypes.CharacterCustomisation hairColour, Color shirtColour, Color hatColour)
    {
        head.color = thisRace.GetColor();

        hair.color = hairColour.GetColor();

        body.color = shirtColour;

        hat.color = hatColour;


        hair.sprite = Resources.Load<Sprite>(SCData.storage.hair.path + "/" + thisHair.imageName);
        hat.sprite = Resources.Load<Sprite>(SCData.storage.hats.path + "/" + thisHat.imageName);
    }
}
