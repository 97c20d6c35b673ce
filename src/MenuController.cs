/*
 * Collects the BaseMenu children of this object into a static list, hides them all and activates
 * the first one or the one chosen by startMenuIndex. It then serves static lookups by index or by
 * type and plays the click sound.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuController : MonoBehaviour {
	public static int startMenuIndex = -1;

	private static List<BaseMenu> _list;
	private static AudioSource _audioSource;
	
	public void Awake () {
		_list = new List<BaseMenu>();
		foreach (Transform child in transform) {
			var menu = child.GetComponent<BaseMenu>();
			if (menu != null) {
				menu.SetActive(false);
				_list.Add(menu);
			}
		}

		if (startMenuIndex < 0) {
			_list[0].SetActive(true);
		}
		else {
			_list[startMenuIndex].SetActive(true);
			// startMenuIndex applies to a single load and resets to -1 after it is used.
			startMenuIndex = -1;
		}
		Application.targetFrameRate = 60;
		_audioSource = GetComponent<AudioSource>();
	}

	public void OnDestroy() {
		if (_audioSource == GetComponent<AudioSource>()) {
			_audioSource = null;
		}
	}

	public static void Click() {
		if (_audioSource != null) {
			_audioSource.Play();
		}
	}

	public static T GetMenu<T>(int index) where T : BaseMenu {
		return (T)_list[index];
	}

	public static T GetMenu<T>() where T : BaseMenu {
		foreach (var menu in _list) {
			if (menu is T) {
				return (T)menu;
			}
		}
		return null;
	}

}
