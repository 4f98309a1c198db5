/*
 * One pitching option for a delivery: which BallPitchPoint it is, a position, and spin and swing
 * amounts, serializable so it can be set in data.
 */
using System;
using UnityEngine;

[Serializable]
public class BallPitchData
{
    public BallPitchPoint id;
    public Vector3 positioning;
    public float spinAmount;
    public float swingAmount;
}

public enum BallPitchPoint
{
    // fast bowling: options 0 .. FAST_BOWLING_OPTION_END
    WideYorker,
    Bouncer,
    Yorker,
    FullTossOnStumps,
    WideHalfVolley,
    CorridorOfUncertainty,
    PullableHalfTracker,
    // off spin: offspinOptionStart ..
    SpinFull,
    SpinHalfway,
    SpinYorkerOff,
    // leg spin: legspinOptionStart .. legspinOptionEnd
    SpinLeggie = 11,
    SpinLeggieFull,
    SpinYorkerLeg
}
