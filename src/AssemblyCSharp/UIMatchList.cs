/*
 * Rebuilds a list of match buttons from match data by cloning the first child as a template.
 * Clicks do something only in lists built with isOnline true, where they start the matching
 * invitation match through MPCenter. The first instance to wake becomes Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMatchList : MonoBehaviour
{
    Button btnPrototype;

    public static UIMatchList Instance;

    void Awake()
    {
        if (Instance == null) 
        {
            Instance = this;
        }

        btnPrototype = transform.GetChild(0).GetComponent<Button>();
    }

    public void RefreshList( List<SCMatchData> matches, bool isOnline = false )
    {
        btnPrototype.gameObject.SetActive( false );

        //we need to destroy all the match buttons we've built
        foreach (Transform child in transform)
        {
            // The template passes both tests and survives; clones carry Unity's "(Clone)" name
            // suffix and, if active, are destroyed at the end of the frame.
            if (child.GetComponent<Button>() == false || child.name != btnPrototype.name)
            {
                //if we are invisible, we dont need to remove them
                if (child.gameObject.activeSelf)
                {
                    if (child.gameObject != null)
                        Destroy(child.gameObject);
                }
            }
        }

        // Active during cloning so each copy starts active, then hidden again at the end.
        btnPrototype.gameObject.SetActive( true );

        //then we build a new set
        for (int i = 0; i < matches.Count; i++)
        {
            SCMatchData match = matches[i];
            Button matchButton = Instantiate(btnPrototype);
            
            matchButton.transform.SetParent(transform);
            matchButton.transform.localPosition = Vector3.zero;
            matchButton.transform.localRotation = Quaternion.identity;
            matchButton.transform.localScale = Vector3.one;

            //i copy this again because of delegate
            string matchID = match.id;
            bool onlineMatch = isOnline;

            matchButton.onClick.AddListener(
                () =>
                {
                    if( onlineMatch )
                    {
                        MPCenter.Instance.PlayInvitationMatch( matchID );
                    }
                }
            );
        }
       
        //reset to default
        btnPrototype.gameObject.SetActive( false );
    }
}
