/*
 * Keeps the chosen team as three id lists, batters, bowlers and a keeper, and mirrors them onto
 * card slots. Each Add method appends only while its list has room and then refills that list's
 * cards; RemoveCricketer edits the lists without touching the cards, so RefreshPlayerList has to
 * follow it. Filled cards raise OnPlayerClicked with their cricketer's id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIFirstXIList : MonoBehaviour
{
    public List<UIPlayerCard> batters;
    public List<UIPlayerCard> bowlers;
    public List<UIPlayerCard> keepers;

    public List<int> bat = new List<int>();
    public List<int> bow = new List<int>();
    public List<int> kee = new List<int>();

    public event PlayerClicked OnPlayerClicked;
    public delegate void PlayerClicked( int id );

    public bool AddCricketerBatter(int cid)
    {
        // Cap of five; a full list returns false and changes nothing. Ids are not checked for
        // duplicates.
        if (bat.Count < 5)
        {
            bat.Add(cid);
            FillCards(bat, batters);
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool AddCricketerBowler(int cid)
    {
        Debug.Log("CHECK BOW COUNT AGAINST : " + bow.Count);
        if (bow.Count < 5)
        {
            bow.Add(cid);
            FillCards(bow, bowlers);
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool AddCricketerKeeper(int cid)
    {
        // Only one keeper slot.
        if (kee.Count < 1)
        {
            kee.Add(cid);
            FillCards(kee, keepers);
            return true;
        }
        else
        {
            return false;
        }
    }

    public void RemoveCricketer(int cricketerId)
    {
        // An id is removed from every list that holds it, but only its first occurrence in each.
        if (kee.Contains(cricketerId))
        {
            kee.Remove(cricketerId);
        }

        if (bow.Contains(cricketerId))
        {
            bow.Remove(cricketerId);
        }

        if (bat.Contains(cricketerId))
        {
            bat.Remove(cricketerId);
        }
    }

    internal void RefreshPlayerList()
    {
        FillCards(bat, batters);
        FillCards(bow, bowlers);
        FillCards(kee, keepers);
    }

    private void FillCards( List<int> cricketerIds, List<UIPlayerCard> cards )
    {
        // Card i shows id i; ids beyond the number of cards get no card, and cards beyond the ids
        // are blanked.
        for (int i = 0; i < cards.Count; i++)
        {
            if (i < cricketerIds.Count)
            {
                var cricketer = MasterCricketerList.GetCricketer(cricketerIds[i]);
                cards[i].SetCharacter(cricketer);

                Button btn = cards[i].GetComponent<Button>();
                if ( btn != null )
                {
                    var id = ( cricketerIds == bat )?
                        -1 : 
                        ( cricketerIds == bow )? 
                            -2 : 
                            -3;

                    if ( cricketerIds.Count > i )
                        id = cricketerIds[i];

                    // Clearing first keeps repeated fills from stacking handlers; the closure
                    // captures this iteration's id.
                    btn.onClick.RemoveAllListeners();
                    btn.onClick.AddListener(
                        () =>
                    {
                        OnPlayerClicked(id);
                    }
                    );
                }
            }
            else
            {
                // Empty slots show a cover and lose their click handlers, so they raise nothing.
                cards[i].HideEverything();
                cards[i].ShowCover(1);
                Button btn = cards[i].GetComponent<Button>();
                if ( btn != null )
                {
                    btn.onClick.RemoveAllListeners();
                }
            }
        }
    }
}
