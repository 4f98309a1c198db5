/*
 * Wraps a CameraAngle; on Awake, an unset name or transform defaults to this object's own.
 */
using UnityEngine;

public class CameraAngleData : MonoBehaviour
{
    public CameraAngle data = new CameraAngle();

    private void Awake()
    {
        if (string.IsNullOrEmpty(data.name))
            data.name = name;
        if (data.angleTransform == null)
            data.angleTransform = transform;
    }
}
