/*
 * Holds the ad network IDs and the status label, and writes analytics events and screen names to
 * the log. Awake stores the component in the static Instance, so Instance is null until one has
 * awoken, and a later one replaces it.
 */
using UnityEngine;
using UnityEngine.UI;

public class IntegrationManager : MonoBehaviour {
	public static IntegrationManager Instance;

	// An empty ID leaves its ad network out.
	public string AdmobBannerID = string.Empty;
	public string AdmobInterstetialID = string.Empty;
	public string HeyzappID = string.Empty;
	public string UnityAds = string.Empty;
	public bool UnityTestAds;
	public Text statusText;

	void Awake () {
		Instance = this;
	}

	public void StatusTextChange (string text) {
		statusText.text = text;
	}

	// Analytics: the events are written to the log.
	public void LogEvent (string category, string action, string label) {
		Debug.Log ("Event: " + category + " " + action + " " + label);
	}

	public void LogEventWithValue (string category, string action, string label, int value) {
		Debug.Log ("Event: " + category + " " + action + " " + label + " " + value);
	}

	public void LogScreen (string screen) {
		Debug.Log ("Screen: " + screen);
	}
}
