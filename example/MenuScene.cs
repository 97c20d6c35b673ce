// Scene "1", the menus: one MenuController over every menu (the main menu first), the map with
// its level buttons, avatars, locks and boss markers, the shop with its tabs and slots, the
// dialogs, the banner panel and the RequestsServer, with the inspector fields the scripts use and
// placeholder art.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host {
	public static class MenuScene {
		/// <summary>
		/// Level count for the map. The flag indices set below (29, 59, 89) must stay under it.
		/// </summary>
		const int LevelCount = 90;

		public static void Build() {
			Make.Camera(3.84f);

			Make.Obj<RequestsServer>("RequestsServer").defaultAvatar = Art.Texture("Avatar");
			Make.Obj<PAI_ADV>("PAI_ADV");
			Make.Obj<AdsSdk>("AdsSdk");
			Make.Obj<MonetizationListener>("MonetizationListener");

			GameObject root = Make.UI("Canvas", null);
			root.AddComponent<Canvas>();
			root.AddComponent<CanvasScalerAM>();
			root.AddComponent<AudioSource>().clip = Art.Sound("click", 0.1f);
			root.AddComponent<MenuController>();
			Transform canvas = root.transform;

			// The children's order is MenuController's list: the main menu first.
			MainMenu main = Make.Menu<MainMenu>("MainMenu", canvas, false);
			LevelSelectMenu map = Make.Menu<LevelSelectMenu>("LevelSelectMenu", canvas, false);
			ShopMenu shop = Make.Menu<ShopMenu>("ShopMenu", canvas, false);
			AchievementsMenu achievements = Make.Menu<AchievementsMenu>("AchievementsMenu", canvas, false);
			BaseMenu info = Make.Menu<BaseMenu>("InfoMenu", canvas, false);
			BaseMenu loading = Make.Menu<BaseMenu>("LoadingMenu", canvas, false);
			ExitMenu exit = Make.Menu<ExitMenu>("ExitMenu", canvas, true);
			WaitMenu wait = Wait("WaitMenu", canvas);
			WaitMenu health = Wait("HealthMenu", canvas, TEXT_ID.BUY_LIFE_CAPTION, TEXT_ID.BUY_LIFE_TEXT);
			WaitMenu openLocation = Wait("OpenLocationWindow", canvas);
			SuccessMenu success = Make.Menu<SuccessMenu>("SuccessMenu", canvas, true);
			BriefingMenu briefing = Make.Menu<BriefingMenu>("BriefingWindow", canvas, true);
			HotDealMenu hotDeal = Make.Menu<HotDealMenu>("HotDealMenu", canvas, true);

			BannerWaiting banner = Make.UI<BannerWaiting>("BannerWaiting", canvas, false);
			Make.Button<ButtonOnlyLeft>(banner.transform, "Continue", TEXT_ID.CONTINUE_GAME, banner.Continue);

			// Main menu ----------------------------------------------------------------------
			main.loadingMenu = loading;
			main.levelSelectMenu = map;
			main.infoMenu = info;
			main.achievementsMenu = achievements;
			main.shopMenu = shop;
			main.exitMenu = exit;
			main.waitMenu = wait;
			main.bannerWaiting = banner;
			Transform mp = Panel(main);
			Make.Button<ButtonOnlyLeft>(mp, "Play", TEXT_ID.PLAY_BUTTON, main.Play);
			main.toggleSoundButton = Make.UI<Toggle>("Sound", mp);
			main.toggleSoundButton.onValueChanged.AddListener(main.ToggleSound);
			Button shopButton = Make.Button<ButtonOnlyLeft>(mp, "Shop", TEXT_ID.SHOP_HEADER, main.OpenShop);
			main.shopCount = Badge(shopButton.transform, "ShopCount");
			Make.Button<ButtonOnlyLeft>(mp, "Achievements", TEXT_ID.ACHIEV_HEADER, main.OpenSocial);
			Make.Button<ButtonOnlyLeft>(mp, "Info", null, main.OpenInfo);
			main.moreGameButton = Make.Button<ButtonOnlyLeft>(mp, "MoreGames", null, main.OpenMoreGame).gameObject;
			main.exitButton = Make.Button<ButtonOnlyLeft>(mp, "Exit", null, main.ExitPrompt).gameObject;
			Make.Button<ButtonOnlyLeft>(mp, "PromoCode", null, main.EnterPromoCode);
			main.fbButton = Make.UI<ButtonOnlyLeft>("Facebook", mp);
			main.fbButton.onClick.AddListener(main.FacebookLoginLogout);
			main.avatar = Make.UI<RawImage>("Avatar", mp, false);
			main.socialIcons = new GameObject[3];
			for (int i = 0; i < 3; i++) main.socialIcons[i] = Make.UI("SocialIcon" + i, main.fbButton.transform);

			// Plain menus ---------------------------------------------------------------------
			achievements.backMenu = main;
			achievements.waitMenu = wait;
			Transform ap = Panel(achievements);
			Make.Label("Caption", ap, TEXT_ID.ACHIEV_HEADER);
			// A fixed row per achievement: its icon, progress and a post button per network.
			achievements.rows = new AchievementsMenu.Row[Enum.GetValues(typeof(ACHIEVEMENT)).Length];
			for (int i = 0; i < achievements.rows.Length; i++) {
				// A fresh copy per pass. The for loop shares one variable, so without the copy
				// every lambda would see the final count.
				int index = i;
				Transform row = Make.UI(((ACHIEVEMENT)i).ToString(), ap).transform;
				achievements.rows[i] = new AchievementsMenu.Row {
					icon = Make.UI<RawImage>("Icon", row),
					progress = Make.Label("Progress", row),
					facebookButton = Make.Button<ButtonOnlyLeft>(row, "Facebook", null, () => achievements.PostFacebook(index)).gameObject,
					twitterButton = Make.Button<ButtonOnlyLeft>(row, "Twitter", null, () => achievements.PostTwitter(index)).gameObject,
				};
			}
			info.backMenu = main;
			Make.Label("Credits", Panel(info), TEXT_ID.CREDITS_TEXT);
			Make.Label("Caption", Panel(loading), TEXT_ID.LOADING);
			Transform ep = Panel(exit);
			Make.Label("Caption", ep, TEXT_ID.POPUP_EXIT_HEADER);
			Make.Label("Text", ep, TEXT_ID.POPUP_EXIT_TEXT);
			Make.Button<ButtonOnlyLeft>(ep, "Quit", null, exit.Quit);
			Make.Button<ButtonOnlyLeft>(ep, "Back", null, exit.ClickBackButton);

			// Dialogs -------------------------------------------------------------------------
			Transform sp = Panel(success);
			success.caption = Make.Label("Caption", sp);
			success.text = Make.Label("Text", sp);
			success.icon = Make.UI<Image>("Icon", sp);
			success.icons = new SuccessMenu.IconList[4];
			string[] iconNames = { "plant", "powerup", "coins", "medals" };
			// Four lists of nine sprites each, in the shop tabs' order: plant, powerup, coins,
			// medals.
			for (int i = 0; i < 4; i++) success.icons[i] = new SuccessMenu.IconList { list = Art.Sprites("success_" + iconNames[i], 9) };
			Make.Button<ButtonOnlyLeft>(sp, "Ok", null, success.Ok);

			Transform bp = Panel(briefing);
			briefing.caption = Make.Label("Caption", bp);
			briefing.points = Make.Label("Points", bp);
			briefing.stars = Stars(bp);
			briefing.loadingMenu = loading;
			briefing.levelSelectMenu = map;
			briefing.backMenu = map;
			Make.Button<ButtonOnlyLeft>(bp, "Start", TEXT_ID.PLAY_BUTTON, briefing.StartLevel);

			Transform hp = Panel(hotDeal);
			Make.Label("Header", hp, TEXT_ID.HOT_DEALS_CAPTION);
			hotDeal.caption = Make.Label("Caption", hp);
			hotDeal.includes = Make.Label("Includes", hp);
			hotDeal.price = Make.Label("Price", hp);
			hotDeal.timer = Make.Label("Timer", hp);
			hotDeal.waitMenu = wait;
			Make.Button<ButtonOnlyLeft>(hp, "Buy", TEXT_ID.BUY_BUTTON, hotDeal.Buy);
			Make.Button<ButtonOnlyLeft>(hp, "Close", null, hotDeal.Close);

			BuildMap(map, main, shop, briefing, health, wait, openLocation, hotDeal);
			BuildShop(shop, wait, success);
		}

		static void BuildMap(LevelSelectMenu map, MainMenu main, ShopMenu shop, BriefingMenu briefing, WaitMenu health, WaitMenu wait, WaitMenu openLocation, HotDealMenu hotDeal) {
			map.mainMenu = main;
			map.shopMenu = shop;
			map.briefingMenu = briefing;
			map.healthMenu = health;
			map.waitMenu = wait;
			map.openLocationWindow = openLocation;
			map.hotDealMenu = hotDeal;
			Transform panel = Panel(map);
			map.coins = Make.Label("Coins", panel);
			// Tab 0 is the plants page, per the tab list in BuildShop.
			Button shopButton = Make.Button<ButtonOnlyLeft>(panel, "Shop", TEXT_ID.SHOP_HEADER, () => map.OpenShop(0));
			map.shopCount = Badge(shopButton.transform, "ShopCount");
			Make.Button<ButtonOnlyLeft>(panel, "Lifes", null, map.ShowLifes);
			Make.Button<ButtonOnlyLeft>(panel, "Back", null, map.ClickBackButton);
			map.lockInput = Make.UI("LockInput", panel, false);

			// Two discount buttons, each an icon under its button.
			map.buttonIcons = new Image[2];
			for (int i = 0; i < 2; i++) {
				int index = i;
				Button deal = Make.Button<ButtonOnlyLeft>(panel, "HotDeal" + i, null, () => map.OpenHotDeal(index));
				map.buttonIcons[i] = Make.UI<Image>("Icon", deal.transform);
			}
			// Seven discount sprites, shared by both hot deal icons.
			map.buttonIconSprites = Art.Sprites("discount_", 7);

			// The map world behind the canvas: twelve pieces of two screens each, and decor.
			LocationMapNew world = Make.Obj<LocationMapNew>("LocationMapNew", null, false);
			world.mapMaterials = new Material[12];
			world.mapTransforms = new Transform[12];
			for (int i = 0; i < 12; i++) {
				world.mapMaterials[i] = Art.Material("map_" + i.ToString("00"));
				GameObject piece = Make.Obj("Map" + i.ToString("00"), world.transform);
				// Each piece is 20.48 wide and centred on its half. Piece 0 spans 0 to 20.48,
				// centred at 10.24; piece 11 is centred at 235.52.
				piece.transform.localPosition = new Vector3(i * 20.48f + 10.24f, 0, 0);
				piece.AddComponent<MeshRenderer>().sharedMaterial = world.mapMaterials[i];
			}
			// GetChild(i) takes the pieces by child order. They are the first twelve children;
			// decor is added after, at indices 12 to 17.
			for (int i = 0; i < 12; i++) world.mapTransforms[i] = world.transform.GetChild(i);
			world.decorTransforms = new Transform[6];
			for (int i = 0; i < 6; i++) {
				world.decorTransforms[i] = Make.Obj("Decor" + i, world.transform).transform;
				// Decor x runs 15, 55, 95, up to 215.
				world.decorTransforms[i].localPosition = new Vector3(i * 40f + 15f, 1f, 0);
			}
			map.locationMapNew = world;

			// The scroll view over the map content that holds the buttons and markers.
			map.mapScroll = Make.UI<ScrollRect>("MapScroll", panel);
			RectTransform content = Make.UI("Content", map.mapScroll.transform).GetComponent<RectTransform>();
			map.mapScroll.content = content;
			map.mapScroll.onValueChanged.AddListener(map.ScrollMap);
			map.buttons = new LevelButtonNew[LevelCount];
			for (int i = 0; i < LevelCount; i++) {
				// Same per-pass copy as above. PlayLevel gets the zero-based index while the label
				// shows i + 1.
				int number = i;
				LevelButtonNew b = Make.UI<LevelButtonNew>("Level" + (i + 1), content);
				RectTransform rt = b.GetComponent<RectTransform>();
				// Buttons spread over the first three quarters of the map (anchor x 0 to 0.75).
				Vector2 anchor = new Vector2(0.01f + 0.73f * i / (LevelCount - 1), 0.5f + 0.3f * Mathf.Sin(i * 0.7f));
				rt.anchorMin = rt.anchorMax = anchor;
				// x scales the anchor by 240 (0.74 gives 177.6). y maps the 0.2 to 0.8 swing to
				// -1.8 to 1.8.
				b.transform.localPosition = new Vector3(anchor.x * 240f, (anchor.y - 0.5f) * 6f, 0);
				b.inTangent = Make.UI("InTangent", b.transform).transform;
				b.inTangent.localPosition = new Vector3(-1f, 0.5f, 0);
				b.outTangent = Make.UI("OutTangent", b.transform).transform;
				b.outTangent.localPosition = new Vector3(1f, -0.5f, 0);
				b.stars = Stars(b.transform);
				b.lockIcon = Make.UI<Image>("Lock", b.transform).gameObject;
				b.numberLabel = Make.Label("Number", b.transform, (i + 1).ToString());
				b.button = b.gameObject.AddComponent<ButtonOnlyLeft>();
				b.button.onClick.AddListener(() => map.PlayLevel(number));
				map.buttons[i] = b;
			}
			map.buttonBackSprites = Art.Sprites("level_back_", 3);

			map.myAvatar = Make.UI<RawImage>("MyAvatar", content);
			map.bossAvatars = new RectTransform[5];
			for (int i = 0; i < 5; i++) map.bossAvatars[i] = Make.UI("Boss" + i, content, false).GetComponent<RectTransform>();
			Transform friends = Make.UI("Friends", content).transform;
			FriendAvatar friend = Make.UI<FriendAvatar>("FriendAvatar", friends, false);
			friend.rectTransform = friend.GetComponent<RectTransform>();
			friend.image = Make.UI<RawImage>("Image", friend.transform);
			friend.arrow = Make.UI("Arrow", friend.transform);
			map.friendAvatars = new[] { friend };

			map.flags = Make.UI<Flags>("Flags", content);
			// These are zero-based button indices: 29 is the button named Level30.
			map.flags.levelNumbers = new[] { 29, 59, 89 };
			map.flags.flags = new GameObject[3];
			for (int i = 0; i < 3; i++) {
				map.flags.flags[i] = Make.UI("Flag" + i, map.flags.transform, false);
				// Copies each flagged button's position, so the buttons must exist before this
				// loop.
				map.flags.flags[i].transform.localPosition = map.buttons[map.flags.levelNumbers[i]].transform.localPosition;
			}

			// A lock per location (location 0 never shows its own).
			map.locationLocks = new LevelSelectMenu.LocationLock[CONST.LOCATION_COUNT];
			for (int i = 0; i < CONST.LOCATION_COUNT; i++) {
				int location = i;
				Transform lockRoot = Make.UI("LocationLock" + i, content).transform;
				var ll = new LevelSelectMenu.LocationLock();
				ll.dark = Make.UI<RawImage>("Dark", lockRoot);
				ll.dark.material = Art.Material("location_dark_" + i);
				ll.baloon = Make.UI("Baloon", lockRoot).GetComponent<RectTransform>();
				ll.starLabels = Make.Label("Stars", ll.baloon);
				ll.unlockButton = Make.Button<ButtonOnlyLeft>(ll.baloon, "Unlock", TEXT_ID.OPEN, () => map.OpenLocation(location)).gameObject;
				map.locationLocks[i] = ll;
				// Location 0 is open from the start: its lock is never shown.
				if (i == 0) lockRoot.gameObject.SetActive(false);
			}

			map.hole = Make.UI<RawImage>("Hole", panel, false);
			map.hole.material = Art.Material("hole");

			// The lives dialog: its own caption and text, refill (OK) and cancel.
			Transform hp = health.transform.GetChild(0);
			Make.Button<ButtonOnlyLeft>(hp, "Refill", "2 medals", health.Ok);
			// The health dialog confirms through Refill, which also calls health.Ok, so the plain
			// OK button from Wait stays hidden.
			health.okButton.SetActive(false);

			Transform op = openLocation.transform.GetChild(0);
			Make.Label("Label", op, TEXT_ID.OPEN_LOCATION_LABEL);
			Make.Label("Or", op, TEXT_ID.OPEN_LOCATION_OR);
			Make.Label("Price", op, CONST.PRICE_SPEC[8].ToString());
		}

		static void BuildShop(ShopMenu shop, WaitMenu wait, SuccessMenu success) {
			shop.waitMenu = wait;
			shop.successMenu = success;
			Transform panel = Panel(shop);
			shop.coins = Make.Label("Coins", panel);
			Make.Button<ButtonOnlyLeft>(panel, "Back", null, shop.ClickBackButton);
			shop.hint = Make.Label("Hint", panel, TEXT_ID.HINT_5).gameObject;
			shop.hint.SetActive(false);

			// Tab buttons: 0 plants, 1 powerups, 2 coins, 3 medals, 4 free coins, 5 sales.
			string[] tabNames = { "Plants", "Powerups", "Coins", "Medals", "FreeCoins", "Sales" };
			Button[] tabButtons = new Button[6];
			for (int i = 0; i < 6; i++) {
				int tab = i;
				// Tab 5 alone is a ButtonOnlyLeft. salesTabButton casts it, and that cast would
				// throw on a plain Button.
				tabButtons[i] = i == 5 ? Make.UI<ButtonOnlyLeft>("Tab" + tabNames[i], panel) : Make.UI<Button>("Tab" + tabNames[i], panel);
				tabButtons[i].onClick.AddListener(() => shop.OpenTab(tab));
			}
			shop.upgradeCount = Badge(tabButtons[0].transform, "UpgradeCount");
			shop.powerupCount = Badge(tabButtons[1].transform, "PowerupCount");
			shop.saleCount = Badge(tabButtons[5].transform, "SaleCount");
			shop.salesTabButton = (ButtonOnlyLeft)tabButtons[5];

			shop.tabGameObjects = new ShopMenu.TabList[6];
			shop.tabContainers = new RectTransform[6];
			shop.scrollRects = new ScrollRect[6];
			GameObject[] tabs = new GameObject[6];
			for (int i = 0; i < 6; i++) {
				ScrollRect scroll = Make.UI<ScrollRect>(tabNames[i] + "Tab", panel);
				scroll.content = Make.UI("Content", scroll.transform).GetComponent<RectTransform>();
				shop.scrollRects[i] = scroll;
				shop.tabContainers[i] = scroll.content;
				tabs[i] = scroll.gameObject;
				// The tab's pressed look, shown with its page.
				GameObject selected = Make.UI("Selected", tabButtons[i].transform);
				// The page and the pressed look are switched together as one list.
				shop.tabGameObjects[i] = new ShopMenu.TabList { list = new[] { tabs[i], selected } };
			}

			// Plants: seven plants, the manure and the pistol.
			ShopPlantsTab plants = tabs[0].AddComponent<ShopPlantsTab>();
			plants.content = shop.tabContainers[0];
			plants.backSprites = Art.Sprites("slot_back_", 2);
			plants.backIconSprites = Art.Sprites("plant_back_icon_", 3);
			plants.frontIconSprites = Art.Sprites("plant_front_icon_", 3);
			plants.foldoutSprites = Art.Sprites("foldout_", 2);
			plants.slots = new ShopPlantsSlot[9];
			for (int i = 0; i < 9; i++) {
				int value = i;
				ShopPlantsSlot slot = Slot<ShopPlantsSlot>("Plant" + i, plants.content, 3, () => shop.BuyPlant(value));
				// Foldable must follow Slot: toDisable takes slot.price, which Slot creates.
				Foldable(slot, i);
				// Back icon first, then front; the plant tab keeps a sprite set for each.
				slot.icons = new[] { Make.UI<Image>("BackIcon", slot.transform), Make.UI<Image>("FrontIcon", slot.transform) };
				slot.soldOut = Make.UI<Image>("SoldOut", slot.transform, false);
				plants.slots[i] = slot;
			}
			shop.shopPlantsTab = plants;

			ShopPowerupsTab powerups = tabs[1].AddComponent<ShopPowerupsTab>();
			powerups.content = shop.tabContainers[1];
			powerups.backSprites = Art.Sprites("slot_back_", 2);
			powerups.foldoutSprites = Art.Sprites("foldout_", 2);
			powerups.slots = new ShopPowerupsSlot[7];
			for (int i = 0; i < 7; i++) {
				int value = i;
				ShopPowerupsSlot slot = Slot<ShopPowerupsSlot>("Powerup" + i, powerups.content, 2, () => shop.BuyPowerup(value));
				Foldable(slot, i);
				powerups.slots[i] = slot;
			}
			shop.shopPowerupsTab = powerups;

			ShopCoinsTab coins = tabs[2].AddComponent<ShopCoinsTab>();
			coins.items = new[] { SHOP_ITEM.COINS_10, SHOP_ITEM.COINS_22, SHOP_ITEM.COINS_52, SHOP_ITEM.COINS_70, SHOP_ITEM.COINS_200, SHOP_ITEM.DOUBLE, SHOP_ITEM.RESTORE };
			// Slots are sized from items so the two arrays stay index for index.
			coins.slots = new ShopCoinsSlot[coins.items.Length];
			for (int i = 0; i < coins.items.Length; i++) {
				int value = i;
				// Indices 0 to 4 buy coins by index, 5 doubles coins and 6 restores. The cast
				// gives the nested conditional a UnityAction type, which a method group alone
				// lacks.
				UnityAction buy = i < 5 ? () => shop.BuyCoins(value) : i == 5 ? (UnityAction)shop.BuyDoubleCoins : shop.Restore;
				coins.slots[i] = Slot<ShopCoinsSlot>("Coins" + i, shop.tabContainers[2], 1, buy);
			}
			shop.shopCoinsTab = coins;

			ShopMedalsTab medals = tabs[3].AddComponent<ShopMedalsTab>();
			medals.slots = new ShopCoinsSlot[3];
			for (int i = 0; i < 3; i++) {
				int value = i;
				medals.slots[i] = Slot<ShopCoinsSlot>("Medals" + i, shop.tabContainers[3], 1, () => shop.BuyMedals(value));
				// This assumes the three medal items follow MEDAL_5 in SHOP_ITEM, in slot order.
				medals.slots[i].price.text = ShopDesc.list[(int)SHOP_ITEM.MEDAL_5 + i].price;
			}
			shop.shopMedalsTab = medals;

			// The free coins page reuses ShopCoinsTab. Its items line up with the slots below:
			// video, like, follow.
			ShopCoinsTab free = tabs[4].AddComponent<ShopCoinsTab>();
			free.items = new[] { SHOP_ITEM.COINS_FREE, SHOP_ITEM.COINS_FACEBOOK, SHOP_ITEM.COINS_TWITTER };
			free.slots = new[] {
				Slot<ShopCoinsSlot>("Video", shop.tabContainers[4], 1, shop.GetFreeCoins),
				Slot<ShopCoinsSlot>("Like", shop.tabContainers[4], 1, shop.LikeFB),
				Slot<ShopCoinsSlot>("Follow", shop.tabContainers[4], 1, shop.FollowTW),
			};
			shop.shopFreeCoinsTab = free;

			ShopSalesTab sales = tabs[5].AddComponent<ShopSalesTab>();
			sales.items = new[] { SHOP_ITEM.UPGRADE_ALL, SHOP_ITEM.PACK };
			sales.backSprites = Art.Sprites("slot_back_", 2);
			// These reuse the plant and powerup purchases: plant 7 is the manure, and powerup 6 is
			// the last of the seven powerup slots.
			sales.slots = new[] {
				Slot<ShopPowerupsSlot>("Manure", shop.tabContainers[5], 3, () => shop.BuyPlant(7)),
				Slot<ShopPowerupsSlot>("Pack", shop.tabContainers[5], 3, () => shop.BuyPowerup(6)),
			};
			// Runs after the slots exist, for the same price dependency as in the plants loop.
			for (int i = 0; i < 2; i++) Foldable(sales.slots[i], i);
			shop.shopSalesTab = sales;

			Make.Button<ButtonOnlyLeft>(panel, "ResetProgress", null, shop.ResetProgress);
		}

		// Helpers ------------------------------------------------------------------------------

		/// <summary>A menu with its panel, the panel popping in for a popup.</summary>
		static Transform Panel(BaseMenu menu) => menu.popupScale[0];

		/// <summary>A WaitMenu with its caption, text (fixed ones for a dialog of its own), waiting sign, OK and Cancel.</summary>
		static WaitMenu Wait(string name, Transform parent, TEXT_ID caption = TEXT_ID.NO, TEXT_ID text = TEXT_ID.NO) {
			WaitMenu wait = Make.Menu<WaitMenu>(name, parent, true);
			Transform panel = Panel(wait);
			wait.caption = Make.Label("Caption", panel, caption);
			wait.text = Make.Label("Text", panel, text);
			wait.waiting = Make.UI<Rotate>("Waiting", panel).gameObject;
			// The OK caption is fixed text, not a TEXT_ID.
			wait.okButton = Make.Button<ButtonOnlyLeft>(panel, "Ok", "OK", wait.Ok).gameObject;
			wait.cancelButton = Make.Button<ButtonOnlyLeft>(panel, "Cancel", TEXT_ID.CANCEL, wait.Cancel).gameObject;
			return wait;
		}

		/// <summary>A count badge: the label under its own object, which the menus hide at 0.</summary>
		static Text Badge(Transform parent, string name) => Make.Label(name, Make.UI(name + "Badge", parent).transform);

		static GameObject[] Stars(Transform parent) {
			var stars = new GameObject[3];
			for (int i = 0; i < 3; i++) stars[i] = Make.UI("Star" + i, parent, false);
			return stars;
		}

		/// <summary>A shop slot (a button) with caption, description lines and price.</summary>
		static T Slot<T>(string name, Transform parent, int lines, UnityAction buy) where T : ShopCoinsSlot {
			T slot = Make.UI<T>(name, parent);
			slot.caption = Make.Label("Caption", slot.transform);
			slot.description = new Text[lines];
			for (int i = 0; i < lines; i++) slot.description[i] = Make.Label("Description" + i, slot.transform);
			slot.price = Make.Label("Price", slot.transform);
			slot.gameObject.AddComponent<ButtonOnlyLeft>().onClick.AddListener(buy);
			return slot;
		}

		/// <summary>The parts of a slot that folds out: back, buy parts, the foldout toggle.</summary>
		static void Foldable(ShopPowerupsSlot slot, int index) {
			slot.index = index;
			slot.back = Make.UI<Image>("Back", slot.transform);
			slot.toDisable = new[] { Make.UI("Details", slot.transform), slot.price.gameObject };
			slot.foldout = Make.UI<Image>("Foldout", slot.transform);
			slot.foldout.gameObject.AddComponent<Button>().onClick.AddListener(slot.Foldout);
		}
	}
}
