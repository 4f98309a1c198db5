/*
 * Moves a Unity camera between named shots. Setup stores the cameras, fixes a base field of view
 * and reads a CameraAngle from each child of the angle parent that has CameraAngleData. SetAngle
 * picks the first angle whose name contains the requested text and stores the target position,
 * look target, field of view and blend speeds. UpdateLogic, run every frame, eases the camera
 * toward those targets and copies the field of view to the UI camera; whilePaused switches it from
 * TimeManager time to unscaled Unity time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable()]
public class SCGameCamera
{
    /// <summary>
    /// Text that SetAngle matches with Contains against angle names, so a name only needs to
    /// include it.
    /// </summary>
    public const string A_RunningIn = "RunningIn";
    public const string A_BowlerCloseUp = "BowlerCloseUp";
    public const string A_BatterCloseUp = "BatterCloseUp";
    public const string A_Bowled = "Bowled";
    public const string A_Waiting = "Waiting";
    public const string A_AfterBall = "AfterBall";
    public const string A_EndOfOver = "EndOfOver";
    public const string A_SetupMatchRequirement = "SetupMatchRequirement";

    public Transform cameraAnglesParent;
    public Camera thisCamera;
    public Camera uiCamera;

    public CameraShake cameraShake;

    public string currentAngle = "";

    public Transform target;

    public float speed = 1f;

    public float lookatSpeed = 1f;

    public List<CameraAngle> angles;

    private Vector3 cameraPos;
    private Vector3 cameraLookat;

    private Vector3 cameraMoveFrom;
    private Vector3 cameraLookatFrom;

    private bool whilePaused = false;

    private CameraAngle cameraAngle;
    private float standardFOV = 60f;

    private float targetFieldOfView;
    private float targetFieldOfViewLerp;

    #region Setup

    public void Setup(Camera cam, Camera uiCamera, Transform cameraAnglesParent)
    {
        this.thisCamera = cam;
        this.uiCamera = uiCamera;
        this.cameraAnglesParent = cameraAnglesParent;
        // Portrait screens double the base FOV, so 40 becomes 80.
        this.standardFOV = cam.fieldOfView * (Screen.width > Screen.height ? 1 : 2);

        targetFieldOfView = standardFOV;
        targetFieldOfViewLerp = 1f;

        cameraShake = GameObject.FindObjectOfType<CameraShake>();
        LoadAngles();
    }

    public void LoadAngles()
    {
        angles = new List<CameraAngle>();

        for (int i = 0; i < cameraAnglesParent.childCount; i++)
        {
            CameraAngleData angleData = cameraAnglesParent.GetChild(i).GetComponent<CameraAngleData>();

            if (angleData)
            {
                angles.Add(angleData.data);
            }
        }
    }

    #endregion

    public void SetAngle(string angle, bool whilePaused = false)
    {
        // Re-requesting the current angle returns early, so its animation and blend do not
        // restart.
        if (angle == currentAngle) return;

        // First match in child order; with no match cameraAngle becomes null while currentAngle
        // keeps its old name, and the camera keeps moving toward the last cameraPos.
        cameraAngle = angles.Find(r => r.name.Contains(angle));
        if (cameraAngle != null)
        {
            this.whilePaused = whilePaused;

            if (cameraAngle.angleTransform)
            {
                thisCamera.transform.localScale = cameraAngle.angleTransform.localScale;
                cameraPos = cameraAngle.angleTransform.position;
                if (cameraAngle.angleTransform.GetComponent<Animation>())
                {
                    cameraAngle.angleTransform.GetComponent<Animation>().Play();
                }
            }

            cameraMoveFrom = thisCamera.transform.position;
            cameraLookatFrom = cameraLookat;

            if (cameraAngle.fieldOfViewStartOverride != -1f)
            {
                thisCamera.fieldOfView = cameraAngle.fieldOfViewStartOverride;
            }

            // Example: a base of 60 with multiplier 0.5 targets 30; an unset multiplier of 0
            // targets 0.
            targetFieldOfView = standardFOV * cameraAngle.fieldOfViewMultiplier;
            targetFieldOfViewLerp = cameraAngle.fieldOfViewMultiplierSpeed;

            // Cleared so an angle without a look target stops re-aiming unless Follow sets one.
            target = null;

            if (cameraAngle.lookAtTransform)
            {
                thisCamera.transform.LookAt(cameraAngle.lookAtTransform);
                target = cameraAngle.lookAtTransform;
            }

            currentAngle = angle;
            this.speed = cameraAngle.movementSpeed;
            lookatSpeed = cameraAngle.lookSpeed;
        }
    }

    public void Follow(Transform target)
    {
        this.target = target;
    }

    public void UpdateLogic()
    {
        var dt = whilePaused ? Time.deltaTime:TimeManager.deltaTime;

        // movementSpeed enters twice, once here and once through speed, so a value of 2 blends at
        // 4 × dt. A value of 0 or less gives a rate of 0 or less, which Lerp clamps to 0 and so
        // holds the camera still.
        float multiplier = cameraAngle != null && cameraAngle.movementSpeed > 0f ? cameraAngle.movementSpeed : 1f;

        thisCamera.transform.position = Vector3.Lerp(thisCamera.transform.position, cameraPos, multiplier * speed * dt);

        if (cameraAngle!=null)
        {
            // Needs a non-null target; the new position is used on the next frame because the move
            // above has already run.
            if (cameraAngle.maintainRelativePosition)
            {
                cameraPos = target.position + cameraAngle.relativePosition;
            }
            else if (cameraAngle.angleTransform)
            {
                cameraPos = cameraAngle.angleTransform.position;
            }
        }

        thisCamera.fieldOfView = Mathf.Lerp(thisCamera.fieldOfView, targetFieldOfView, dt * targetFieldOfViewLerp);
        uiCamera.fieldOfView = thisCamera.fieldOfView;

        if (target != null)
        {
            // Aims at an eased point rather than the target itself; cameraLookat starts at the
            // origin, so the first shot turns in from there.
            cameraLookat = Vector3.Lerp(cameraLookat, target.position, lookatSpeed * dt);
            thisCamera.transform.LookAt(cameraLookat);
        }
    }
    /// <summary>
    /// Forwards to the CameraShake that Setup found in the scene.
    /// </summary>
    internal void Shake(float intensity = 0.02f, float decay = 0.002f)
    {
        cameraShake.Shake(intensity, decay);
    }
}
