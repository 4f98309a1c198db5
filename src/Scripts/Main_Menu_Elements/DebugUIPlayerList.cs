/*
 * Fills a set of UIPlayerCard children with cricketers chosen by id. Each SetFilter overload
 * reduces its input to a list of int ids and rebuilds the cards through RefreshPlayerList. That
 * method resolves the ids to cricketers, preferring cached modified versions, then sorts and trims
 * them and binds them to cards. It then lays modified and squad versions over the cards and runs
 * the grid layout briefly. While enabled, the list also rebuilds whenever MasterCricketerList
 * reports that player data has loaded.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;

public class DebugUIPlayerList : MonoBehaviour
{
    public Transform cardsParent;
    public bool hideCardsIfMissingPlayers = false;
    public bool useFlippedCardsToFillSpace = false;
    public bool autoSortByOverall = false;
    public bool batterSortingOverall = false;
    public bool loadCricketersFromSquad = false;
    public bool hideCardsThatAreMoreThanRequiredCount = false;

    List<int> filterIDs = new List<int>();
    List<Cricketer> chosenCricketers = new List<Cricketer>();
    /// <summary>
    /// -1 means no limit. A positive value trims the list and decides which spare cards become
    /// translucent or hidden.
    /// </summary>
    int requiredPlayers = -1;
    /// <summary>
    /// Only the CricketerModified overload of SetFilter sets this cache. The other overloads leave
    /// it as it was, so earlier modified data still overrides matching ids.
    /// </summary>
    List<CricketerModified> cachedModifiedCricketers = new List<CricketerModified>();
    UIPlayerCard[] cards;
    public GridLayoutGroup grid;
    public bool UseCricketersFromSquad { get; internal set; }

    public void SetRequired(int reqdValue)
    {
        requiredPlayers = reqdValue;
    }

    public void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps one handler per enable and stops a
        // disabled list from rebuilding.
        MasterCricketerList.OnPlayerDataLoaded += RefreshPlayerList;
    }

    public void OnDisable()
    {
        MasterCricketerList.OnPlayerDataLoaded -= RefreshPlayerList;
    }

    public void SetFilter(List<int> chosenIDs)
    {
        // The caller's list is stored by reference, so later changes to it show up on the next
        // refresh.
        filterIDs = chosenIDs;
        PostSettingFilter();
    }

    public void SetFilter(List<CricketerModified> cricketers)
    {
        cachedModifiedCricketers = cricketers;
        filterIDs = new List<int>();
        for (int i = 0; i < cricketers.Count; i++)
        {
            filterIDs.Add(cricketers[i].id);
        }
        PostSettingFilter();
    }

    public void SetFilter(List<CricketerID> chosenIDs)
    {
        filterIDs = new List<int>();
        for (int i = 0; i < chosenIDs.Count; i++)
        {
            filterIDs.Add((int)chosenIDs[i]);
        }
        PostSettingFilter();
    }

    public void SetFilter(SCTeam team)
    {
        filterIDs = new List<int>();
        filterIDs.AddRange(team.players);
        PostSettingFilter();
    }


    private void PostSettingFilter()
    {
        chosenCricketers.Clear();
        RefreshPlayerList();
    }

    public void RefreshPlayerList()
    {        
        chosenCricketers.Clear();
        foreach (int id in filterIDs)
        {
            // Cached modified versions are added without a duplicate check, while plain ids
            // already chosen are skipped. An id given twice therefore yields one card unless it is
            // in the cache.
            if (cachedModifiedCricketers.Exists(r => r.id == id))
            {
                chosenCricketers.Add(cachedModifiedCricketers.Find(r => r.id == id).GetCricketer());                
            }
            else if(!chosenCricketers.Exists(r=>r.intID == id))
            {
                chosenCricketers.Add(MasterCricketerList.GetCricketer(id));
            }
        }

        // SetCricketerCards sorts and trims this same list, so afterwards chosenCricketers matches
        // the filled cards in order.
        SetCricketerCards(chosenCricketers);

        if (cachedModifiedCricketers != null && cachedModifiedCricketers.Count > 0)
        {
            OverrideWithModifiedCricketers();
        }

        // Runs after the cached override, so a squad version wins wherever both exist for a card.
        if (UseCricketersFromSquad)
        {
            SetCricketersFromSquad();
        }

        if (grid)
        {
            // The layout places the cards while it is enabled. After half a second it is switched
            // off, and the cards keep the positions it gave them.
            grid.enabled = true;
            DOVirtual.DelayedCall(0.5f, ()=> {
                grid.enabled = false;
                grid.useGUILayout = false;
            });
        }
    }

    private void OverrideWithModifiedCricketers()
    {
        CricketerModified c;
        for (int i = 0; i < cards.Length; i++)
        {
            if (cards[i].Cricketer != null)
            {
                c = cachedModifiedCricketers.Find(r => r.id == cards[i].Cricketer.intID);
                if (c != null)
                {
                    cards[i].SetCharacter(c);
                }
            }
        }
    }

    public void SetCricketersFromSquad()
    {
        for (int i = 0; i < cards.Length; i++)
        {
            if (cards[i].Cricketer != null)
            {
                CricketerModified existing = SCMainData.file.mySquad.GetCricketerModified(cards[i].Cricketer);
                if (existing != null)
                {
                    cards[i].SetCharacter(existing);
                }
            }
        }
    }

    public void AddedCardToAnimate()
    {
        // Treats the last filled card, at index chosenCricketers.Count - 1, as the newly added
        // one.
        cards[chosenCricketers.Count - 1].ShowCover(1);
        MakeCardsAnimate(new List<int> { chosenCricketers.Count - 1 });
    }

    public void MakeCardsAnimate(List<int> whichOnes)
    {
        for (int i = 0; i < cards.Length; i++)
        {
            if (whichOnes.Contains(i))
            {
                int ii = i;
                // Starts are staggered by 0.01 s per index, so card 5 starts at 0.05 s; the null
                // checks cover cards that are gone before the call fires.
                DOVirtual.DelayedCall(0.01f*ii, () => { if (cards != null && cards[ii] != null) { cards[ii].HideCover(); cards[ii].AnimateEnter(); } });                
            }
        }
    }

    public delegate void PlayerClicked(UIPlayerCard c);
    public event PlayerClicked OnPlayerClicked;

    private void SetCricketerCards(List<Cricketer> chosenCricketers)
    {
        if (autoSortByOverall)
        {
            chosenCricketers.Sort(delegate (Cricketer a, Cricketer b)
            {
                return b.GetOvr().CompareTo(a.GetOvr());
            });
        }

        // Runs after the overall sort, so when both flags are set the batting order is the one
        // that remains.
        if (batterSortingOverall)
        {
            chosenCricketers.Sort(delegate (Cricketer a, Cricketer b)
            {
                return b.GetBattingOvr().CompareTo(a.GetBattingOvr());
            });
        }


        if (requiredPlayers > 0)
        {
            // Removes from the end: 14 cricketers with 11 required removes indices 13, 12 and 11.
            for (int i = chosenCricketers.Count - 1; i >= requiredPlayers; i--)
            {
                chosenCricketers.RemoveAt(i);
            }
        }



        Transform parent = transform;
        if (cardsParent != null) { parent = cardsParent; }
        // Inactive cards are included so that cards hidden by an earlier refresh can be reused.
        cards = parent.GetComponentsInChildren<UIPlayerCard>(true);
        for (int i = 0; i < cards.Length; i++)
        {
            if (i >= chosenCricketers.Count)
            {
                cards[i].HideEverything();
                cards[i].ShowCover(1);
                // With requiredPlayers at -1, every empty card qualifies for translucency.
                cards[i].SetTranslucent(useFlippedCardsToFillSpace && i >= requiredPlayers);

                if (hideCardsIfMissingPlayers)
                {
                    cards[i].gameObject.SetActive(false);
                }

                // Applied after the previous check, so this flag decides: empty cards below
                // requiredPlayers stay active even when hideCardsIfMissingPlayers is set.
                if (hideCardsThatAreMoreThanRequiredCount)
                {
                    cards[i].gameObject.SetActive(i < requiredPlayers);
                }
            }
            else
            {
                cards[i].HideCover();
                cards[i].gameObject.SetActive(true);
                // ii is a copy made for each iteration, so each click handler refers to its own
                // card.
                int ii = i;
                cards[ii].SetCharacter(chosenCricketers[ii]);
                Button bBtn = cards[i].GetComponent<Button>();
                if (bBtn != null)
                {
                    int cid = chosenCricketers[i].intID;
                    // Cards are reused, so clearing the old listeners first stops handlers from
                    // stacking up across refreshes.
                    bBtn.onClick.RemoveAllListeners();
                    bBtn.onClick.AddListener(delegate ()
                    {
                        if (OnPlayerClicked != null) { OnPlayerClicked.Invoke(cards[ii]); }
                        cards[ii].SetSelected(true);
                    });

                }
            }
        }
    }
}
