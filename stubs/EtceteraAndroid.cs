// Stand-in for the Etcetera Android plug-in (text prompt, local notifications): called members only.
// A prompt is logged and stays open until the host answers it with AnswerPrompt(text) or CancelPrompt();
// notifications are logged and never shown.
using System;
using UnityEngine;

public class EtceteraAndroidManager {
	public static event Action<string> promptFinishedWithTextEvent;
	public static event Action promptCancelledEvent;

	internal static void OnPromptFinished(string text) {
		if (promptFinishedWithTextEvent != null) {
			promptFinishedWithTextEvent(text);
		}
	}

	internal static void OnPromptCancelled() {
		if (promptCancelledEvent != null) {
			promptCancelledEvent();
		}
	}
}

public class EtceteraAndroid {
	private static int _lastNotificationId = 0;

	// True while a prompt shown by showAlertPrompt waits for an answer.
	public static bool isPromptOpen { get; private set; }

	public static void showAlertPrompt(string title, string message, string promptHint, string promptText, string positiveButton, string negativeButton) {
		isPromptOpen = true;
		Debug.Log("[EtceteraAndroid] prompt " + title + ": " + message + " (" + promptHint + ") [" + positiveButton + "] [" + negativeButton + "]");
	}

	// Answers the open prompt with the positive button and the entered text; false when none is open.
	public static bool AnswerPrompt(string text) {
		if (!isPromptOpen) {
			return false;
		}
		isPromptOpen = false;
		Debug.Log("[EtceteraAndroid] prompt answered: " + text);
		EtceteraAndroidManager.OnPromptFinished(text);
		return true;
	}

	// Answers the open prompt with the negative button; false when none is open.
	public static bool CancelPrompt() {
		if (!isPromptOpen) {
			return false;
		}
		isPromptOpen = false;
		Debug.Log("[EtceteraAndroid] prompt cancelled");
		EtceteraAndroidManager.OnPromptCancelled();
		return true;
	}

	public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData) {
		_lastNotificationId++;
		Debug.Log("[EtceteraAndroid] scheduleNotification " + _lastNotificationId + " in " + secondsFromNow + " s: " + title + " / " + subtitle);
		return _lastNotificationId;
	}

	public static void cancelNotification(int notificationId) {
		Debug.Log("[EtceteraAndroid] cancelNotification " + notificationId);
	}

	public static void cancelAllNotifications() {
		Debug.Log("[EtceteraAndroid] cancelAllNotifications");
	}
}
