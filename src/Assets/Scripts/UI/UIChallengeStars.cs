/*
 * Fills the first three star items for a match: item i gets requirement text i and shows as earned
 * when the progress's stars for that match contain i.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIChallengeStars : MonoBehaviour
{
    public List<UIChallengeStarItem> stars;

    public void Set(SCMatchData matchData, SCSeriesProgress progress)
    {
        for (int i = 0; i < 3; i++)
        {
            stars[i].Set(matchData.GetStarRequirements(i), progress.GetStars(matchData).Contains(i));
        }
    }
}
