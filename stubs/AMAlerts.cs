// Stand-in for the AMAlerts native alert plug-in: called members only. The alert is logged and stays open
// until the host answers it with AMAlerts.Answer(button).
using System;
using UnityEngine;

public class AMAlerts {
	// Same values as the plug-in's SHOW_ERROR; the game's own copy of that enum (src/PluginEnums.cs)
	// can't be named from this assembly, and callers only log the result.
	public enum SHOW_ERROR {
		OK = 0,
		NO_CALLBACK = 1,
		PREVIOUS_PROCESSING = 2,
		INCORRECT_PARAMETERS = 3
	}

	// The open alert's callback; null when no alert is open.
	public static Action<int> openCallback { get; private set; }
	public static string[] openButtons { get; private set; }

	public static SHOW_ERROR Show(string title, string text, string[] buttons, Action<int> callback) {
		if (callback == null) {
			return SHOW_ERROR.NO_CALLBACK;
		}
		if (openCallback != null) {
			return SHOW_ERROR.PREVIOUS_PROCESSING;
		}
		if (buttons == null || buttons.Length == 0) {
			return SHOW_ERROR.INCORRECT_PARAMETERS;
		}
		openCallback = callback;
		openButtons = buttons;
		Debug.Log("[AMAlerts] " + title + ": " + text);
		for (int i = 0; i < buttons.Length; i++) {
			Debug.Log("[AMAlerts]   button " + i + ": " + buttons[i]);
		}
		return SHOW_ERROR.OK;
	}

	// Answers the open alert as if the player pressed button number `button`; false when none is open
	// or the button is out of range.
	public static bool Answer(int button) {
		if (openCallback == null || button < 0 || button >= openButtons.Length) {
			return false;
		}
		Action<int> callback = openCallback;
		openCallback = null;
		openButtons = null;
		Debug.Log("[AMAlerts] answered " + button);
		callback(button);
		return true;
	}
}
