/*
 * Runs one delivery from wait to follow-through. NewBall loads the bowler and batter, derives a
 * speed range from the bowler's speed stat and a server multiplier, and places the bowler on the
 * side given by the batter's hand. PlaceBall is then called every frame: it moves from Waiting to
 * RunningUp, eases the bowler along the run-up, and derives a power value from run-up progress. A
 * human player clicks the pitch and releases, while the AI releases near a random target power or
 * after a timeout; either way FinishPoweringUp fixes speed and accuracy and sets Bowled. BowlBall
 * hands these values to the ball, and Followthrough finishes the run to Finished.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class TimingAndDirectionAndPower
{
    public float timing;

    public Vector3 direction;
    public float power;

    public string name;

    public TimingAndDirectionAndPower(float t, string n = "")
    {
        timing = t;
        direction = Vector3.zero;
        power = 0f;
        name = n;
    }

    public TimingAndDirectionAndPower(float t, Vector3 d, float p = 0f, string n = "")
    {
        timing = t;
        direction = d;
        power = p;
        name = n;
    }

    /// <summary>
    /// Copies direction, power and name into a new instance that carries only the new timing.
    /// </summary>
    public TimingAndDirectionAndPower Create(float t)
    {
        return new TimingAndDirectionAndPower(t, direction, power, name);
    }
}
[System.Serializable]
public class SCGameBowler
{
    public enum BowlingState
    {
        Waiting,
        RunningUp,
        Bowled,
        Finished,
        /// <summary>
        /// Shares the underlying value 0 with Waiting, so comparisons cannot tell the two apart.
        /// </summary>
        NotStarted = Waiting // SCGameControl: waiting before the run-up starts
    }

    /// <summary>
    /// When true, PlaceBall picks the release moment itself; when false it reads the mouse and
    /// shows the timing UI.
    /// </summary>
    public bool isAI = true;

    #region Speed

    private float bowlerSpeed = 92f;
    private float bowlerSpeedFastest;
    private float bowlerSpeedSlowest;
    private float bowlerSpeedConsistency = 1f;
    private float bowlerAccuracy = 1f;
    /// <summary>
    /// The slowest ball is this fraction of the fastest for pace bowlers, e.g. fastest 10 gives
    /// slowest 8.5.
    /// </summary>
    private float slowestBallPercentage = 0.85f;
    /// <summary>
    /// Seconds of TimeManager time spent in Waiting before the run-up begins.
    /// </summary>
    private float timeWaitBeforeStartRunup = 1f;
    /// <summary>
    /// Run-up time after which the bowling animation replaces the running loop.
    /// </summary>
    private float timeWaitBeforeAnimateBowl = 0.55f;
    private float markerExpandSpeed = 3f;
    private float markerScaleSize = 0.85f;
    private float markerRotateSpeed = 1f;

    #endregion

    #region Accuracy

    private float currentBallSpeed;
    private float currentBallMaxSpeed;
    private float currentBallAccuracy;
    private float thisBallAccuracy = 0.05f;
    /// <summary>
    /// Upper bound for thisBallAccuracy, which PowerUpBowling scales by power and bowlerAccuracy.
    /// </summary>
    private float thisBallAccuracyMax = 0.15f;

    #endregion
    /// <summary>
    /// Time spent in RunningUp, zeroed on entering it and by ResetBall.
    /// </summary>
    private float placeBallTime;
    /// <summary>
    /// Grows on every PlaceBall call in any state, including Waiting, and is zeroed only by
    /// ResetBall; the AI uses it as a 2.4 second release timeout.
    /// </summary>
    private float placeBallTimeTotal;
    private float waitTime;
    private float thisBallTurn;

    private bool hasPlayedBowlingAnimation;

    public Vector3 ballLandPoint;
    private SCGameBall ball;
    private Transform bowler;
    private Transform playerParent;
    private CricketerCreator creator;
    private bool placedMarker;
    private Transform runupStart;
    private Transform runupEnd;

    /// <summary>
    /// Run-up end point, mirrored to the bowler's side; the target for both the run-up and the
    /// follow-through.
    /// </summary>
    private Vector3 runupTarget;

    private Text uiTimingText;

    /// <summary>
    /// NewBall clamps the speed stat into 88..165, and stats above 106 count as pace for the speed
    /// formulas.
    /// </summary>
    private float fastestTheoreticalSpeed = 165f;
    private float slowestTheoreticalSpeed = 88f;
    private float spinnerThresholdSpeed = 106f;

    /// <summary>
    /// Stats of 106 or less have their fastest speed multiplied by 1.35.
    /// </summary>
    private float slowerBowlerSpeedMultiplier = 1.35f;
    /// <summary>
    /// At 1 the slower bowlers keep the same 0.85 floor fraction as pace bowlers.
    /// </summary>
    private float slowerBowlerFloorPercentage = 1f;

    private SCBatter _batterData;
    private SCBowler _bowlerData;

    /// <summary>
    /// Zero means no override; any other value replaces the rating returned by the matching Overall
    /// property.
    /// </summary>
    private int debug_overrideBatterOverall = 0;
    private int debug_overrideBowlerOverall = 0;

    private bool debug_overrideBowlerHand = false;
    private bool debug_overrideBowlerHandRight = false;

    #region Properties

    private SCBatter BatterData
    {
        get
        {
            return _batterData;
        }
    }

    private SCBowler BowlerData
    {
        get
        {
            return _bowlerData;
        }
    }

    private int BatterOverall
    {
        get
        {
            if (debug_overrideBatterOverall != 0)
            {
                return debug_overrideBatterOverall;
            }
            return BatterData.GetCricketer().GetBattingOvr();
        }
    }

    private int BowlerOverall
    {
        get
        {
            if (debug_overrideBowlerOverall != 0)
            {
                return debug_overrideBowlerOverall;
            }
            return BowlerData.GetCricketer().GetBowlingOvr();
        }
    }



    /// <summary>
    /// Returns the debug hand while the override is on, otherwise the cricketer's stored bowling
    /// hand.
    /// </summary>
    public bool BowlerRightHanded
    {
        get
        {
             if (debug_overrideBowlerHand)
            {
                return debug_overrideBowlerHandRight;
            }
            return BowlerData.GetCricketer().GetInfoBool(SCCricketerInfo.CricketerInfoType.BowlingRightHanded);
        }
    }

    #endregion


    /// <summary>
    /// Static, so one subscription receives events from every instance; raised once per ball when
    /// the run-up starts.
    /// </summary>
    public static event Action<SCEventBowled> OnEventBowled;

    internal void Debug_OverrideBattingOverall(int ovr)
    {
        debug_overrideBatterOverall = ovr;
    }

    internal void Debug_OverrideBowlingOverall(int ovr)
    {
        debug_overrideBowlerOverall = ovr;
    }

    /// <summary>
    /// The first call turns the override on and flips the stored hand from left to right; each
    /// later call toggles it again.
    /// </summary>
    internal void OverrideSwitchHand()
    {
        debug_overrideBowlerHand = true;
        debug_overrideBowlerHandRight =! debug_overrideBowlerHandRight;
    }


    #region FAST BOWLING

    public float distOffset = 1.75f;

    public float timingThreshold = 3f;
    public float maxDistThreshold = 2.5f;

    /// <summary>
    /// Positions assume the bowler comes from the left side: GetPlacementByPitchData replaces y
    /// with the pitch height and negates x on the other side.
    /// </summary>
    public static List<BallPitchData> listBallsFast = new List<BallPitchData>()
    {
        new BallPitchData () //Wide Yorker
        {
            id = BallPitchPoint.WideYorker,
            positioning = new Vector3(-1f, 0f, 6f),
            spinAmount = 0f,
            swingAmount = 0f
        },
        new BallPitchData () //Bouncer
        {
            id = BallPitchPoint.Bouncer,
            positioning = new Vector3(-0.75f, 0f, -1f),
            spinAmount = 0f,
            swingAmount = 0f
        },
        new BallPitchData () //Yorker on Middle Stump
        {
            id = BallPitchPoint.Yorker,
            positioning = new Vector3(0f, 0f, 6f),
            spinAmount = 0f,
            swingAmount = 0f
        },
        new BallPitchData () //Full Toss
        {
            id = BallPitchPoint.FullTossOnStumps,
            positioning = new Vector3(-0.2f, 0f, 9f),
            spinAmount = 0f,
            swingAmount = 0f
        },
        new BallPitchData () //Wide Half Volley
        {
            id = BallPitchPoint.WideHalfVolley,
            positioning = new Vector3(-1f, 0f, 4f),
            spinAmount = 0f,
            swingAmount = 0f
        },
        new BallPitchData () //Good Length
        {
            id = BallPitchPoint.CorridorOfUncertainty,
            positioning = new Vector3(-0.85f, 0f, 1.4f),
            spinAmount = 0f,
            swingAmount = 0f
        },
        new BallPitchData () //Short Half Tracker
        {
            id = BallPitchPoint.PullableHalfTracker,
            positioning = new Vector3(-0.49f, 0f, 1f),
            spinAmount = 0f,
            swingAmount = 0f
        }
    };

    #endregion

    #region SPIN BOWLING

    /// <summary>
    /// Off-spin entries carry spin +1, and leg-spin entries carry -1; GetPlacementByPitchData flips
    /// the sign together with x.
    /// </summary>
    public static List<BallPitchData> listBallsOffie = new List<BallPitchData>()
    {
        new BallPitchData ()
        {
            id = BallPitchPoint.SpinFull,
            positioning = new Vector3(-1.1f, 0f, 4.5f),
            spinAmount = 1f,
            swingAmount = 0f
        },
        new BallPitchData ()
        {
            id = BallPitchPoint.SpinHalfway,
            positioning = new Vector3(-1.3f, 0f, 2.8f),
            spinAmount = 1f,
            swingAmount = 0f
        },
        new BallPitchData ()
        {
            id = BallPitchPoint.SpinYorkerOff,
            positioning = new Vector3(-0.2f, 0f, 4.9f),
            spinAmount = 1f,
            swingAmount = 0f
        }
    };


    public static List<BallPitchData> listBallsLeggie = new List<BallPitchData>()
    {
        new BallPitchData ()
        {
            id = BallPitchPoint.SpinLeggie,
            positioning = new Vector3(0.5f, 0f, 2.5f),
            spinAmount = -1f,
            swingAmount = 0f
        },
        new BallPitchData ()
        {
            id = BallPitchPoint.SpinLeggieFull,
            positioning = new Vector3(0.25f, 0f, 4.11f),
            spinAmount = -1f,
            swingAmount = 0f
        },
        new BallPitchData ()
        {
            id = BallPitchPoint.SpinYorkerLeg,
            positioning = new Vector3(-0.2f, 0f, 4.9f),
            spinAmount = -1f,
            swingAmount = 0f
        }
    };

    private const int FAST_BOWLING_OPTION_END = 7;
    private const int offspinOptionStart = 7;
    private const int offspinOptionEnd = 11;
    private const int legspinOptionStart = 11;
    private const int legspinOptionEnd = 14;
    #endregion

    /// <summary>
    /// Searches the fast, leg-spin and off-spin lists in that order and returns the first id match;
    /// an id found in none returns the WideHalfVolley entry.
    /// </summary>
    public static BallPitchData GetBall(BallPitchPoint pitchPoint)
    {
        foreach (BallPitchData ballData in listBallsFast)
        {
            if (ballData.id == pitchPoint)
            {
                return ballData;
            }
        }

        foreach (BallPitchData ballData in listBallsLeggie)
        {
            if (ballData.id == pitchPoint)
            {
                return ballData;
            }
        }

        foreach (BallPitchData ballData in listBallsOffie)
        {
            if (ballData.id == pitchPoint)
            {
                return ballData;
            }
        }

        return listBallsFast.Find(r => r.id == BallPitchPoint.WideHalfVolley);
    }

    private Vector3 pitchMiddleBounce = new Vector3(0f, 0f, 1f);

    private BallPitchPoint[] ballPitchOptions;
    private BallPitchData chosenPitchPoint;

    private Vector3 placePoint;
    private bool isBowlingSpin;
    /// <summary>
    /// Set in NewBall from the batter's hand, so a right-handed batter faces a bowler from negative
    /// x.
    /// </summary>
    private bool isBowlingFromLeftSide = false;

    private SCGameBatter gameBatter;
    private SCTeam myTeam;
    /// <summary>
    /// Squared length of the run-up, not the length itself.
    /// </summary>
    private float runupDistance;
    private float runupSpeed = 0f;
    private float finalRunupSpeed = 0f;

    /// <summary>
    /// Power frozen at release, while lastBallPowerUnpressed below is overwritten on every run-up
    /// frame.
    /// </summary>
    public float lastBallPower = 1f;
    private BowlingState state;
    private SCGameTutorial tutorial;
    private float bowlerSpin;
    public float lastBallPowerUnpressed = 1f;
    /// <summary>
    /// Rate at which finalRunupSpeed eases toward runupSpeed, so the bowler starts slowly and
    /// speeds up.
    /// </summary>
    public float runupLerp = 2f;

    /// <summary>
    /// The AI releases once the live power comes within 0.02 of this value, rolled between 0.65 and
    /// 1 for each ball.
    /// </summary>
    private float thisBallPower = 0.78f;
    /// <summary>
    /// Pitch height captured on each PlaceBall call and written into every placement point.
    /// </summary>
    private float groundY;

    /// <summary>
    /// Fields are stored before ResetBall runs, since it reads the ball and the bowler position;
    /// currentBallMaxSpeed stays 0 until NewBall sets the speed range.
    /// </summary>
    public SCGameBowler(Transform bowler, Transform playerParent, SCGameBall ball, Transform bowlingStart, Transform bowlingEnd, CricketerCreator creator, SCGameTutorial tutorial)
    {
        this.creator = creator;
        this.bowler = bowler;
        this.ball = ball;
        this.playerParent = playerParent;
        this.tutorial = tutorial;
        runupStart = bowlingStart;
        runupEnd = bowlingEnd;
        bowler.position = runupStart.position;
        bowler.rotation = runupStart.rotation;
        ballPitchOptions = (BallPitchPoint[])System.Enum.GetValues(typeof(BallPitchPoint));

        ResetBall();
    }

    /// <summary>
    /// Puts the ball 1.365 above the bowler, hides it and clears the timers and the marker flag;
    /// with placedMarker false, the next AIBowlerPickDelivery call picks a fresh delivery.
    /// </summary>
    public void ResetBall()
    {
        ball.transform.position = bowler.position + Vector3.up * 1.365f;
        placedMarker = false;
        placeBallTime = 0f;
        placeBallTimeTotal = 0f;
        waitTime = 0f;
        currentBallMaxSpeed = bowlerSpeedFastest;
        ball.Hide();
        finalRunupSpeed = 0f;
    }

    /// <summary>
    /// Release point used by BowlBall: a full reset, then the ball is raised to 2 units above the
    /// bowler.
    /// </summary>
    public void PlaceBallBowlingHandTop()
    {
        ResetBall();
        ball.transform.position = bowler.position + Vector3.up * 2f;
    }

    public void SetTeam(SCTeam team)
    {
        myTeam = team;
    }

    public void NewBall(SCBowler _bowler, SCBatter _batter, SCGameBatter _gameBatter)
    {
        // Reference comparison; the cricketer model is rebuilt only when the bowler changes
        // between balls.
        bool isDifferentBowler = _bowler != _bowlerData;
        _batterData = _batter;
        _bowlerData = _bowler;
        gameBatter = _gameBatter;

        var cricketer = _bowler.GetCricketer();

        if (isDifferentBowler)
        {
            creator.Create(cricketer, myTeam);
        }

        bowlerSpeed = Mathf.Clamp(cricketer.GetBowlingSpeed(), slowestTheoreticalSpeed, fastestTheoreticalSpeed);

        // Consistency is fixed at 1, so bowlerAccuracy is 1 after every NewBall.
        float consistency = 1f;

        bowlerAccuracy = consistency;

        state = BowlingState.Waiting;
        waitTime = 0f;
        placeBallTime = 0f;

        float multiplier = SCServerSettings.GetFloat(SCServerSettings.BOWL_SPEED);
        float finalStat = 0.25f;
        // Maps the clamped stat linearly onto 0.25..1: 88 gives 0.25, 126.5 gives 0.25 + 0.75 ×
        // 0.5 = 0.625, and 165 gives 1.
        float statPerc = (1f - finalStat) * ((bowlerSpeed - slowestTheoreticalSpeed) / (fastestTheoreticalSpeed - slowestTheoreticalSpeed)) + finalStat;

        bowlerSpeedFastest = statPerc * (bowlerSpeed > spinnerThresholdSpeed ? multiplier : multiplier * slowerBowlerSpeedMultiplier);
        // Example with server multiplier m: a stat of 126.5 gives fastest 0.625m and slowest
        // 0.531m, and a stat of 88 gives fastest 0.25 × 1.35m = 0.3375m.
        bowlerSpeedSlowest = bowlerSpeedFastest * (bowlerSpeed > spinnerThresholdSpeed ? slowestBallPercentage : slowestBallPercentage * slowerBowlerFloorPercentage);

        currentBallMaxSpeed = bowlerSpeedFastest;
        thisBallPower = UnityEngine.Random.Range(0.65f, 1f);
        Cricketer.BowlType bowlType = cricketer.info.GetBowlType();

        isBowlingSpin = _bowler.IsBowlingSpin();

        Debug.Log("Bowler: " + _bowler.GetCricketer().FullName() + " : " + bowlType);

        // A right-handed batter puts the bowler on negative x; otherwise both start and target use
        // positive x.
        isBowlingFromLeftSide = _gameBatter.RightHanded;
        float z = runupStart.position.z;

        runupDistance = (runupEnd.position - runupStart.position).sqrMagnitude;

        // Because runupDistance is squared, a 20 unit run-up gives 400 / 40 = 10.
        runupSpeed = runupDistance / 40f;

        if (isBowlingFromLeftSide)
        {
            bowler.position = new Vector3(-Mathf.Abs(runupStart.position.x), runupStart.position.y, z);
            runupTarget = new Vector3(-Mathf.Abs(runupEnd.position.x), runupEnd.position.y, runupEnd.position.z);
        }
        else
        {
            bowler.position = new Vector3(Mathf.Abs(runupStart.position.x), runupStart.position.y, z);
            runupTarget = new Vector3(Mathf.Abs(runupEnd.position.x), runupEnd.position.y, runupEnd.position.z);
        }

        Anim_Idle();
        playerParent.LookAt(runupTarget);
        creator.animator.SetFloat("TimeScale", TimeManager.TimeMultiplier);
    }

    public void Anim_Idle()
    {
        creator.SetAnimationTrigger(CricketerCreator.eAnimationTrigger.Idle);
    }

    public void BowlBall(SCGameBall ball)
    {
        ball.Freeze();
        PlaceBallBowlingHandTop();
        // bowlerSpin comes from the last GetPlacementByPitchData call; with bowlerAccuracy 1 the
        // factor lies in 0.8..1, so a spin of +1 gives a turn of 0.8 to 1.
        thisBallTurn = bowlerSpin * Mathf.Clamp(UnityEngine.Random.Range(0.8f, 1f) * bowlerAccuracy, 0.5f, 1f);

        ball.BowlBall(bowler, ballLandPoint, currentBallSpeed, chosenPitchPoint, currentBallAccuracy, lastBallPower, thisBallTurn);
    }

    #region PLACING THE BALL

    /// <summary>
    /// Called once per frame; the returned state tells the caller when the ball has been released
    /// (Bowled).
    /// </summary>
    public BowlingState PlaceBall(Collider pitch, Image ballMarker, Action OnStartRunup, Action OnCompletedPlacement, Transform uiTiming)
    {
        groundY = pitch.transform.position.y;

        playerParent.rotation = runupStart.rotation;
        creator.animator.SetFloat("TimeScale", TimeManager.TimeMultiplier);

        if (state == BowlingState.Waiting)
        {
            uiTiming.gameObject.SetActive(false);

            waitTime += TimeManager.deltaTime;

            if (waitTime > timeWaitBeforeStartRunup)
            {
                state = BowlingState.RunningUp;
                placeBallTime = 0f;
                hasPlayedBowlingAnimation = false;
                OnStartRunup?.Invoke();

                OnEventBowled?.Invoke(new SCEventBowled());
            }

            // Triggers are cleared on every waiting frame so none carry over from the previous
            // ball.
            creator.ResetAnimationTrigger("Idle");
            creator.ResetAnimationTrigger("BowlerBowlFast");
            creator.ResetAnimationTrigger("BowlerRunning");
        }
        else if (state == BowlingState.RunningUp)
        {
            // Plays the running loop until placeBallTime passes 0.55 s, then starts the bowling
            // animation once and keeps setting its trigger on each later frame.
            if (!hasPlayedBowlingAnimation)
            {
                if (placeBallTime > timeWaitBeforeAnimateBowl)
                {
                    if (!hasPlayedBowlingAnimation)
                    {
                        hasPlayedBowlingAnimation = true;
                        creator.PlayAnimation(CricketerCreator.eAnimation.BowlingFast);
                    }

                    creator.SetAnimationTrigger("BowlerBowlFast");
                }
                else
                {
                    creator.PlayAnimation(CricketerCreator.eAnimation.RunningLoop);
                    creator.SetAnimationTrigger("BowlerRunning");
                }
            }

            // Skill is the bowling rating over 100; this call also updates lastBallPowerUnpressed,
            // which everything below reads.
            float power = CalculateBowlingPower(BowlerData.GetCricketer().GetBowlingOvr() / 100f);

            if (!isAI)
            {
                uiTiming.gameObject.SetActive(true);
                TimingDisplay(uiTiming, power);
            }

            // Eases the speed up from 0 (reset by ResetBall) toward runupSpeed.
            finalRunupSpeed = Mathf.Lerp(finalRunupSpeed, runupSpeed, runupLerp * TimeManager.deltaTime);

            // Moves a fraction of the remaining distance each frame, so the bowler slows as the
            // target nears; Vector3.Lerp clamps that fraction at 1.
            bowler.position = Vector3.Lerp(bowler.position, runupTarget, finalRunupSpeed * TimeManager.deltaTime);

            placeBallTime += TimeManager.deltaTime;

            if (!isAI)
            {
                // On the first run-up frame this picks a delivery and sets placedMarker, and later
                // frames reuse it; the marker is drawn at that delivery's spot.
                PowerUpBowling(AIBowlerPickDelivery(isBowlingSpin), ballMarker, uiTiming);

                if (Input.GetMouseButton(0))
                {
                    var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;

                    // While the button is held, placePoint follows the cursor's hit on the pitch
                    // collider within 100 units.
                    placedMarker = pitch.Raycast(ray, out hit, 100.0F);
                    if (placedMarker)
                    {
                        placePoint = hit.point;
                    }
                    else
                    {
                        // A miss clears the chosen delivery and also zeroes the run-up timer and
                        // eased speed.
                        ResetBall();
                    }
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    if (placedMarker)
                    {
                        FinishPoweringUp(ballMarker, OnCompletedPlacement);
                    }
                    else
                    {
                        ResetBall();
                    }
                }
            }
            else
            {
                PowerUpBowling(AIBowlerPickDelivery(isBowlingSpin), ballMarker, uiTiming);

                float rnd = UnityEngine.Random.Range(0.25f, 0.8f);

                // The AI aims 0.74 to 2.38 units right of the target (0.25..0.8 × 2.97), re-rolled
                // every frame; FinishPoweringUp turns this into an accuracy of about 0.94 down to
                // 0.44.
                placePoint = GetPlacementByPitchData(chosenPitchPoint) + Vector3.right * (rnd * 0.33f) * 9f;

                if (lastBallPowerUnpressed > thisBallPower - 0.02f && lastBallPowerUnpressed < thisBallPower + 0.02f)
                {
                    FinishPoweringUp(ballMarker, OnCompletedPlacement);
                }
                else if (placeBallTimeTotal > 2.4f)
                {
                    Debug.Log("AI BOWL AT : " + lastBallPowerUnpressed + " vs " + thisBallPower);
                    FinishPoweringUp(ballMarker, OnCompletedPlacement);
                }
            }
        }

        // Adds time in every state, including after Bowled.
        placeBallTimeTotal += TimeManager.deltaTime;

        return state;
    }

    #endregion

    public BallPitchData AIBowlerPickDelivery(bool isBowlingSpin, bool overrideAnyway = false)
    {
        // Non-short-circuit OR, which gives the same result as || for these bools; a delivery is
        // chosen only if none is held or a new pick is forced.
        if (!placedMarker | overrideAnyway)
        {
            if (!isBowlingSpin)
            {
                chosenPitchPoint = listBallsFast[UnityEngine.Random.Range(0, listBallsFast.Count)];
            }
            else
            {
                // Every spin bowl type other than OffSpin draws from the leg-spin list.
                if (BowlerData.GetCricketer().info.GetBowlType() == Cricketer.BowlType.OffSpin)
                {
                    chosenPitchPoint = listBallsOffie[UnityEngine.Random.Range(0, listBallsOffie.Count)];
                }
                else
                {
                    chosenPitchPoint = listBallsLeggie[UnityEngine.Random.Range(0, listBallsLeggie.Count)];
                }
            }

            // The tutorial may substitute the pick; setting placedMarker then keeps it for later
            // calls.
            chosenPitchPoint = tutorial.OverrideBowlerPlacement(chosenPitchPoint);

            placedMarker = true;
        }

        return chosenPitchPoint;
    }

    /// <summary>
    /// Only acts in Bowled; each frame covers 3 × deltaTime of the remaining gap and switches to
    /// Finished once within 0.001.
    /// </summary>
    public void Followthrough()
    {
        if (state == BowlingState.Bowled)
        {
            bowler.position = Vector3.Lerp(bowler.position, runupTarget, 3f * TimeManager.deltaTime);
            if (Vector3.Distance(bowler.position, runupTarget) < 0.001f)
            {
                state = BowlingState.Finished;
            }
        }
    }

    /// <summary>
    /// Besides returning the world point, this call sets bowlerSpin as a side effect, so any call
    /// changes the turn BowlBall will use.
    /// </summary>
    private Vector3 GetPlacementByPitchData(BallPitchData pitchData)
    {
        Vector3 pitchPosition = pitchData.positioning;

        pitchPosition.y = groundY;

        bowlerSpin = pitchData.spinAmount;

        // Example: SpinLeggie (0.5, 0, 2.5) with spin -1 becomes (-0.5, groundY, 2.5) with spin +1
        // when the bowler is not on the left side.
        if (!isBowlingFromLeftSide)
        {
            pitchPosition.x *= -1;
            bowlerSpin *= -1;
        }

        return pitchPosition;
    }

    #region BOWLER LOGIC

    private float CalculateBowlingPower(float skillValue)
    {
        float totalDist = (runupEnd.position - runupStart.position).sqrMagnitude;
        // A ratio of squared distances, so halfway down the run-up gives 0.25, not 0.5.
        float runupProgress = (runupStart.position - bowler.position).sqrMagnitude / totalDist;
        // Skill 1 gives 8, skill 0.5 gives 14 and skill 0 gives 20; a lower value stretches the
        // curve so power stays near its peak for longer.
        float inputMultiplier = 20f - skillValue * 12;
        float offset = -0.5f;

        // Power sits at sin(0.2) ≈ 0.2 until progress passes 0.5, peaks at 1 when the argument
        // reaches about 1.57, then falls toward sin(3) ≈ 0.14. Example: skill 0.75 and progress
        // 0.64 give 0.14 × 11 = 1.54, a power of about 0.9996.
        float power = Mathf.Sin(Mathf.Clamp((runupProgress + offset) * inputMultiplier, 0.2f, 3f));
        lastBallPowerUnpressed = power;
        return power;
    }



    private void TimingDisplay(Transform uiTiming, float value)
    {
        uiTiming.gameObject.SetActive(true);

        if (uiTimingText == null)
        {
            // Looked up once and cached: the Text on the first child of the "ImgBackground" child.
            uiTimingText = uiTiming.Find("ImgBackground").GetChild(0).GetComponent<Text>();
        }

        uiTimingText.text = value.ToString("0.000");

        // Color times a float scales alpha too, so low power shows as dim, faint text.
        uiTimingText.color = Color.green * value;
    }

    private void PowerUpBowling(BallPitchData pitchData, Image ballMarker, Transform uiTiming)
    {
        Vector3 placePoint = GetPlacementByPitchData(pitchData);

        PowerUpBowling(placePoint, ballMarker, uiTiming);
    }

    /// <summary>
    /// Only acts during RunningUp; it aims the ball at the given point, not at where the player
    /// clicked.
    /// </summary>
    private void PowerUpBowling(Vector3 placePoint, Image ballMarker, Transform uiTiming)
    {
        if (state == BowlingState.RunningUp)
        {
            // Child 1's fill grows from 0.1 at zero power to 0.5 at full power.
            ballMarker.transform.GetChild(1).GetComponent<Image>().fillAmount = 0.1f + 0.4f * lastBallPowerUnpressed;

            // With bowlerAccuracy 1, full power gives 0.15 and power 0.5 gives 0.075.
            thisBallAccuracy = thisBallAccuracyMax * lastBallPowerUnpressed * bowlerAccuracy;

            Vector3 inaccuracy = UnityEngine.Random.onUnitSphere;
            inaccuracy.Scale(new Vector3(1f, 0f, 1f));
            inaccuracy = Vector3.zero;

            // The landing point is the chosen delivery's spot; placePoint only affects the
            // accuracy computed at release.
            ballLandPoint = placePoint;

            if (!isAI)
            {
                // Lifted 0.01 above the pitch; child 2 turns by power × markerRotateSpeed degrees
                // on each call.
                ballMarker.transform.position = placePoint + Vector3.up * 0.01f;
                ballMarker.transform.GetChild(2).Rotate(Vector3.forward * markerRotateSpeed * lastBallPowerUnpressed);
            }
        }
    }

    #endregion

    private void TimeScaleAdjust()
    {
    }

    private void FinishPoweringUp(Image ballMarker, Action OnCompletedPlacement)
    {
        // Squared distance between the clicked or AI point and the target spot.
        float accuracyRaw = Vector3.SqrMagnitude(placePoint - GetPlacementByPitchData(chosenPitchPoint));
        // Clamped to 0..10 and inverted: 1 unit off gives 0.9, and about 3.16 units or more gives
        // 0.
        float accuracy = 1f - Mathf.Clamp(accuracyRaw, 0f, 10f) / 10f;

        Debug.Log("Last ball ballAccuracy = " + accuracy + "(" + accuracyRaw + ") and power " + lastBallPowerUnpressed + " | turn: " + ball.ballTurn + " : " + chosenPitchPoint.id);

        lastBallPower = lastBallPowerUnpressed;
        // Example: with max 10 and slowest 8.5, power 0.7 gives 7, raised to 8.5, while power 0.95
        // gives 9.5.
        currentBallSpeed = Mathf.Clamp(lastBallPower * currentBallMaxSpeed, bowlerSpeedSlowest, currentBallMaxSpeed);
        currentBallAccuracy = accuracy;
        // Moves the marker far out of view instead of disabling it.
        ballMarker.transform.position = Vector3.up * 10000f;
        // Invoked without a null check, so callers must pass a callback; it runs while state is
        // still RunningUp.
        OnCompletedPlacement();

        state = BowlingState.Bowled;

        // Restores normal time speed once the ball is released.
        TimeManager.SetTimeMultiplier(1f);
    }
}
