/*
 * Sends each custom event with its parameters to Unity Analytics and to SCBackend, then logs the
 * event id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class SCAnalytics : MonoBehaviour {

	public static void TrackEvent(string id, Dictionary<string,object>parameters)
    {
        Analytics.CustomEvent(id, parameters);

        SCBackend.CustomEvent(id, parameters);

        Debug.Log("ANALYTICS: " + id);
    }
}
