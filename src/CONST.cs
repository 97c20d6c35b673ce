using UnityEngine;

/// <summary>
/// Game-wide constants and balance tables. Levels are numbered location * 30 + level, so the
/// per-level tables hold 120 entries (four locations of 30 levels). CELL_SIZE, CELL_RADIUS,
/// CHARACTER_SIZE_MULTIPLIER and MAX_ANGLE are recomputed from the screen in BaseMenu.Init; the
/// values here are the ones for a 16:9 screen.
/// </summary>
public static class CONST {
	public const int LOCATION_COUNT = 4;
	public const int LEVELS_IN_LOCATION = 30;

	// Grid ----------------------------------------------------------------------------------

	/// <summary>
	/// The field is 12 columns by 8 rows of cells.
	/// </summary>
	public const int GRID_COLUMNS = 12;
	public const int GRID_ROWS = 8;

	/// <summary>
	/// Width and height of one cell in world units.
	/// </summary>
	public static Vector2 CELL_SIZE = new Vector2(0.95f, 0.8f);

	/// <summary>
	/// Mean of the cell width and height.
	/// </summary>
	public static float CELL_RADIUS = 0.875f;

	/// <summary>
	/// Scale of plants and enemies; 1 until BaseMenu.Init sets it from CELL_RADIUS.
	/// </summary>
	public static float CHARACTER_SIZE_MULTIPLIER = 1f;

	/// <summary>
	/// Largest aim angle in degrees.
	/// </summary>
	public static float MAX_ANGLE = 80f;

	/// <summary>
	/// World gravity; negative y, so jumps arc upward and falls go down.
	/// </summary>
	public static Vector3 GRAVITY = new Vector3(0f, -9.8f, 0f);

	/// <summary>
	/// Enemy speed multipliers indexed by MelriRo_Progress.complexity + 2 (complexity -2 to 2).
	/// </summary>
	public static readonly float[] JUMP_SPEED_MUL = { 0.8f, 0.9f, 1f, 1.1f, 1.2f };
	public static readonly float[] FLY_SPEED_MUL = { 0.8f, 0.9f, 1f, 1.1f, 1.2f };

	// Level flow ----------------------------------------------------------------------------

	/// <summary>
	/// Seconds a round may last before it costs a life.
	/// </summary>
	public const float FREE_ROUND_TIME = 10f;

	/// <summary>
	/// Seconds between the end of a level and its result screen.
	/// </summary>
	public const float END_LEVEL_DELAY = 3f;

	/// <summary>
	/// Seconds into a level before the temporary upgrade is offered.
	/// </summary>
	public const float TEMP_UPGRADE_TIME = 20f;

	/// <summary>
	/// Packed level on which each plant's temporary upgrade is offered, indexed by
	/// UPGRADE_ENTITY (SUNFLOWER to PEPPER): a few levels after the plant becomes available.
	/// </summary>
	public static readonly int[] TEMP_UPGRADE_LEVEL = { 5, 8, 44, 37, 41, 14, 66 };

	/// <summary>
	/// Points for each fertilizer bag restored; the extra life costs points.
	/// </summary>
	public const int FIRST_AID_POINTS = -500;

	/// <summary>
	/// The extra life restores every bag (true) or one (false).
	/// </summary>
	public const bool ADDITIONAL_LIFE_ALL = true;

	/// <summary>
	/// Points for the parachute boxes: pepper, cucumber, tomato, sunflower, peas, corn.
	/// </summary>
	public static readonly int[] PARASHUTE_BOX_POINTS = { 300, 250, 250, 150, 200, 400 };

	/// <summary>
	/// Levels that always play at complexity 0 and are skipped when complexity looks back at the
	/// previous levels: the powerup lessons and the last level of each location.
	/// </summary>
	public static readonly int[] COMPLEXITY_IGNORE_LEVELS = { 12, 16, 23, 29, 59, 89 };

	/// <summary>
	/// Bags lost over the two previous levels, per location, at or below which complexity goes
	/// up.
	/// </summary>
	public static readonly int[] LOCATION_BAGS = { 2, 3, 3, 4 };

	// Bosses --------------------------------------------------------------------------------

	/// <summary>
	/// Packed levels where a boss has to be killed, and where it only has to be driven off,
	/// indexed by BOSS_TYPE (DEFAULT to DRACULA). Plant bosses and SECRET have none.
	/// </summary>
	private static readonly int[][] BOSS_DIE_LEVELS = {
		new int[] { 29 },       // DEFAULT (the captain)
		new int[0],             // TOMATO
		new int[0],             // CORN
		new int[] { 59 },       // ZOMBOPOLEON
		new int[] { 79 },       // DYSON
		new int[] { 89 },       // KING
		new int[0],             // PUMPKIN
		new int[0],             // CUCUMBER
		new int[] { 54 },       // DRACULA
	};

	private static readonly int[][] BOSS_RETIRE_LEVELS = {
		new int[] { 1, 9, 19 }, // DEFAULT (the captain)
		new int[0],             // TOMATO
		new int[0],             // CORN
		new int[] { 39, 49 },   // ZOMBOPOLEON
		new int[] { 64, 69 },   // DYSON
		new int[] { 74, 84 },   // KING
		new int[0],             // PUMPKIN
		new int[0],             // CUCUMBER
		new int[] { 34, 44 },   // DRACULA
	};

	/// <summary>
	/// True on the levels where this boss has to be killed. NONE asks about any boss.
	/// </summary>
	public static bool MUST_BOSS_DIE(BOSS_TYPE bossType, int locationNumber, int levelNumber) {
		return IsBossLevel(BOSS_DIE_LEVELS, bossType, locationNumber * LEVELS_IN_LOCATION + levelNumber);
	}

	/// <summary>
	/// True on the levels where this boss only has to be driven off. NONE asks about any boss.
	/// </summary>
	public static bool MUST_BOSS_RETIRE(BOSS_TYPE bossType, int locationNumber, int levelNumber) {
		return IsBossLevel(BOSS_RETIRE_LEVELS, bossType, locationNumber * LEVELS_IN_LOCATION + levelNumber);
	}

	private static bool IsBossLevel(int[][] table, BOSS_TYPE bossType, int levelLocationNumber) {
		for (int i = 0; i < table.Length; i++) {
			if ((bossType == BOSS_TYPE.NONE || (int)bossType == i) && System.Array.IndexOf(table[i], levelLocationNumber) >= 0) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Boss health when the level file gives none.
	/// </summary>
	public static float BOSS_HEALTH(BOSS_TYPE bossType) {
		switch (bossType) {
			case BOSS_TYPE.DEFAULT: return 30f;
			case BOSS_TYPE.TOMATO: return 20f;
			case BOSS_TYPE.CORN: return 25f;
			case BOSS_TYPE.ZOMBOPOLEON: return 45f;
			case BOSS_TYPE.DYSON: return 40f;
			case BOSS_TYPE.KING: return 60f;
			case BOSS_TYPE.PUMPKIN: return 25f;
			case BOSS_TYPE.CUCUMBER: return 25f;
			case BOSS_TYPE.DRACULA: return 50f;
		}
		return 0f;
	}

	// Progress ------------------------------------------------------------------------------

	/// <summary>
	/// Points needed for one, two and three stars, [location, level, star].
	/// </summary>
	public static readonly int[,,] STAR_PRICE = new int[LOCATION_COUNT, LEVELS_IN_LOCATION, 3];

	/// <summary>
	/// Stars needed to open each location.
	/// </summary>
	public static readonly int[] LOCATION_START_PRICE = { 0, 45, 110, 180 };

	/// <summary>
	/// Coins for each achievement, indexed by ACHIEVEMENT.
	/// </summary>
	public static readonly int[] COINS_ACHIEVEMENT = new int[32];

	/// <summary>
	/// Coins for a won level (first win, and any later win) and for each fertilizer bag left,
	/// indexed by the packed level number.
	/// </summary>
	public static readonly int[] COINS_LEVEL = new int[LOCATION_COUNT * LEVELS_IN_LOCATION];
	public static readonly int[] COINS_LEVEL_ANOTHER = new int[LOCATION_COUNT * LEVELS_IN_LOCATION];
	public static readonly int[] COINS_FERTILIZER = new int[LOCATION_COUNT * LEVELS_IN_LOCATION];
	public static readonly int[] COINS_FERTILIZER_ANOTHER = new int[LOCATION_COUNT * LEVELS_IN_LOCATION];

	/// <summary>
	/// Lives refill up to this count.
	/// </summary>
	public const int MAX_LIFE_COUNT = 5;

	/// <summary>
	/// Days after leaving the game at which a reminder is scheduled.
	/// </summary>
	public static readonly int[] NOTIFICATION_PERIOD = { 1, 3, 7 };

	// Shop ----------------------------------------------------------------------------------

	/// <summary>
	/// Coin prices of plant upgrades, [level * 8 + UPGRADE_ENTITY]: row 0 buys level 1, row 1
	/// level 2; row 2 (a plant already at level 2) is out of reach. Column 7 holds the manure
	/// (all plants to level 2, row 0) and the pistol (more damage, row 1).
	/// </summary>
	public static readonly int[] PRICE_PLANT = {
		// SUNFLOWER, TOMATO, CORN, PEAS, CUCUMBER, PUMPKIN, PEPPER, manure / pistol
		150, 300, 900, 600, 700, 400, 1200, 6000,
		400, 700, 1800, 1300, 1500, 900, 2500, 3000,
		999999, 999999, 999999, 999999, 999999, 999999, 999999, 999999,
	};

	/// <summary>
	/// Coin prices of the powerups in SHOP_ITEM order from FIRS_AID (0 to 6: first aid, x3,
	/// untouchable, x3, annihilation, x3, pack); 7 is not sold; 8 opens the next location.
	/// </summary>
	public static readonly int[] PRICE_SPEC = { 200, 500, 300, 750, 400, 1000, 1500, 1000, 5000 };

	/// <summary>
	/// Powerups each purchase adds, [powerup * 7 + shop slot]: powerup 0 first aid, 1
	/// untouchable, 2 annihilation; the pack (slot 6) adds one of each.
	/// </summary>
	public static readonly int[] POWERUP_ADD_COUNT = {
		1, 3, 0, 0, 0, 0, 1,
		0, 0, 1, 3, 0, 0, 1,
		0, 0, 0, 0, 1, 3, 1,
	};

	/// <summary>
	/// Coins in each coin pack, in MelriRo_ITEM order (COINS_HANDFUL to COINS_MOUNTAIN).
	/// </summary>
	public static readonly int[] PRICE_COINS = { 1000, 2200, 5200, 7000, 20000 };

	/// <summary>
	/// Medals in each medal pack (MelriRo_ITEM.STACK to CRATE).
	/// </summary>
	public static readonly int[] MEDAL_PRICE = { 5, 15, 50 };

	// Gadgets -------------------------------------------------------------------------------
	// Per gadget level 1 to 3 (index level - 1): added damage, added ammo and reload loops saved.

	public static readonly float[] SUNFLOWER_SECRET_ADD_DAMAGE = { 0.25f, 0.5f, 1f };
	public static readonly int[] SUNFLOWER_SECRET_ADD_AMMO = { 1, 2, 3 };
	public static readonly int[] SUNFLOWER_SECRET_SAVING_CHARGE_COUNT = { 1, 1, 1 };

	public static readonly float[] TOMATO_SECRET_ADD_DAMAGE = { 0.5f, 1f, 1.5f };
	public static readonly int[] TOMATO_SECRET_ADD_AMMO = { 1, 1, 2 };
	public static readonly int[] TOMATO_SECRET_SAVING_CHARGE_COUNT = { 1, 1, 1 };

	public static readonly float[] CORN_SECRET_ADD_DAMAGE = { 1f, 1.5f, 2f };
	public static readonly int[] CORN_SECRET_ADD_AMMO = { 1, 1, 1 };
	public static readonly int[] CORN_SECRET_SAVING_CHARGE_COUNT = { 1, 1, 2 };

	public static readonly float[] PEAS_SECRET_ADD_DAMAGE = { 0.25f, 0.5f, 0.75f };
	public static readonly int[] PEAS_SECRET_ADD_AMMO = { 2, 3, 4 };
	public static readonly int[] PEAS_SECRET_SAVING_CHARGE_COUNT = { 1, 1, 1 };

	public static readonly float[] CUCUMBER_SECRET_ADD_DAMAGE = { 0.5f, 1f, 1.5f };
	public static readonly int[] CUCUMBER_SECRET_ADD_AMMO = { 1, 1, 2 };
	public static readonly int[] CUCUMBER_SECRET_SAVING_CHARGE_COUNT = { 1, 1, 1 };

	public static readonly float[] PUMPKIN_SECRET_ADD_DAMAGE = { 1f, 1.5f, 2f };
	public static readonly int[] PUMPKIN_SECRET_SAVING_CHARGE_COUNT = { 1, 1, 2 };

	public static readonly float[] PEPPER_SECRET_ADD_DAMAGE = { 0.5f, 1f, 1.5f };
	public static readonly int[] PEPPER_SECRET_ADD_AMMO = { 1, 1, 2 };
	public static readonly int[] PEPPER_SECRET_SAVING_CHARGE_COUNT = { 1, 1, 1 };

	/// <summary>
	/// Fills the per-level tables: rewards and star thresholds grow along the map.
	/// </summary>
	static CONST() {
		for (int i = 0; i < LOCATION_COUNT * LEVELS_IN_LOCATION; i++) {
			int location = i / LEVELS_IN_LOCATION;
			int level = i % LEVELS_IN_LOCATION;
			COINS_LEVEL[i] = 40 + 20 * location + 2 * level;
			COINS_LEVEL_ANOTHER[i] = COINS_LEVEL[i] / 4;
			COINS_FERTILIZER[i] = 5 + 2 * location;
			COINS_FERTILIZER_ANOTHER[i] = 2;
			// Any win earns the first star; the others need a good score.
			STAR_PRICE[location, level, 0] = 1;
			STAR_PRICE[location, level, 1] = 21000 + 1000 * location + 50 * level;
			STAR_PRICE[location, level, 2] = 25000 + 1500 * location + 100 * level;
		}
		for (int i = 0; i < COINS_ACHIEVEMENT.Length; i++) {
			// Boss wins (CAPTAIN to DRACULA) are worth more than the others.
			COINS_ACHIEVEMENT[i] = i <= (int)ACHIEVEMENT.DRACULA ? 200 : 100;
		}
	}
}
