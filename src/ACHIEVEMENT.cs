/// <summary>
/// Indexes MelriRo_Progress's 32 achievement records, its file-name table and
/// CONST.COINS_ACHIEVEMENT, so the order follows those tables (0 "boec" to 31 "polkovodec").
/// CAPTAIN to DRACULA (0 to 8) are the boss wins.
/// </summary>
public enum ACHIEVEMENT {
	CAPTAIN = 0,
	TOMATO = 1,
	CORN = 2,
	PUMPKIN = 3,
	CUCUMBER = 4,
	ZOMBOPOLEON = 5,
	DYSON = 6,
	KING = 7,
	DRACULA = 8,
	HURRY = 9,
	PEAS_AMMO = 10,
	AVALANCHE = 11,
	CORNUCOPIA = 12,
	REINFORCEMENT = 13,
	LAST_SECOND = 14,
	CLEAR_SKY = 15,
	GODLIKE = 16,
	LAST_HERO = 17,
	INVINCIBLE = 18,
	MOONWALK = 19,
	OVERHEATED = 20,
	GOODBYE_MERRY = 21,
	PILOT_SLOW = 22,
	POISON = 23,
	CEMETERY = 24,
	THRILLER = 25,
	SALUTE = 26,
	ICICLES = 27,
	STUNNED_AND_EATEN = 28,
	PROUD = 29,
	WICK = 30,
	COMMANDER = 31,
}
