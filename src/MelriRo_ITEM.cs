/// <summary>
/// Store products, numbered as MelriRo_Purchase._items lists their ids: coin packs 0 to 4 (the
/// order of CONST.PRICE_COINS), discounts 11 to 17, medal packs 18 to 20 (CONST.MEDAL_PRICE
/// from 18 on). New products go at the end.
/// </summary>
public enum MelriRo_ITEM {
	COINS_HANDFUL = 0,
	COINS_BAG = 1,
	COINS_POT = 2,
	COINS_CHEST = 3,
	COINS_MOUNTAIN = 4,
	DONATE_3 = 5,
	DONATE_5 = 6,
	UPGRADE = 7,
	SECRET_1 = 8,
	SECRET_2 = 9,
	SECRET_3 = 10,
	PARTIAL = 11,
	COMPLETE = 12,
	GROUP = 13,
	PACK = 14,
	BAG = 15,
	POT = 16,
	CHEST = 17,
	STACK = 18,
	PILE = 19,
	CRATE = 20,
	DOUBLE = 21,
}
