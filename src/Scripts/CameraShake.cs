/*
 * Shakes the attached transform for a short burst. Shake records the current pose as the origin
 * and sets a starting intensity and a per-frame decay. Each Update then offsets position and
 * rotation randomly around that origin until the intensity is used up.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    Vector3 originPosition;
    Quaternion originRotation;
    public float shake_decay;
    public float shake_intensity;

    void Update()
    {
        if (shake_intensity > 0)
        {
            transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
            transform.rotation = new Quaternion(
                originRotation.x + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.y + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.z + Random.Range(-shake_intensity, shake_intensity) * .2f,
                originRotation.w + Random.Range(-shake_intensity, shake_intensity) * .2f);
            // Decay is subtracted once per frame, not per second, so the defaults (0.02 and 0.002)
            // give roughly ten frames of shake at any frame rate.
            shake_intensity -= shake_decay;
        }
    }

    public void Shake(float intensity = .02f, float decay = .002f)
    {
        originPosition = transform.position;
        originRotation = transform.rotation;
        shake_intensity = intensity;
        shake_decay = decay;
    }
}
