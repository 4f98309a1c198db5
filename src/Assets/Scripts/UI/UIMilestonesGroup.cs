/*
 * Holds an inspector-assigned list of milestone buttons; Start and Update do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMilestonesGroup : MonoBehaviour
{

    public List<UIMilestonesButton> buttons;

    void Start()
    {

    }
    
    void Update()
    {

    }
}
