using UnityEngine;

public class KeepRotating : MonoBehaviour
{

    public Vector3 amount = Vector3.up;
    public float speed = 1;

    // Update is called once per frame
    void Update()
    {
        // Scaled by deltaTime, so amount*speed is degrees per second.
        transform.Rotate(amount * speed * Time.deltaTime);
    }
}
