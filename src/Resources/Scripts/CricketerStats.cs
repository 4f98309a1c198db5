/*
 * Serializable class with no fields and an empty constructor.
 */
using UnityEngine;

[System.Serializable]
public class CricketerStats {
	public CricketerStats()
	{
		
	}
}
