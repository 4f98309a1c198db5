/*
 * Holds static quickmatch state: a playing flag and a session number.
 */
using SCDataTypes;
using UnityEngine;

/* QUICKMATCH 

 */
public class SCQuickmatch
{
    public static bool isPlaying;
    public static long sessionNumber;
}
