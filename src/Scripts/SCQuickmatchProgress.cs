/*
 * Data holder with a single completion flag for a quickmatch.
 */
using UnityEngine;

public class SCQuickmatchProgress
{
    public bool isComplete;
}
