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
        btnPrototype.gameObject.SetActive( true );

        foreach (Transform child in transform)
        {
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
            Button b = Instantiate(btnPrototype) as Button;
            
            b.transform.SetParent(transform);
            b.transform.localPosition = Vector3.zero;
            b.transform.localRotation = Quaternion.identity;
            b.transform.localScale = Vector3.one;
            b.transform.GetChild(0).GetComponent<Text>().text = match;

            b.onClick.AddListener(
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
