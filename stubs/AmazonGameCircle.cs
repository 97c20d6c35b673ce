// Stand-in for the Amazon GameCircle plug-in (AGSClient, AGSAchievementsClient, AGSLeaderboardsClient,
// GameCircleManager): called members only; the service is never ready (Init raises ServiceNotReadyEvent);
// reported achievements and scores are logged.
using System;
using UnityEngine;

public class GameCircleManager : MonoBehaviour {
}

public class AGSClient {
	public static event Action ServiceReadyEvent;
	public static event Action<string> ServiceNotReadyEvent;

	public static void Init(bool supportsLeaderboards, bool supportsAchievements, bool supportsWhispersync) {
		Debug.Log("[AGSClient] Init: not signed in");
		if (ServiceNotReadyEvent != null) {
			ServiceNotReadyEvent("not signed in");
		}
	}

	public static bool IsServiceReady() {
		return false;
	}

	public static void SetPopUpEnabled(bool enabled) {
		Debug.Log("[AGSClient] SetPopUpEnabled " + enabled);
	}

	// The location enum (GameCirclePopupLocation) is declared in the game's assembly, so it is taken as an Enum.
	public static void SetPopUpLocation(Enum location) {
		Debug.Log("[AGSClient] SetPopUpLocation " + location);
	}
}

public class AGSAchievementsClient {
	public static void UpdateAchievementProgress(string achievementId, float progress, int userData) {
		Debug.Log("[AGSAchievementsClient] UpdateAchievementProgress " + achievementId + " " + progress);
	}
}

public class AGSLeaderboardsClient {
	public static void SubmitScore(string leaderboardId, long score, int userData) {
		Debug.Log("[AGSLeaderboardsClient] SubmitScore " + leaderboardId + " " + score);
	}
}
