/*
 * Fills the Text component on the same object with the localized string for textId when the object
 * wakes; the NO id leaves the text as it is.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LocalizedUIText : MonoBehaviour {

	[CallMethodInEditor, EnumAlphabeticalSorted(ShowDelimitter = false, Type = typeof(TEXT_ID))]
	public TEXT_ID textId = TEXT_ID.NO;
	
	public void Awake() {
		SetText(this);
	}

	public static void SetText(LocalizedUIText localizedUIText) {
		var textComponent = localizedUIText.GetComponent<Text>();
		if (textComponent != null && localizedUIText.textId != TEXT_ID.NO) {
			textComponent.text = LocalizedTexts.GetValue(localizedUIText.textId);
		}
	}
}
