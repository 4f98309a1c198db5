/*
 * Drives one fielder, or the bowler, through a delivery: chasing a run target, taking or stopping
 * the ball, and throwing it back toward the keeper. The owner calls ResetPosition before each
 * delivery, then RunAndField every frame (or Field directly for the keeper), which moves toward
 * the point given by SetRunTarget and then checks the ball in Field. When a non-keeper stops the
 * ball, StartThrowBack arms a short countdown; while the ball stays Fielded, later Field calls go
 * to ThrowBack, which counts down and launches the ball. Movement, turning and the countdown all
 * scale with TimeManager.deltaTime, so a zero time multiplier holds the fielder still.
 */
using DG.Tweening;
using System;
using UnityEngine;

[Serializable]
public class SCGameFielder
{
    /// <summary>
    /// Top speed in units per second that currentRunSpeed eases toward while chasing.
    /// </summary>
    public float runSpeed = 13f;
    /// <summary>
    /// Reach within which the ball counts as fielded; it is compared squared, so 1 means within 1
    /// unit.
    /// </summary>
    public float areaField = 1f;
    public Transform transform;
    Vector3 startingPosition;
    public Transform playerParent;
    Vector3 target;
    Vector3 delta;
    float currentRunSpeed;
    Vector3 ballPositionWhenFielded;
    CricketerCreator creator;
    /// <summary>
    /// Sentinel meaning no run target; ClearTarget writes it, and RunAndField skips movement while
    /// it is set.
    /// </summary>
    Vector3 nullVector = Vector3.up * -10000;
    float throwDelay = 0.1f;
    /// <summary>
    /// Throw countdown in seconds, armed by StartThrowBack and run down by ThrowBack; -99 marks a
    /// throw already made.
    /// </summary>
    float currentThrowDelay = -10;
    /// <summary>
    /// Delay picked for the current throw, 0.1 or 0.04 s; ThrowBack also uses it to scale the turn
    /// rate.
    /// </summary>
    float chosenThrowDelay = -10;
    /// <summary>
    /// Last movement vector taken while still more than 1 unit from the target, so the fielder
    /// keeps facing its run direction once stopped.
    /// </summary>
    Vector3 lastDelta;
    bool hasPlayedThrowAnim;
    Cricketer cricketer;

    public SCGameFielder(Transform transform, Transform playerParent, CricketerCreator creator)
    {
        this.transform = transform;
        this.creator = creator;
        this.playerParent = playerParent;
        startingPosition = transform.position;
    }

    enum eAnimationTrigger
    {
        Idle,
        ReadyFielder,
        ReadyKeeper,
        CatchFielderStanding,
        CatchFielderRunning,
        FieldBall,
        FielderCelebrate,
        BowlerCelebrate,
    }

    void AnimateTrigger(eAnimationTrigger trigger)
    {
        creator.SetAnimationTrigger(trigger.ToString());
    }

    public void ResetPosition(Transform lookAt)
    {
        transform.position = startingPosition;
        // A rate of 1000 times a frame delta such as 0.016 gives 16, which Quaternion.Lerp clamps
        // to 1, so the facing snaps in one call unless time is frozen.
        TurnToFace(lookAt.position, 1000);
        ClearTarget();
        creator.PlayAnimation(CricketerCreator.eAnimation.Idle);
        // The ready pose is chosen only after SetPlayer has assigned a cricketer.
        if (cricketer != null)
        {
            AnimateTrigger(cricketer.IsKeeper() ? eAnimationTrigger.ReadyKeeper : eAnimationTrigger.ReadyFielder);
        }
        creator.animator.SetFloat("RunSpeed", 0);
        creator.animator.SetBool("Celebrate", false);
        creator.animator.SetFloat("TimeScale", TimeManager.TimeMultiplier);
    }

    public void CelebrateWicket()
    {
        AnimateTrigger(eAnimationTrigger.FielderCelebrate);
        creator.animator.SetBool("Celebrate", true);
        creator.animator.SetFloat("TimeScale", TimeManager.TimeMultiplier);
    }

    /// <summary>
    /// Starts the run animation and aims the fielder at position; resetSpeed makes the run start
    /// from standstill, as the celebration run does.
    /// </summary>
    public void SetRunTarget(Vector3 position, bool resetSpeed = false)
    {
        target = position;
        creator.PlayAnimation(CricketerCreator.eAnimation.RunningLoop);
        creator.animator.SetFloat("TimeScale", TimeManager.TimeMultiplier);
        if (resetSpeed)
        {
            currentRunSpeed = 0;
        }
    }

    /// <summary>
    /// Per-frame update for non-keepers: steps toward the target if there is one, then always runs
    /// the fielding check.
    /// </summary>
    public void RunAndField(SCGameBall gameBall, float timeSinceBall, Transform keeperTransform)
    {
        creator.animator.SetFloat("TimeScale", TimeManager.TimeMultiplier);

        //run toward target if not there
        if (target != nullVector && target.magnitude != 0 && Vector3.SqrMagnitude(transform.position) < 2304)
        {
            // Moving needs a set target (neither the sentinel nor the zero vector) and the fielder
            // within 48 units of the world origin, since 48 squared is 2304. The velocity uses the
            // speed from before this frame's easing, so the first frame after a speed reset moves
            // nothing.
            delta = (target - transform.position).normalized * currentRunSpeed;
            // With a 0.02 s step the easing factor is 0.2, so from rest and runSpeed 13 the speed
            // goes 2.6, then 4.68, on the next frames.
            currentRunSpeed = Mathf.Lerp(currentRunSpeed, runSpeed, 10f * TimeManager.deltaTime);
            // Within 1 unit of the target the speed drops to zero and lastDelta is not updated, so
            // the turn below keeps the final run heading.
            if ((target - transform.position).sqrMagnitude < 1)
            {
                currentRunSpeed = 0f;
            }
            else
            {
                lastDelta = delta;
            }
            transform.Translate(delta * TimeManager.deltaTime, Space.World);
            TurnToFace(lastDelta + transform.position, 5);
            // RunSpeed is 0.1 times the squared speed, so running at 13 units per second gives
            // 16.9.
            creator.animator.SetFloat("RunSpeed", delta.sqrMagnitude * 0.1f);
        }
        Field(gameBall, timeSinceBall, keeperTransform);
    }

    /// <summary>
    /// Decides whether this fielder has the ball and what that does to the ball's status.
    /// Non-keepers act only on Hit or HitBounced; the keeper also acts on Bowled, Missed, Resting
    /// and Fielded. For a non-keeper, a Fielded ball goes to ThrowBack instead.
    /// </summary>
    internal void Field(SCGameBall gameBall, float timeSinceBall, Transform keeperTransform, bool isKeeper = false)
    {
        if (gameBall.ballStatus == SCGameBall.BallStatus.Hit ||
            gameBall.ballStatus == SCGameBall.BallStatus.HitBounced ||
            (isKeeper && (gameBall.ballStatus == SCGameBall.BallStatus.Bowled || gameBall.ballStatus == SCGameBall.BallStatus.Missed || gameBall.ballStatus == SCGameBall.BallStatus.Resting || gameBall.ballStatus == SCGameBall.BallStatus.Fielded))
            )
        {
            creator.animator.SetFloat("TimeScale", TimeManager.TimeMultiplier);

            Vector2 ball = new Vector2(gameBall.transform.position.x, gameBall.transform.position.z);
            Vector2 me = new Vector2(transform.position.x, transform.position.z);

            // Full 3D distance, so a ball passing above the reach sphere is not taken here.
            bool fielded = Vector3.SqrMagnitude(gameBall.transform.position - transform.position) < (areaField * areaField);

            // The keeper also takes a ball within reach on the ground plane if it is below 2.8
            // units high, even when it is outside the 3D reach.
            if (isKeeper && Vector3.SqrMagnitude(ball - me) < (areaField * areaField))
            {
                if (gameBall.transform.position.y < 2.8f)
                {
                    fielded = true;
                }
            }

            if (fielded)
            {
                // The ball is frozen at the moment of contact whatever its status.
                gameBall.Freeze();
                ballPositionWhenFielded = gameBall.transform.position;
                creator.animator.SetFloat("RunSpeed", 0);
                // A ball still in Hit status has not bounced, so taking it is a catch and ends the
                // delivery as Dead.
                if (gameBall.ballStatus == SCGameBall.BallStatus.Hit)
                {
                    gameBall.ballStatus = SCGameBall.BallStatus.Dead;
                    gameBall.Caught(timeSinceBall, creator.MyCricketer, creator);
                    ClearTarget();
                    AnimateTrigger(eAnimationTrigger.CatchFielderRunning);
                }
                else if ((isKeeper && gameBall.ballStatus == SCGameBall.BallStatus.Fielded))
                {
                    // The keeper receiving a ball that is already Fielded sends it back.
                    gameBall.KeeperReturn(timeSinceBall);
                    ClearTarget();
                }
                else if (gameBall.ballStatus != SCGameBall.BallStatus.Resting)
                {
                    // A Resting ball is only frozen and the target cleared; any other status here
                    // becomes Fielded.
                    gameBall.ballStatus = SCGameBall.BallStatus.Fielded;
                    AnimateTrigger(eAnimationTrigger.FieldBall);
                    if (isKeeper)
                    {
                        gameBall.KeeperReturn(timeSinceBall);
                    }
                    else
                    {
                        // Non-keepers hide the ball and arm the throw countdown before reporting
                        // the stop.
                        StartThrowBack(gameBall);
                        gameBall.FielderStopped(timeSinceBall);
                    }
                    ClearTarget();
                }
                ClearTarget();
            }
        }
        else if (gameBall.ballStatus == SCGameBall.BallStatus.Fielded)
        {
            ThrowBack(gameBall, keeperTransform.position);
        }
    }

    public CricketerCreator Creator
    {
        get { return creator; }
    }

    /// <summary>
    /// Hides the ball and arms the throw countdown. A ball taken to the fielder's right, with the
    /// dot of the right axis and the unit offset above 0.4 (within about 66 degrees of right), gets
    /// a 0.04 s delay instead of 0.1.
    /// </summary>
    void StartThrowBack(SCGameBall ball)
    {
        ball.Hide();
        hasPlayedThrowAnim = false;
        creator.PlayAnimation(CricketerCreator.eAnimation.FieldBall);
        chosenThrowDelay = throwDelay;
        Vector3 right = transform.right;
        Vector3 normalisedDifference = (ballPositionWhenFielded - transform.position).normalized;
        if (Vector3.Dot(right, normalisedDifference) > 0.4f)
        {
            chosenThrowDelay = throwDelay * 0.4f;
        }
        currentThrowDelay = chosenThrowDelay;
    }

    /// <summary>
    /// Runs each frame while a non-keeper's ball is Fielded. The countdown falls from
    /// chosenThrowDelay; once it dips just below zero, the next call pins it at 0, and the call
    /// after that throws and sets -99.
    /// </summary>
    void ThrowBack(SCGameBall gameBall, Vector3 keeperPosition)
    {
        if (currentThrowDelay < 0 && currentThrowDelay > -2)
        {
            currentThrowDelay = 0;
            return;
        }
        if (currentThrowDelay == 0)
        {
            // The offset to the keeper gets an upward component equal to its own length, so after
            // normalising, the throw leaves at about 45 degrees when both are at the same height.
            Vector3 delta = keeperPosition - transform.position;
            float length = delta.magnitude;
            delta += Vector3.up * length;
            delta.Normalize();
            // Speed grows by 3.35 for every 10 units beyond 10: a 40-unit throw gives 10 + 3 ×
            // 3.35 = 20.05.
            float speed = 10 + (Mathf.Max(0, length - 10) / 10 * 3.35f);
            gameBall.Show();
            // Throws under 25 units halve the vertical part without renormalising and go 1.5 times
            // faster; 20 units gives 13.35 × 1.5 = 20.025.
            if (length < 25)
            {
                Debug.Log("Throw distance " + length + " throw flat instead");
                delta.y *= 0.5f;
                speed *= 1.5f;
            }
            gameBall.ThrowBall(delta, speed);
            currentThrowDelay = -99;
        }
        else if (currentThrowDelay <= throwDelay)
        {
            if (!hasPlayedThrowAnim && currentThrowDelay < 0.15f)
            {
                creator.PlayAnimation(CricketerCreator.eAnimation.FielderThrowBall);
                hasPlayedThrowAnim = true;
            }
            // Faces the world origin while winding up; the rate is 4 with the normal delay and 10
            // with the short one, since 0.1 / 0.04 × 4 = 10.
            TurnToFace(Vector3.zero, throwDelay / chosenThrowDelay * 4);
            currentThrowDelay -= TimeManager.deltaTime;
        }
    }

    /// <summary>
    /// Eases playerParent toward facing the point; lerp times the frame delta is the blend
    /// fraction, which Quaternion.Lerp clamps at 1.
    /// </summary>
    void TurnToFace(Vector3 worldPositionToFace, float lerp)
    {
        playerParent.rotation = Quaternion.Lerp(playerParent.rotation, Quaternion.LookRotation(worldPositionToFace - playerParent.position, Vector3.up), lerp * TimeManager.deltaTime);
    }

    internal void ClearTarget()
    {
        target = nullVector;
    }

    public void SetPlayer(Cricketer cricketer)
    {
        this.cricketer = cricketer;
    }
}
