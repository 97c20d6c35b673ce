// The host's `show`: the active menus with the text of their labels, and the player's state.
using System;
using System.Collections.Generic;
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
			foreach (string member in new[] { "Upgrade.GetCoins", "Upgrade.GetLifes", "Upgrade.GetMedals" }) Value(member);
			foreach (LogoLoader logo in UnityEngine.Object.FindObjectsOfType<LogoLoader>())
				Console.WriteLine("splash: logo " + logo.GetComponent<Renderer>().material.mainTexture?.name + ", alpha " + logo.GetComponent<Renderer>().material.color.a.ToString("F2"));
		}

		/// <summary>Prints a static value of the game's if that member exists.</summary>
		static void Value(string member) {
			int dot = member.LastIndexOf('.');
			Type type = Program.FindType(member.Substring(0, dot));
			MethodInfo m = type?.GetMethod(member.Substring(dot + 1), BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null);
			if (m != null) Console.WriteLine(member.Substring(dot + 1).Replace("Get", "").ToLower() + ": " + m.Invoke(null, null));
		}
	}
}
