// The host's `show`: the active menus with the text of their labels, and the player's state.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host {
	public static class Show {
		public static void Print() {
			Console.WriteLine("scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			foreach (BaseMenu menu in UnityEngine.Object.FindObjectsOfType<BaseMenu>()) {
				Console.WriteLine("menu " + menu.name + ":");
				foreach (Text text in menu.GetComponentsInChildren<Text>())
					if (text.GetComponentInParent<BaseMenu>() == menu && text.text.Length > 0) Console.WriteLine("  " + text.name + ": " + text.text.Replace("\n", " | "));
			}
			if (UnityEngine.Object.FindObjectsOfType<BannerWaiting>().Length > 0) Console.WriteLine("banner panel shown (Continue goes on)");
			Console.WriteLine("coins: " + Upgrade.GetCoins() + ", lives: " + Upgrade.GetLifes());
			foreach (GameLogic logic in UnityEngine.Object.FindObjectsOfType<GameLogic>())
				Console.WriteLine("level phase: " + typeof(GameLogic).GetField("_phase", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(logic));
			foreach (LogoLoader logo in UnityEngine.Object.FindObjectsOfType<LogoLoader>())
				Console.WriteLine("splash: logo " + logo.GetComponent<Renderer>().material.mainTexture?.name + ", alpha " + logo.GetComponent<Renderer>().material.color.a.ToString("F2"));
		}
	}
}
