// Stand-in for the Twitter Android plug-in (TwitterAndroid, TwitterManager): called members only; never signed in,
// so the login dialog raises loginFailedEvent and requests raise requestDidFailEvent.
using System;
using System.Collections.Generic;
using UnityEngine;

public class TwitterManager {
	public static event Action<string> loginSucceededEvent;
	public static event Action<string> loginFailedEvent;
	public static event Action<object> requestDidFinishEvent;
	public static event Action<string> requestDidFailEvent;
	public static event Action<bool> tweetSheetCompletedEvent;

	internal static void OnLoginFailed(string error) {
		if (loginFailedEvent != null) {
			loginFailedEvent(error);
		}
	}

	internal static void OnRequestFailed(string error) {
		if (requestDidFailEvent != null) {
			requestDidFailEvent(error);
		}
	}
}

public class TwitterAndroid {
	public static void init(string consumerKey, string consumerSecret, string callbackUrlScheme) {
		Debug.Log("[TwitterAndroid] init");
	}

	/// <summary>
	/// This is fixed at false, so callers always take the logged-out path, unlike the real plug-in,
	/// which reports whether a Twitter session is saved.
	/// </summary>
	public static bool isLoggedIn() {
		return false;
	}

	public static void showLoginDialog(bool useExternalBrowser) {
		Debug.Log("[TwitterAndroid] showLoginDialog: not signed in");
		TwitterManager.OnLoginFailed("not signed in");
	}

	public static void postStatusUpdate(string status, byte[] image) {
		Debug.Log("[TwitterAndroid] postStatusUpdate " + status + ": not signed in");
		TwitterManager.OnRequestFailed("not signed in");
	}

	public static void performRequest(string methodType, string path, Dictionary<string, string> parameters) {
		Debug.Log("[TwitterAndroid] performRequest " + methodType + " " + path + ": not signed in");
		TwitterManager.OnRequestFailed("not signed in");
	}
}
