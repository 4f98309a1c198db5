/*
 * Team collection screen. Each Focus reloads the hub, which runs LoadCollections as a coroutine
 * and shows the top bar. LoadCollections keeps only the collections that contain at least one
 * owned team shard and builds one list entry per collection from the prototype, with OpenDetails
 * as the click callback. It then forces a layout rebuild. OpenDetails plays a sound and shows the
 * shard details, reloading the hub when they close; Open hides that details panel.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Menu_TeamCollection : MenuGroup
{
    public GridLayoutGroup grid;
    public ContentSizeFitter sizeFitter;

    public UITeamCollectionGrid collectionPrototype;
    public VerticalLayoutGroup collectionList;

    public UITeamShardDetails shardDetails;

    public override void Open(params object[] parameters)
    {
        base.Open(parameters);
        shardDetails.CloseMe();
    }

    public override void Focus()
    {
        base.Focus();

        OpenHub();
    }

    IEnumerator LoadCollections()
    {
        //Step 1 - Get sorted shards
        var teams = SCMainData.file.progressData.teamShardProgress.GetSortedTeams();

        //Step 2 - find which collections that the user owns
        List<SCDataTypes.TeamCollections> selectedCollections = new List<SCDataTypes.TeamCollections>();
        // A collection is kept when any sorted shard's team names its id as the team's collection.
        selectedCollections.AddRange(SCData.teamCollections.ToArray()
            .Where(r => teams.Exists(s => s.GetTeam().collection == r.id)).ToList());
        
        
        //Step 3 - create one list entry per collection
        
        var objectsCreated = SCUtil.PopulateUIList(collectionPrototype.transform, collectionList.transform, selectedCollections.Count);
        for (int i = 0; i < objectsCreated.Count; i++)
        {
            var obj = objectsCreated[i].GetComponent<UITeamCollectionGrid>();

            if (teams.Exists(r => r.GetTeam().collection == selectedCollections[i].id))
            {
                obj.Set(teams, selectedCollections[i], OpenDetails);
            }
            else
            {
                obj.gameObject.SetActive(false);
            }
        }

        // Forces the size fitter's layout to rebuild immediately; the coroutine then yields one
        // frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(sizeFitter.GetComponent<RectTransform>());
        yield return null;
    }

    void OpenHub()
    {
        StartCoroutine(LoadCollections());
        
        MenuSystemController.Instance.topBar.Show();
    }

    /// <summary>
    /// Pads the grid with empty objects where the collection changes, using constraintCount as
    /// rows. Example: rows = 4 and a new collection at index 6 gives remainder 2 and additional 4 -
    /// 2 + 1 = 3, so 3 blanks are inserted. When i is a multiple of rows, additional is rows + 1
    /// and is cut to 1.
    /// </summary>
    void Align()
    {
        string currentCollection = "";
        int rows = grid.constraintCount;

        for (int i = 0; i < grid.transform.childCount; i++)
        {
            var uiplayercard = grid.transform.GetChild(i).GetComponent<UIPlayerCard>();

            if (uiplayercard != null && uiplayercard.TeamShard != null)
            {
                var collection = uiplayercard.TeamShard.GetUpgradedTeam()
                    .collection;

                if (currentCollection != collection
                    && i > 0)
                {
                    if (currentCollection != "")
                    {
                        int remainder = i % rows;
                        int additional = rows - remainder + 1;
                        if (additional >= rows)
                            additional -= rows;

                        for (int a = 0; a < additional; a++)
                        {
                            GameObject o = new GameObject();
                            // Each blank takes sibling index i and i steps past it, so after
                            // padding i again points at the card that starts the new collection.
                            o.transform.parent = grid.transform;
                            o.AddComponent<RectTransform>();
                            o.transform.SetSiblingIndex(i);
                            i++;
                            //it is blank
                        }
                    }
                    currentCollection = collection;
                }
            }
        }
    }

    void OpenDetails(SCTeamShard scTeamShard)
    {
        SCMenuAudio.Instance.Play(SCMenuAudio.Instance.teamsOpenDetails);

        shardDetails.Show(scTeamShard, () =>
        {
            OpenHub();
        });
    }
}
