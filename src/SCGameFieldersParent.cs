/*
 * Builds and runs the fielding side: eleven slots, with the keeper at index 0, nine cloned
 * fielders at random positions, and the bowler last. NewBall dresses each slot with the team's
 * cricketers and resets positions. FieldingLogic then runs every frame: it advances the ball
 * timer, waits a short settle period after each reset, sends the nearest non-keeper after the
 * ball's predicted landing spot, and lets every fielder try to field. The keeper always uses the
 * keeper rules of Field, and the reset and per-frame events let other code follow along.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SCGameFieldersParent
{
    public event System.Action onFieldLogic;
    public event System.Action onFieldReset;

    Transform fieldersParent;
    Transform fielderPositionsParent;
    float groundY;
    float timeSinceBall;
    /// <summary>
    /// Slot 0 is the keeper, 1 to 9 are cloned fielders, and 10 is the bowler.
    /// </summary>
    public SCGameFielder[] fielders;
    Transform fielderPrototype;
    int fielderCount;
    SCTeam myTeam;
    SCGameBall gameBall;
    List<Cricketer> cricketers;
    float waitAfterBall = 0.6f;
    /// <summary>
    /// Settle timer: a negative value means re-arm, a positive one counts down, and zero means
    /// fielders are active.
    /// </summary>
    float currentWait = -999f;
    Transform bowler;
    /// <summary>
    /// Slot last sent after the ball, so that when the choice changes the old chaser's target can
    /// be cleared.
    /// </summary>
    int closestFielderLast;
    SCGameTutorial tutorial;

    public SCGameFieldersParent(Transform fieldersParent, SCGameBall gameBall, Collider ground, Transform bowler, Transform fielderPositionsParent, SCGameTutorial tutorial)
    {
        this.gameBall = gameBall;
        this.fieldersParent = fieldersParent;
        this.fielderPositionsParent = fielderPositionsParent;
        this.tutorial = tutorial;
        this.bowler = bowler;

        // Position indices already taken; the list starts with those the tutorial rules out for
        // its current stage.
        List<int> usedIds = new List<int>();
        usedIds.AddRange(tutorial.GetFieldingPositionsUnavailable());

        groundY = ground.transform.position.y + ground.transform.localScale.y * ground.bounds.size.y;

        fielderCount = 11;
        fielders = new SCGameFielder[11];
        fielderPrototype = fieldersParent.GetChild(0);
        // The loop stops one short so the last slot is left for the bowler.
        for (int i = 0; i < fielders.Length - 1; i++)
        {
            Transform newFielder = GameObject.Instantiate(fielderPrototype);
            newFielder.SetParent(fieldersParent);
            newFielder.localPosition = Vector3.zero;
            newFielder.localScale = Vector3.one;
            newFielder.localRotation = Quaternion.identity;

            int positionIndex = -1;
            // The keeper always takes position child 0.
            if (i == 0)
            {
                positionIndex = 0;
            }
            else
            {
                // Tries up to 50 random picks for an unused position; if every try lands on a used
                // one, the last pick is kept even though it is shared.
                for (int maxTries = 50; (positionIndex == -1 || usedIds.Contains(positionIndex)) && maxTries > 0; maxTries--)
                {
                    positionIndex = UnityEngine.Random.Range(0, fielderPositionsParent.childCount);
                }
            }
            usedIds.Add(positionIndex);

            newFielder.position = fielderPositionsParent.GetChild(positionIndex).position;
            // Faces the world origin, then keeps only the yaw so the fielder stands upright.
            newFielder.LookAt(Vector3.zero);
            newFielder.rotation = Quaternion.Euler(0, newFielder.rotation.eulerAngles.y, 0);
            fielders[i] = new SCGameFielder(newFielder, newFielder.Find("playerParent"), newFielder.GetComponentInChildren<CricketerCreator>());
            if (i == 0)
            {
                // The keeper's reach is 2.2 times wider, so with the default 1 it takes balls
                // within 2.2 units.
                fielders[i].areaField *= 2.2f;
            }
        }
        // The prototype is hidden only after all clones are made, so the clones stay active.
        fielderPrototype.gameObject.SetActive(false);

        fielders[fielders.Length - 1] = new SCGameFielder(bowler, bowler.Find("playerParent"), bowler.GetComponentInChildren<CricketerCreator>());

        fielders[0].Creator.SetPads(true);
        fielders[0].Creator.SetGloves(true);
        fielders[0].Creator.SetHelmet(true);
    }

    public void SetTeam(SCTeam team)
    {
        myTeam = team;
    }

    /// <summary>
    /// Assigns cricketers to the slots and resets for the next delivery. The player matching
    /// bowlerID goes to the last slot, keeperID goes to slot 0, and the rest fill slots 1 to 9 in
    /// team order, so the team needs at least nine other players. If one id matches both, the
    /// bowler check wins.
    /// </summary>
    public void NewBall(int bowlerID, int keeperID, Transform lookat)
    {
        int keeperDudeIndex = 0;
        int bowlerDudeIndex = fielders.Length - 1;

        Cricketer bowlerPlayer = null;
        Cricketer keeperPlayer = null;
        List<Cricketer> nonBowlerNonKeeperPlayers = new List<Cricketer>();
        // Built on the first call and reused afterwards, with entries in the same order as
        // myTeam.players.
        if (cricketers == null)
        {
            cricketers = new List<Cricketer>();
            for (int i = 0; i < myTeam.players.Length; i++)
            {
                cricketers.Add(MasterCricketerList.GetCricketer(myTeam.players[i]));
            }
        }

        for (int i = 0; i < myTeam.players.Length; i++)
        {
            if (myTeam.players[i] == bowlerID)
            {
                bowlerPlayer = cricketers[i];
            }
            else if (myTeam.players[i] == keeperID)
            {
                keeperPlayer = cricketers[i];
            }
            else
            {
                nonBowlerNonKeeperPlayers.Add(cricketers[i]);
            }
        }
        for (int i = 0; i < fielders.Length; i++)
        {
            if (i != keeperDudeIndex && i != bowlerDudeIndex)
            {
                fielders[i].Creator.Create(nonBowlerNonKeeperPlayers[i - 1], myTeam);
                fielders[i].SetPlayer(nonBowlerNonKeeperPlayers[i - 1]);
            }
        }
        // The keeper and bowler slots are only redressed when their ids are found in the team.
        if (keeperPlayer != null)
        {
            fielders[keeperDudeIndex].Creator.Create(keeperPlayer, myTeam, true, true, true);
            fielders[keeperDudeIndex].SetPlayer(keeperPlayer);
        }
        if (bowlerPlayer != null)
        {
            fielders[bowlerDudeIndex].Creator.Create(bowlerPlayer, myTeam);
            fielders[bowlerDudeIndex].SetPlayer(bowlerPlayer);
        }
        ResetPositions(lookat);
    }

    /// <summary>
    /// Runs the keeper's fielding check outside the normal frame update, with a ball time of zero.
    /// </summary>
    internal void KeeperKeep()
    {
        fielders[0].Field(gameBall, 0, fielders[0].transform, true);
    }

    /// <summary>
    /// The ball timer only advances while the ball is in play, and the tutorial is given it on
    /// every call.
    /// </summary>
    internal void FieldingLogic()
    {
        if (gameBall.ballStatus == SCGameBall.BallStatus.Bowled ||
              gameBall.ballStatus == SCGameBall.BallStatus.Hit ||
              gameBall.ballStatus == SCGameBall.BallStatus.HitBounced ||
              gameBall.ballStatus == SCGameBall.BallStatus.Missed)
        {
            timeSinceBall += TimeManager.deltaTime;
        }

        tutorial.CheckTimeElapsedAfterBall(timeSinceBall);

        // After ResetPositions sets -1, the first frame arms a 0.6 s wait; at a 1/60 s step with
        // no slowdown, the fielders start about 36 frames later.
        if (currentWait < 0)
        {
            currentWait = waitAfterBall;
        }
        else if (currentWait > 0)
        {
            currentWait -= TimeManager.deltaTime;
            if (currentWait <= 0)
            {
                currentWait = 0;
            }
        }
        else
        {
            if (gameBall.ballStatus == SCGameBall.BallStatus.Hit ||
                    gameBall.ballStatus == SCGameBall.BallStatus.HitBounced ||
                    gameBall.ballStatus == SCGameBall.BallStatus.Bowled ||
                    gameBall.ballStatus == SCGameBall.BallStatus.Missed)
            {
                // The closest fielder is retargeted every frame, so it follows changes in the
                // predicted landing spot.
                FindClosestFielder().SetRunTarget(gameBall.GetPredictedLandingSpot());
            }

            fielders[0].Field(gameBall, timeSinceBall, fielders[0].transform, true);
            // The keeper turns toward the ball on yaw only.
            fielders[0].transform.LookAt(gameBall.transform);
            fielders[0].transform.rotation = Quaternion.Euler(0, fielders[0].transform.rotation.eulerAngles.y, 0);

            // Starts at 1 to skip the keeper and, with fielderCount 11, includes the bowler at
            // slot 10.
            for (int i = 1; i < fielderCount; i++)
            {
                fielders[i].RunAndField(gameBall, timeSinceBall, fielders[0].transform);
            }
        }

        // Fires on every call, including during the settle wait.
        if (onFieldLogic != null)
        {
            onFieldLogic();
        }
    }

    /// <summary>
    /// Searches slots 1 to 10 by straight-line distance to the ball, keeping the earlier slot on
    /// ties. When the winner changes, the previous chaser's target is cleared so it stops running.
    /// </summary>
    SCGameFielder FindClosestFielder()
    {
        int result = 1; //start at one because wicketkeeper is pants
        float bestDistance = Vector3.Distance(gameBall.transform.position, fielders[result].transform.position);
        for (int i = 2; i < fielders.Length; i++)
        {
            float distance = Vector3.Distance(gameBall.transform.position, fielders[i].transform.position);
            if (distance < bestDistance)
            {
                bestDistance = distance;
                result = i;
            }
        }
        if (closestFielderLast != result)
        {
            fielders[closestFielderLast].ClearTarget();
        }
        closestFielderLast = result;
        return fielders[result];
    }

    /// <summary>
    /// Also re-arms the settle wait and zeroes the ball timer before telling listeners.
    /// </summary>
    internal void ResetPositions(Transform lookAt)
    {
        for (int i = 0; i < fielders.Length; i++)
        {
            fielders[i].ResetPosition(lookAt);
        }
        currentWait = -1f;
        timeSinceBall = 0;
        if (onFieldReset != null)
        {
            onFieldReset();
        }
    }

    public Vector3 GetBallPosition()
    {
        if (gameBall != null)
        {
            return gameBall.transform.position;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Every fielder except the one whose creator is target celebrates. With a target, each runs
    /// from standstill to the point 10% of the way from target back toward itself, so one 30 units
    /// away ends 3 units from target.
    /// </summary>
    public void CelebrateWicket(Transform target = null)
    {
        for (int i = 0; i < fielders.Length; i++)
        {
            if (fielders[i].Creator.transform != target)
            {
                SCGameFielder fielder = fielders[i];
                fielder.CelebrateWicket();
                if (target != null)
                {
                    fielder.SetRunTarget(target.position + (fielder.transform.position - target.position) * 0.1f, true);
                }
            }
        }
    }
}
