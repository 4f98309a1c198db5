/*
 * Runs one cricket match scene ball by ball. Setup builds the ball, bowler, batter, fielder and
 * camera controllers from scene references and the match record. Update then drives a per-ball
 * state machine: ball placement and run-up, delivery and batting, then followthrough with fielding
 * and running. The ball controller reports each outcome through the Boundary, Fielded, CaughtOut,
 * Bowled and KeeperReturned callbacks, which record the result in matchData, mark the ball dead
 * and raise a popup or cutscene that leads to FinishBall. FinishBall checks for match end, over
 * end and turn end, and Waiting saves the match and starts the next ball.
 */
using DG.Tweening;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UITweening;
using UnityEngine;
using UnityEngine.UI;
using static SCCharacterFieldPosition;
using static SCMatchData;

public class SCGameControl : MonoBehaviour
{
    /// <summary>
    /// Set at the end of Setup; until then Update and LateUpdate skip all game and camera logic, so
    /// no controller is used before it has been built.
    /// </summary>
    private bool isSetup;
    /// <summary>
    /// JSON for an SCMatch that replaces matchData when Space is pressed during play.
    /// </summary>
    public string overrideData;
    public Transform ball,
        ballShadow;
    public Transform stumps1,
        stumps2;
    public Collider pitchCollider,
        groundCollider;
    public SCStumps stumpsBatter,
        stumpsBowler;
    public Transform bowler,
        bowlerPlayerParent;
    public Transform batter1,
        batter2;
    public Transform batter1PlayerParent,
        batter2PlayerParent;
    public Image marker_Bat,
        marker_Ball;
    public Transform ballLandMarker;
    public Camera mainCamera;
    public Camera uiWorldCamera;
    public Transform cameraAnglesParent;
    public Transform fieldersParent;
    public Transform fielderPositionsParent;
    public UITrackTransformPosition uiPlayerMarker;
    /// <summary>
    /// One marker per tracked player: index 0 is the bowler, 1 and 2 are the two batters, and the
    /// rest follow fielder order, as built in MarkersSetup.
    /// </summary>
    private List<UITrackTransformPosition> uiMarkers;
    public Transform uiBowlingTiming;
    public Transform bowlingStart,
        bowlingEnd;
    public Transform batter1RunTo,
        batter2RunTo;
    public Transform batter1StartPos,
        batter2StartPos;
    public CricketerCreator creatorBowler,
        creatorBatter1,
        creatorBatter2;
    public Camera cameraIntro;
    public GameObject presentationUI;
    public SCGameFielderCutscene cutsceneFielded;
    public SCGameBowlerCutscene cutsceneBowled;

    [Header("Managers")]
    public SCUIControl uiControl;
    public SCStadiumEnvironmentManager stadiumManager;
    public SCMatch matchData;
    public SCGameBowler gameBowler;
    public SCGameBatter gameBatter;
    public SCGameBall gameBall;
    public SCGameCamera gameCamera;
    public SCGameFieldersParent gameFielders;
    public SCGameTutorial tutorial;
    internal static Action ShowBatterOut;

    [Header("Gameplay Overrides")]
    public bool isUsingSlowMoCams;
    public bool enableManualRunning;
    public bool isUsingMarkers = true;
    public bool isUsingTimingMeter = true;

    [Space(60f)]
    private float followThroughWaitPeriod;
    public event UpdateScore OnUpdateScore;

    public event HideScore OnHideScore;

    public event Action OnShowScore;

    public event Action OnPlayedBall;


    /// <summary>
    /// Guards CalculateRunsAndKillBall so a ball that is already finished is scored only once, for
    /// example when it is fielded and then returned to the keeper; FinishBall clears it.
    /// </summary>
    private bool isBallDead;

    /// <summary>
    /// Drives UpdateLogic; a ball normally moves through BallPlacing, BallDelivery, Followthrough
    /// and Finished, then Waiting or StartNextBall, before the next BallPlacing.
    /// </summary>
    public ThisBallState currentState;

    public FollowthroughOption followthroughOption;
    /// <summary>
    /// Runs credited for the ball in progress, set by whichever outcome callback ends it.
    /// </summary>
    public int thisBallRuns;
    public bool haveRotatedStrike;
    /// <summary>
    /// Scaled seconds since the followthrough began; BeginFollowThrough resets it and every
    /// Followthrough frame advances it.
    /// </summary>
    private float timeSinceShot;

    public static event Action<SCEventHit> OnEventHit;

    public static event Action<SCEventOut> OnEventOut;

    public static event Action<SCEventRuns> OnEventRuns;

    public static event Action<SCEventIntro> OnEventIntro;

    public static event Action<SCEventFirstBall> OnEventFirstBall;

    public event MatchSetup OnMatchSetup;

    private void LoadObjectsIntoMemory()
    {
        // The marker list and tutorial are created first because Setup passes the tutorial into
        // the bowler, batter and fielder controllers, and MarkersSetup fills the list.
        uiMarkers = new List<UITrackTransformPosition>();
        tutorial = new SCGameTutorial();
        tutorial.Setup(uiControl);
    }

    private void Start()
    {
        Setup();
    }

    private void Update()
    {
        TimeManager.SetTargetDelta(Time.deltaTime);
        if (isSetup)
            UpdateLogic();
    }

    private void LateUpdate()
    {
        if (isSetup)
            CameraUpdateLogic();
    }

    public void Setup()
    {
        LoadObjectsIntoMemory();
        // A match held by SCMatchTracker replaces the matchData assigned in the scene; the scene
        // value is used only when the tracker holds none.
        if (SCMatchTracker.currentStaticMatch != null)
            matchData = SCMatchTracker.currentStaticMatch;

        // Only the tutorial match resets the tutorial and hides the pause button; every other
        // match shows the button.
        if (matchData.id == SCData.match.tutorial_01.id)
        {
            tutorial.ResetTutorial();
            uiControl.TogglePauseButton(false);
        }
        else
            uiControl.TogglePauseButton(true);

        // The ball controller is built first because the bowler and fielders take it. The five
        // method groups passed last are how it reports the way each ball ended.
        gameBall = new SCGameBall(
            ball,
            ballLandMarker,
            ballShadow,
            pitchCollider.transform,
            stumps1,
            stumps2,
            Boundary,
            Fielded,
            CaughtOut,
            Bowled,
            KeeperReturned
        );
        gameBowler = new SCGameBowler(
            bowler,
            bowlerPlayerParent,
            gameBall,
            bowlingStart,
            bowlingEnd,
            creatorBowler,
            tutorial
        );
        gameBatter = new SCGameBatter(
            batter1,
            batter2,
            batter1PlayerParent,
            batter2PlayerParent,
            batter1RunTo,
            batter2RunTo,
            batter1StartPos,
            batter2StartPos,
            creatorBatter1,
            creatorBatter2,
            tutorial,
            enableManualRunning
        );
        // Fielders must exist before MarkersSetup, which sizes the marker list from
        // gameFielders.fielders.
        gameFielders = new SCGameFieldersParent(
            fieldersParent,
            gameBall,
            groundCollider,
            bowler,
            fielderPositionsParent,
            tutorial
        );
        stadiumManager.SetupStadium();

        MarkersSetup();
        gameCamera = new SCGameCamera();
        gameCamera.Setup(mainCamera, uiWorldCamera, cameraAnglesParent);
        // From here Update runs UpdateLogic. While currentState is Waiting, that only refreshes UI
        // and animation speed until GameStart enters BallPlacing.
        isSetup = true;
        uiControl.Setup(this);

        if (OnHideScore != null)
            OnHideScore();
        if (OnEventIntro != null)
            OnEventIntro(new SCEventIntro());

        // The intro camera and presentation UI stay up until the first WaitStartMatch popup
        // callback runs. SetupMatchStuff prepares teams and players for the first ball.
        CameraIntroStart();
        WaitStartMatch();
        SetupMatchStuff();
    }

    private void SetupMatchStuff()
    {
        // Each Find takes the first participant whose id is listed for the current innings'
        // batting or bowling side. Find returns null when nothing matches and the results are
        // dereferenced below, so each innings must list a participant for both sides.
        SCMatchParticipant battingParticipant = matchData.participants.Find(
            r => matchData.GetInning().battingParticipantIDs.Contains(r.id)
        );
        SCMatchParticipant bowlingParticipant = matchData.participants.Find(
            r => matchData.GetInning().bowlingParticipantIDs.Contains(r.id)
        );

        gameBatter.SetTeam(battingParticipant.team);
        gameBowler.SetTeam(bowlingParticipant.team);
        gameFielders.SetTeam(bowlingParticipant.team);
        gameBatter.NewBall(
            matchData.battingTeam().GetStrikeBatter(),
            matchData.bowlingTeam().GetCurrentBowler(),
            matchData.battingTeam().GetRunner()
        );
        gameBowler.NewBall(
            matchData.bowlingTeam().GetCurrentBowler(),
            matchData.battingTeam().GetStrikeBatter(),
            gameBatter
        );
        gameFielders.NewBall(
            matchData.bowlingTeam().GetCurrentBowler().id,
            matchData.bowlingTeam().GetKeeper().intID,
            batter1
        );
        gameBatter.SetDifficultyOverride(matchData.opponentOverall, SCMainData.GetNewness());
        // The value returned here is used only for the log line that follows.
        float difficulty = gameBatter.CalculateDifficulty(
            battingParticipant.team.GetOvr(),
            matchData.opponentOverall
        );
        Debug.Log("CALCULATE DIFFICULTY FOR MATCH: " + difficulty);
        // Analytics report the user's side: the batting team when the user bats, the bowling team
        // otherwise.
        SCTeam userTeam = matchData.IsUserBatting()
            ? matchData.GetBattingTeam()
            : matchData.GetBowlingTeam();
        SCAnalytics.TrackEvent(
            "MatchStart",
            new Dictionary<string, object>
            {
                { "id", matchData.id },
                { "teamSelected", userTeam.id },
                { "teamOverall", userTeam.GetOvr() }
            }
        );
    }

    private void CameraIntroStart()
    {
        cameraIntro.gameObject.SetActive(true);
        presentationUI.SetActive(true);
    }

    private void CameraIntroEnd()
    {
        cameraIntro.gameObject.SetActive(false);
        presentationUI.SetActive(false);
    }

    /// <summary>
    /// Callback of the second WaitStartMatch popup. It notifies listeners of the match and the
    /// first ball, closes the intro, enters BallPlacing and refreshes every score element.
    /// </summary>
    private void GameStart()
    {
        if (OnMatchSetup != null)
            OnMatchSetup(matchData);
        if (OnEventFirstBall != null)
            OnEventFirstBall(new SCEventFirstBall());

        CameraIntroEnd();
        StartBallPlacement();
        if (OnUpdateScore != null)
            OnUpdateScore(
                matchData,
                gameBatter.isAI,
                gameBowler.isAI,
                true,
                true,
                true,
                true
            );
    }

    private void MarkersSetup()
    {
        // Builds three markers for the bowler and both batters plus one per fielder. With 9
        // fielders this makes 12 markers, and fielder k gets marker k + 3.
        for (int i = 0; i < 3 + gameFielders.fielders.Length; i++)
        {
            UITrackTransformPosition marker =
                UnityEngine.Object.Instantiate<UITrackTransformPosition>(
                    uiPlayerMarker,
                    Vector3.zero,
                    Quaternion.identity
                );
            // Clones share the template's parent so they sit in the same UI hierarchy. Each clone
            // starts hidden until SetPlayerMarkers shows it.
            marker.transform.SetParent(uiPlayerMarker.transform.parent);
            if (marker.text != null)
                marker.text.text = "PLAYER";

            if (i == 0)
                marker.tracker = bowler;
            else if (i == 1)
                marker.tracker = batter1;
            else if (i == 2)
                marker.tracker = batter2;
            else
                marker.tracker = gameFielders.fielders[i - 3].transform;
            marker.gameObject.SetActive(false);
            uiMarkers.Add(marker);
        }
        // The template itself is hidden. The bat and ball markers are moved 100000 units up, far
        // from the pitch, until PlaceBall and BatBall use them.
        uiPlayerMarker.gameObject.SetActive(false);
        marker_Bat.transform.position = Vector3.up * 100000f;
        marker_Ball.transform.position = Vector3.up * 100000f;
    }

    public void UpdateLogic()
    {
        uiControl.UpdateLogic();
        // Keyboard shortcuts: Space swaps in the match from overrideData, and D skips straight to
        // the next ball.
        if (Input.GetKeyDown(KeyCode.Space))
            matchData = JsonConvert.DeserializeObject<SCMatch>(overrideData);
        if (Input.GetKeyDown(KeyCode.D))
            StartNextBall();
        gameBatter.SetAnimSpeed();
        if (currentState == ThisBallState.BallPlacing)
        {
            // PlaceBall handles aiming with marker_Ball and the timing meter. It calls StartRunup
            // when the run-up begins and StartBallDelivery on release, which moves the state to
            // BallDelivery.
            SCGameBowler.BowlingState bowlingState = gameBowler.PlaceBall(
                pitchCollider,
                marker_Ball,
                new Action(StartRunup),
                new Action(StartBallDelivery),
                uiBowlingTiming
            );
            // Before release the camera shows the Waiting view, and during the run-up it shows the
            // RunningIn view.
            if (bowlingState == SCGameBowler.BowlingState.NotStarted)
            {
                gameCamera.SetAngle("Waiting", false);
                return;
            }
            if (bowlingState == SCGameBowler.BowlingState.RunningUp)
            {
                gameCamera.SetAngle("RunningIn", false);
                return;
            }
        }
        else if (currentState != ThisBallState.Waiting)
        {
            if (currentState == ThisBallState.BallDelivery)
            {
                // During delivery the batter may swing every frame, and a hit calls BatHit, which
                // moves the state to Followthrough. The ball, keeper and bowler keep updating in
                // the meantime.
                gameBatter.BatBall(
                    groundCollider,
                    gameBall,
                    marker_Bat,
                    new Action(BatHit),
                    gameBowler
                );
                gameBall.UpdateLogic();
                gameFielders.KeeperKeep();
                gameBowler.Followthrough();
                // A missed ball also enters followthrough, using the slow-motion stump view when
                // slow-mo cameras are enabled, so the keeper and ball logic carry on in the next
                // state.
                if (gameBall.ballStatus == SCGameBall.BallStatus.Missed)
                {
                    BeginFollowThrough();
                    if (isUsingSlowMoCams)
                        SetFollowthroughCamera(FollowthroughOption.SloMoStumpCam);
                    return;
                }
            }
            else if (currentState == ThisBallState.Followthrough)
            {
                FollowthroughCameraLogic();
                // After a miss only the keeper moves to collect the ball. After a hit the full
                // fielding logic runs alongside batter running and ball physics.
                if (gameBall.ballStatus == SCGameBall.BallStatus.Missed)
                    gameFielders.KeeperKeep();
                else
                    gameFielders.FieldingLogic();
                gameBatter.RunningLogic();
                gameBall.UpdateLogic();
                timeSinceShot += TimeManager.deltaTime;
            }
        }
    }

    public void CameraUpdateLogic()
    {
        gameCamera.UpdateLogic();
    }

    /// <summary>
    /// With manual running the player decides when to stop, so a fielded ball does not end the
    /// play; only KeeperReturned does.
    /// </summary>
    private void Fielded(float timeSinceHit)
    {
        if (!enableManualRunning)
            CalculateRunsAndKillBall(timeSinceHit);
    }

    private void KeeperReturned(float timeSinceHit)
    {
        CalculateRunsAndKillBall(timeSinceHit, true);
    }

    /// <summary>
    /// Ends a ball that was stopped in the field. Runs come from the batters' completed runs, or,
    /// when there are none and running is automatic, from hang time as floor(timeSinceHit ×
    /// RUNS_PER_SECOND). For example, with a setting of 0.8 and 2.6 s the ball is worth floor(2.08)
    /// = 2.
    /// </summary>
    private void CalculateRunsAndKillBall(
        float timeSinceHit,
        bool keeperStopped = false
    )
    {
        if (isBallDead)
            return;
        Debug.Log("Fielded");
        BallDead();
        int runs = gameBatter.lastBallRunningRuns;
        if (runs == 0 && !gameBatter.enableManualRunning)
            runs = Mathf.FloorToInt(timeSinceHit * SCServerSettings.GetFloat(SCServerSettings.RUNS_PER_SECOND));
        thisBallRuns = runs;
        if (OnEventRuns != null)
            OnEventRuns(new SCEventRuns { score = thisBallRuns });
        // A batter outside the crease under manual running is run out. The run being attempted is
        // not credited, so 2 runs record 1 and 0 stays 0; the wicket and the out popup follow.
        if (gameBatter.IsNotInCrease() && gameBatter.enableManualRunning)
        {
            Debug.Log("Run out");
            matchData.PlayBall(Mathf.Max(0, thisBallRuns - 1));
            matchData.RunOut(gameBatter.WhichBatterIsRunOut());
            gameFielders.CelebrateWicket(null);
            BatterOut();
            return;
        }
        matchData.PlayBall(thisBallRuns);
        // Scored runs show a runs popup whose callback finishes the ball. The 4 s fielded cutscene
        // plays alongside it only when the ball lies within about 3.16 units of the origin, that
        // is, a squared distance under 10.
        if (thisBallRuns > 0)
        {
            if (ball.position.sqrMagnitude < 10f)
            {
                cutsceneFielded.gameObject.SetActive(true);
                cutsceneFielded.PlayCutscene(4f, () => { });
            }
            uiControl.Popup(typeof(SCUIRunsSmallPanel), new Action(FinishBall), thisBallRuns.ToString());
            return;
        }
        // A dot ball stopped by a fielder plays a 2 s cutscene that then finishes the ball; a dot
        // ball returned by the keeper finishes at once.
        if (!keeperStopped)
        {
            cutsceneFielded.gameObject.SetActive(true);
            cutsceneFielded.PlayCutscene(2f, () =>
            {
                FinishBall();
            });
            return;
        }
        FinishBall();
    }

    private void BatterOut()
    {
        // Reads the last batter out, so the dismissal must already be recorded; RunOut, Bowled and
        // CaughtOut are each called before this runs.
        SCBatter outBatter = matchData.battingTeam().LastBatterOut();
        if (OnEventOut != null)
            OnEventOut(new SCEventOut { howout = outBatter.outStatus });
        Cricketer helper = null;
        // Only caught and stumped dismissals name a helping fielder or keeper; other ways out pass
        // null.
        if (
            outBatter.outStatus == SCBatter.HowOut.Caught
            || outBatter.outStatus == SCBatter.HowOut.Stumped
        )
            helper = MasterCricketerList.GetCricketer(outBatter.whoHelped);
        // Strike rate is runs per 100 balls: 30 off 20 gives 150. It is 0 when no balls were
        // faced, which avoids dividing by zero.
        uiControl.Popup(
            typeof(SCUIBatterOutPanel),
            new Action(FinishBall),
            outBatter.GetCricketer(),
            outBatter.GetScore(),
            outBatter.ballsFaced,
            outBatter.ballsFaced > 0 ? outBatter.GetScore() / (float)outBatter.ballsFaced * 100f : 0f,
            outBatter.outStatus,
            matchData.bowlingTeam().GetCurrentBowler().GetCricketer(),
            helper,
            outBatter.fours,
            outBatter.sixes
        );
    }

    /// <summary>
    /// Stops the batters' running and hides the ball, except when a boundary passes false to keep
    /// it visible.
    /// </summary>
    private void BallDead(bool hideBall = true)
    {
        isBallDead = true;
        gameBatter.DisableRunning();
        if (hideBall)
            gameBall.Hide();
    }

    /// <summary>
    /// Records a catch and drops the run in progress, as with a run-out. The cutscene waits 0.02 s
    /// and runs only if the state is still Followthrough; its 3 s length is multiplied by
    /// TimeManager.TimeMultiplier, and it ends in BatterOut.
    /// </summary>
    private void CaughtOut(
        float timeSinceHit,
        Cricketer whoCaught,
        CricketerCreator creator
    )
    {
        BallDead();
        Debug.Log("CAught out");
        thisBallRuns = gameBatter.lastBallRunningRuns;
        matchData.PlayBall(Mathf.Max(0, thisBallRuns - 1));
        matchData.CaughtOut(whoCaught);
        DOVirtual.DelayedCall(
            0.02f,
            () =>
            {
                if (currentState == ThisBallState.Followthrough)
                {
                    gameFielders.CelebrateWicket(creator.transform);
                    cutsceneFielded.gameObject.SetActive(true);
                    cutsceneFielded.PlayCutscene(
                        3f * TimeManager.TimeMultiplier,
                        new Action(BatterOut)
                    );
                }
            }
        );
    }

    /// <summary>
    /// SCGameBall signals a six by passing its hitSix marker value in place of a time; any other
    /// value scores four. The ball stays visible, and the boundary popup finishes the ball.
    /// </summary>
    private void Boundary(float timeSinceHit)
    {
        BallDead(false);
        Debug.Log("Boundary");
        if (timeSinceHit == SCGameBall.hitSix)
            thisBallRuns = 6;
        else
            thisBallRuns = 4;
        if (OnEventRuns != null)
            OnEventRuns(new SCEventRuns { score = thisBallRuns });
        uiControl.Popup(typeof(SCUISixerPanel), new Action(FinishBall), thisBallRuns.ToString());
        matchData.PlayBall(thisBallRuns);
    }

    /// <summary>
    /// The wicket is recorded and the out popup raised at once. The bowler's celebration cutscene
    /// starts 0.8 s later, and only if the state is still Followthrough by then.
    /// </summary>
    private void Bowled()
    {
        gameFielders.CelebrateWicket(bowler);
        stumpsBatter.Bowled();
        gameCamera.Shake(0.87f, 0.01f);
        DOVirtual.DelayedCall(
            0.8f,
            () =>
            {
                if (currentState == ThisBallState.Followthrough)
                {
                    creatorBowler.SetAnimationTrigger("BowlerCelebrate");
                    cutsceneBowled.gameObject.SetActive(true);
                    cutsceneBowled.PlayCutscene(5f, () => { });
                }
            }
        );
        thisBallRuns = 0;
        BallDead();
        matchData.PlayBall(thisBallRuns);
        matchData.Bowled();
        BatterOut();
    }

    /// <summary>
    /// Common end of every ball, reached from outcome popups and cutscenes. It resets cutscenes,
    /// animations, fielders, the dead-ball flag and slow motion, then decides whether the match,
    /// the over or only the ball has ended.
    /// </summary>
    public void FinishBall()
    {
        Debug.Log("FinishBall");
        currentState = ThisBallState.Finished;
        cutsceneFielded.Clear();
        cutsceneBowled.Clear();
        gameBatter.Anim_Idle();
        gameBowler.Anim_Idle();
        gameFielders.ResetPositions(batter1);
        isBallDead = false;
        if (isUsingSlowMoCams)
            TimeManager.SetTimeMultiplier(1f);
        // A decided result skips the end-of-over popup and goes straight to CheckTurnEnd, which
        // handles the match end.
        if (matchData.GetCurrentMatchResult() != SCMatchResult.NotOver)
        {
            CheckTurnEnd();
            return;
        }
        // At the end of an over the next bowler is chosen before the runs-and-balls popup is
        // built, and CheckTurnEnd runs when that popup calls back.
        if (matchData.IsEndOfOver())
        {
            gameCamera.SetAngle("EndOfOver", true);
            matchData.bowlingTeam().ChangeBowler();
            uiControl.Popup(
                typeof(SCUIPopupPanel),
                new Action(CheckTurnEnd),
                matchData.runsToWin()
                    + " RUNS TO WIN\nFROM "
                    + matchData.ballsLeft()
                    + " BALLS"
            );
            if (OnUpdateScore != null)
                OnUpdateScore(
                    matchData,
                    gameBatter.isAI,
                    gameBowler.isAI,
                    true,
                    true,
                    true,
                    true
                );
            if (OnShowScore != null)
                OnShowScore();
            return;
        }
        CheckTurnEnd();
    }

    private void CheckTurnEnd()
    {
        // Both callbacks passed to IsMatchOver leave for the lobby.
        if (matchData.IsMatchOver(new Action(EndTurnGoLobby), new Action(EndTurnGoLobby)))
            return;

        if (matchData.matchType == eMatchType.coopPartnership)
        {
            if (matchData.onlineType == SCMatchData.eOnlineType.online)
            {
                // In an online co-op partnership, a striker owned by another player ends this
                // client's turn with a popup that leads to the lobby; otherwise play continues
                // here.
                if (
                    matchData.GetParticipantIDFromCricketer(
                        matchData.battingTeam().GetStrikeBatter().id
                    ) != MPCenter.CurrentMatch.MyPlayerID
                )
                    uiControl.Popup(
                        typeof(SCUIPopupPanel),
                        new Action(EndTurnGoLobby),
                        "End of Turn\n" + (string)matchData
                    );
                else
                    Waiting();
            }
            else if (matchData.onlineType == SCMatchData.eOnlineType.local)
                Waiting();
        }
        else
            Waiting();
    }

    /// <summary>
    /// Between balls, a pending new batter gets an introduction popup that then starts the ball;
    /// otherwise the next ball starts at once. The match is then stored in the tracker and saved to
    /// file.
    /// </summary>
    private void Waiting()
    {
        Debug.Log("WAITING");
        currentState = ThisBallState.Waiting;
        // CheckNextBatter returns -1 when no new batter is coming in.
        int nextBatterId = matchData.CheckNextBatter();
        if (nextBatterId != -1)
        {
            gameCamera.SetAngle("BatterCloseUp", true);
            uiControl.Popup(
                typeof(SCUINewBatterPanel),
                new Action(StartNextBall),
                MasterCricketerList.GetCricketer(nextBatterId)
            );
        }
        else
            StartNextBall();
        SetPlayerMarkers();
        SCMatchTracker.currentStaticMatch = matchData;
        SCMainData.SaveFile();
        matchData.GetSerializedData();
    }

    /// <summary>
    /// Called by PlaceBall when the run-up begins; it hides the player markers and resets the user
    /// time multiplier to 1.
    /// </summary>
    private void StartRunup()
    {
        HidePlayerMarkers();
        TimeManager.SetTimeMultiplierUserMultiplier(1f);
    }

    /// <summary>
    /// Sets every controller up for the current striker, runner, bowler and keeper, then decides
    /// who the user controls before the match marks placement as started.
    /// </summary>
    private void StartBallPlacement()
    {
        currentState = ThisBallState.BallPlacing;
        gameBowler.ResetBall();
        gameBatter.ResetBat();
        gameBatter.NewBall(
            matchData.battingTeam().GetStrikeBatter(),
            matchData.bowlingTeam().GetCurrentBowler(),
            matchData.battingTeam().GetRunner()
        );
        gameBowler.NewBall(
            matchData.bowlingTeam().GetCurrentBowler(),
            matchData.battingTeam().GetStrikeBatter(),
            gameBatter
        );
        gameFielders.NewBall(
            matchData.bowlingTeam().GetCurrentBowler().id,
            matchData.bowlingTeam().GetKeeper().intID,
            batter1
        );
        SetAIBattingBowling();
        matchData.StartBallPlacement();
        if (OnShowScore != null)
            OnShowScore();
    }

    /// <summary>
    /// Markers 0 to 2 show bowler, striker and runner cards when markers are enabled, while every
    /// fielder marker is hidden.
    /// </summary>
    private void SetPlayerMarkers()
    {
        uiMarkers[0]
            .GetComponentInChildren<UIPlayerCard>(true)
            .SetCharacter(matchData.bowlingTeam().GetCurrentBowler().GetCricketer());
        uiMarkers[1]
            .GetComponentInChildren<UIPlayerCard>(true)
            .SetCharacter(matchData.battingTeam().GetStrikeBatter().GetCricketer());
        uiMarkers[2]
            .GetComponentInChildren<UIPlayerCard>(true)
            .SetCharacter(matchData.battingTeam().GetRunner().GetCricketer());
        uiMarkers[0].gameObject.SetActive(isUsingMarkers);
        uiMarkers[1].gameObject.SetActive(isUsingMarkers);
        uiMarkers[2].gameObject.SetActive(isUsingMarkers);
        for (int i = 0; i < gameFielders.fielders.Length; i++)
            uiMarkers[i + 3].gameObject.SetActive(false);
    }

    private void HidePlayerMarkers()
    {
        uiMarkers[0].gameObject.SetActive(false);
        uiMarkers[1].gameObject.SetActive(false);
        uiMarkers[2].gameObject.SetActive(false);
    }

    /// <summary>
    /// In solo play the user bats when the striker belongs to PlayerID and bowls when it belongs to
    /// CPUID; any other owner leaves both flags unchanged. In a co-op partnership the bowler is
    /// always AI, and the user bats only their own striker.
    /// </summary>
    private void SetAIBattingBowling()
    {
        if (matchData.matchType == eMatchType.solo)
        {
            if (matchData.GetParticipantIDFromCricketer(matchData.battingTeam().GetStrikeBatter().id) == MPCenter.PlayerID)
            {
                gameBatter.isAI = false;
                gameBowler.isAI = true;
            }
            else if (matchData.GetParticipantIDFromCricketer(matchData.battingTeam().GetStrikeBatter().id) == MPCenter.CPUID)
            {
                gameBatter.isAI = true;
                gameBowler.isAI = false;
            }
        }
        else if (matchData.matchType == eMatchType.coopPartnership)
        {
            gameBowler.isAI = true;
            if (matchData.GetParticipantIDFromCricketer(matchData.battingTeam().GetStrikeBatter().id) == MPCenter.PlayerID)
                gameBatter.isAI = false;
            else
                gameBatter.isAI = true;
        }
    }

    /// <summary>
    /// Called by PlaceBall on release; from here UpdateLogic runs the BallDelivery branch.
    /// </summary>
    private void StartBallDelivery()
    {
        currentState = ThisBallState.BallDelivery;
        gameBowler.BowlBall(gameBall);
    }

    private void BatHit()
    {
        BeginFollowThrough();
        TimeManager.SetTimeMultiplierUserMultiplier(1f);
    }

    /// <summary>
    /// Shared by a hit and a miss. It resets the shot timer, gives the camera a 0.2 s hold before
    /// following the ball and refreshes the score without the player panel.
    /// </summary>
    private void BeginFollowThrough()
    {
        currentState = ThisBallState.Followthrough;
        timeSinceShot = 0.0f;
        followThroughWaitPeriod = 0.2f;
        if (OnUpdateScore != null)
            OnUpdateScore(
                matchData,
                gameBatter.isAI,
                gameBowler.isAI,
                true,
                true,
                false,
                true
            );
        if (OnShowScore != null)
            OnShowScore();
        if (OnPlayedBall != null)
            OnPlayedBall();
    }

    /// <summary>
    /// Slow-motion options keep the current view and leave the wait period running. Every other
    /// option switches to the AfterBall angle and follows the ball after 0.25 s, and sets the wait
    /// to zero so FollowthroughCameraLogic stops counting.
    /// </summary>
    private void SetFollowthroughCamera(FollowthroughOption setOption)
    {
        followthroughOption = setOption;
        if (
            followthroughOption != FollowthroughOption.SloMoBatterSmash
            && followthroughOption != FollowthroughOption.SloMoStumpCam
        )
        {
            DOVirtual.DelayedCall(
                0.25f,
                () =>
                {
                    gameCamera.SetAngle("AfterBall", false);
                    gameCamera.Follow(ball.transform);
                }
            );
            followThroughWaitPeriod = 0.0f;
        }
    }

    /// <summary>
    /// While the wait is positive it counts down by scaled time. Once it drops below zero the
    /// camera switches to the wide follow, which zeroes the wait, so the switch happens once per
    /// ball.
    /// </summary>
    private void FollowthroughCameraLogic()
    {
        if (followThroughWaitPeriod < 0.0)
        {
            if (followthroughOption == FollowthroughOption.SloMoBatterSmash)
            {
                SetFollowthroughCamera(FollowthroughOption.FollowBallWide);
                return;
            }
            else if (followthroughOption == FollowthroughOption.SloMoStumpCam)
            {
                SetFollowthroughCamera(FollowthroughOption.FollowBallWide);
                return;
            }
            else
            {
                SetFollowthroughCamera(FollowthroughOption.FollowBallWide);
                return;
            }
        }
        else
        {
            if (followThroughWaitPeriod <= 0.0)
                return;
            followThroughWaitPeriod -= TimeManager.deltaTime;
        }
    }

    /// <summary>
    /// Resets the stumps, ball, bat and fielders, then starts placement and refreshes the full
    /// score panel.
    /// </summary>
    private void StartNextBall()
    {
        currentState = ThisBallState.StartNextBall;
        stumpsBatter.Reset();
        gameBowler.ResetBall();
        gameBatter.ResetBat();
        gameFielders.ResetPositions(stumps1);
        StartBallPlacement();
        if (OnUpdateScore != null)
            OnUpdateScore(
                matchData,
                gameBatter.isAI,
                gameBowler.isAI,
                true,
                true,
                true,
                true
            );
    }

    /// <summary>
    /// Two chained popups: the first callback closes the intro and shows the target, and the second
    /// callback starts the game.
    /// </summary>
    private void WaitStartMatch()
    {
        uiControl.Popup(
            typeof(SCUIPopupPanel),
            () =>
            {
                CameraIntroEnd();
                gameCamera.SetAngle("SetupMatchRequirement", true);
                uiControl.Popup(
                    typeof(SCUIPopupPanel),
                    new Action(GameStart),
                    matchData.runsToWin()
                    + " RUNS TO WIN\nFROM "
                    + matchData.ballsLeft()
                    + " BALLS"
                );
            },
            ""
        );
    }

    /// <summary>
    /// Swaps which side the user controls and restarts ball placement from the popup. When the
    /// bowler becomes AI the text reads Batter, naming the role the user now plays.
    /// </summary>
    public void Debug_SwitchBatterBowler()
    {
        gameBatter.isAI = !gameBatter.isAI;
        gameBowler.isAI = !gameBowler.isAI;
        uiControl.Popup(
            typeof(SCUIPopupPanel),
            new Action(StartBallPlacement),
            "Switched to " + (gameBowler.isAI ? "Batter" : "Bowler")
        );
    }

    /// <summary>
    /// Forces the result of the user's own side and leaves for the lobby as a completed match.
    /// </summary>
    public void Debug_Win()
    {
        matchData.matchResult = matchData.IsUserBatting()
            ? SCMatchResult.Batter
            : SCMatchResult.Bowler;
        EndTurnGoLobby();
    }

    /// <summary>
    /// Forces the opposing side's result, then leaves the same way as Debug_Win.
    /// </summary>
    public void Debug_Lose()
    {
        matchData.matchResult = matchData.IsUserBatting()
            ? SCMatchResult.Bowler
            : SCMatchResult.Batter;
        EndTurnGoLobby();
    }

    /// <summary>
    /// Both copies of the flag must change together, because CalculateRunsAndKillBall reads the
    /// batter's copy while Fielded reads this one.
    /// </summary>
    public void Debug_ToggleManualRunning()
    {
        enableManualRunning = !enableManualRunning;
        gameBatter.enableManualRunning = enableManualRunning;
    }

    /// <summary>
    /// Overalls are written to both controllers. 90 batting and 70 bowling favours the bat; the
    /// next method reverses this, and Debug_EqualBatBowl sets both to 80.
    /// </summary>
    public void Debug_GoodBatBadBowl()
    {
        gameBatter.Debug_OverrideBattingOverall(90);
        gameBatter.Debug_OverrideBowlingOverall(70);
        gameBowler.Debug_OverrideBattingOverall(90);
        gameBowler.Debug_OverrideBowlingOverall(70);
    }

    public void Debug_BadBatGoodBowl()
    {
        gameBatter.Debug_OverrideBattingOverall(70);
        gameBatter.Debug_OverrideBowlingOverall(90);
        gameBowler.Debug_OverrideBattingOverall(70);
        gameBowler.Debug_OverrideBowlingOverall(90);
    }

    public void Debug_EqualBatBowl()
    {
        gameBatter.Debug_OverrideBattingOverall(80);
        gameBatter.Debug_OverrideBowlingOverall(80);
        gameBowler.Debug_OverrideBattingOverall(80);
        gameBowler.Debug_OverrideBowlingOverall(80);
    }

    public void Debug_SwitchBatterHand()
    {
        gameBatter.OverrideSwitchHand();
    }

    public void Debug_SwitchBowlerHand()
    {
        gameBowler.OverrideSwitchHand();
    }

    public void Debug_SetValue(string nam, float val) { }

    public void Debug_TutorialToggle()
    {
        tutorial.ResetTutorial();
    }

    /// <summary>
    /// Records the match as complete before loading the lobby scene.
    /// </summary>
    public void EndTurnGoLobby()
    {
        SCMatchTracker.MatchComplete(matchData);
        SCUtil.LoadLevelLobby();
    }

    /// <summary>
    /// Per-ball stages read by UpdateLogic; only BallPlacing, BallDelivery and Followthrough run
    /// per-frame ball logic.
    /// </summary>
    public enum ThisBallState
    {
        Waiting,
        FieldChange,
        StartNextBall,
        BallPlacing,
        BallDelivery,
        Followthrough,
        Finished
    }

    /// <summary>
    /// Camera plan for the followthrough; the slow-motion values keep the current view until the
    /// wait period runs out, then give way to FollowBallWide.
    /// </summary>
    public enum FollowthroughOption
    {
        FollowBallWide,
        SloMoBatterSmash,
        SloMoStumpCam,
        SloMoBallFollow
    }

    /// <summary>
    /// Listeners get the match, which sides are AI and four visibility flags; BeginFollowThrough is
    /// the only caller shown passing false, for showPlayers.
    /// </summary>
    public delegate void UpdateScore(
        SCMatch match,
        bool batterIsAI,
        bool bowlerIsAI,
        bool showScore,
        bool showTarget,
        bool showPlayers,
        bool showPlayerCards
    );

    public delegate void MatchSetup(SCMatch match);

    public delegate void HideScore();
}
