/*
 * Builds the card grid for one team collection: owned shards of that collection first, then every
 * other team in the collection as a bare placeholder. Only owned cards get a click handler, which
 * passes their shard to onClickCard. With three owned shards and five teams in the collection,
 * five cards are made, and cards 3 and 4 show the two unowned teams.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UITeamCollectionGrid : MonoBehaviour
{

    public GridLayoutGroup grid;
    public UIPlayerCard card;

    public Image collectionIcon;
    public TextMeshProUGUI collectionName;
    public TextMeshProUGUI collectionAmount;

    public void Set(List<SCTeamShard> shards, SCDataTypes.TeamCollections collection, Action<SCTeamShard> onClickCard)
    {

        if (collectionIcon)
        {
            collectionIcon.sprite = Resources.Load<Sprite>(SCData.storage.seriesLogos.path + "/" + collection.logo);
        }

        if (collectionName)
        {
            collectionName.text = collection.name;
        }

        if (collectionAmount)
        {
            collectionAmount.text = "";
        }

        // Filtering a copy leaves the caller's shard list untouched.
        List<SCTeamShard> teams = new List<SCTeamShard>();
        teams.AddRange(shards);
        teams.RemoveAll(r => r.GetTeam().collection != collection.id);

        List<SCTeam> others = new List<SCTeam>();
        others.AddRange(SCData.team.ToArray().Where(r => r.collection == collection.id && !teams.Exists(s => s.teamID == r.id)));

        List<Transform> items = SCUtil.PopulateUIList(card.transform, grid.transform, teams.Count + others.Count);

        for (int i = 0; i < teams.Count+others.Count; i++)
        {
            // Copied so each click handler keeps its own index instead of the shared loop
            // variable.
            int teamIndex = i;

            UIPlayerCard teamCard = items[i].GetComponent<UIPlayerCard>();              

            if(i<teams.Count)
            {
                teamCard.SetTeamShard(teams[i]);

                teamCard.GetComponent<Button>().onClick.AddListener(() => {

                    if (onClickCard != null)
                    {
                        onClickCard(teams[teamIndex]);
                    }
                });
            }
            else
            {

                // A shard carrying only the team id stands in for a team the player has none of.
                SCTeamShard otherShard = new SCTeamShard() { teamID = others[i- teams.Count].id };                

                teamCard.SetTeamShard(otherShard);
            }
        }
    }
}
