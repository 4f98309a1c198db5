/*
 * Runs the striker's side of each delivery. NewBall must come first: it sets the batter and bowler
 * skill values and calls ResetBat. BatBall is then called every frame while the ball is bowled. It
 * turns the gap along z between batter and ball into a 0 to 1 timing score, reads the held or
 * released pointer (or lets the AI choose a shot), and PowerUpShot maps the aimed ground point to
 * a ShotPlaces sector. On release, FinishPoweringUp multiplies timing by a suitability taken from
 * a static table keyed by pitch point and shot, then hits the ball (possibly misdirected) or
 * misses; RunningLogic later moves both batters between the ends and counts runs, with results
 * leaving through static events and the tutorial object gating input, shots and running.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class SCGameBatter
{
	public delegate void AimShot(Vector3 worldPosition, Vector3 normalisedDirection, Vector3 rawPosition, ShotPlaces shotPlacement, float powerPercent, bool showHexagons);
	public delegate void AimToggleUI(bool isOn);
	public delegate void PoweredUp(SCGameBall ball, ShotPlaces shotPlacement, float timing, bool isRightHanded);
	public delegate void MissedBall();
	public delegate void HitBall(StructHitBall val);
	public delegate void BatOver();
	public delegate void Running(float percentage);
	public delegate void RunningAble(SCGameBatter batter);
	public delegate void RunningDisable();
	public delegate void BatNewBall(float battingSkillVsBowler);

	/// <summary>
	/// The events are static, so a subscriber receives them from every SCGameBatter instance, not
	/// from one in particular.
	/// </summary>
	public static event AimShot OnAimShot;
	public static event AimToggleUI OnAimToggleUI;

	public static event PoweredUp OnFinishPoweringUp;
	public static event BatOver OnBatOver;
	public static event MissedBall OnMissedBall;
	public static event HitBall OnHitBall;
	public static event RunningAble OnRunningAble;
	public static event RunningDisable OnRunningDisable;
    public static event Running OnRunning;
	public static event BatNewBall OnBatNewBall;

    /// <summary>
    /// Payload of OnHitBall. timing is the 0 to 1 distance score, finalTiming is its absolute value
    /// times the shot suitability, and wrongShotMultiplier is that suitability. power is
    /// battingPower, which NewBall sets to 1, and isLofted is true when the shot was held past 0.15
    /// s.
    /// </summary>
    public struct StructHitBall
    {
		public float timing; 
		public float finalTiming;
		public float wrongShotMultiplier;
		public float power;
		public Vector3 ballPosition;
		public bool isLofted;
    }

	/// <summary>
	/// Six legal sectors around the batter, split by side and by angle from forward. Illegal marks
	/// an aim within 20 degrees of straight ahead and is also the no-shot default in
	/// Anim_BeginSwing. The order matters: GetAIShotDirection casts random ints 0 to 5 to this
	/// enum, which covers exactly the six legal values.
	/// </summary>
	public enum ShotPlaces 
	{
		RightTop,
		RightMiddle,
		RightBottom,
		LeftTop,
		LeftMiddle,
		LeftBottom,
		Illegal
	}

	private float markerRotateSpeed = 1;
	/// <summary>
	/// True while the next leg heads to the run-to points. It flips at each completed leg, and
	/// ResetBat sets it back to true.
	/// </summary>
	private bool runningTowardsOtherEnd = true;
	/// <summary>
	/// Units per TimeManager second, applied to both batters in RunningLogic.
	/// </summary>
	private float runningSpeed = 5f;

	/// <summary>
	/// The striker's own transform. batter2 is the other batter, and the two playerParent
	/// transforms are the ones turned with LookAt while running.
	/// </summary>
	private Transform transform;
	private Transform playerParent1;
	private Transform batter2;
	private Transform playerParent2;

	/// <summary>
	/// Kept as Transforms and read each time they are used, unlike the run-to targets, which the
	/// constructor copies as fixed positions.
	/// </summary>
	private Transform batter1StartPos;
    private Transform batter2StartPos;

	public Animator batterAnims;

	private SCGameBall gameBall;
	public bool isAI;

	/// <summary>
	/// battingSkillVsBowler lies in -1 to 1 and drives time slowdown, the AI's beaten-batter test
	/// and shot speed. battingSkillClamped keeps it within 0.5 to 1 for lofted lift and ground-shot
	/// scaling. battingSkillVsBowlerNormalised is only logged.
	/// </summary>
	private float battingPower, battingTiming, battingAccuracy, battingSkillVsBowler, battingSkillClamped, battingSkillVsBowlerNormalised;
	/// <summary>
	/// Set by SetDifficultyOverride and used only in TimeScaleAdjust to scale how far time slows.
	/// </summary>
	private float userSkillMultiplier;
	/// <summary>
	/// Subtracted from skill in NewBall. It also enables the per-frame OnFinishPoweringUp when
	/// below 0.7, and hexagon display in OnAimShot when below 0.5.
	/// </summary>
	private float userNewness;
	/// <summary>
	/// Last result of CalculateDifficulty. BatBall uses it only when SCUtil.overrideDifficulty is
	/// -1.
	/// </summary>
	private float userDifficulty;

	private Vector3 shotPlaceDir;
	private Vector2 pressPosition;
	private Vector3 shotPlaceStart;

    private float howWellTimedLastBall;

	/// <summary>
	/// Set by FinishPoweringUp so the AI swings only once per ball, and cleared by ResetBat.
	/// </summary>
	private bool swungBat;
	/// <summary>
	/// True only after a swing connects. FinishPoweringUp clears it at every swing, while ResetBat
	/// leaves it alone; BatBall skips MissBall while it is true.
	/// </summary>
	private bool hitConnected;
	/// <summary>
	/// True when the press was held longer than 0.15 s at release. It picks the lofted branch in
	/// SetMishitShot.
	/// </summary>
	private bool smashed;
	/// <summary>
	/// Seconds of Unity's Time.deltaTime accumulated while a legal, tutorial-allowed shot is aimed.
	/// The AI overwrites it with a random value.
	/// </summary>
	private float powerupTime;
	private float thisBallPower;
	private float thisBallAccuracy;
	private float thisBallTiming;
	private float absBallTiming;
    /// <summary>
    /// Set to power times currentBallMaxSpeed (28) in PowerUpShot, then scaled or replaced in
    /// SetMishitShot before being passed to HitBall.
    /// </summary>
    private float currentBallSpeed;
	private float currentBallMaxSpeed;

    /// <summary>
    /// Raw gap is batter z minus ball z, plus -0.8. The front numerator 7 applies when the gap is
    /// zero or more and the back numerator -4 when it is negative, so the ratio stays positive
    /// either way.
    /// </summary>
    private const float TIMING_DISTANCE_FRONT = 7f;
    private const float TIMING_DISTANCE_BACK = -4f;
    private const float TIMING_DISTANCE_OFFSET = -0.8f;
    /// <summary>
    /// Difficulty 0 to 1 lerps the timing divisor from 2 to 22, so harder settings need the ball
    /// much closer to the offset point for a full score.
    /// </summary>
    private const float TIMING_DIFFICULTY_EASIEST = 2f;
    private const float TIMING_DIFFICULTY_HARDEST = 22f;
    /// <summary>
    /// PERFECT sets the base of the AI's beaten-batter threshold; GOOD is public for other callers.
    /// </summary>
    public const float TIMING_THRESHOLD_PERFECT = 0.9f;
    public const float TIMING_THRESHOLD_GOOD = 0.5f;
    /// <summary>
    /// Used twice: as the ball height above which a RightTop swing plays the lofted trigger, and as
    /// a weight in the AI's swing threshold.
    /// </summary>
    private const float powerLoftThreshold = 0.8f;
    /// <summary>
    /// A connected swing whose final timing is below this takes its direction and speed from the
    /// misdirection table.
    /// </summary>
    private const float mistimeThreshold = 0.5f;
    /// <summary>
    /// Timing at or below this can't hit and a final timing at or below it misses; it is also the
    /// upper bound of a ground shot's random lift.
    /// </summary>
    private const float completelyMissedThreshold = 0.3f;

	/// <summary>
	/// Numerators of the timing ratio, reset to the constants by ResetBat.
	/// </summary>
	private float timingThreshold;
	private float timingThreshold_BehindBatter;
	/// <summary>
	/// Whether the last press raycast hit the ground. LiftShotButton swings only when it is true.
	/// </summary>
	private bool placedMarker;

    /// <summary>
    /// Fastest is the ball speed reached at timing 1; the slowest value, 12, is also reused as a
    /// difficulty band in CalculateDifficulty.
    /// </summary>
    private const float batterSpeedSlowest = 12f;
    private const float batterSpeedFastest = 28f;
	/// <summary>
	/// An overall gap of 15 moves battingSkillVsBowler by a full 1.
	/// </summary>
	private const float maxOverallDifferenceBetweenBatterAndBowler = 15f;
	private const float hexagonShowThreshold = 0.9997f; 

	private SCBatter _batterData;
	private SCBowler _bowlerData;
	private int debug_overrideBatterOverall;
	private int debug_overrideBowlerOverall;
	private bool debug_overrideHand = false;
    private bool debug_overrideHandRight;

    /// <summary>
    /// Once OverrideSwitchHand has run, the debug hand wins. Otherwise it reads the batter's info,
    /// so NewBall must have set the batter first.
    /// </summary>
    public bool RightHanded
    {
        get
        {
            if (debug_overrideHand) return debug_overrideHandRight;

            return _batterData.GetCricketer().GetInfoBool(SCCricketerInfo.CricketerInfoType.BattingRightHanded);
        }
    }

    private SCBatter BatterData
    {
        get { return _batterData; }
    }

    private SCBowler BowlerData
    {
        get { return _bowlerData; }
    }

    /// <summary>
    /// Zero means no override, so an override value of 0 can't be forced.
    /// </summary>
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
	/// Copied as positions at construction, so moving those transforms later doesn't move the run
	/// targets.
	/// </summary>
	private Vector3 batter1RunToPos;
	private Vector3 batter2RunToPos;

	/// <summary>
	/// Recomputed every bowled frame. True when the absolute timing exceeds 0.3.
	/// </summary>
	private bool isAbleToHit;
	/// <summary>
	/// Runs completed since the last ResetBat. FinishRun adds 1 per leg.
	/// </summary>
	public int lastBallRunningRuns;

    /// <summary>
    /// True during a leg, between StartRunning and FinishRun; IsNotInCrease returns it.
    /// </summary>
    private bool isRunningBetweenWickets;

    /// <summary>
    /// Loop order for the AI, and also the tie-break: with the strict comparison, the first shot of
    /// equal suitability wins.
    /// </summary>
    private ShotPlaces[] shots = new ShotPlaces[]
    {
        ShotPlaces.LeftBottom,
        ShotPlaces.LeftMiddle,
        ShotPlaces.LeftTop,
        ShotPlaces.RightBottom,
        ShotPlaces.RightMiddle,
        ShotPlaces.RightTop
    };

	/// <summary>
	/// Latch so OnRunningAble is raised once per offer. StartRunning clears it, so the offer is
	/// made again after each completed run.
	/// </summary>
	private bool canRun;
    /// <summary>
    /// Advanced by every RunningLogic call and zeroed by ResetBat. ResetBat runs right after a
    /// connected hit, so this measures time since that hit.
    /// </summary>
    private float timeSinceBallHit;
	public bool enableManualRunning;
	private ShotPlaces currentShot;

	private CricketerCreator creator1;
	private CricketerCreator creator2;

	private SCTeam myTeam;

	/// <summary>
	/// Run-to targets are copied as positions here. The Animator found under batter1 may be null,
	/// which SetAnimSpeed and Anim_Generic guard. The closing ResetBat places both batters at their
	/// start points and raises OnBatOver and OnRunningDisable.
	/// </summary>
	public SCGameBatter(Transform batter1, Transform batter2, 
	                    Transform playerParent1, Transform playerParent2, 
	                    Transform batter1RunTo, Transform batter2RunTo,
	                    Transform batter1StartPos, Transform batter2StartPos, 
	                    CricketerCreator creator1, CricketerCreator creator2, 
		SCGameTutorial tutorial, bool manualRunning)
	{
        transform = batter1;
        this.batter2 = batter2;

        this.creator1 = creator1;
        this.creator2 = creator2;

		this.playerParent1 = playerParent1;
		this.playerParent2 = playerParent2;
        this.batter1RunToPos = batter1RunTo.position;
		this.batter2RunToPos = batter2RunTo.position;
        
        this.batter1StartPos = batter1StartPos;
        this.batter2StartPos = batter2StartPos;

		this.tutorial = tutorial;

		//Manual running is when youre asked for running, automatic is always happening after you hit the ball
		enableManualRunning = manualRunning;

		batterAnims = batter1.GetComponentInChildren<Animator>();

		ResetBat();
    }

    /// <summary>
    /// Called by the constructor, by NewBall, after a connected hit, and when a press or release
    /// finds no placed marker. It clears the power, swing, run and running state and puts both
    /// batters back at their start points, so calling it during a run snaps them home.
    /// </summary>
    public void ResetBat()
    {
		placedMarker = false;
        powerupTime = 0;
		currentBallMaxSpeed = batterSpeedFastest;
		swungBat = false;
		smashed = false;
		lastBallRunningRuns = 0;
        runningTowardsOtherEnd = true;

        isAbleToHit = false;

		hasPoweredBefore = false;

		timingThreshold = TIMING_DISTANCE_FRONT;
		timingThreshold_BehindBatter = TIMING_DISTANCE_BACK;

        timeSinceBallHit = 0;

        transform.position = batter1StartPos.position;
        batter2.position = batter2StartPos.position;

		ToggleBallMarker(false);

		// ballMarker stays null until the first BatBall call, hence the guard. The marker is
		// parked 100 units below the origin.
		if (ballMarker)
			ballMarker.transform.position = Vector3.up * -100;
        
		if (OnBatOver != null)
			OnBatOver();

        if (OnRunningDisable != null)
            OnRunningDisable();

        isRunningBetweenWickets = false;
        canRun = false;
    }

    /// <summary>
    /// Difficulty starts at 0.55 and moves toward 0 or 1 by the overall gap divided by a band size
    /// that grows with myOvr. For example, myOvr 90 and opponent 80 give band 10 and distance 1, so
    /// 0.55 - 0.45 = 0.1. myOvr 120 against 126 gives band 12 and distance 0.5, so 0.55 + 0.225 =
    /// 0.775.
    /// </summary>
    internal float CalculateDifficulty(int myOvr, int opponentOverall)
    {
        var overallDifference = myOvr - opponentOverall;
        var isPositive = overallDifference >= 0;
		var baseDifficulty = 0.55f;
		var overallOffsetMax = 4f; 
		var overallOffsetDistance = 0f;

		float difficulty = 0f;
		if (myOvr < 85)
		{
			overallOffsetMax = 8;
		}
		else if (myOvr < 100)
		{
			overallOffsetMax = 10;
		}
		else if (myOvr < 150)
		{
			overallOffsetMax = batterSpeedSlowest;
		}
		else if (myOvr < 200)
		{
			overallOffsetMax = 16;
		}
		else 
		{
			overallOffsetMax = 20;
		}

		// overallOffsetMax is a float, so this is float division even though the difference is an
		// int.
		overallOffsetDistance = Mathf.Abs(overallDifference / overallOffsetMax);

        difficulty = isPositive ? baseDifficulty - (overallOffsetDistance * (1f - baseDifficulty)) : baseDifficulty + (overallOffsetDistance * (1f - baseDifficulty));

		// Gaps larger than one band push the value past 0 or 1, so it is clamped.
		difficulty = Mathf.Clamp01(difficulty);

		userDifficulty = difficulty;

        return difficulty;
    }

	/// <summary>
	/// Needs SetTeam first. An opponent of 0 leaves the multiplier at 1. Otherwise each band of the
	/// team's own overall sets how strong the opponent may be and still get a scaled multiplier:
	/// below myOverall + 3 under 75, below +1 under 80, below -2 under 85, and below -5 above that;
	/// all other cases give 1.
	/// </summary>
	internal void SetDifficultyOverride(int opponentOverall, float newness)
	{
        float multiplier = 1f;
        if (opponentOverall != 0)
        {
            var myOverall = myTeam.GetOvr();
            float diff = myOverall / opponentOverall;

            if (myOverall < 75)
            {
                multiplier = opponentOverall < myOverall + 3 ? diff * 2.5f : 1f;
            }
            else if (myOverall < 80)
            {
                multiplier = opponentOverall < myOverall + 1 ? diff * 2f : 1f;
            }
            else if (myOverall < 85)
            {
                multiplier = opponentOverall < myOverall - 2 ? diff * 1.8f : 1f;
            }
            else
            {
				multiplier = opponentOverall < myOverall - 5 ? diff * 1.5f : 1f;
            }

            Debug.Log("Set user multiplier from overall: " + myOverall + " : vs " + opponentOverall + " : " + multiplier);
        }

        userSkillMultiplier = multiplier;
        userNewness = newness;
	}

	public void SetTeam(SCTeam team)
	{
		myTeam = team;
	}

    /// <summary>
    /// Call once per delivery before BatBall. batterIsNew compares references, so character models
    /// are rebuilt only when a different batter object arrives.
    /// </summary>
    public void NewBall(SCBatter _batter, SCBowler _bowler, SCBatter runner)
    {
		var batterIsNew = _batter != this._batterData;

        _batterData = _batter;
        _bowlerData = _bowler;

        // A negative z scale mirrors the model for left-handers. Taking Abs first gives the same
        // result however many times this runs.
        if (!RightHanded)
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, -Mathf.Abs(transform.localScale.z));
        else
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, Mathf.Abs(transform.localScale.z));

		// For example, newness 0.2, batter 80 and bowler 86 give 1 - 0.2 + (-6 / 15) = 0.4.
		// Newness 1 with equal overalls gives 0.
		battingSkillVsBowler = Mathf.Clamp(1f - userNewness + (BatterOverall - BowlerOverall) / maxOverallDifferenceBetweenBatterAndBowler, -1f, 1f);
		battingSkillClamped = Mathf.Clamp(battingSkillVsBowler, 0.5f, 1f);
		// Skill 0.6 gives 0.3 - 0.5, clamped to 0. Skill -0.4 gives 1.6 / 2 - 0.5 = 0.3.
		battingSkillVsBowlerNormalised = Mathf.Clamp01((battingSkillVsBowler < 0f ? 2f + battingSkillVsBowler : battingSkillVsBowler) / 2f - 0.5f);
		Debug.Log("new bat timing: " + userNewness + " : " + battingSkillVsBowler + " : " + battingSkillClamped + " : " + battingSkillVsBowlerNormalised);

		battingPower = 1f;
		battingTiming = SCUtil.overrideDifficulty;
		battingAccuracy = 0.5f;

		ResetBat();

		// runner is read only when the batter changes.
		if (batterIsNew) UpdateCharacters(runner.GetCricketer());

        Debug.Log("BATTER: " + BatterData.GetCricketer().FullName() + " : " + BatterOverall + " vs. BOWLER: " + BowlerData.GetCricketer().FullName() + " : " + BowlerOverall + " = " + battingSkillVsBowler);

        Anim_Ready();

        // RunningLogic turns playerParent1 with LookAt, and this puts its rotation back to zero.
        playerParent1.localRotation = Quaternion.Euler(0f, 0f, 0f);

        if (OnBatNewBall != null) OnBatNewBall(battingSkillVsBowler);
    }

	public void UpdateCharacters(Cricketer runner)
	{
        creator1.Create(BatterData.GetCricketer(), myTeam, true, true, true, true);
        creator2.Create(runner, myTeam, true, true, true, true);
	}

    /// <summary>
    /// Makes the Animator play at the TimeManager multiplier, so time changes set elsewhere also
    /// apply to the batter animation.
    /// </summary>
    internal void SetAnimSpeed()
    {
		if (batterAnims != null)
		{
			batterAnims.speed = TimeManager.TimeMultiplier;
		}
    }

    /// <summary>
    /// True when the ball has just passed the offset point, with a raw gap strictly between -0.4
    /// and 0. The tutorial uses it to decide on slowdown.
    /// </summary>
    internal bool IsAbleToHitBallWell()
    {
        return ballTimingRaw < 0 && ballTimingRaw > -0.4f;
    }

	/// <summary>
	/// Signed gap after the offset: positive before the ball reaches the point and negative after.
	/// </summary>
	private float ballTimingRaw;

	#region ANIM
	public void Anim_Ready()
	{
		creator1.PlayAnimation(CricketerCreator.eAnimation.BatterStance);
		creator2.PlayAnimation(CricketerCreator.eAnimation.RunnerStance);

        creator1.SetAnimationTrigger(CricketerCreator.eAnimationTrigger.Idle);
        creator2.SetAnimationTrigger(CricketerCreator.eAnimationTrigger.RunnerIdle);
	}

	public void Anim_Generic(string name)
	{
        if (batterAnims != null)
        {
            batterAnims.SetTrigger(name);
        }
    }

    /// <summary>
    /// A legal shot fires a trigger named after the enum value. Without one, smash picks the slog
    /// animation over the drive.
    /// </summary>
    public void Anim_BeginSwing(bool smash, ShotPlaces shot = ShotPlaces.Illegal)
    {
		if (shot != ShotPlaces.Illegal)
		{
			string trigger = shot.ToString();
			// The "_Lofted" suffix applies only to RightTop, and only while the ball is higher
			// than 0.8.
			if (shot == ShotPlaces.RightTop && gameBall.transform.position.y > powerLoftThreshold)
			{
				trigger += "_Lofted";
			}

			creator1.SetAnimationTrigger(trigger);
		}
		else
		{         
			if (smash)
			{
				creator1.PlayAnimation(CricketerCreator.eAnimation.BatterShotSlog);
			}
			else
			{
				creator1.PlayAnimation(CricketerCreator.eAnimation.BatterShotDrive);
			}
		}

    }
	#endregion

	/// <summary>
	/// Lets the first PowerUpShot after a reset record shotPlaceStart; ResetBat clears it.
	/// </summary>
	private bool hasPoweredBefore = false;
    /// <summary>
    /// Per-frame entry while the ball is in play. The marker and ball are stored before the pause
    /// check, so the other methods have them even on frames that return early.
    /// </summary>
    internal void BatBall(Collider ground, SCGameBall gameBall, Image ballMarker, Action OnCompletedPlacement, SCGameBowler gameBowler)
    {
		// An override of -1 means the batter's own computed difficulty is used.
		var overrideDifficulty = SCUtil.overrideDifficulty != -1f?SCUtil.overrideDifficulty:userDifficulty;

		this.ballMarker = ballMarker;
        this.gameBall = gameBall;
		
		// Input is ignored while paused and for 0.1 s after resuming.
		if (TimeManager.isPaused || TimeManager.TimeSinceResume < 0.1f) return;
             
		if (gameBall.ballStatus == SCGameBall.BallStatus.Bowled)
		{
			// At difficulty 0.5 the divisor is 12. A gap of 1 gives 7 / 1 / 12 ≈ 0.58, a gap of 7
			// gives 0.083 (not hittable), and a gap of -1 gives -4 / -1 / 12 ≈ 0.33. Any gap of
			// 0.58 or less in front reaches the 12 clamp and scores 1.
			ballTimingRaw = transform.position.z - gameBall.transform.position.z;
            ballTimingRaw += TIMING_DISTANCE_OFFSET; //OFFSET
			float timingDifficulty = Mathf.Lerp(TIMING_DIFFICULTY_EASIEST, TIMING_DIFFICULTY_HARDEST, overrideDifficulty);
			// A gap of exactly 0 divides 7 by zero, giving positive infinity, which the clamp
			// turns into a full score.
			if (ballTimingRaw >= 0) thisBallTiming = Mathf.Clamp(timingThreshold / ballTimingRaw, 0f, timingDifficulty);
			else thisBallTiming = Mathf.Clamp(timingThreshold_BehindBatter / ballTimingRaw, 0f, timingDifficulty);
			thisBallTiming /= timingDifficulty;
			absBallTiming = Mathf.Abs(thisBallTiming);
			isAbleToHit = absBallTiming > completelyMissedThreshold;

            // Runs every bowled frame before input is read, so any slowdown follows the changing
            // timing.
            TimeScaleAdjust();

			// A ball behind the batter whose timing has fallen to 0.3 or less counts as missed
			// unless a swing already connected. At divisor 12 that happens once the gap reaches
			// about -1.11.
			if (!isAbleToHit && ballTimingRaw < 0 && !hitConnected)
			{
				gameBall.MissBall();
			}

            var goodnessModifier = battingSkillVsBowler >= 0 ? battingSkillVsBowler + 1f : battingSkillVsBowler - 1f;
            var battingChangeAmount = ((absBallTiming - mistimeThreshold) / mistimeThreshold * goodnessModifier);

			// Raised every bowled frame while newness is below 0.7, not just at release.
			if (userNewness < 0.7f)
			{
				OnFinishPoweringUp(gameBall, GetCurrentShot(), thisBallTiming, RightHanded);
			}

			if (!isAI)
            {
	            if (tutorial.SlowdownTimeToHitBall(IsAbleToHitBallWell()))
	            {
	                var touchUp = Input.GetMouseButtonUp(0);
	                var touchDown = Input.GetMouseButton(0);

		            // The tutorial can turn a held press into a release.
		            if (tutorial.OverrideLiftingFinger(powerupTime))
					{
						touchDown = false;
						touchUp = true;
					}

	                // Holding calls PressShotButton every frame, which keeps re-aiming and
	                // accumulating powerupTime; releasing plays the shot.
	                if (touchDown)
	                {
	                    PressShotButton((Vector2)Input.mousePosition, ground, gameBall);
	                }
	                else if (touchUp)
	                {
	                    LiftShotButton(isAbleToHit, gameBall, OnCompletedPlacement);
	                }
	            }
			}
            else
            {
				if (swungBat) return;

				var ballPowerEffect = gameBall.bowlerTiming;
				// Runs from 0.499 for a perfectly accurate delivery to 1.0 for a wholly inaccurate
				// one.
				var ballAccuracyFromThreshold = 0.499f + (1f - gameBall.bowlerAccuracy) * 0.501f;
				var finalBallGoodness = gameBall.bowlerAccuracy * gameBall.bowlerTiming;
				// With skill 0.5 the threshold is 0.95, so the AI is beaten only when bowler
				// accuracy times bowler timing exceeds it.
				var thresholtToBeatBatter = TIMING_THRESHOLD_PERFECT + ((1f - TIMING_THRESHOLD_PERFECT) * battingSkillVsBowler);
                var beatsBatter = finalBallGoodness > thresholtToBeatBatter;
                // For accuracy 0.8 and timing 0.5, this is 0.5992 × (0.5 + 0.5 × 0.8) ≈ 0.539. The
                // AI swings on the first frame its timing reaches that and caps timing there, so
                // better balls give weaker hits.
                var addShotThreshold = ballAccuracyFromThreshold * (ballPowerEffect + (1f - ballPowerEffect) * powerLoftThreshold);
                if (thisBallTiming >= addShotThreshold)
                {
                    thisBallTiming = addShotThreshold;
                    Debug.Log("finalBallGoodness = " + finalBallGoodness + ", thresholtToBeatBatter: " + thresholtToBeatBatter + " ,  howShitWasBall: " + ballAccuracyFromThreshold + " * ballPowerEffect: " + ballPowerEffect + " : threshold: " + addShotThreshold + " : timing " + thisBallTiming);
                    PressShotButton(GetAIShotDirection(beatsBatter), ground, gameBall);         
                    // Replaces the powerupTime that PressShotButton accumulated. Values above 0.15
                    // make the AI shot lofted.
                    powerupTime = UnityEngine.Random.Range(0.05f, 0.6f) * ballAccuracyFromThreshold;
                    // When the batter is beaten, each GetAIShotDirection call draws its own random
                    // shot, and this second call sets currentShot.
                    PowerUpShot(GetAIShotDirection(beatsBatter)); //both of these actually does the ai info of direction and time
                    LiftShotButton(isAbleToHit, gameBall, OnCompletedPlacement);
                }
            }
        }
    }

    /// <summary>
    /// Only for a human batter after the first-match tutorial. The multiplier reduces to 1 - s ×
    /// timing, where s is skill times difficultyPercent, clamped to 0–0.4. For example, s = 0.4
    /// gives 0.6 at timing 1 and 1.0 at timing 0, and negative skill leaves time at normal speed.
    /// </summary>
    private void TimeScaleAdjust()
    {
        if (!isAI && !SCMainData.file.progressData.HasNotCompletedTutorial(SCProgressData.TutorialProgress.FirstMatch))
        {
            var maxTimingAdjustmentPercentage = 0.4f;
            var difficultyPercent = userSkillMultiplier * (BowlerData.IsBowlingSpin() ? 1.1f : 1.5f);
			var timeSpeedPercentage = Mathf.Clamp(battingSkillVsBowler * difficultyPercent, 0f, maxTimingAdjustmentPercentage);

            TimeManager.SetTimeMultiplier(1f - timeSpeedPercentage + (1f - absBallTiming) * timeSpeedPercentage);
        }
    }

    private Image ballMarker;

    /// <summary>
    /// Picks the shot with the highest table suitability for this ball. A beaten batter instead
    /// gets a random legal shot. The result is a point 10 units from the striker, which is then
    /// projected to the screen and raycast back onto the ground.
    /// </summary>
    private Vector3 GetAIShotDirection(bool chooseNonIdealShot = false)
    {
        ShotPlaces chosenShot = ShotPlaces.LeftBottom;
        float bestShotSustainability = float.MinValue;
        float thisShot;

        for (int i = 0; i < this.shots.Length; i++)
        {
            thisShot = GetShotSuitability(gameBall, this.shots[i], RightHanded);

            if (thisShot > bestShotSustainability)
            {
                chosenShot = this.shots[i];
                bestShotSustainability = thisShot;
            }
        }

        if (chooseNonIdealShot)
        {
            Debug.Log("CHOSE POTENTIALLY WRONG SHOT!");

            chosenShot = (ShotPlaces)UnityEngine.Random.Range(0, this.shots.Length);
        }

        return transform.position + 10 * GetDirectionFromShot(chosenShot);
    }

    /// <summary>
    /// Converts an AI world point to screen space through Camera.main, so both AI and pointer input
    /// follow the same raycast path.
    /// </summary>
    private void PressShotButton(Vector3 worldPressPosition, Collider ground, SCGameBall gameBall)
    {
		var screenPres = Camera.main.WorldToScreenPoint(worldPressPosition);

        PressShotButton((Vector2)screenPres, ground, gameBall);
	}

    private void PressShotButton(Vector2 screenPressPosition, Collider ground, SCGameBall gameBall)
    {
		RaycastHit hit;
		// Only the given ground collider is tested, within 100 units.
		placedMarker = ground.Raycast(Camera.main.ScreenPointToRay(screenPressPosition), out hit, 100f);

		if (placedMarker)
		{
			ballMarker.transform.position = hit.point;
			PowerUpShot(hit.point);
		}
        else
		{
			ballMarker.transform.position = Vector3.up * -100;
            // A press off the ground resets the whole bat state, including powerupTime and
            // hasPoweredBefore.
            ResetBat();
		}
    }

    /// <summary>
    /// Plays or abandons the shot on release. If the tutorial blocks it, the method returns early:
    /// powerupTime is zeroed and the marker is parked far above, while the time multiplier and
    /// OnBatOver are left untouched.
    /// </summary>
    private void LiftShotButton(bool isAbleToHit, SCGameBall gameBall, Action OnCompletedPlacement)
    {
        //interception
        if (!tutorial.HasPoweredUpEnough(powerupTime) || !tutorial.CanPlayShot(currentShot))
        {
            powerupTime = 0f;
            ballMarker.transform.position = Vector3.up * 100000f;
            return;
        }

        if (placedMarker)
		{
            howWellTimedLastBall = absBallTiming;
			FinishPoweringUp(gameBall, ballMarker, OnCompletedPlacement);
		}
		else
		{
			ballMarker.transform.position = Vector3.up * -100;

			ResetBat();
		}

        tutorial.AfterShotPlayed(this);
        // Normal speed comes back after any swing or reset that gets past the tutorial check.
        TimeManager.SetTimeMultiplier(1f); //make sure time starts going again

		if (OnBatOver != null)
			OnBatOver();
    }

    /// <summary>
    /// Only raises the event. isRunningBetweenWickets is left as it is.
    /// </summary>
    internal void DisableRunning()
    {
        if (OnRunningDisable != null)
            OnRunningDisable();
    }

	/// <summary>
	/// Aims from the striker to the ground point and classifies the sector. Only a legal, allowed
	/// shot accumulates hold time and sets the ball speed from the current timing.
	/// </summary>
	private void PowerUpShot(Vector3 placePoint)
	{
		if (!hasPoweredBefore)
		{
			shotPlaceStart = placePoint;
			hasPoweredBefore = true;
		}

		thisBallAccuracy = battingAccuracy;

		Vector3 oldShotPlaceDir = shotPlaceDir;
		shotPlaceDir = (placePoint - transform.position).normalized;

		Debug.DrawLine(oldShotPlaceDir, transform.position, Color.red, 2);
		Debug.DrawLine(shotPlaceDir + transform.position, transform.position, Color.blue, 2);

        currentShot = GetShotFromDirection(shotPlaceDir);

        if (tutorial.CanPlayShot(currentShot) && currentShot != ShotPlaces.Illegal)
		{
			// This uses Unity's Time.deltaTime, not TimeManager.deltaTime.
			powerupTime += 1f * Time.deltaTime;
			var timeBonus = thisBallTiming;

			// Power is just the clamped timing. Timing 0.6 gives a speed of 0.6 × 28 = 16.8.
			thisBallPower = Mathf.Clamp01(1f * timeBonus); 
			currentBallSpeed = (thisBallPower * currentBallMaxSpeed);

            Debug.Log("BALL HIT SPEED: " + thisBallPower + " : " + currentBallMaxSpeed + " : " + currentBallSpeed + " : " + powerupTime + " : " + timeBonus);

			var powerDifference = (currentBallSpeed - batterSpeedSlowest) / (batterSpeedFastest - batterSpeedSlowest);

			// Reaches 1 at 0.15 s of holding, the same point at which release becomes lofted, with
			// a floor of 0.75.
			var multiplier = Mathf.Clamp(powerupTime / 0.15f, 0.75f, 1f);

			Debug.Log("Select shot: " + currentShot.ToString() + " : newness : " + userNewness);

			// Listeners receive the previous normalised direction, the new direction, the raw
			// ground point, the sector, the hold multiplier and whether newness is below 0.5.
			if (OnAimShot != null)
				OnAimShot(oldShotPlaceDir, shotPlaceDir, placePoint, GetCurrentShot(), multiplier, userNewness < 0.5f);
		
            if (!isAI) ToggleBallMarker(true);
        }
        else ToggleBallMarker(false); 
	}

    private void ToggleBallMarker(bool isOn)
    {
        if (OnAimToggleUI != null) OnAimToggleUI(isOn);
    }

    /// <summary>
    /// Angles are measured from +z. Above 120 degrees is Bottom, 80 to 120 is Middle, 20 to 80 is
    /// Top, and 20 or less is Illegal.
    /// </summary>
    private ShotPlaces GetShotFromDirection(Vector3 direction)
    {
        var chosenShot = ShotPlaces.Illegal;
        var forward = new Vector3(0f, 0f, 1f);
        var angle = Vector3.Angle(direction, forward);

        var left = Vector3.Cross(direction, forward);
        // A direction with positive x gives the Right shots; zero or negative x gives the Left
        // shots.
        bool isLeftOfUs = Mathf.Sign(Vector3.Dot(Vector3.up, left)) < 0;

        if (isLeftOfUs)
        {
            if (angle > 120f) chosenShot = ShotPlaces.RightBottom;
            else if (angle > 80f) chosenShot = ShotPlaces.RightMiddle;
            else if (angle > 20f) chosenShot = ShotPlaces.RightTop;
        }
        else
        {
            if (angle > 120f) chosenShot = ShotPlaces.LeftBottom;
            else if (angle > 80f) chosenShot = ShotPlaces.LeftMiddle;
            else if (angle > 20f) chosenShot = ShotPlaces.LeftTop;
        }

        return chosenShot;
    }

    /// <summary>
    /// For the six legal shots, GetShotFromDirection maps these directions back to the same shot.
    /// Anything else returns straight back along -z, which reads back as LeftBottom.
    /// </summary>
    private Vector3 GetDirectionFromShot(ShotPlaces shot)
    {
        switch (shot)
        {
            case ShotPlaces.LeftBottom: return new Vector3(-0.5f, 0f, -1);
            case ShotPlaces.LeftMiddle: return new Vector3(-1f, 0f, 0f);
            case ShotPlaces.LeftTop: return new Vector3(-0.5f, 0f, 1);
            case ShotPlaces.RightBottom: return new Vector3(0.5f, 0f, -1);
            case ShotPlaces.RightMiddle: return new Vector3(1, 00f, 0f);
            case ShotPlaces.RightTop: return new Vector3(0.5f, 0f, 1);
        }

        return new Vector3(0f, 0f, -1);
    }

    /// <summary>
    /// Returns 0 when the striker is nearer batter2's run-to point than batter2 is, otherwise 1.
    /// </summary>
    internal int WhichBatterIsRunOut()
    {
        if (Vector3.Distance(this.transform.position, batter2RunToPos) < Vector3.Distance(batter2.position, batter2RunToPos)) 
            return 0;
        else 
            return 1;
    }

    internal bool IsNotInCrease()
    {
        return isRunningBetweenWickets;
    }

	/// <summary>
	/// Final timing is absolute timing times suitability. For example, 0.8 on a goodShot entry
	/// gives 0.8, which connects and scales speed by 0.8. 0.8 on a horrendousShot entry gives 0.02,
	/// which misses. A pair missing from the table gives 0, so it always misses.
	/// </summary>
	private void FinishPoweringUp(SCGameBall ball, Image ballMarker, Action OnCompletedPlacement)
	{
		ballMarker.transform.position = Vector3.up * 100000f;

        float wrongShotMultiplier = GetShotSuitability(ball, GetCurrentShot(), RightHanded);
        float finalUserTiming = absBallTiming * wrongShotMultiplier;

		Debug.Log("Mistimed? : " + absBallTiming + " vs " + wrongShotMultiplier + ", final: " + finalUserTiming + ", mistimthresol: " + mistimeThreshold);

		swungBat = true;
		hitConnected = false;
		smashed = powerupTime > 0.15f;

        Anim_BeginSwing(smashed, currentShot);

		if (finalUserTiming > completelyMissedThreshold)
		{	
            // Must run before HitBall because it rewrites shotPlaceDir and currentBallSpeed.
            SetMishitShot(ball.pitchPoint, GetCurrentShot(), finalUserTiming);

            ball.HitBall(shotPlaceDir, currentBallSpeed);

            Debug.Log("shotplacedir: " + shotPlaceDir + " : " + finalUserTiming + " : " + currentBallSpeed + " : " + GetCurrentShot().ToString() + " : " + powerupTime);

            hitConnected = true;

            if (OnHitBall != null)
                OnHitBall(new StructHitBall() 
                { 
                    timing = thisBallTiming,
                    finalTiming = finalUserTiming,
                    wrongShotMultiplier = wrongShotMultiplier, 
                    power = battingPower, 
                    ballPosition = ball.transform.position,
                    isLofted = smashed
                });

            OnCompletedPlacement();

            // Reset after the hit restarts timeSinceBallHit, lastBallRunningRuns and the running
            // flags for the coming run.
            ResetBat();
        }
        else
        {
            if (OnMissedBall != null) OnMissedBall();
            if (OnBatOver != null) OnBatOver();
            ball.MissBall();
        }
	}

	private ShotPlaces GetCurrentShot()
    {
        return currentShot;      
    }

    /// <summary>
    /// The debug hand starts false, so the first call forces right-handed and each later call flips
    /// it.
    /// </summary>
    internal void OverrideSwitchHand()
    {
        debug_overrideHand = true;
        debug_overrideHandRight = !debug_overrideHandRight;
    }

    /// <summary>
    /// Lofted shots keep the normalised direction and add upward lift; ground shots scale the
    /// direction by skill and a server speed factor, with a random lift of 0.1 to 0.3.
    /// </summary>
    private void SetMishitShot(BallPitchData ballPitch, ShotPlaces chosenShot, float timing)
    {
        if (smashed)
        {
            shotPlaceDir.y += battingSkillClamped * SCServerSettings.GetFloat(SCServerSettings.BALL_HEIGHT_WHEN_LOFTED);
            Debug.Log("LOFTED");
        }
        else
        {
            var multiplyBallSpeed = SCServerSettings.GetFloat(SCServerSettings.BALL_SPEED_OFF_BAT_STANDARD);
            Debug.Log("Mulitply ball speed off the bat: " + multiplyBallSpeed + " : and batting skill: " + battingSkillVsBowler);

            shotPlaceDir *= battingSkillClamped * multiplyBallSpeed;
            shotPlaceDir.y = UnityEngine.Random.Range(0.1f, completelyMissedThreshold);
        }

        // Only final timings from 0.3 to 0.5 reach this branch, because lower ones miss. Their
        // direction and speed come from the table entry looked up with the aimed shot.
        if (timing < mistimeThreshold)
        {
            var shotMisdirection = GetShotMisdirection(ballPitch, chosenShot);
            shotPlaceDir = shotMisdirection.direction;
            currentBallSpeed = shotMisdirection.power;
            Debug.Log("MISTIMED! dir override: " + shotMisdirection.name); 
        }
        else
        {
			// For example, a speed of 16.8 with timing 0.7 becomes 11.76.
			currentBallSpeed *= timing;
            Debug.Log("Apply timing percentage to ball speed: " + timing);
        }
    }

    public static float goodShot { get { return 1f; } }
    /// <summary>
    /// okayShot and badShot read server settings on each access.
    /// </summary>
    public static float okayShot { get { return SCServerSettings.GetFloat(SCServerSettings.BATTING_THRESHOLD_OKAY); } }
    public static float badShot { get { return SCServerSettings.GetFloat(SCServerSettings.BATTING_THRESHOLD_BAD); } }
    public static float horrendousShot { get { return 0.025f; } }

	/// <summary>
	/// These static initialisers and the table below run once, at type initialisation. The badShot
	/// and okayShot values in them are the ones read at that moment.
	/// </summary>
	private static TimingAndDirectionAndPower goodTiming = new TimingAndDirectionAndPower(goodShot, "");
	private static TimingAndDirectionAndPower edgeKeeper = new TimingAndDirectionAndPower(badShot, new Vector3(-0.1f, 0.3f, 0.7f), 12, "edge keeper");
	private static TimingAndDirectionAndPower edgeSlips = new TimingAndDirectionAndPower(badShot, new Vector3(-0.7f, 0.3f, 0.7f), 12, "edge slips");
	private static TimingAndDirectionAndPower playOntoStumps = new TimingAndDirectionAndPower(badShot, new Vector3(0.1f, -0.05f, 0.2f), 8, "play onto stumps");
	private static TimingAndDirectionAndPower edgePoint = new TimingAndDirectionAndPower(badShot, new Vector3(-0.5f, 1.5f, -0.2f), 8, "edge to point");
	private static TimingAndDirectionAndPower topEdgeForwards = new TimingAndDirectionAndPower(badShot, new Vector3(-0.1f, 2.5f, -0.4f), 7, "top edge forwards");
	private static TimingAndDirectionAndPower topEdgeBackwards = new TimingAndDirectionAndPower(badShot, new Vector3(0.1f, 2.5f, 0.1f), 8, "top edge backwards");
	private static TimingAndDirectionAndPower topEdgeBowler = new TimingAndDirectionAndPower(badShot, new Vector3(0.5f, 1.5f, -0.7f), 8, "back to bowler");

    /// <summary>
    /// Maps each pitch point to the shots it accepts. goodShot entries are the correct answers; the
    /// others carry a lower suitability plus the edge or top-edge direction and speed used when
    /// mistimed. Any shot not listed for a pitch point scores 0.
    /// </summary>
    private static Dictionary<BallPitchPoint, Dictionary<ShotPlaces, TimingAndDirectionAndPower>> percentageDict = new Dictionary<BallPitchPoint, Dictionary<ShotPlaces, TimingAndDirectionAndPower>>()
    {
        { 
			BallPitchPoint.Yorker, 
			new Dictionary<ShotPlaces, TimingAndDirectionAndPower>()
			{ 
				{ ShotPlaces.LeftBottom, goodTiming }, 
				{ ShotPlaces.RightBottom, goodTiming }, 
				{ ShotPlaces.RightTop, topEdgeBowler.Create(badShot) }
			} 
		},
        { 
			BallPitchPoint.Bouncer, 
			new Dictionary<ShotPlaces, TimingAndDirectionAndPower>()
			{ 
				{ ShotPlaces.RightTop, goodTiming }, 
				{ ShotPlaces.LeftTop, edgeKeeper }, 
				{ ShotPlaces.RightMiddle, topEdgeForwards.Create(horrendousShot) } 
			} 
		},
		{ 
			BallPitchPoint.WideHalfVolley, 
			new Dictionary<ShotPlaces, TimingAndDirectionAndPower>()
			{ 
				{ ShotPlaces.LeftMiddle, goodTiming }, 
				{ ShotPlaces.LeftTop, goodTiming }, 
				{ ShotPlaces.LeftBottom, edgeSlips.Create(badShot) }
			} 
		},
		{ 
			BallPitchPoint.WideYorker, 
			new Dictionary<ShotPlaces, TimingAndDirectionAndPower>()
			{ 
				{ ShotPlaces.LeftTop, goodTiming }, 
				{ ShotPlaces.LeftMiddle, edgeKeeper.Create(okayShot) }, 
				{ ShotPlaces.LeftBottom, edgeSlips.Create(badShot) }
			} 
		},
		{ 
			BallPitchPoint.CorridorOfUncertainty, 
			new Dictionary<ShotPlaces, TimingAndDirectionAndPower>()
			{ 
				{ ShotPlaces.LeftBottom, goodTiming }, 
				{ ShotPlaces.RightBottom, edgeKeeper.Create(badShot) }, 
				{ ShotPlaces.LeftMiddle, edgeSlips.Create(badShot) }, 
				{ ShotPlaces.LeftTop, playOntoStumps.Create(okayShot) }
			} 
		},
		{ 
			BallPitchPoint.FullTossOnStumps, 
			new Dictionary<ShotPlaces, TimingAndDirectionAndPower>()
			{ 
				{ ShotPlaces.LeftBottom, goodTiming }, 
				{ ShotPlaces.RightBottom, goodTiming }, 
				{ ShotPlaces.LeftMiddle, edgePoint.Create(horrendousShot) }, 
				{ ShotPlaces.RightTop, topEdgeForwards.Create(badShot) }
			} 
		},
		{ 
			BallPitchPoint.PullableHalfTracker, 
			new Dictionary<ShotPlaces, TimingAndDirectionAndPower>()
			{ 
				{ ShotPlaces.RightTop, goodTiming }, 
				{ ShotPlaces.RightMiddle, goodTiming }, 
				{ ShotPlaces.RightBottom, topEdgeBackwards.Create(badShot) }
			} 
		},
		{ 
			BallPitchPoint.SpinHalfway, 
			new Dictionary<ShotPlaces, TimingAndDirectionAndPower>()
			{ 
				{ ShotPlaces.LeftTop, goodTiming }, 
				{ ShotPlaces.LeftMiddle, edgePoint.Create(okayShot) }, 
				{ ShotPlaces.LeftBottom, goodTiming }
			} 
		},
		{ 
			BallPitchPoint.SpinFull, 
			new Dictionary<ShotPlaces, TimingAndDirectionAndPower>()
			{ 
				{ ShotPlaces.LeftTop, goodTiming }, 
				{ ShotPlaces.LeftMiddle, topEdgeBackwards.Create(okayShot) }, 
				{ ShotPlaces.LeftBottom, goodTiming }
			} 
		},
		{ 
			BallPitchPoint.SpinYorkerOff, 
			new Dictionary<ShotPlaces, TimingAndDirectionAndPower>()
			{ 
				{ ShotPlaces.LeftTop, edgePoint.Create(horrendousShot) }, 
				{ ShotPlaces.LeftMiddle, edgeKeeper.Create(okayShot) }, 
				{ ShotPlaces.RightBottom, playOntoStumps.Create(okayShot) }, 
				{ ShotPlaces.LeftBottom, goodTiming }
			} 
		},
		{ 
			BallPitchPoint.SpinYorkerLeg, 
			new Dictionary<ShotPlaces, TimingAndDirectionAndPower>()
			{ 
				{ ShotPlaces.LeftTop, edgePoint.Create(horrendousShot) }, 
				{ ShotPlaces.LeftMiddle, edgeKeeper.Create(okayShot) }, 
				{ ShotPlaces.LeftBottom, playOntoStumps.Create(okayShot) }, 
				{ ShotPlaces.RightBottom, goodTiming }, 
				{ ShotPlaces.RightMiddle, edgePoint.Create(okayShot) }
			} 
		},
		{ 
			BallPitchPoint.SpinLeggie, 
			new Dictionary<ShotPlaces, TimingAndDirectionAndPower>()
			{ 
				{ ShotPlaces.RightTop, goodTiming }, 
				{ ShotPlaces.RightMiddle, topEdgeBowler.Create(okayShot) }, 
				{ ShotPlaces.RightBottom, topEdgeForwards.Create(okayShot) }
			} 
		},
		{ 
			BallPitchPoint.SpinLeggieFull, 
			new Dictionary<ShotPlaces, TimingAndDirectionAndPower>()
			{ 
				{ ShotPlaces.RightTop, goodTiming }, 
				{ ShotPlaces.RightMiddle, topEdgeForwards.Create(okayShot) }, 
				{ ShotPlaces.RightBottom, goodTiming }
			} 
		},
    };

	/// <summary>
	/// Mirrors the shot for left-handers, then reads the table. It returns 0 when the pitch point
	/// or shot is absent.
	/// </summary>
	public static float GetShotSuitability(SCGameBall ball, ShotPlaces chosenShot, bool isRightHanded, float batterSkillVsBowler = 1f)
    {
		float suitability = 0f;
        chosenShot = GetShotAdjustedForHand(chosenShot, isRightHanded);

		if (percentageDict.ContainsKey(ball.pitchPoint.id))
		{
			if (percentageDict[ball.pitchPoint.id].ContainsKey(chosenShot))
			{
				suitability = percentageDict[ball.pitchPoint.id][chosenShot].timing;
			}
		}

        return suitability;
    }

	/// <summary>
	/// A left-hander's shot swaps sides and keeps its height; Illegal passes through unchanged.
	/// </summary>
	private static ShotPlaces GetShotAdjustedForHand(ShotPlaces chosenShot, bool isRightHanded)
	{
        if (!isRightHanded)
        {
            switch (chosenShot)
            {
                case ShotPlaces.LeftBottom:
                    chosenShot = ShotPlaces.RightBottom;
                    break;
                case ShotPlaces.LeftMiddle:
                    chosenShot = ShotPlaces.RightMiddle;
                    break;
                case ShotPlaces.LeftTop:
                    chosenShot = ShotPlaces.RightTop;
                    break;
                case ShotPlaces.RightBottom:
                    chosenShot = ShotPlaces.LeftBottom;
                    break;
                case ShotPlaces.RightMiddle:
                    chosenShot = ShotPlaces.LeftMiddle;
                    break;
                case ShotPlaces.RightTop:
                    chosenShot = ShotPlaces.LeftTop;
                    break;
            }
        }

		return chosenShot;
	}

	/// <summary>
	/// Falls back to an entry with suitability 0 and an empty name. The key is the shot exactly as
	/// passed in, with no hand adjustment here.
	/// </summary>
	public static TimingAndDirectionAndPower GetShotMisdirection(BallPitchData pitchPoint, ShotPlaces chosenShot)
	{
        var misDirection = new TimingAndDirectionAndPower(0f, "");

        if (percentageDict.ContainsKey(pitchPoint.id))
        {
            if (percentageDict[pitchPoint.id].ContainsKey(chosenShot))
            {
                misDirection = percentageDict[pitchPoint.id][chosenShot];
            }
        }

        return misDirection;
	}

    /// <summary>
    /// Called every frame after a hit. The AI starts a leg once the ball is Hit or HitBounced and
    /// 0.5 s have passed. FinishRun clears the running flag, so the AI keeps starting new legs
    /// while the ball stays in those states.
    /// </summary>
    public void RunningLogic()
    {
		if(isAI)
		{
			if(gameBall.ballStatus == SCGameBall.BallStatus.Hit || gameBall.ballStatus == SCGameBall.BallStatus.HitBounced)
			{
				if(timeSinceBallHit > 0.5f)
				{
					StartRunning();
				}
			}
		}

        if (isRunningBetweenWickets)
        {
            Anim_Running();

            tutorial.CheckStartRunning();

            if (runningTowardsOtherEnd)
            {
                transform.position = Vector3.MoveTowards(transform.position, batter1RunToPos, runningSpeed * TimeManager.deltaTime);
                batter2.position = Vector3.MoveTowards(batter2.position, batter2RunToPos, runningSpeed * TimeManager.deltaTime);

                playerParent1.LookAt(batter1RunToPos);
                playerParent2.LookAt(batter2RunToPos);

                // A leg ends when the striker is within 0.1 of its target. The other batter's
                // position is not checked.
                if (Vector3.Distance(transform.position, batter1RunToPos) < 0.1f)
                {
                    runningTowardsOtherEnd = false;
                    FinishRun();
                }
            }
            else
            {
                transform.position = Vector3.MoveTowards(transform.position, batter1StartPos.position, runningSpeed * TimeManager.deltaTime);
                batter2.position = Vector3.MoveTowards(batter2.position, batter2StartPos.position, runningSpeed * TimeManager.deltaTime);

                playerParent1.LookAt(batter1StartPos.position);
                playerParent2.LookAt(batter2StartPos.position);

                if (Vector3.Distance(transform.position, batter1StartPos.position) < 0.1f)
                {
                    runningTowardsOtherEnd = true;
                    FinishRun();
                }
            }

            if (OnRunning != null)
            {
                // Progress is 0 at the start ends and 1 at the far ends. The same formula is used
                // in both directions, so a return leg counts down from 1 to 0.
                OnRunning(Vector3.Distance(transform.position, batter1StartPos.position) / Vector3.Distance(batter1RunToPos, batter1StartPos.position));
            }
        }
        else
        {
            // A human is offered running 0.1 s after the hit, but only with manual running enabled
            // and tutorial permission.
            if (timeSinceBallHit > 0.1f)
            {
				var isAbleToRun = tutorial.CanShowRunningButton() && enableManualRunning;

				if (!canRun && isAbleToRun)
                {
                    if (OnRunningAble != null) OnRunningAble(this);
                    canRun = true;
                }
            }
        }
        
        timeSinceBallHit += TimeManager.deltaTime;
    }

    /// <summary>
    /// Ends a leg: batters go idle, running stops and one run is added.
    /// </summary>
    private void FinishRun()
    {
        Anim_Idle();
        isRunningBetweenWickets = false;

        Debug.Log("ADD RUN");

        lastBallRunningRuns += 1;
        tutorial.FinishRunning();
    }

    /// <summary>
    /// Starts a leg in whichever direction runningTowardsOtherEnd points. Clearing canRun allows
    /// the offer to be raised again after this run.
    /// </summary>
    public void StartRunning()
    {
        isRunningBetweenWickets = true;
        canRun = false;
    }

    public void Anim_Running()
    {
        creator1.PlayAnimation(CricketerCreator.eAnimation.RunningLoop);
        creator2.PlayAnimation(CricketerCreator.eAnimation.RunningLoop);
    }

    public void Anim_Idle()
    {
        creator1.PlayAnimation(CricketerCreator.eAnimation.RunnerStance);
        creator2.PlayAnimation(CricketerCreator.eAnimation.RunnerStance);
    }

    /// <summary>
    /// A value of 0 clears the override, because BatterOverall treats 0 as unset.
    /// </summary>
    internal void Debug_OverrideBattingOverall(int ovr)
    {
        debug_overrideBatterOverall = ovr;
    }

    internal void Debug_OverrideBowlingOverall(int ovr)
    {
        debug_overrideBowlerOverall = ovr;
    }

	/// <summary>
	/// Set by the constructor and called from BatBall, PowerUpShot, LiftShotButton, RunningLogic
	/// and FinishRun, so it has to be non-null.
	/// </summary>
	private SCGameTutorial tutorial;
}
