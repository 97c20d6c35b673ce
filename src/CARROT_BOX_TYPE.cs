/// <summary>
/// What a carrot box holds. NO (-1) is an unset box.
/// </summary>
public enum CARROT_BOX_TYPE {
	NO = -1,
	GADGET = 0,
	COINS = 1,
	BOMB = 2,
}
