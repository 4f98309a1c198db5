/*
 * Shows a team badge in one of two exclusive modes: the team's own logo texture in a RawImage, or
 * a logo design sprite over image parts tinted with kit colours. SetLogo(team) picks the mode from
 * the team's data, and Clear hides both.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a team's logo: the logo design over parts in the team's kit colours, or the team's own logo picture when it has one
/// </summary>
public class SCLogoCreator : MonoBehaviour
{
    public Image imgLogo;
    public Image[] imgColors;
    public RawImage imgTeamLogo;

    public void SetLogo(SCTeam team)
    {
        if (team == null)
        {
            Clear();
        }
        else if (!string.IsNullOrEmpty(team.logoTexture))
        {
            imgLogo.gameObject.SetActive(false);
            imgTeamLogo.gameObject.SetActive(true);
            imgTeamLogo.texture = Resources.Load<Texture>(SCData.storage.teamLogos.path + "/" + team.logoTexture);
        }
        else
        {
            SetLogo(team.GetKitColors(), team.GetLogo());
        }
    }

    public void SetLogo(SCDataTypes.KitCustomisationItem[] colors, SCDataTypes.KitCustomisationItem logo)
    {
        imgTeamLogo.gameObject.SetActive(false);
        imgLogo.gameObject.SetActive(true);

        // Without a logo, or with no textures, the previous sprite stays; only the first texture
        // is used.
        if (logo != null && logo.textures.Length > 0)
        {
            imgLogo.sprite = Resources.Load<Sprite>(SCData.storage.logos.path + "/" + logo.textures[0]);
        }

        for (int i = 0; i < imgColors.Length; i++)
        {
            // Colours repeat over the parts: three parts and two colours give colours 0, 1, 0. An
            // empty colors array throws here on i % 0.
            imgColors[i].color = colors[i % colors.Length].GetColor();
        }
    }

    public void Clear()
    {
        imgLogo.sprite = null;
        imgLogo.gameObject.SetActive(false);
        imgTeamLogo.texture = null;
        imgTeamLogo.gameObject.SetActive(false);
    }
}
