/*
 * Rebuilds a list of invite buttons by cloning the first child as a template, one clone per invite
 * string, and each clone accepts its invite through MPCenter when clicked. The first instance to
 * wake becomes Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIInviteList : MonoBehaviour
{
    Button btnPrototype;

	public static UIInviteList Instance;

	void Awake()
	{
		if (Instance == null) 
		{
			Instance = this;
		}

		btnPrototype = transform.GetChild(0).GetComponent<Button>();
	}

    public void RefreshList( List<string> invites )
    {
        // Activated before cloning so the copies start active.
        btnPrototype.gameObject.SetActive( true );

        foreach (Transform child in transform)
        {
            // Instantiate gives copies a "(Clone)" name suffix, so earlier clones fail the name
            // check and are destroyed while the template is kept. Destroy is deferred, so this
            // does not disturb the loop over the children.
            if (child.GetComponent<Button>() == false || child.name != btnPrototype.name)
            {
                //if we are invisible, we dont need to remove them
                if (child.gameObject.activeSelf)
                {
                    Destroy(child.gameObject);
                }
            }
        }

        foreach (string match in invites)
        {
            Button inviteButton = Instantiate(btnPrototype);
            
            inviteButton.transform.SetParent(transform);
            inviteButton.transform.localPosition = Vector3.zero;
            inviteButton.transform.localRotation = Quaternion.identity;
            inviteButton.transform.localScale = Vector3.one;
            inviteButton.transform.GetChild(0).GetComponent<Text>().text = match;

            inviteButton.onClick.AddListener(
                () =>
                {
                    MPCenter.Instance.AcceptInvite(match);
                }
            );
        }

        //hide the prototype again
        btnPrototype.gameObject.SetActive( false );
    }
}
