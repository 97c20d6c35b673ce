/// <summary>
/// Speech bubbles of BubleText, in the order of their texts TEXT_ID.RELOAD to
/// TEXT_ID.SMASHTHEMALL, so TEXT_ID.RELOAD + value gives the text.
/// </summary>
public enum BUBLE_TYPE {
	RELOAD = 0,
	ATTACK = 1,
	COME_TO_ME = 2,
	GET_HELP = 3,
	SMASH_THEM_ALL = 4,
}
