// Stand-in for the Vungle video ad plug-in: called members only; an ad is always available, playing one logs and ends it at once.
using System;
using UnityEngine;

public class Vungle {
	public static event Action onAdEndedEvent;

	public static void init(string androidAppId, string iosAppId, string windowsAppId) {
		Debug.Log("[Vungle] init " + androidAppId);
	}

	public static bool isAdvertAvailable() {
		return true;
	}

	public static void playAd(bool incentivized, string user) {
		Debug.Log("[Vungle] playAd incentivized=" + incentivized + " user=" + user);
		if (onAdEndedEvent != null) {
			onAdEndedEvent();
		}
	}
}
