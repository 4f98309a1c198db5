/*
 * Holds the game clock: deltaTime is the target step scaled by a system multiplier and a user
 * multiplier, so 0.02 × 1 × 0 = 0 freezes play. Pause zeroes the system multiplier; Unpause
 * restores it to 1 and stamps the wall-clock resume time.
 */
using System;
using UnityEngine;

public static class TimeManager
{
    public static float timeMultiplier = 1f;
    static float timeMultiplierUserMultiplier = 1f;
    public static float deltaTime
    {
        get
        {
            return targetDelta * TimeMultiplier;
        }
    }
    public static float targetDelta;
    public static bool isPaused { get; private set; }

    static DateTime timeLastResume;
    public static float TimeSinceResume
    {
        // Measured on the wall clock, so it keeps counting while paused.
        get { return (float)(DateTime.Now - timeLastResume).TotalSeconds; }
    }

    public static float TimeMultiplier
    {
        get { return timeMultiplier * timeMultiplierUserMultiplier; }
    }

    public static void Pause()
    {
        SetTimeMultiplier(0);
        isPaused = true;
    }

    public static void Unpause()
    {
        isPaused = false;
        SetTimeMultiplier();
        timeLastResume = DateTime.Now;
    }

    public static void SetTimeMultiplier(float multiplier = 1)
    {
        timeMultiplier = multiplier;
    }

    internal static void SetTargetDelta(float newTargetDelta)
    {
        targetDelta = newTargetDelta;
    }

    internal static void SetTimeMultiplierUserMultiplier(float multiplier)
    {
        timeMultiplierUserMultiplier = multiplier;
    }
}
