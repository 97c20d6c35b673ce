/// <summary>
/// NONE (-1) means a level without a boss. SECRET is never written in a level file: a DYSON
/// level that scripts a carrot bomber is played as SECRET.
/// </summary>
public enum BOSS_TYPE {
	NONE = -1,
	DEFAULT = 0,
	TOMATO = 1,
	CORN = 2,
	ZOMBOPOLEON = 3,
	DYSON = 4,
	KING = 5,
	PUMPKIN = 6,
	CUCUMBER = 7,
	DRACULA = 8,
	SECRET = 9,
}
