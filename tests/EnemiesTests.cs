// Shooting and the enemy rules it rests on, played in the level scene the host builds,
// each on a small level of its own.
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests {
	public class EnemiesTests : EngineTest {
		const string Field = "SHELF_POSITIONS\n5 2 7\n5 4 7\n5 6 7\n";
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

		GameLogic _logic;

		/// <summary>The level scene playing this level text (as level number of location 1, the first unless given), past the banner.</summary>
		void Play(string level, int number = 0) {
			// The splash names the statistics file before any level.
			DataManager.Instance.path = Path.Combine(Application.persistentDataPath, "ApplicationStatistics.json");
			GameLogic.SetLevelLocationNumber(number, 0);
			Host.Scenes.Load("02_back_3");
			Object.FindObjectOfType<AllLevels>().location1[number] = new TextAsset(level);
			Frames(2);
			Object.FindObjectOfType<BannerWaiting>().Continue();
			_logic = Object.FindObjectOfType<GameLogic>();
		}

		int Points => (int)typeof(GameLogic).GetField("_levelPoints", Any).GetValue(_logic);

		static T Get<T>(object o, string field) {
			for (var t = o.GetType(); t != null; t = t.BaseType) {
				FieldInfo f = t.GetField(field, Any | BindingFlags.DeclaredOnly);
				if (f != null) return (T)f.GetValue(o);
			}
			throw new System.MissingFieldException(field);
		}

		static void Set(object o, string field, object value) {
			for (var t = o.GetType(); t != null; t = t.BaseType) {
				FieldInfo f = t.GetField(field, Any | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(o, value); return; }
			}
			throw new System.MissingFieldException(field);
		}

		/// <summary>The mouse at a world point, held or not, for one frame.</summary>
		static void Mouse(Vector3 world, bool held) {
			Input.mousePosition = Camera.main.WorldToScreenPoint(world);
			Input.SetMouseButton(0, held);
			Frames(1);
		}

		/// <summary>Touch the plant, drag to the target, let go.</summary>
		static void Shoot(BasePlant plant, Vector3 target) {
			Mouse(plant.transform.position + Vector3.up * 0.3f, true);
			Mouse(target, true);
			Mouse(target, false);
		}

		static Vector3 Centre(BaseEnemy e) { var b = e.GetCollider(); return 0.5f * (Vector3)(b.min + b.max); }

		/// <summary>Runs until the enemy stands still (attacking the bags), at most 30 s.</summary>
		static void UntilStanding(BaseEnemy e) {
			Vector3 last = e.transform.position;
			for (int i = 0; i < 60; i++) {
				Seconds(0.5f);
				if ((e.transform.position - last).sqrMagnitude < 1e-6f) return;
				last = e.transform.position;
			}
			Assert.Fail("the enemy never stood still");
		}

		[Fact]
		public void AimedShotsKillAWalkerAndScore() {
			Play("PLANTS\nSUNFLOWER_AG\n" + Field + "ENEMY_APPEARANCE\nINFANTRY 1\n");
			Set(Prefabs.enemyPrefabs[(int)ENEMY_TYPE.INFANTRY], "_healthMax", 3f);
			BasePlant plant = Object.FindObjectOfType<SunflowerAG>();
			Seconds(1.5f);
			BaseEnemy infantry = Assert.Single(BaseEnemy.all);
			Assert.IsType<Infantry>(infantry);
			UntilStanding(infantry);
			int points = Points;
			// 3 health, shots of 1: the third kills; each paid shot (-15) is refunded on its hit (+15), the kill gives 80.
			for (int shot = 1; shot <= 3; shot++) {
				Assert.Equal(4 - shot, infantry.health);
				Shoot(plant, Centre(infantry));
				Seconds(1);
			}
			Assert.Equal(0, infantry.health);
			Assert.False(infantry.CanCollide());
			Assert.Equal(points + 80, Points);
			Seconds(3);
			Assert.False(infantry);
			Assert.Empty(PlayerLoop.errors);
		}

		[Fact]
		public void AnUpgradedPlantStartsWithAFullClipAndReloadsAfterTheLastRound() {
			// The sunflower's first upgrade, bought in the shop.
			Upgrade.SetValue(UPGRADE_ENTITY.SUNFLOWER, 1);
			Play("PLANTS\nSUNFLOWER_AG\n" + Field + "ENEMY_APPEARANCE\nWAVE 60\nINFANTRY 1\n");
			BasePlant plant = Object.FindObjectOfType<SunflowerAG>();
			Frames(1);
			Assert.NotEqual(Vector3.zero, plant.upgrade[0].localScale);
			Assert.Equal(Vector3.zero, plant.upgrade[1].localScale);
			// Before the first shot the ammo bar shows the full clip.
			Assert.Equal(plant.param.ammoCount, plant.ammoInfo.GetComponentsInChildren<Renderer>().Count(r => r.sharedMaterial == plant.ammoInfo.bulletMaterials[1]));
			Vector3 sky = new Vector3(3, 2, 0);
			int points = Points;
			for (int i = 0; i < plant.param.ammoCount; i++) { Shoot(plant, sky); Seconds(0.8f); }
			Assert.Equal(points - 15 * plant.param.ammoCount, Points);
			Assert.InRange(plant.phase, PLANT_PHASE.RELOAD_START, PLANT_PHASE.RELOAD_END);
			Assert.True(plant.ammoInfo.reload.gameObject.activeSelf);
			float fill = plant.ammoInfo.reload.fill;
			// A touch during the reload only shows the bubble.
			Shoot(plant, sky);
			Assert.NotNull(Object.FindObjectOfType<BubleText>());
			Seconds(0.3f);
			Assert.Equal(points - 15 * plant.param.ammoCount, Points);
			Assert.True(plant.ammoInfo.reload.fill < fill);
			Seconds(2);
			Assert.Equal(PLANT_PHASE.IDLE, plant.phase);
			Assert.False(plant.ammoInfo.reload.gameObject.activeSelf);
			Shoot(plant, sky);
			Seconds(0.8f);
			Assert.Equal(points - 15 * (plant.param.ammoCount + 1), Points);
		}

		[Fact]
		public void ThePumpkinStompsTheWalkerAtItsPile() {
			// Only the bottom shelf leads in, so the walker goes to the bottom pile, beside the pumpkin.
			Play("PLANTS\nTOMATO SUNFLOWER_AG PUMPKIN\nSHELF_POSITIONS\n5 6 7\nENEMY_APPEARANCE\nINFANTRY 1\n");
			Set(Prefabs.enemyPrefabs[(int)ENEMY_TYPE.INFANTRY], "_healthMax", 3f);
			BasePlant pumpkin = Object.FindObjectOfType<Pumpkin>();
			Seconds(1.5f);
			BaseEnemy infantry = Assert.Single(BaseEnemy.all);
			UntilStanding(infantry);
			for (int stomp = 1; stomp <= 3; stomp++) {
				Shoot(pumpkin, pumpkin.transform.position + Vector3.right);
				Seconds(1);
				Assert.Equal(3 - stomp, infantry.health);
			}
			Assert.False(infantry.CanCollide());
		}

		[Fact]
		public void TheEarthquakeDropsARockOnEachWalkerThatSplashesTheOther() {
			// Two heavies walk the one shelf to the same pile and stand there together.
			Play("PLANTS\nSUNFLOWER_AG\nSHELF_POSITIONS\n5 6 7\nENEMY_APPEARANCE\nHEAVY_INFANTRY 1\nHEAVY_INFANTRY 0.5\n");
			Set(Prefabs.enemyPrefabs[(int)ENEMY_TYPE.HEAVY_INFANTRY], "_healthMax", 20f);
			Seconds(2);
			BaseEnemy[] heavies = BaseEnemy.all.ToArray();
			Assert.Equal(2, heavies.Length);
			foreach (BaseEnemy heavy in heavies) UntilStanding(heavy);

			GameMenu menu = Object.FindObjectOfType<GameMenu>();
			Assert.False(menu.earthQuakeButton.gameObject.activeSelf);
			GameLogic.TakeBonus(BONUS_TYPE.EARTHQUAKE);
			Assert.True(menu.earthQuakeButton.gameObject.activeSelf);
			menu.earthQuakeButton.onClick.Invoke();
			Assert.False(Bonuses.canShake);
			Assert.False(menu.earthQuakeButton.gameObject.activeSelf);
			Assert.Equal(2, Object.FindObjectsOfType<RockAmmo>().Length);
			Seconds(1);
			// Each took its own rock (5) and the other's splash (5).
			Assert.All(heavies, heavy => Assert.Equal(10, heavy.health));
			Assert.Empty(Object.FindObjectsOfType<RockAmmo>());
		}

		[Fact]
		public void AFrozenWalkerStandsThenWalksOn() {
			Play("PLANTS\nSUNFLOWER_AG\n" + Field + "ENEMY_APPEARANCE\nINFANTRY 1\n");
			Seconds(3);
			BaseEnemy infantry = Assert.Single(BaseEnemy.all);
			GameLogic.TakeBonus(BONUS_TYPE.FROZE);
			// A freeze that comes during a jump waits for the landing.
			Seconds(1.5f);
			Vector3 frozen = infantry.transform.position;
			Seconds(2);
			Assert.Equal(frozen, infantry.transform.position);
			Seconds(BaseEnemy.FREEZE_TIME);
			Assert.True(infantry.transform.position.x < frozen.x - 0.2f);
		}

		[Fact]
		public void GravediggersThrowPlatesThatStayUntilShotAndDoNotHoldUpTheEnd() {
			Play("PLANTS\nSUNFLOWER_AG\n" + Field + "ENEMY_APPEARANCE\nGRAVEDIGGER 1\nGRAVEDIGGER 25\nINFANTRY 1\n");
			BasePlant plant = Object.FindObjectOfType<SunflowerAG>();
			// Each throws one plate as it comes into the field; a plate in flight cannot be hit yet.
			for (int i = 0; i < 20 && (PlateEnemy.GetCount() < 2 || !PlateEnemy.all.All(p => p.CanCollide())); i++) Seconds(0.5f);
			Assert.Equal(2, PlateEnemy.GetCount());
			Assert.All(PlateEnemy.all, p => Assert.Contains(p, BaseEnemy.all));
			foreach (Gravedigger g in Object.FindObjectsOfType<Gravedigger>()) g.ApplyDamage(10);
			Seconds(3);
			Vector3 stay = PlateEnemy.all[1].transform.position;
			int points = Points;
			PlateEnemy plate = PlateEnemy.all[0];
			Shoot(plant, Centre(plate));
			Seconds(2);
			Assert.False(plate);
			Assert.Equal(points + 50, Points);
			// The last walker killed wins the level though a plate still stands.
			for (int i = 0; i < 60 && !Object.FindObjectOfType<Infantry>(); i++) Seconds(0.5f);
			Object.FindObjectOfType<Infantry>().ApplyDamage(10);
			Seconds(3);
			Assert.True(GameLogic.isEnd);
			Assert.False(GameLogic.isLose);
			Assert.Equal(stay, Assert.Single(PlateEnemy.all).transform.position);
		}

		[Fact]
		public void AKamikazeAtTheBagsBlowsUpAndCostsABagAndItsHintShows() {
			// Level 12 of location 1 teaches the kamikaze (hint 5); its wick here outlasts the walk.
			Play("PLANTS\nSUNFLOWER_AG\n" + Field + "KAMIKAZE_PARAMETER\n0.7 60 60\nENEMY_APPEARANCE\nKAMIKAZE 1\n", 11);
			// The top bag of each pile has one hit left.
			for (int i = 0; i < 2 * (Fertilizer.BAG_HEALTH - 1); i++) Fertilizer.MakeDamage(i % 2);
			Seconds(1.5f);
			Kamikaze kamikaze = Assert.Single(Object.FindObjectsOfType<Kamikaze>());
			Assert.True(Object.FindObjectOfType<GameMenu>().hints[5].activeSelf);
			for (int i = 0; i < 60 && kamikaze; i++) Seconds(0.5f);
			Assert.False(kamikaze);
			Assert.Equal(Fertilizer.PILE_COUNT * Fertilizer.BAGS_IN_PILE - 1, Fertilizer.GetCount());
		}

		[Fact]
		public void AFrogEatsTwoWalkersThenJumpsAway() {
			Play("PLANTS\nSUNFLOWER_AG\n" + Field + "FROG\n1 1 1\nENEMY_APPEARANCE\n" + string.Concat(Enumerable.Repeat("INFANTRY 1\n", 40)));
			Fertilizer.SetUntouchable(100);
			Frog frog = null;
			for (int i = 0; i < 20 && !frog; i++) { Seconds(0.5f); frog = Object.FindObjectOfType<Frog>(); }
			int points = Points;
			for (int i = 0; i < 60 && frog; i++) Seconds(0.5f);
			Assert.False(frog);
			// Nothing else kills: the frog's meals are 80 points each.
			Assert.Equal(points + 2 * 80, Points);
		}

		[Fact]
		public void TheCaptainShowsDamageStagesThenDiesAndTheLevelIsWonAndTheDysonWalksToTheBags() {
			Play("PLANTS\nSUNFLOWER_AG\n" + Field + "BOSS_TYPE\nDEFAULT\nENEMY_LOOP_APPEARANCE\nINFANTRY 100\n");
			Captain captain = Object.FindObjectOfType<Captain>();
			Assert.Equal(CONST.BOSS_HEALTH(BOSS_TYPE.DEFAULT), captain.healthMax);
			Vector2[] uvs = { new Vector2(0.5f, 0), new Vector2(0, 0.5f), new Vector2(0.5f, 0.5f) };
			float step = 0.26f * captain.healthMax;
			for (int stage = 0; stage < 3; stage++) {
				// An enemy of the boss's side reaching the back hurts it, like a shot.
				Enemies.ApplyDamageBoss(step);
				Assert.Equal(1 - (stage + 1) * 0.26f, Enemies.bossHealthPercent, 3);
				Assert.Equal(uvs[stage], captain.smr.sharedMesh.uv[0]);
				Seconds(1);
			}
			int points = Points;
			Enemies.ApplyDamageBoss(step);
			Assert.Equal(0, captain.health);
			Assert.Equal(points + 4000, Points);
			Assert.False(GameLogic.isEnd);
			Seconds(1);
			Assert.True(GameLogic.isEnd);
			Assert.False(GameLogic.isLose);

			// The Dyson (health 20, 2 cells a second) comes on after the script and walks to the
			// bags; it is no DefaultBoss, so the back's hits miss it. At the bags the level is lost
			// with no extra life offered.
			Play("PLANTS\nSUNFLOWER_AG\n" + Field + "BOSS_TYPE\nDYSON 20 2\nENEMY_APPEARANCE\nWAVE 1\n");
			Seconds(1.5f);
			Dyson dyson = Assert.Single(Object.FindObjectsOfType<Dyson>());
			Assert.Equal(20, dyson.healthMax);
			float x = dyson.transform.position.x;
			Enemies.ApplyDamageBoss(step);
			Seconds(1);
			Assert.Equal(x - 2 * CONST.CELL_SIZE.x, dyson.transform.position.x, 2);
			Assert.Equal(20, dyson.health);
			for (int i = 0; i < 20 && !GameLogic.isEnd; i++) Seconds(0.5f);
			Assert.True(GameLogic.isLose);
			Assert.Equal(Fertilizer.PILE_COUNT * Fertilizer.BAGS_IN_PILE, Fertilizer.GetCount());
		}

		[Fact]
		public void TappingThePyrotechnistsWickBlowsItUp() {
			Play("PLANTS\nSUNFLOWER_AG\n" + Field + "ENEMY_APPEARANCE\nPYROTECHNIST 1\n");
			Seconds(3);
			Pyrotechnist pyro = Object.FindObjectOfType<Pyrotechnist>();
			Assert.True(pyro.WickEnabled());
			int points = Points;
			Vector3 wick = pyro.GetComponentInChildren<PyrotechnistWick>().transform.position;
			Mouse(wick, true);
			Mouse(wick, false);
			Assert.Equal(0, pyro.health);
			Assert.False(pyro.WickEnabled());
			Assert.Equal(points + 50 + 268, Points);
		}

		[Fact]
		public void ShotParachuteBoxesAddTheirBoxPointsAndReachingTheTargetWins() {
			Play("PLANTS\nSUNFLOWER_AG\n" + Field + "BOX_POINTS\n550\nENEMY_APPEARANCE\nBOX_PEPPER 4\nBOX_CUCUMBER 1\n");
			BasePlant plant = Object.FindObjectOfType<SunflowerAG>();
			float[] after = { CONST.PARASHUTE_BOX_POINTS[0], CONST.PARASHUTE_BOX_POINTS[0] + CONST.PARASHUTE_BOX_POINTS[1] };
			for (int n = 0; n < 2; n++) {
				for (int i = 0; i < 20 && !Object.FindObjectOfType<ParachuteBox>(); i++) Seconds(0.5f);
				Seconds(0.5f);
				ParachuteBox box = Assert.Single(Object.FindObjectsOfType<ParachuteBox>());
				Assert.Equal(n, box.index);
				Assert.NotNull(box.GetComponent<Parachute>());
				// Aimed below the falling box, where it will be when the seed arrives.
				for (int shot = 0; shot < 4 && box; shot++) {
					Vector3 at = Centre(box);
					Frames(1);
					Vector3 fall = (Centre(box) - at) / PlayerLoop.FrameTime;
					Shoot(plant, Centre(box) + fall * (0.3f + (at.x - plant.transform.position.x) / 8f));
					Seconds(1);
				}
				Assert.False(box);
				Assert.Equal(after[n], GameLogic.currentBoxPoints);
				Assert.Equal(n == 1, GameLogic.isEnd);
			}
			Assert.False(GameLogic.isLose);
		}

		[Fact]
		public void KillingCarrotsSpendsTheBudgetAndLosesTheLevel() {
			Play("PLANTS\nSUNFLOWER_AG\n" + Field + "CARROT_PARAMETER\n2\nENEMY_APPEARANCE\nCARROT 1\nCARROT 1\nCARROT 1\n");
			Seconds(3);
			Carrot[] carrots = Object.FindObjectsOfType<Carrot>();
			Assert.Equal(3, carrots.Length);
			int points = Points;
			carrots[0].ApplyDamage(10);
			Assert.Equal(points - 100, Points);
			Assert.False(GameLogic.isEnd);
			carrots[1].ApplyDamage(10);
			Assert.True(GameLogic.isLose);
		}

		[Fact]
		public void TheBombersBoxWalksToThePlantsAndGivesAGadget() {
			Play("PLANTS\nTOMATO SUNFLOWER_AG PUMPKIN\n" + Field + "ENEMY_APPEARANCE\nCARROT_BOMBER_GADGET 1\nINFANTRY 100\n");
			PlantControl plants = Object.FindObjectOfType<PlantControl>();
			Seconds(6);
			CarrotBox box = Assert.Single(CarrotBox.all);
			for (int i = 0; i < 120 && box; i++) Seconds(0.5f);
			Assert.False(box);
			Assert.Equal(1, plants.plants.Sum(p => p.GetGadgetLevel()));
			Assert.Single(CarrotBox.takenBox);
		}

		[Fact]
		public void TheRedBaronDropsParatroopersThatLandAndWalk() {
			Play("PLANTS\nSUNFLOWER_AG\n" + Field + "DESCENT_PARAMETER\n1 2\nENEMY_APPEARANCE\nRED_BARON 1\n");
			Seconds(1.5f);
			Assert.Single(Object.FindObjectsOfType<RedBaron>());
			Seconds(12);
			Infantry[] troopers = Object.FindObjectsOfType<Infantry>();
			Assert.Equal(2, troopers.Length);
			Assert.All(troopers, t => Assert.False(t.IsDescent()));
			Vector3 x = troopers[0].transform.position;
			Seconds(2);
			Assert.NotEqual(x, troopers[0].transform.position);
		}
	}
}
