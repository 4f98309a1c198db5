/*
 * Holds only the local player's ID for a match.
 */
using UnityEngine;

public class MPMatch
{
    public string MyPlayerID;
}
