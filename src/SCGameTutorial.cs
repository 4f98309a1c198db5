/*
 * Tracks a tutorial match through FirstBall, Run, PowerHit and FinishTheMatch, and lets game code
 * query it to force deliveries, restrict shots, freeze time and show one popup per stage.
 * ResetTutorial starts it; stages then move forward from the shot, ball-timer and running
 * callbacks. In NoTutorial the queries leave normal play unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SCGameTutorial
{
    public enum eTutorialStage
    {
        FirstBall, //Hit eh ball
        Run, //Run eh ball
        PowerHit, //Power it for a six
        NoTutorial,
        FinishTheMatch,
    }
    public eTutorialStage currentStage = eTutorialStage.NoTutorial;
    /// <summary>
    /// Stage whose popup was last handled; TriggerTutorialUI compares against it so a stage does
    /// not pop up twice in a row.
    /// </summary>
    private eTutorialStage triggeredUIStage = eTutorialStage.PowerHit;
    private SCGameBatter batter;
    public SCUIControl ui;

    public void Setup(SCUIControl uiControl)
    {
        ui = uiControl;
    }

    public void ResetTutorial()
    {
        ChangeTutorialStage(eTutorialStage.FirstBall);
        // Set to a stage other than FirstBall so the first popup can show.
        triggeredUIStage = eTutorialStage.Run;
    }

    /// <summary>
    /// Stages without a case show nothing but are still recorded.
    /// </summary>
    public void TriggerTutorialUI()
    {
        if (triggeredUIStage != currentStage)
        {
            switch (currentStage)
            {
                case eTutorialStage.FirstBall:
                    ui.Popup(typeof(SCUITutorialPanel_FirstBall), null, "TAP");
                    break;
                case eTutorialStage.Run:
                    ui.Popup(typeof(SCUITutorialPanel_Run), null, "PRESS");
                    break;
                case eTutorialStage.PowerHit:
                    ui.Popup(typeof(SCUITutorialPanel_Smash), null, "HOLD\nDOWN!");
                    break;
            }
            triggeredUIStage = currentStage;
        }
    }

    public void CloseCurrentPopup()
    {
        ui.ClosePopup();
    }

    /// <summary>
    /// Every stage change, even to the same stage, is reported to analytics before it takes effect.
    /// </summary>
    private void ChangeTutorialStage(eTutorialStage newStage)
    {
        SCAnalytics.TrackEvent("TutorialMatchStage", new Dictionary<string, object> { { "stage", newStage.ToString() } });
        currentStage = newStage;
    }

    public List<int> GetFieldingPositionsUnavailable()
    {
        if (currentStage == eTutorialStage.FirstBall)
        {
            return new List<int>() { 3, 4, 5, 9, 10, 13 }; //leg positions
        }
        return new List<int>();
    }

    /// <summary>
    /// During FirstBall and PowerHit, a tap at the right moment shows the popup and freezes game
    /// time by zeroing the user multiplier, while a mistimed tap returns false. Every other case
    /// returns true.
    /// </summary>
    public bool SlowdownTimeToHitBall(bool isPerfectTimeToSlowDown)
    {
        if (currentStage == eTutorialStage.FirstBall || currentStage == eTutorialStage.PowerHit)
        {
            if (isPerfectTimeToSlowDown)
            {
                TriggerTutorialUI();
                TimeManager.SetTimeMultiplierUserMultiplier(0);
            }
            else
            {
                //if in tutorial and you didn't tap on time, don't a shot
                return false;
            }
        }
        //if none of those things true, don't make the ball stop
        return true;
    }

    /// <summary>
    /// Stores the batter for CheckTimeElapsedAfterBall, then undoes the freeze set by
    /// SlowdownTimeToHitBall.
    /// </summary>
    internal void AfterShotPlayed(SCGameBatter batter)
    {
        this.batter = batter;
        if (currentStage == eTutorialStage.FirstBall || currentStage == eTutorialStage.PowerHit)
        {
            CloseCurrentPopup();
            TimeManager.SetTimeMultiplierUserMultiplier(1f);
            if (currentStage == eTutorialStage.PowerHit)
            {
                ChangeTutorialStage(eTutorialStage.FinishTheMatch);
            }
        }
    }

    /// <summary>
    /// Forces the delivery in the scripted stages; Run and NoTutorial keep the one chosen.
    /// </summary>
    internal BallPitchData OverrideBowlerPlacement(BallPitchData chosenPitchPoint)
    {
        if (currentStage == eTutorialStage.FirstBall)
        {
            return SCGameBowler.GetBall(BallPitchPoint.WideHalfVolley);
        }
        else if (currentStage == eTutorialStage.PowerHit)
        {
            return SCGameBowler.GetBall(BallPitchPoint.SpinLeggieFull);
        }
        else if (currentStage == eTutorialStage.FinishTheMatch)
        {
            return SCGameBowler.GetBall(BallPitchPoint.WideHalfVolley);
        }
        return chosenPitchPoint;
    }

    /// <summary>
    /// FirstBall allows only LeftTop, and PowerHit allows only RightBottom.
    /// </summary>
    internal bool CanPlayShot(SCGameBatter.ShotPlaces currentShot)
    {
        if (currentStage == eTutorialStage.FirstBall)
        {
            if (currentShot != SCGameBatter.ShotPlaces.LeftTop)
            {
                return false;
            }
        }
        else if (currentStage == eTutorialStage.PowerHit)
        {
            if (currentShot != SCGameBatter.ShotPlaces.RightBottom)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// After 1.25 s of ball time in FirstBall, time freezes and the stage moves to Run. With manual
    /// running the Run popup waits for the player; otherwise running starts and finishes at once,
    /// ending in PowerHit. batter must already have been set by AfterShotPlayed.
    /// </summary>
    internal void CheckTimeElapsedAfterBall(float timeSinceShot)
    {
        if (currentStage == eTutorialStage.FirstBall && timeSinceShot > 1.25f)
        {
            TimeManager.SetTimeMultiplierUserMultiplier(0);
            ChangeTutorialStage(eTutorialStage.Run);
            if (batter.enableManualRunning)
            {
                TriggerTutorialUI();
            }
            else
            {
                CheckStartRunning();
                FinishRunning();
            }
        }
    }

    internal void CheckStartRunning()
    {
        if (currentStage == eTutorialStage.Run)
        {
            CloseCurrentPopup();
            TimeManager.SetTimeMultiplierUserMultiplier(1f);
        }
    }

    /// <summary>
    /// The running button is hidden during the two batting stages.
    /// </summary>
    internal bool CanShowRunningButton()
    {
        if (currentStage == eTutorialStage.FirstBall || currentStage == eTutorialStage.PowerHit)
        {
            return false;
        }
        return true;
    }

    internal void FinishRunning()
    {
        if (currentStage == eTutorialStage.Run)
        {
            ChangeTutorialStage(eTutorialStage.PowerHit);
        }
    }

    /// <summary>
    /// In PowerHit a shot needs more than 0.4 s of power-up; other stages pass at once.
    /// </summary>
    internal bool HasPoweredUpEnough(float powerupTime)
    {
        return currentStage != eTutorialStage.PowerHit || powerupTime > 0.4f;
    }

    /// <summary>
    /// Returns true only in FirstBall once power-up time passes 0.05 s.
    /// </summary>
    internal bool OverrideLiftingFinger(float powerupTime)
    {
        return currentStage == eTutorialStage.FirstBall && powerupTime > 0.05f;
    }
}
