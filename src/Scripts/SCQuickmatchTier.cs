/*
 * Data holder pairing a match count with a reward amount.
 */
using UnityEngine;

public class SCQuickmatchTier
{
    public int matchCount;
    public int rewardAmount;
}
