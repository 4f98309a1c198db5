/*
 * Loads the master cricketer list when enabled, and once it is loaded, pressing E logs a random
 * allstar cricketer that matches the inspector's role and nationality filters.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugLoadPlayers : MonoBehaviour {

	bool isLoaded;
	public bool mustBeKeeper, mustBeBatter, mustBeBowler;
	public string nationality;

	void OnEnable () {
		// Subscribing before PopulateList lets the load event reach Loaded. If the list was
		// already filled, PopulateList returns without raising the event, so isLoaded stays false.
		MasterCricketerList.OnPlayerDataLoaded += Loaded;
		GetComponent<MasterCricketerList>().PopulateList();
	}

	void Loaded()
	{
		isLoaded = true;
		Debug.Log("Loaded all cricketers");
	}
	
	// Update is called once per frame
	void Update () {
		if(isLoaded && Input.GetKeyDown(KeyCode.E))
		{
			int cricketer = MasterCricketerList.GetRandomCricketerByCriteria(SCData.playerCardType.allstar, new List<int>(), nationality, mustBeKeeper, mustBeBatter, mustBeBowler);
			if(cricketer != CricketerID.NONE)
			{
				Cricketer c = MasterCricketerList.GetCricketer(cricketer);
				Debug.Log(c.FullName() + " " + c.GetCardType().id + " " + c.IsBatter() + " " + c.IsBowler() + " " + c.IsKeeper() + " " + c.GetInfo(SCCricketerInfo.CricketerInfoType.Nationality));
			}
		}
	}
}
