/*
 * Moves a cricket ball by hand each frame and reports what happens to it through callbacks passed
 * to the constructor. BowlBall, HitBall and ThrowBall set a velocity. UpdateLogic then eases in
 * gravity, moves the transform, checks the boundary radius and the stump box, and bounces the ball
 * on the ground. ballStatus decides which of these rules apply on a given frame.
 * GetPredictedLandingSpot repeats the same integration on copies, so it can look ahead without
 * moving the ball.
 */
using System;
using UnityEngine;

[Serializable]
public class SCGameBall
{
	public enum BallStatus
	{
		Dead,
		Bowled,
		Missed,
		Hit,
		HitBounced,
		Fielded,
		Resting = Dead // SCGameFielder: a ball at rest, out of play, that is not fielded again
	}

	private Vector3 acceleration;

	private Vector3 velocity;

	public Transform transform;

	public Transform shadow;

	private Vector3 startingShadowSize;

	private Transform landMarker;

	private float groundHeight;

	private Vector3 stump1Position;

	private Vector3 stump2Position;

	public float ballTurn;

	public float bowlerAccuracy;

	public float bowlerTiming;

	private Vector3 lastFramePosition;

	private ParticleSystem particleSystem;

	public TrailRenderer trail;

	public BallStatus ballStatus;

	public BallPitchData pitchPoint;

	public Action<float> OutOfBounds;

	public Action<float> Fielded;

	public Action<float> KeeperReturned;

	public Action<float, Cricketer, CricketerCreator> Caught;

	public Action Bowled;

	public static float hitSix = 6666f;

	public static float hitFour = 4444f;

	public float gravity = 12f;

	private float groundBoundsRadius = 50f;

	public float bounce = 0.6f;

	public float friction = 0.95f;

	public bool isShown = true;

	private float yPosOnGround = 0.123f;

	private bool invincible;

	private const float BALL_SPIN_MULTIPLIER = 2f;

	public float HeightOnGround => transform.position.y - yPosOnGround;

	public SCGameBall(Transform ball, Transform ballLandMarker, Transform ballShadow, Transform pitchLevel, Transform stump1, Transform stump2, Action<float> OutOfBounds, Action<float> Fielded, Action<float, Cricketer, CricketerCreator> Caught, Action Bowled, Action<float> KeeperReturned)
	{
		transform = ball;
		landMarker = ballLandMarker;
		// Ground contact is measured 0.01 above the pitch transform's height.
		groundHeight = pitchLevel.position.y + 0.01f;
		if (ballShadow != null)
		{
			shadow = ballShadow;
			startingShadowSize = ballShadow.localScale;
		}
		this.OutOfBounds = OutOfBounds;
		this.Fielded = Fielded;
		this.Caught = Caught;
		this.Bowled = Bowled;
		this.KeeperReturned = KeeperReturned;
		// A null stump leaves its position at Vector3.zero, and IsHittingStump would then test
		// against the origin.
		if (stump1 != null)
		{
			stump1Position = stump1.position;
		}
		if (stump2 != null)
		{
			stump2Position = stump2.position;
		}
	}

	public void BowlBall(Transform bowler, Vector3 target, float initialSpeed, BallPitchData pitchPoint, float pitchAccuracy, float ballPower, float ballTurn)
	{
		Show();
		ballStatus = BallStatus.Bowled;
		this.pitchPoint = pitchPoint;
		bowlerAccuracy = pitchAccuracy;
		bowlerTiming = ballPower;
		this.ballTurn = ballTurn;
		// The speed is applied along the unit direction from the ball's current position to the
		// target.
		SetDeltaTarget(target, initialSpeed);
	}

	public void HitBall(Vector3 direction, float power)
	{
		acceleration = Vector3.zero;
		velocity = Vector3.zero;
		ballStatus = BallStatus.Hit;
		// ballTurn drives the visual spin in UpdateLogic, so a hit or thrown ball still rotates
		// slightly.
		ballTurn = 0.2f;
		SetDeltaPower(direction, power);
	}

	internal void ThrowBall(Vector3 throwDir, float power)
	{
		acceleration = Vector3.zero;
		velocity = Vector3.zero;
		ballTurn = 0.01f;
		SetDeltaPower(throwDir, power);
		ToggleTrail(false);
	}

	internal void MissBall()
	{
		ballStatus = BallStatus.Missed;
	}

	public void SetDeltaTarget(Vector3 target, float initialSpeed)
	{
		SetDeltaPower((target - transform.position).normalized, initialSpeed);
	}

	public void SetDeltaPower(Vector3 direction, float initialSpeed)
	{
		velocity = direction * initialSpeed;
	}

	public void UpdateLogic()
	{
		// While the ball is Bowled or Missed, acceleration is not eased toward gravity, so its
		// vertical speed changes only on bounces. In other states, y acceleration moves 8·dt of
		// the remaining gap per frame; at dt 0.02, that is 16% of the gap.
		if (ballStatus != BallStatus.Bowled && ballStatus != BallStatus.Missed)
		{
			acceleration = Vector3.Lerp(acceleration, new Vector3(acceleration.x, 0f - gravity, acceleration.z), 8f * TimeManager.deltaTime);
		}
		// Only the y component of acceleration is ever applied to velocity.
		velocity.y += acceleration.y * TimeManager.deltaTime;
		transform.Translate(velocity * TimeManager.deltaTime, Space.World);
		if (ballStatus == BallStatus.Hit || ballStatus == BallStatus.HitBounced || ballStatus == BallStatus.Bowled || ballStatus == BallStatus.Missed || ballStatus == BallStatus.Fielded)
		{
			Vector3 positionOnGround = new Vector3(transform.position.x, groundHeight, transform.position.z);
			// Distance is taken from the world origin on the XZ plane and compared squared against
			// a radius of 50.
			if (positionOnGround.sqrMagnitude > groundBoundsRadius * groundBoundsRadius)
			{
				// A ball still in Hit state has not bounced since the shot, so it reports hitSix.
				// Every other state reports hitFour. Setting the status to Dead stops these checks
				// on later frames.
				if (ballStatus == BallStatus.Hit)
				{
					OutOfBounds(hitSix);
				}
				else
				{
					OutOfBounds(hitFour);
				}
				ballStatus = BallStatus.Dead;
			}
			else
			{
				// Only stump1Position is tested.
				if ((ballStatus == BallStatus.Bowled || ballStatus == BallStatus.Missed) && IsHittingStump(stump1Position))
				{
					ballStatus = BallStatus.Dead;
					Bowled();
				}
				else if (ballTurn != 0f)
				{
					// The spin is applied per frame, not scaled by deltaTime: a ballTurn of 0.2
					// rotates 20 degrees every frame.
					transform.Rotate(Vector3.left * ballTurn * 100f, Space.Self);
				}
			}
		}
		if (shadow != null)
		{
			if (isShown)
			{
				// This places the shadow at a height of groundHeight × 1.1, directly under the
				// ball.
				shadow.transform.position = transform.position - Vector3.up * (transform.position.y - groundHeight * 1.1f);
				// The shadow grows with height: y = 8 gives twice the starting size, and any y
				// below 4 keeps it at 1×.
				shadow.transform.localScale = startingShadowSize * Mathf.Clamp(transform.position.y / 4f, 1f, 7f);
			}
			else
			{
				shadow.transform.position = Vector3.up * -10000f;
			}
		}
		// HeightOnGround already subtracts the ball's resting offset, so this fires when the
		// ball's underside reaches the ground.
		if (HeightOnGround <= groundHeight)
		{
			if (ballStatus == BallStatus.Fielded)
			{
				// A fielded ball loses more energy per bounce: 0.6 × 0.7 = 0.42 of its vertical
				// speed is kept.
				velocity.y = (0f - velocity.y) * bounce * 0.7f;
			}
			else
			{
				velocity.y = (0f - velocity.y) * bounce;
			}
			// The ball is lifted to just above the contact threshold, so the same bounce is not
			// handled again on the next frame.
			transform.position = new Vector3(transform.position.x, yPosOnGround + groundHeight + 0.01f, transform.position.z);
			if (ballStatus == BallStatus.HitBounced)
			{
				// Each ground-contact frame after a hit's first bounce keeps 95% of the horizontal
				// speed.
				velocity.x *= friction;
				velocity.z *= friction;
			}
			// The particle system is found on the first bounce and detached from the shadow, so
			// the puff stays where it was played.
			if (particleSystem == null && shadow != null)
			{
				particleSystem = shadow.GetComponentInChildren<ParticleSystem>();
				particleSystem.transform.SetParent(null);
			}
			if (trail == null)
			{
				trail = transform.GetComponent<TrailRenderer>();
			}
			if (ballStatus == BallStatus.Bowled || ballStatus == BallStatus.Missed)
			{
				// On pitching, turn adds sideways speed: a ballTurn of 0.5 adds 1 to x velocity on
				// each contact.
				velocity.x += ballTurn * 2f;
				if (particleSystem != null)
				{
					particleSystem.transform.position = shadow.transform.position;
					particleSystem.Play();
				}
			}
			else if (ballStatus == BallStatus.Hit)
			{
				// The first bounce after a hit switches to HitBounced, so a later boundary
				// crossing reports hitFour and friction begins to apply.
				ballStatus = BallStatus.HitBounced;
				if (particleSystem != null)
				{
					particleSystem.transform.position = shadow.transform.position;
					particleSystem.Play();
				}
				ToggleTrail(false);
			}
		}
		// IsHittingStump uses this position as the start of the next frame's movement segment.
		lastFramePosition = transform.position;
	}

	internal void KeeperReturn(float timeSinceBall)
	{
		KeeperReturned(timeSinceBall);
	}

	internal void FielderStopped(float timeSinceBall)
	{
		Fielded(timeSinceBall);
	}

	internal void Hide()
	{
		transform.gameObject.SetActive(value: false);
		isShown = false;
		ToggleTrail(false);
	}

	internal void Show()
	{
		transform.gameObject.SetActive(value: true);
		isShown = true;
		ToggleTrail(true);
	}

	/// <summary>
	/// While trail is null, nothing happens. UpdateLogic looks the trail up on the first ground
	/// contact. Clearing on enable drops points left from the ball's previous path.
	/// </summary>
	public void ToggleTrail(bool isShown)
	{
		if (trail != null)
		{
			trail.enabled = isShown;
			if (isShown)
			{
				trail.Clear();
			}
		}
	}

	public void Freeze()
	{
		velocity = Vector3.zero;
		acceleration = Vector3.zero;
	}

	public Vector3 GetTrajectory()
	{
		Vector3 position = transform.position;
		return new Vector3(position.x, groundHeight, position.z);
	}

	public Vector3 GetPredictedLandingSpot()
	{
		Vector3 predictedPosition = transform.position;
		Vector3 predictedAcceleration = acceleration;
		Vector3 predictedVelocity = velocity;
		// The look-ahead runs at most 400 steps of the current deltaTime. It applies gravity
		// easing whatever the status, and returns the last step if the ball never drops below
		// groundHeight.
		for (int i = 0; i < 400; i++)
		{
			predictedAcceleration = Vector3.Lerp(predictedAcceleration, new Vector3(predictedAcceleration.x, 0f - gravity, predictedAcceleration.z), 8f * TimeManager.deltaTime);
			predictedVelocity.y += predictedAcceleration.y * TimeManager.deltaTime;
			predictedPosition += predictedVelocity * TimeManager.deltaTime;
			if (predictedPosition.y < groundHeight)
			{
				break;
			}
		}
		return new Vector3(predictedPosition.x, groundHeight, predictedPosition.z);
	}

	public bool IsHittingStump(Vector3 stumpPos)
	{
		float stumpHalfWidth = 0.5f;
		float stumpHeight = 1f;
		float stumpHalfDepth = 0.15f;
		Debug.DrawLine(stumpPos, stumpPos + (0f - stumpHalfWidth) * Vector3.left, Color.blue);
		Debug.DrawLine(stumpPos, stumpPos + stumpHalfWidth * Vector3.left, Color.blue);
		Debug.DrawLine(stumpPos, stumpPos + stumpHeight * Vector3.up, Color.blue);
		Debug.DrawLine(stumpPos, stumpPos + (0f - stumpHeight) * Vector3.up, Color.blue);
		new Ray(transform.position, -velocity);
		Vector3 direction = transform.position - lastFramePosition;
		Vector3 stumpPlaneNormal = new Vector3(0f, 0f, 1f);
		Debug.DrawRay(stumpPos, stumpPos + stumpPlaneNormal * 10f, Color.white);
		bool isMovingTowardStumps = false;
		float directionAlongNormal = Vector3.Dot(stumpPlaneNormal, direction);
		// This is a ray–plane test against a plane facing +z. Its result only chooses the colour
		// of the debug line.
		if (Mathf.Abs(directionAlongNormal) > 0.0001f && Vector3.Dot(stumpPos - lastFramePosition, stumpPlaneNormal) / directionAlongNormal >= 0f)
		{
			isMovingTowardStumps = true;
		}
		if (isMovingTowardStumps)
		{
			Debug.DrawLine(lastFramePosition, transform.position, Color.red, 5f);
		}
		else
		{
			Debug.DrawLine(lastFramePosition, transform.position, Color.yellow);
		}
		if (Input.GetKeyDown(KeyCode.I))
		{
			invincible = !invincible;
		}
		if (invincible)
		{
			return false;
		}
		// The hit box spans x ±0.5 and z ±0.15 around the stump. The world y must lie between 0
		// and 1, independent of the stump's own height.
		if (transform.position.x > (0f - stumpHalfWidth) + stumpPos.x && transform.position.x < stumpHalfWidth + stumpPos.x && transform.position.z > (0f - stumpHalfDepth) + stumpPos.z && transform.position.z < stumpHalfDepth + stumpPos.z && transform.position.y < stumpHeight && transform.position.y > 0f)
		{
			return true;
		}
		return false;
	}

	internal bool IsGoingToBoundary()
	{
		Vector3 predictedLandingSpot = GetPredictedLandingSpot();
		Vector3 landingSpotOnGround = new Vector3(predictedLandingSpot.x, groundHeight, predictedLandingSpot.z);
		// This uses the same origin-centred radius test as UpdateLogic, applied to the predicted
		// landing spot instead of the current position.
		if (landingSpotOnGround.sqrMagnitude > groundBoundsRadius * groundBoundsRadius)
		{
			return true;
		}
		return false;
	}
}
