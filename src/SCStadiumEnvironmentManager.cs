/*
 * Picks one stadium at random and activates it, deactivating every other entry in the stadiums
 * array.
 */
using UnityEngine;

public class SCStadiumEnvironmentManager : MonoBehaviour
{
    public Transform[] stadiums;

    public void SetupStadium()
    {
        int stadiumIndexToPickFor = Random.Range(0, stadiums.Length);
        for(int i = 0; i < stadiums.Length; i++)
        {
            stadiums[i].gameObject.SetActive(i == stadiumIndexToPickFor);
        }
    }
}
