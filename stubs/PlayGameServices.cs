// Stand-in for the Google Play Game Services plug-in (PlayGameServices, GPGManager): called members only;
// never signed in, so authenticate only logs; reported achievements and scores are logged.
using System;
using UnityEngine;

public class GPGManager {
	public static event Action<string> authenticationSucceededEvent;
}

public class PlayGameServices {
	public static bool isSignedIn() {
		return false;
	}

	public static void authenticate() {
		Debug.Log("[PlayGameServices] authenticate: not signed in");
	}

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification) {
		Debug.Log("[PlayGameServices] unlockAchievement " + achievementId);
	}

	public static void submitScore(string leaderboardId, long score) {
		Debug.Log("[PlayGameServices] submitScore " + leaderboardId + " " + score);
	}
}
