// Stand-in for the Flurry analytics plug-in (FlurryBinding): called members only; logs what it is asked.
using UnityEngine;

public class FlurryBinding {
	public static void StartSession(string apiKey) {
		Debug.Log("[Flurry] StartSession " + apiKey);
	}

	public static void EndSession() {
		Debug.Log("[Flurry] EndSession");
	}

	public static void LogEvent(string eventName, bool isTimed) {
		Debug.Log("[Flurry] LogEvent " + eventName + " timed=" + isTimed);
	}
}
