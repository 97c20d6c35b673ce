/// <summary>
/// Shop entries, one per SHOP_ITEM, indexed by its value. description holds one text per
/// LANGUAGE (only English is written, in every slot); the shop splits it on '\n': plant upgrades,
/// the manure and the pistol into caption, short line and two more lines; powerups into caption
/// and two lines; coins, medals, free coins, restore and double coins into caption and one line.
/// price is what the shop shows: coins for what is bought with coins, the store's price (set by
/// BaseMenu when the store answers) for what is bought with money.
/// </summary>
public class ShopDesc {
	public string[] description;
	public string price;

	public ShopDesc(string description, string price) {
		this.description = new LocalizedText(description).values;
		this.price = price;
	}

	public static readonly ShopDesc[] list = new ShopDesc[(int)SHOP_ITEM.ALL];

	static ShopDesc() {
		AddPlant(SHOP_ITEM.SUNFLOWER_1, UPGRADE_ENTITY.SUNFLOWER, "Sunflower I\nA faster sunflower.\nMore seeds in every clip.\nReloads quicker.");
		AddPlant(SHOP_ITEM.SUNFLOWER_2, UPGRADE_ENTITY.SUNFLOWER, "Sunflower II\nThe fastest sunflower.\nEven more seeds in every clip.\nReloads quicker still.");
		AddPlant(SHOP_ITEM.TOMATO_1, UPGRADE_ENTITY.TOMATO, "Tomato I\nA stronger tomato.\nLobs its shots over the shelves.\nHits harder.");
		AddPlant(SHOP_ITEM.TOMATO_2, UPGRADE_ENTITY.TOMATO, "Tomato II\nThe strongest tomato.\nLobs its shots over the shelves.\nSplashes the zombies around.");
		AddPlant(SHOP_ITEM.PUMPKIN_1, UPGRADE_ENTITY.PUMPKIN, "Pumpkin I\nA heavier pumpkin.\nRolls over the zombies.\nCrushes harder.");
		AddPlant(SHOP_ITEM.PUMPKIN_2, UPGRADE_ENTITY.PUMPKIN, "Pumpkin II\nThe heaviest pumpkin.\nRolls over the zombies.\nNothing stops it.");
		AddPlant(SHOP_ITEM.PEAS_1, UPGRADE_ENTITY.PEAS, "Peas I\nA wider spread of peas.\nShoots like a shotgun.\nMore peas in every shot.");
		AddPlant(SHOP_ITEM.PEAS_2, UPGRADE_ENTITY.PEAS, "Peas II\nThe widest spread of peas.\nShoots like a shotgun.\nReloads quicker.");
		AddPlant(SHOP_ITEM.CUCUMBER_1, UPGRADE_ENTITY.CUCUMBER, "Cucumber I\nA sharper cucumber.\nPierces the zombies.\nHits harder.");
		AddPlant(SHOP_ITEM.CUCUMBER_2, UPGRADE_ENTITY.CUCUMBER, "Cucumber II\nThe sharpest cucumber.\nPierces the zombies.\nSlows them down.");
		AddPlant(SHOP_ITEM.CORN_1, UPGRADE_ENTITY.CORN, "Corn I\nA bigger corn bomb.\nBlows up a whole group.\nA wider blast.");
		AddPlant(SHOP_ITEM.CORN_2, UPGRADE_ENTITY.CORN, "Corn II\nThe biggest corn bomb.\nBlows up a whole group.\nThe widest blast.");
		AddPlant(SHOP_ITEM.PEPPER_1, UPGRADE_ENTITY.PEPPER, "Pepper I\nA hotter pepper.\nSets the zombies on fire.\nBurns longer.");
		AddPlant(SHOP_ITEM.PEPPER_2, UPGRADE_ENTITY.PEPPER, "Pepper II\nThe hottest pepper.\nSets the zombies on fire.\nBurns everything.");
		AddSpec(SHOP_ITEM.FIRS_AID, "First aid\nRestores a fertilizer bag.\nUse it when the zombies break through.");
		AddSpec(SHOP_ITEM.FIRS_AIDx3, "First aid x3\nThree first aids.\nCheaper than three single ones.");
		AddSpec(SHOP_ITEM.UNTOUCHABLE, "Untouchable\nThe zombies can't hurt the fertilizer for a while.\nUse it in a tight spot.");
		AddSpec(SHOP_ITEM.UNTOUCHABLEx3, "Untouchable x3\nThree untouchables.\nCheaper than three single ones.");
		AddSpec(SHOP_ITEM.TOTAL_ANNIHILATION, "Airstrike\nDestroys every zombie on the screen.\nThe last resort.");
		AddSpec(SHOP_ITEM.TOTAL_ANNIHILATIONx3, "Airstrike x3\nThree airstrikes.\nCheaper than three single ones.");
		AddSpec(SHOP_ITEM.PACK, "Powerup pack\nOne of every powerup.\nReady for anything.");
		Add(SHOP_ITEM.COINS_10, "Handful of coins\n" + CONST.PRICE_COINS[0] + " coins", "$0.99");
		Add(SHOP_ITEM.COINS_22, "Bag of coins\n" + CONST.PRICE_COINS[1] + " coins", "$1.99");
		Add(SHOP_ITEM.COINS_52, "Pot of coins\n" + CONST.PRICE_COINS[2] + " coins", "$3.99");
		Add(SHOP_ITEM.COINS_70, "Chest of coins\n" + CONST.PRICE_COINS[3] + " coins", "$4.99");
		Add(SHOP_ITEM.COINS_200, "Mountain of coins\n" + CONST.PRICE_COINS[4] + " coins", "$9.99");
		Add(SHOP_ITEM.UPGRADE_ALL, "Manure\nEvery plant gets both upgrades.\nAll plants at the top level.\nThe best deal for a gardener.", CONST.PRICE_PLANT[7].ToString());
		Add(SHOP_ITEM.ADD_DAMAGE, "Pistol\nEvery plant reloads quicker.\nFewer reload rounds after every clip.\nBack in the fight sooner.", CONST.PRICE_PLANT[15].ToString());
		Add(SHOP_ITEM.COINS_FREE, "Free coins\nWatch a video and get 100 coins.", LocalizedTexts.GetValue(TEXT_ID.FREE));
		Add(SHOP_ITEM.COINS_FACEBOOK, "Like us\nGet coins for a like.", LocalizedTexts.GetValue(TEXT_ID.FREE));
		Add(SHOP_ITEM.COINS_TWITTER, "Follow us\nGet coins for following us.", LocalizedTexts.GetValue(TEXT_ID.FREE));
		Add(SHOP_ITEM.MEDAL_5, CONST.MEDAL_PRICE[0] + " medals\nMedals refill your lives.", "$0.99");
		Add(SHOP_ITEM.MEDAL_15, CONST.MEDAL_PRICE[1] + " medals\nMedals refill your lives.", "$1.99");
		Add(SHOP_ITEM.MEDAL_50, CONST.MEDAL_PRICE[2] + " medals\nMedals refill your lives.", "$4.99");
		Add(SHOP_ITEM.RESTORE, "Restore purchases\nYour purchases are restored.", string.Empty);
		Add(SHOP_ITEM.DOUBLE, "Double coins\nEarn twice the coins in every level.", "$2.99");
	}

	private static void Add(SHOP_ITEM item, string description, string price) {
		list[(int)item] = new ShopDesc(description, price);
	}

	/// <summary>
	/// A plant's _1 item is bought at level 0 and its _2 item at level 1, priced from
	/// CONST.PRICE_PLANT[level * 8 + entity].
	/// </summary>
	private static void AddPlant(SHOP_ITEM item, UPGRADE_ENTITY entity, string description) {
		int level = (int)item % 2;
		Add(item, description, CONST.PRICE_PLANT[level * 8 + (int)entity].ToString());
	}

	/// <summary>
	/// Powerups are priced from CONST.PRICE_SPEC, counted from FIRS_AID.
	/// </summary>
	private static void AddSpec(SHOP_ITEM item, string description) {
		Add(item, description, CONST.PRICE_SPEC[item - SHOP_ITEM.FIRS_AID].ToString());
	}
}
