/*
 * Stores a team shard and shows the name of the team found in SCData.team under the shard's
 * teamID.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UITeamCollectionItem : MonoBehaviour
{
    private SCTeamShard shard;
    public TextMeshProUGUI txtTeamName;
    public TextMeshProUGUI txtTournamentName;
    public RawImage tournamentLogo;
    public RawImage teamLogo;
    public TextMeshProUGUI txtOvr;

    internal void Set(SCTeamShard teamShard)
    {
        shard = teamShard;
        SCDataTypes.Team team =SCData.team[shard.teamID];

        txtTeamName.text = team.GetName();
    }
}
