/*
 * Tracks when free standard and premium packs can next be claimed, combining a per-day quota with
 * a cooldown measured against DateTime.Now. Setup and the two Open methods refill a quota once its
 * long cooldown has passed since the last free claim. The Open methods then decrement the quota
 * and stamp the claim time, and the getters turn that time into a claimable flag, a next time or a
 * countdown label. Packs are told apart by object reference, and each opening, paid or free,
 * raises the static OnPackOpened event.
 */
using SCDataTypes;
using SimpleJSON;
using System;
using UnityEngine;
using UnityEngine.UI;

public class FreePackManager
{
    /// <summary>
    /// Starts at DateTime.MinValue, so a new manager can claim a pack at once.
    /// </summary>
    public DateTime lastFreePackTime;
    public DateTime lastFreePremiumPackTime;
    public int freePacksLeft;
    public int freePremiumPacksLeft;

    private static int freePacksPerDay = 5;
    private static int freePremiumPacksPerDay = 1;
    private static TimeSpan timeBetweenFreePacks = new TimeSpan(0, 10, 0);  // Time between opening packs
    private static TimeSpan timeBetweenFreePacksAfterRedeemed = new TimeSpan(18, 0, 0); // Time if you opened the max
    private static TimeSpan timeBetweenFreePremiumPacks = new TimeSpan(72, 0, 0); // Time between opening packs - 3 days
    private static TimeSpan timeBetweenFreePremiumPacksAfterRedeemed = new TimeSpan(72, 0, 0); // Time if you opened the max

    private DateTime GetNextFreePackTime()
    {
        // E.g. a claim at 12:00 with 4 left allows the next at 12:10; with 0 left, the next is at
        // 06:00 the following day.
        return lastFreePackTime.Add((freePacksLeft>0)?timeBetweenFreePacks:timeBetweenFreePacksAfterRedeemed);
    }

    private TimeSpan GetTimeToNextFreePack()
    {
        return GetNextFreePackTime().Subtract(DateTime.Now);
    }

    private TimeSpan GetTimeSinceLastFreePack()
    {
        return DateTime.Now.Subtract(lastFreePackTime);
    }

    public bool CanGetFreePack()
    {
        return GetTimeToNextFreePack().TotalSeconds < 0;
    }

    private SCDataTypes.Pack _currentPremiumPack;
    private SCDataTypes.Pack _currentFreePack;

    internal Pack NextFreePack()
    {
        return _currentFreePack;
    }

    private DateTime GetNextFreePremiumPackTime()
    {
        // Both premium spans are 72 hours, so the next free premium pack always comes 72 hours
        // after the last free claim.
        return lastFreePremiumPackTime.Add((freePremiumPacksLeft>0) ? timeBetweenFreePremiumPacks : timeBetweenFreePremiumPacksAfterRedeemed);
    }

    private TimeSpan GetTimeToNextFreePremiumPack()
    {
        return GetNextFreePremiumPackTime().Subtract(DateTime.Now);
    }

    private TimeSpan GetTimeSinceLastPremiumPack()
    {
        return DateTime.Now.Subtract(lastFreePremiumPackTime);
    }

    public bool CanGetFreePremiumPack()
    {
        return GetTimeToNextFreePremiumPack().TotalSeconds < 0;
    }

    internal Pack NextFreePremiumPack()
    {
        return _currentPremiumPack;
    }

    public static event PackRedeemed OnPackOpened;
    public delegate void PackRedeemed(SCDataTypes.Pack c);

    public FreePackManager()
    {
        freePacksLeft = freePacksPerDay;
        freePremiumPacksLeft = freePremiumPacksPerDay;

        lastFreePackTime = DateTime.MinValue;
        lastFreePremiumPackTime = DateTime.MinValue;
        
        // Both fields hold the same introPack object, so the reference checks below take the
        // standard branch first; the premium branch is reached only once the fields differ.
        _currentFreePack = SCData.pack.introPack;
        _currentPremiumPack = SCData.pack.introPack;
    }

    public void Setup()
    {
        if (GetTimeSinceLastFreePack() > timeBetweenFreePacksAfterRedeemed)
            freePacksLeft = freePacksPerDay;

        if (GetTimeSinceLastPremiumPack() > timeBetweenFreePremiumPacksAfterRedeemed)
            freePremiumPacksLeft = freePremiumPacksPerDay;
    }

    public DateTime TimeForFreePack(Pack pack)
    {
        // Returns DateTime.MaxValue both when the pack is claimable now and for a pack matching
        // neither field; a real time comes back only while a cooldown runs.
        if (ReferenceEquals(pack, _currentFreePack))
        {
            if (CanGetFreePack())
                return DateTime.MaxValue;
            else
                return GetNextFreePackTime();
        }
        else if (ReferenceEquals(pack, _currentPremiumPack))
        {
            if (CanGetFreePremiumPack())
                return DateTime.MaxValue;
            else
                return GetNextFreePremiumPackTime();
        }
        return DateTime.MaxValue;
    }

    internal string GetPackTimerString(Pack pack)
    {
        if (ReferenceEquals(pack, _currentFreePack))
        {
            // Hours are total hours truncated, so 26h 5m 3s left reads "FREE Pack IN 26:05:03".
            if (!CanGetFreePack())
                return "FREE Pack IN " + (int)GetTimeToNextFreePack().TotalHours + ":" + GetTimeToNextFreePack().Minutes.ToString("00") + ":" + GetTimeToNextFreePack().Seconds.ToString("00");
            else
                return "GET FREE Pack";
        }
        else if (ReferenceEquals(pack, _currentPremiumPack))
        {
            if (!CanGetFreePremiumPack())
                return "FREE Pack IN " + (int)GetTimeToNextFreePremiumPack().TotalHours + ":" + GetTimeToNextFreePremiumPack().Minutes.ToString("00") + ":" + GetTimeToNextFreePremiumPack().Seconds.ToString("00");
            else
                return "GET FREE Pack";
        }
        return "";
    }

    public void OpenFreePack(bool paidFor)
    {
        if (!paidFor)
        {
            if (GetTimeSinceLastFreePack() > timeBetweenFreePacksAfterRedeemed)
                freePacksLeft = freePacksPerDay;

            // The refill above runs first when the long cooldown has passed; opening with none
            // left sets the count to four, treating this as the first of a fresh five.
            if (freePacksLeft > 0)
                freePacksLeft--;
            else
                freePacksLeft = freePacksPerDay - 1;

            // Only free claims restart the cooldown; paid openings leave the quota and timestamp
            // alone but still raise the event.
            lastFreePackTime = DateTime.Now;
        }

        if (OnPackOpened != null)
        {
            OnPackOpened(_currentFreePack);
        }
    }
    public void OpenPremiumPack(bool paidFor)
    {
        if (!paidFor)
        {
            if (GetTimeSinceLastPremiumPack() > timeBetweenFreePremiumPacksAfterRedeemed)
                freePremiumPacksLeft = freePremiumPacksPerDay;

            if (freePremiumPacksLeft > 0)
                freePremiumPacksLeft--;
            else
                freePremiumPacksLeft = freePremiumPacksPerDay - 1;

            lastFreePremiumPackTime = DateTime.Now;
        }

        if (OnPackOpened != null)
        {
            OnPackOpened(_currentPremiumPack);
        }
    }
}
