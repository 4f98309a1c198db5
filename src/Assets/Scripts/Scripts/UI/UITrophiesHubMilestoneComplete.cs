/*
 * Shows the reward pack's texture on the milestone-complete panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITrophiesHubMilestoneComplete: MonoBehaviour
{
    public RawImage packImage;

    public void SetPack(SCPack pack)
    {
        packImage.texture = pack.GetPackTexture();
    }

}
