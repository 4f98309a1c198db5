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

    public void RemoveCricketer(int c)
    {
        if (kee.Contains(c))
        {
            kee.Remove(c);
        }

        if (bow.Contains(c))
        {
            bow.Remove(c);
        }

        if (bat.Contains(c))
        {
            bat.Remove(c);
        }
    }

    internal void RefreshPlayerList()
    {
        FillCards(bat, batters);
        FillCards(bow, bowlers);
        FillCards(kee, keepers);
    }

    private void FillCards( List<int> cc, List<UIPlayerCard> cards )
    {
        for (int i = 0; i < cards.Count; i++)
        {
            if (i < cc.Count)
            {
                var c = MasterCricketerList.GetCricketer(cc[i]);
                cards[i].SetCharacter(c);

                Button btn = cards[i].GetComponent<Button>();
                if ( btn != null )
                {
                    var id = ( cc == bat )?
                        -1 : 
                        ( cc == bow )? 
                            -2 : 
                            -3;

                    if ( cc.Count > i )
                        id = cc[i];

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
