/// <summary>
/// Every interface text, indexed by TEXT_ID. Only English is written, so each language slot of a
/// LocalizedText holds the same text. Some texts are split on '\n' by their callers:
/// NOT_ENOUGH_TEXT into four parts (before the missing coins, after them, before the pack size,
/// after it), RATE_US into a title and a message. AVAILABLE_FROM has '#' where the level number
/// goes.
/// </summary>
public static class LocalizedTexts {
	/// <summary>
	/// Sized by TEXT_ID.ALL, so each TEXT_ID below ALL has its own slot. The static constructor
	/// fills the slots through Add before any GetValue call can read them.
	/// </summary>
	public static readonly LocalizedText[] values = new LocalizedText[(int)TEXT_ID.ALL];

	/// <summary>
	/// The runtime runs this once, before the first use of the class. Each Add writes only its own
	/// index, so the order of the calls doesn't matter. Adding an id a second time would overwrite
	/// its earlier text.
	/// </summary>
	static LocalizedTexts() {
		Add(TEXT_ID.TEST_1, "Test 1");
		Add(TEXT_ID.TEST_2, "Test 2");
		Add(TEXT_ID.PLAY_BUTTON, "Play");
		Add(TEXT_ID.BUY_BUTTON, "Buy");
		Add(TEXT_ID.SHOP_HEADER, "Shop");
		Add(TEXT_ID.ACHIEV_HEADER, "Achievements");
		// GameMenu.ShowGotAchievement puts this on the first line, with the names of the new
		// achievements on the lines below it.
		Add(TEXT_ID.ACHIEV_POPUP_HEADER, "Achievement unlocked!");
		Add(TEXT_ID.COINS_POPUP_HEADER, "Coins");
		Add(TEXT_ID.HARD_POPUP_HEADER, "Too hard?");
		Add(TEXT_ID.CHARGES_POPUP_HEADER, "Powerups");
		Add(TEXT_ID.CREDITS_HEADER, "Credits");
		Add(TEXT_ID.WIN_LOSE_HEADER, "Results");
		Add(TEXT_ID.PURCHASE_HEADER, "Purchase");
		Add(TEXT_ID.PURCHASE_NOW_HEADER, "Buy now");
		Add(TEXT_ID.SUCCESS_HEADER, "Success!");
		// GameMenu.TakeAdditionalLife shows this caption in place of the extra-life offer when
		// neither a first aid from stock nor enough coins can pay for the life.
		Add(TEXT_ID.NOT_ENOUGH_CAPTION, "Not enough coins");
		// The missing amount goes between the first two parts and the pack size between the last
		// two. For example, 50 missing coins and a pack of 500 read "You need 50 more coins." and
		// "Buy a pack of 500 coins?".
		Add(TEXT_ID.NOT_ENOUGH_TEXT, "You need \n more coins.\nBuy a pack of \n coins?");
		Add(TEXT_ID.ACHIEV_POPUP_TEXT, "You have unlocked a new achievement!");
		Add(TEXT_ID.HARD_POPUP_TEXT, "Upgrade your plants in the shop to make them stronger.");
		Add(TEXT_ID.REWARD, "Reward");
		Add(TEXT_ID.SCORE, "Score");
		// HotDealMenu.Buy shows this under the PROC_WAIT caption while the store purchase is
		// running, then replaces it with PROC_FAIL and PROC_REQUEST_FAIL if the purchase fails.
		Add(TEXT_ID.PROC_REQUEST, "Request sent.\nPlease wait...");
		Add(TEXT_ID.PROC_REQUEST_FAIL, "The request failed.\nPlease try again later.");
		Add(TEXT_ID.PROC_REQUEST_SUCCESS, "Done!");
		Add(TEXT_ID.PAUSE, "Pause");
		Add(TEXT_ID.POPUP_RESTART_HEADER, "Restart");
		Add(TEXT_ID.POPUP_RESTART, "Restart the level?");
		Add(TEXT_ID.POPUP_EXIT2MAIN_HEADER, "Main menu");
		Add(TEXT_ID.POPUP_EXIT2MAIN, "Leave the level for the main menu?");
		// Split on the line break, "Rate us" becomes the title and the rest becomes the message.
		Add(TEXT_ID.RATE_US, "Rate us\nDo you enjoy the game? Please rate it!");
		Add(TEXT_ID.MOVIE1, "The zombie vegetables are coming for our harvest!");
		Add(TEXT_ID.MOVIE4_1, "The garden is safe!");
		Add(TEXT_ID.MOVIE4_2, "But the zombies will be back...");
		Add(TEXT_ID.HINT, "Hint");
		Add(TEXT_ID.HINT_0, "Touch a plant, aim at a zombie and let go to shoot.");
		Add(TEXT_ID.HINT_1, "The tomato lobs its shots over the shelves.");
		Add(TEXT_ID.HINT_2, "Shoot the zombies before they reach the fertilizer.");
		Add(TEXT_ID.HINT_3, "The red baron drops paratroopers. Shoot him down!");
		Add(TEXT_ID.HINT_4, "Shoot the parachute boxes for points.");
		Add(TEXT_ID.PUSH_0, "The zombies are attacking your garden!");
		Add(TEXT_ID.PUSH_1, "Your plants miss you. Come back!");
		Add(TEXT_ID.PUSH_2, "New zombies are on their way!");
		Add(TEXT_ID.PROC_WAIT, "Please wait");
		Add(TEXT_ID.PROC_FAIL, "Error");
		Add(TEXT_ID.SHOP_TIME_HEADER, "Limited offer");
		Add(TEXT_ID.SHOP_TIME_TEXT, "This offer ends soon!");
		Add(TEXT_ID.HINT_5, "Tap the wick to put it out!");
		Add(TEXT_ID.RATE, "Rate");
		Add(TEXT_ID.LATER, "Later");
		Add(TEXT_ID.LOSER_CAPTION, "Defeat");
		Add(TEXT_ID.LOSER_TEXT, "The zombies got your fertilizer. Try again!");
		Add(TEXT_ID.LOCATION_EAST, "East");
		Add(TEXT_ID.LOCATION_WEST, "West");
		Add(TEXT_ID.LOCATION_NORTH, "North");
		Add(TEXT_ID.LOCATION_SOUTH, "South");
		Add(TEXT_ID.NOT_ENOUGH_TEXT_LITE, "Not enough coins. Get the full version!");
		Add(TEXT_ID.FULLVERSION_LITE, "Full version");
		Add(TEXT_ID.BANNER_1, "Upgrade your plants!");
		Add(TEXT_ID.BANNER_2, "Collect all the achievements!");
		Add(TEXT_ID.BANNER_3, "Invite your friends!");
		Add(TEXT_ID.POPUP_EXIT_HEADER, "Exit");
		Add(TEXT_ID.POPUP_EXIT_TEXT, "Do you really want to quit?");
		Add(TEXT_ID.PROPOSAL_CAPTION, "Special offer");
		Add(TEXT_ID.PROPOSAL_TEXT, "Get more coins and beat the zombies!");
		Add(TEXT_ID.SOCIAL_DONE, "Done!");
		Add(TEXT_ID.THANK_YOU, "Thank you!");
		Add(TEXT_ID.THANK_YOU_TEXT, "Thank you for your support!");
		// This is the same text as THANK_YOU_TEXT, with a line break added for layouts that need
		// the text on two lines.
		Add(TEXT_ID.THANK_YOU_TEXT_BREAKED, "Thank you\nfor your support!");
		Add(TEXT_ID.CREDITS_TEXT, "Credits\nMelriRo");
		Add(TEXT_ID.OPEN, "Open");
		Add(TEXT_ID.SECRET_DESCRIPTION, "A secret level!");
		Add(TEXT_ID.SECRET_TEXT, "Shoot the boxes to find the loot.");
		Add(TEXT_ID.SECRET_LOOT, "Loot");
		Add(TEXT_ID.SECRET_WIN, "You found the secret!");
		Add(TEXT_ID.RESTORE_YES, "Your purchases are restored.");
		Add(TEXT_ID.RESTORE_NO, "There is nothing to restore.");
		Add(TEXT_ID.BUY_LIFE_CAPTION, "Out of lives");
		Add(TEXT_ID.BUY_LIFE_TEXT, "Refill your lives with medals?");
		Add(TEXT_ID.BUY_LIFE_TIMER, "Next life in");
		Add(TEXT_ID.POPUP_RESTART_LIFE, "Restarting costs a life. Restart?");
		Add(TEXT_ID.POPUP_EXIT2MAIN_LIFE, "Leaving costs a life. Leave?");
		Add(TEXT_ID.OPEN_LOCATION_CAPTION, "New location");
		Add(TEXT_ID.OPEN_LOCATION_LABEL, "Collect stars to open it");
		Add(TEXT_ID.OPEN_LOCATION_OR, "or");
		Add(TEXT_ID.FREE, "Free");
		Add(TEXT_ID.PAY, "Pay");
		Add(TEXT_ID.VIDEO, "Watch a video");
		Add(TEXT_ID.FB_NO_CONNECT_BUTTON, "Connect");
		Add(TEXT_ID.FB_NO_PLACE, "-");
		Add(TEXT_ID.FB_NO_NAME, "Player");
		Add(TEXT_ID.FB_YES_INVITE, "Invite friends");
		Add(TEXT_ID.FB_SCORES_CAPTION, "Friends");
		Add(TEXT_ID.FB_NO_INTERNET_MASSAGE, "No internet connection.");
		Add(TEXT_ID.LOCATION_NAME_1, "Vegetable Garden");
		Add(TEXT_ID.LOCATION_NAME_2, "Old Cemetery");
		Add(TEXT_ID.LOCATION_NAME_3, "Haunted Castle");
		Add(TEXT_ID.LOCATION_NAME_4, "Zombie Kingdom");
		Add(TEXT_ID.ADS_NO_DATA, "No video is available right now.");
		Add(TEXT_ID.PUSH_LIFE_0, "Your lives are full again!");
		Add(TEXT_ID.PUSH_LIFE_1, "Your lives are back. Time to fight!");
		Add(TEXT_ID.PUSH_LIFE_2, "Full lives! The garden needs you.");
		// GameMenu.ShowAdditionalLife adds a second line after this text, giving the stock of
		// first aids and the coin price of the extra life.
		Add(TEXT_ID.LIFE_LOST, "You lost a life");
		Add(TEXT_ID.CONTINUE_GAME, "Continue");
		Add(TEXT_ID.DISCOUNT_PARTIAL, "Partial upgrade");
		Add(TEXT_ID.DISCOUNT_COMPLETE, "Complete upgrade");
		Add(TEXT_ID.DISCOUNT_GROUP, "Powerup group");
		Add(TEXT_ID.DISCOUNT_PACK, "Powerup pack");
		Add(TEXT_ID.DISCOUNT_COINS, "Coin sale");
		// HotDealMenu puts this heading above the deal's includes, one item per line.
		Add(TEXT_ID.DISCOUNT_INCLUDE, "Includes:");
		Add(TEXT_ID.DISCOUNT_INCLUDE_PURCHASED, "Already bought");
		Add(TEXT_ID.DISCOUNT_CONGRATULATIONS, "Congratulations!");
		// TEMP_CAPTION and TEMP_DESCRIPTION_SHOW frame the middle line of
		// GameMenu.ShowTempUpgrade. That line names the plant and shows its level going up by one,
		// for example "2 → 3" for a value of 1.
		Add(TEXT_ID.TEMP_CAPTION, "Try an upgrade");
		Add(TEXT_ID.TEMP_DESCRIPTION_SHOW, "Your plant is upgraded for this level!");
		Add(TEXT_ID.TEMP_DESCRIPTION_BUY, "Buy the upgrade to keep it.");
		Add(TEXT_ID.LOADING, "Loading...");
		Add(TEXT_ID.CANCEL, "Cancel");
		Add(TEXT_ID.NOT_ENOUGH_MEDAL_CAPTION, "Not enough medals");
		Add(TEXT_ID.NOT_ENOUGH_MEDAL_TEXT, "Buy more medals?");
		Add(TEXT_ID.HOT_DEALS_CAPTION, "Hot deals");
		Add(TEXT_ID.HOT_DEALS_UPGRADE_2, "Two plant upgrades");
		Add(TEXT_ID.HOT_DEALS_UPGRADE_3, "Three plant upgrades");
		Add(TEXT_ID.HOT_DEALS_UNTOUCHABLE, "Untouchable");
		Add(TEXT_ID.HOT_DEALS_FIRSTAID, "First aid");
		Add(TEXT_ID.HOT_DEALS_AIRSTRIKE, "Airstrike");
		Add(TEXT_ID.HOT_DEALS_MONEY_1, "Some coins");
		Add(TEXT_ID.HOT_DEALS_MONEY_2, "More coins");
		Add(TEXT_ID.HOT_DEALS_MONEY_3, "Lots of coins");
		// The caller replaces the '#' with the level number, so level 12 reads "Available from
		// level 12".
		Add(TEXT_ID.AVAILABLE_FROM, "Available from level #");
		Add(TEXT_ID.GOT_COINS, "You got 100 coins!");
		Add(TEXT_ID.RELOAD, "Reload!");
		Add(TEXT_ID.ATTACKATTACK, "Attack! Attack!");
		Add(TEXT_ID.COMETOME, "Come to me!");
		Add(TEXT_ID.GETHELP, "Get help!");
		Add(TEXT_ID.SMASHTHEMALL, "Smash them all!");
	}

	/// <summary>
	/// The enum's int value is the array index, so an id at or above TEXT_ID.ALL would throw
	/// IndexOutOfRangeException here. Every language slot gets the English text.
	/// </summary>
	private static void Add(TEXT_ID id, string english) {
		values[(int)id] = new LocalizedText(english);
	}

	/// <summary>
	/// The text in the current language.
	/// </summary>
	public static string GetValue(TEXT_ID id) {
		// There are two lookups. The id picks the LocalizedText, then the current
		// Localization.language, as an int, picks the slot inside it. There is no fallback, so an
		// id whose slot was never filled, or a language outside the slot array, throws.
		return values[(int)id].values[(int)Localization.language];
	}
}
