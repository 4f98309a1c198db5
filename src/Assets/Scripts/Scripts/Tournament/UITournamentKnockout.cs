/*
 * Rebuilds the knockout bracket from the tournament's groups so far. All stage panels are first
 * cleared and hidden, so stages not yet reached stay hidden. Each round in which no group has more
 * than one match is then shown in a stage panel chosen by its group count.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UITournamentKnockout : MonoBehaviour
{
    public List<UITournamentKnockoutStage> stages;

    public void SetKnockoutStages(TournamentProgressData progress)
    {
        var groups = progress.GetAllGroupsSoFar();
        bool[] hasSet = new bool[3];

        foreach (var r in stages)
        {
            r.Clear();
            r.gameObject.SetActive(false);
        }

        foreach (var r in groups)
        {
            var currentGroup = r.Find((r2) => r2.matches.Count > 1);
            if (currentGroup == null)
            {
                // Four groups fill stages[0], two fill stages[1] and one fills stages[2]. For
                // example, four single-match groups give four matches in group order. A later
                // round with the same group count overwrites an earlier one.
                if (r.Count == 4)
                {
                    var t = r.SelectMany(r2 => r2.matches).ToList();
                    stages[0].SetStage(t);
                    hasSet[0] = true;
                    stages[0].gameObject.SetActive(true);
                }
                else if (r.Count == 2)
                {
                    var t = r.SelectMany(r2 => r2.matches).ToList();
                    stages[1].SetStage(t);
                    hasSet[1] = true;
                    stages[1].gameObject.SetActive(true);
                }
                else if (r.Count == 1)
                {
                    // The single-group stage is shown only once that group holds a match.
                    if (r[0].matches.Count > 0)
                    {
                        var t = r.SelectMany(r2 => r2.matches).ToList();
                        stages[2].SetStage(t);
                        hasSet[2] = true;
                        stages[2].gameObject.SetActive(true);
                    }
                }
            }
        }
    }
}
