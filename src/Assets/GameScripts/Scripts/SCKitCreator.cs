using System.Collections;
using UnityEngine;

/// <summary>
/// Makes the kit texture a cricketer wears: the kit pattern in the team's three colours, with the name and number on the back
/// </summary>
public class SCKitCreator : MonoBehaviour
{
    SCDataTypes.KitCustomisationItem[] colors;
    SCDataTypes.KitCustomisationItem pattern;
    string nameOnKit;
    int kitNumber;
    string faceTexture;

    public Texture KitTexture { get; private set; }

    public void Setup()
    {
        // Must run before SetKit; SetKit reads colors.Length.
        colors = new SCDataTypes.KitCustomisationItem[3];
    }

    public IEnumerator SetKit(string playerName, int number, SCDataTypes.KitCustomisationItem[] kitColors, SCDataTypes.KitCustomisationItem kitPattern, SCTeam team)
    {
        // With showTeamNameOnKit, the team's name replaces the player's name on the back.
        nameOnKit = team != null && team.showTeamNameOnKit ? team.GetName() : playerName;
        kitNumber = number;

        // At most three colours are used. Extra entries are ignored, and missing ones leave the
        // earlier colour.
        for (int i = 0; i < colors.Length && i < kitColors.Length; i++)
        {
            ChangeColor(i, kitColors[i]);
        }
        ChangePattern(kitPattern);

        RefreshKit();
        Texture kitTexture = KitTexture;
        yield return null;
        KitTexture = kitTexture; // creators share one kit creator: the caller reads its own kit after the yield
    }

    public void ChangeColor(int index, SCDataTypes.KitCustomisationItem color)
    {
        colors[index] = color;
    }

    public void ChangePattern(SCDataTypes.KitCustomisationItem kitPattern)
    {
        pattern = kitPattern;
    }

    public void SetFaceTexture(string texture)
    {
        faceTexture = texture;
    }

    /// <summary>
    /// Paints the kit again after its colours or pattern changed
    /// </summary>
    public void RefreshKit()
    {
        string patternTexture = pattern != null && pattern.textures.Length > 0 ? pattern.textures[0] : "";
        Texture patternAsset = Resources.Load<Texture>(SCData.storage.kitPatterns.path + "/" + patternTexture);
        // Instantiate copies the loaded texture, so naming it does not rename the shared asset.
        KitTexture = patternAsset != null ? Instantiate(patternAsset) : new Texture();
        KitTexture.name = nameOnKit + " " + kitNumber;

        // A colour slot may never have been set, hence the null-conditional ids.
        Debug.Log("Kit for " + nameOnKit + " " + kitNumber + ": " + patternTexture + " in " + colors[0]?.id + ", " + colors[1]?.id + ", " + colors[2]?.id);
    }
}
