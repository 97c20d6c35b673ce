/// <summary>
/// Values from INFANTRY to AERO_CUCUMBERS index Prefabs.enemyPrefabs, so that list needs
/// AERO_CUCUMBERS + 1 (25) entries. The other aero kinds share the AERO_CUCUMBERS prefab (their
/// offset from it becomes AeroEnemy._id), both bomber kinds share the CARROT_BOMBER prefab, and
/// WAVE spawns nothing. New kinds with their own prefab go before AERO_CUCUMBERS only if the
/// prefab list moves with them.
/// </summary>
public enum ENEMY_TYPE {
	UNKNOWN = -1,
	INFANTRY = 0,
	HEAVY_INFANTRY = 1,
	KAMIKAZE = 2,
	PILOT = 3,
	GRAVEDIGGER = 4,
	RED_BARON = 5,
	INTELLIGENT = 6,
	ELUSIVE = 7,
	STURDY_FELLOW = 8,
	PYROTECHNIST = 9,
	SENIOR_GRAVEDIGGER = 10,
	JACKSON = 11,
	GORILLA = 12,
	GORILLA_BIG = 13,
	BOX_PEPPER = 14,
	BOX_CUCUMBER = 15,
	BOX_TOMATO = 16,
	BOX_SUNFLOWER = 17,
	BOX_PEAS = 18,
	BOX_CORN = 19,
	CARROT = 20,
	PILOT_GOOD = 21,
	BOSS = 22,
	CARROT_BOMBER = 23,
	AERO_CUCUMBERS = 24,
	AERO_TOMATOES = 25,
	AERO_CORN = 26,
	AERO_CORN_WITH_BOMBS = 27,
	CARROT_BOMBER_COIN = 28,
	CARROT_BOMBER_GADGET = 29,
	WAVE = 30,
}
