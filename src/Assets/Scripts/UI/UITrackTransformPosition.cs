/*
 * Each frame, keeps this label just above the tracked transform, facing the camera's direction and
 * scaled with camera distance.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITrackTransformPosition : MonoBehaviour {

    public Text text;

    public Transform tracker;
    public Camera uiCamera;

    public Vector3 vpPosition;
    public Vector3 vpScale;
    public float maxScale = 0.07f;

    public float scaleScale=0.001f;

    public float vUp=0.01f;
	
	void Update ()
    {
        if (tracker != null)
        {
            transform.position = tracker.position + uiCamera.transform.up * vUp;

            // Scale runs from maxScale/2 to 1.5×maxScale; with the defaults at 40 units it is
            // 0.035 + 0.07×0.02 = 0.0364.
            vpScale = Vector3.one * (maxScale/2 + maxScale*Mathf.Clamp01(scaleScale * (Vector3.Distance(uiCamera.transform.position, transform.position)) / 2 ));

            transform.localScale =  vpScale;

            transform.LookAt(transform.position + uiCamera.transform.forward);
        }

    }
}
