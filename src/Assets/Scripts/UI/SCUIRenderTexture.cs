/*
 * Shows its GameObject for exactly one rendered frame, then hides it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SCUIRenderTexture : MonoBehaviour
{
    void OnEnable()
    {

    }

   


    public void Capture()
    {
        // Activation comes first because Unity cannot start a coroutine on an inactive GameObject.
        gameObject.SetActive(true);
        StartCoroutine(CaptureForOneFrame());
    }

    IEnumerator CaptureForOneFrame()
    {
        gameObject.SetActive(true);
        yield return new WaitForEndOfFrame();
        gameObject.SetActive(false);
        yield return null;
    }
}
