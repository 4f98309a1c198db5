/*
 * Serializable settings for one camera shot: where the camera sits, what it aims at, and how fast
 * position, aim and field of view blend.
 */
using UnityEngine;
using System;

[Serializable()]
public class CameraAngle
{
    public Transform angleTransform;

    public Transform lookAtTransform;

    public Vector3 relativePosition = Vector3.zero;

    public bool maintainRelativePosition = false;

    public float lookSpeed = 1f;

    /// <summary>
    /// A value of -1 leaves the camera's current field of view untouched when this angle is
    /// selected.
    /// </summary>
    public float fieldOfViewStartOverride = -1f;

    public float fieldOfViewMultiplier;

    public float fieldOfViewMultiplierSpeed;

    public float movementSpeed = 1f;

    public string name;

    public int ID;
}
