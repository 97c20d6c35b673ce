// The host's `show`: the active menus with the text of their labels, and the player's state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host {
	/// <summary>
	/// Private game fields are read by reflection under their exact names (_phase, _levelPoints,
	/// _bullets and others). If one is renamed, GetField returns null and Print throws, and Main
	/// reports that as the command's error.
	/// </summary>
	public static class Show {
		public static void Print() {
			Console.WriteLine("scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			foreach (BaseMenu menu in UnityEngine.Object.FindObjectsOfType<BaseMenu>()) {
				Console.WriteLine("menu " + menu.name + ":");
				if (menu is AchievementsMenu achievements) { Rows(achievements); continue; }
				// A label is printed only under its nearest BaseMenu, so a nested menu's labels
				// are not repeated under its parent. Empty labels are skipped.
				foreach (Text text in menu.GetComponentsInChildren<Text>())
					if (text.GetComponentInParent<BaseMenu>() == menu && text.text.Length > 0) Console.WriteLine("  " + text.name + ": " + text.text.Replace("\n", " | "));
			}
			foreach (LevelSelectMenu map in UnityEngine.Object.FindObjectsOfType<LevelSelectMenu>()) {
				string levels = "";
				for (int i = 0; i < map.buttons.Length; i++) {
					// A button with a negative starCount gets no number. Otherwise the level gets
					// its number and stars, as in " 1:*** 2:*".
					if (map.buttons[i].starCount >= 0) levels += " " + (i + 1) + ":" + new string('*', map.buttons[i].starCount);
					// The avatar and boss markers are matched to a button by equal anchorMax. A
					// mark on a button with no number trails the previous entry.
					if (map.buttons[i].GetComponent<RectTransform>().anchorMax == map.myAvatar.GetComponent<RectTransform>().anchorMax) levels += "(avatar)";
					// The boss markers in LevelSelectMenu's order: Boss0 captain, 1 Dracula, 2 Zombopoleon, 3 Dyson, 4 king.
					foreach (RectTransform boss in map.bossAvatars) if (boss.gameObject.activeSelf && boss.anchorMax == map.buttons[i].GetComponent<RectTransform>().anchorMax) levels += "(" + boss.name + " on " + (i + 1) + ")";
				}
				Console.WriteLine("map levels (number:stars):" + levels);
			}
			if (UnityEngine.Object.FindObjectsOfType<BannerWaiting>().Length > 0) Console.WriteLine("banner panel shown (Continue goes on)");
			Console.WriteLine("coins: " + Upgrade.GetCoins() + ", lives: " + Upgrade.GetLifes());
			foreach (GameLogic logic in UnityEngine.Object.FindObjectsOfType<GameLogic>()) {
				// The hits left list one health value per bag index, from 0 to
				// PILE_COUNT*BAGS_IN_PILE-1, separated by spaces.
				Console.WriteLine("level phase: " + typeof(GameLogic).GetField("_phase", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(logic)
					+ ", points " + typeof(GameLogic).GetField("_levelPoints", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(logic) + ", bags " + Fertilizer.GetCount() + " (hits left " + string.Join(" ", Enumerable.Range(0, Fertilizer.PILE_COUNT * Fertilizer.BAGS_IN_PILE).Select(Fertilizer.GetHealth)) + ")"
					+ ", picked coins " + typeof(GameLogic).GetField("_coinsCoins", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(logic));
				foreach (BasePlant plant in logic.plants.plants)
					if (plant) Console.WriteLine("  plant " + plant.name + " at " + Pos(plant.transform.position) + ", " + plant.phase + ", upgrade " + typeof(BasePlant).GetField("_upgradeValue", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(plant) + Ammo(plant.ammoInfo));
				foreach (BaseEnemy enemy in BaseEnemy.all)
					if (enemy) Console.WriteLine("  enemy " + enemy.GetType().Name + " at " + Pos(enemy.transform.position) + ", health " + enemy.health.ToString("0.#") + Effects(enemy));
			}
			foreach (LogoLoader logo in UnityEngine.Object.FindObjectsOfType<LogoLoader>())
				Console.WriteLine("splash: logo " + logo.GetComponent<Renderer>().material.mainTexture?.name + ", alpha " + logo.GetComponent<Renderer>().material.color.a.ToString("F2"));
		}

		/// <summary>The achievements screen's rows: icon, progress and the post buttons shown.</summary>
		static void Rows(AchievementsMenu achievements) {
			foreach (AchievementsMenu.Row row in achievements.rows)
				Console.WriteLine("  " + row.progress.transform.parent.name + ", icon " + row.icon.texture.name + ": " + row.progress.text + (row.facebookButton.activeSelf ? ", post to Facebook" : "") + (row.twitterButton.activeSelf ? ", post to Twitter" : ""));
		}

		/// <summary>A plant's ammo bar: full bullets of those shown, and the reload circle's fill while it shows.</summary>
		static string Ammo(AmmoInfo info) {
			if (info == null) return "";
			int shown = 0, full = 0;
			// A shown bullet counts as full when it uses bulletMaterials[1]. Five shown with three
			// of those give ", ammo 3/5", and none shown gives nothing.
			foreach (GameObject bullet in (List<GameObject>)typeof(AmmoInfo).GetField("_bullets", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(info))
				if (bullet.activeSelf) { shown++; if (bullet.GetComponent<Renderer>().sharedMaterial == info.bulletMaterials[1]) full++; }
			return (shown > 0 ? ", ammo " + full + "/" + shown : "") + (info.reload.gameObject.activeSelf ? ", reload " + info.reload.fill.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) : "");
		}

		/// <summary>The freeze, slowdown and poison an enemy is under.</summary>
		static string Effects(BaseEnemy enemy) {
			string result = "";
			foreach (string effect in new[] { "freeze", "slowdown", "poison" })
				if ((float)typeof(BaseEnemy).GetField("_" + effect + "Time", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(enemy) > 0) result += ", " + effect;
			return result;
		}

		/// <summary>
		/// Two decimals, invariant culture: (1.5, -2) prints "1.50 -2.00".
		/// </summary>
		static string Pos(Vector3 p) => p.x.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " " + p.y.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
	}
}
