using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using Object = UnityEngine.Object;

namespace Tests {
	public class EnemiesTests : EngineTest {
		readonly ITestOutputHelper _out;
		public EnemiesTests(ITestOutputHelper o) { _out = o; }

		const string Field = "SHELF_POSITIONS\n5 2 7\n5 4 7\n5 6 7\n";

		static GameLogic Play(string level) {
			DataManager.Instance.path = Path.Combine(Application.persistentDataPath, "ApplicationStatistics.json");
			GameLogic.SetLevelLocationNumber(0, 0);
			Host.Scenes.Load("02_back_3");
			Object.FindObjectOfType<AllLevels>().location1[0] = new TextAsset(level);
			Frames(2);
			Object.FindObjectOfType<BannerWaiting>().Continue();
			return Object.FindObjectOfType<GameLogic>();
		}

		[Fact]
		public void Diag() {
			Play("PLANTS\nSUNFLOWER_AG\n" + Field + "ENEMY_APPEARANCE\nINFANTRY 1\n");
			for (int i = 0; i < 40; i++) {
				Seconds(0.5f);
				foreach (var e in BaseEnemy.all) _out.WriteLine(i * 0.5f + " " + e.name + " " + e.transform.position + " h" + e.health);
			}
			foreach (var ex in PlayerLoop.errors) _out.WriteLine(ex.ToString());
		}
	}
}
