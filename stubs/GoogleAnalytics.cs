// Stand-in for the Google Analytics plug-in: called members only; logs what it is asked.
using UnityEngine;

public class GoogleAnalytics {
	public enum LogLevel {
		ERROR
	}

	public static void Init(string accountId, LogLevel logLevel, int dispatchPeriod) {
		Debug.Log("[GoogleAnalytics] Init " + accountId + " " + logLevel + " " + dispatchPeriod);
	}

	public static void StartSession() {
		Debug.Log("[GoogleAnalytics] StartSession");
	}

	public static void StopSession() {
		Debug.Log("[GoogleAnalytics] StopSession");
	}
}
