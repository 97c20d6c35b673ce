// Part of the billing stand-ins (GoogleIAB, Amazon IAP): hands a store's answers to its listeners
// on the frame after the request, as a store answers, through one hidden object kept across scenes.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class StoreAnswers : MonoBehaviour {
	private static StoreAnswers _instance;
	private static List<Action> _answers = new List<Action>();

	internal static void Add(Action answer) {
		_answers.Add(answer);
		if (_instance == null) {
			GameObject go = new GameObject("StoreAnswers");
			DontDestroyOnLoad(go);
			_instance = go.AddComponent<StoreAnswers>();
		}
	}

	private void Update() {
		List<Action> answers = new List<Action>(_answers);
		_answers.Clear();
		foreach (Action answer in answers) {
			answer();
		}
	}

	// Answers still waiting when the object goes (the host's reset) are dropped with it.
	private void OnDestroy() {
		_answers.Clear();
	}
}
