/*
 * Builds a group standings table. One row per team is produced from the prototype row, and row i
 * is filled with group.teams[i] and that team's stats from the tournament progress.
 */
using UnityEngine;

public class UITournamentTable: MonoBehaviour
{
    public UITournamentTableItem prototype;

    public void SetTable(TournamentProgressData progress, TournamentGroupData group)
    {
        var rows = SCUtil.PopulateUIList(prototype.transform, prototype.transform.parent, group.teams.Count);
        for (int i = 0; i < rows.Count; i++)
        {
            var r = rows[i].GetComponent<UITournamentTableItem>();
            TournamentTeamData team = group.teams[i];
            r.Set(progress, group, team);
        }
    }
}
