/*
 * Opens the pack with the given id through a new SCGacha and logs each reward, numbered from 1,
 * with its type, subtype and value.
 */
using SCDataTypes;
using System.Collections.Generic;
using UnityEngine;

public class SCGachaPull : MonoBehaviour
{
    SCGacha gacha;

    public int selectedGachaPack;


    public void Pull(string packID)
    {
        Debug.Log("PULL GACHA PACK: " + packID);

        gacha = new SCGacha();

        List <SCReward> bag = gacha.OpenGacha(SCData.pack[packID]);

        for (int i = 0; i < bag.Count; ++i)
        {
            Debug.Log((i + 1) + " - " + bag[i].rewardType + " : " + bag[i].rewardSubtype + " : " + bag[i].value);
        }
    }
}
