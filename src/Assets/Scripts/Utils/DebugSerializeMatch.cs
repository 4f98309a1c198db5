/*
 * Gives a component whose CreateSerializeMatch method has no body.
 */
using UnityEngine;

public class DebugSerializeMatch : MonoBehaviour {

    public void CreateSerializeMatch()
    {
        
    }
}
