// Scene 1 as the host builds it: the main menu, the map and the shop, each through the game's own
// menus as MenuController joins them, and the rules they rest on (Upgrade, the dialogs, Discount).
using System;
using UnityEngine;
using Xunit;

namespace Tests {
	public class MenuTests : EngineTest {
		static T Menu<T>() where T : BaseMenu => MenuController.GetMenu<T>();

		static MainMenu Scene() {
			// The scene is built between BeginScene and EndScene, and two frames pass before the
			// main menu is fetched, so callers see the menus after their first updates.
			PlayerLoop.BeginScene("1");
			Host.MenuScene.Build();
			PlayerLoop.EndScene();
			Frames(2);
			return Menu<MainMenu>();
		}

		/// <summary>Points for a level as a finished level saves them.</summary>
		static void Win(int packed, int points) {
			// Thirty levels per location: packed 34 is level 4 of location 1, both counted from 0.
			GameLogic.SetLevelLocationNumber(packed % 30, packed / 30);
			MelriRo_Progress.AddPoints(points);
		}

		static void OpenMap(MainMenu main) {
			// With the intro marked as seen, Play leads to the map instead of the intro level.
			PlayerPrefs.SetInt("was_intro", 1);
			main.Play();
			main.bannerWaiting.Continue();
			Frames(3);
		}

		[Fact]
		public void MainMenuPlaysTheIntroFirstThenTheMapAndKeepsTheSoundSetting() {
			CameraHorFOV.needAnim = false;
			MainMenu main = Scene();
			Assert.Same(main, BaseMenu.activeMenu);
			Assert.False(main.shopCount.transform.parent.gameObject.activeSelf);
			// The shop badge follows the coins: the sunflower becomes affordable.
			Upgrade.AddCoins(CONST.PRICE_PLANT[0]);
			Assert.True(main.shopCount.transform.parent.gameObject.activeSelf);
			Assert.Equal("1", main.shopCount.text);

			main.ToggleSound(false);
			Assert.False(SoundMusic.isOnSound);
			// Saving and reloading the prefs shows that the sound setting is stored, not only held
			// in memory.
			PlayerPrefs.Save();
			PlayerPrefs.Reload();
			Assert.False(SoundMusic.isOnSound);
			Assert.Equal(0f, AudioListener.volume);

			// A first run goes from the banner to the intro level.
			main.Play();
			Assert.True(main.bannerWaiting.gameObject.activeSelf);
			main.bannerWaiting.Continue();
			Assert.Equal("02_back_3", PlayerLoop.TakeSceneRequest());
			Assert.Same(main.loadingMenu, BaseMenu.activeMenu);
			Assert.Equal(-31, GameLogic.levelLocationNumber);

			// With the intro seen, Play opens the map, and Escape goes back to the main menu.
			main = Scene();
			OpenMap(main);
			Assert.Same(main.levelSelectMenu, BaseMenu.activeMenu);
			Assert.Null(PlayerLoop.TakeSceneRequest());
			Input.PressKey(KeyCode.Escape);
			Frames(1);
			Assert.Same(main, BaseMenu.activeMenu);
			Assert.Empty(PlayerLoop.errors);
		}

		[Fact]
		public void AchievementsScreenShowsEachRowAndPostingOfflineSaysSoAndMarksNothing() {
			MainMenu main = Scene();
			// Progress is reset after the scene is built, so CAPTAIN is the only achievement with
			// progress, at full: row 0 shows it and row 31 an untouched one.
			MelriRo_Progress.Reset();
			MelriRo_Progress.UnlockAchievement(ACHIEVEMENT.CAPTAIN);
			MelriRo_Progress.newAchievements.Clear();
			main.OpenSocial();
			AchievementsMenu screen = main.achievementsMenu;
			Assert.Same(screen, BaseMenu.activeMenu);
			Assert.Equal("boec", screen.rows[0].icon.texture.name);
			Assert.Equal("100%", screen.rows[0].progress.text);
			Assert.True(screen.rows[0].facebookButton.activeSelf && screen.rows[0].twitterButton.activeSelf);
			Assert.Equal("polkovodec", screen.rows[31].icon.texture.name);
			Assert.Equal("0%", screen.rows[31].progress.text);
			Assert.False(screen.rows[31].facebookButton.activeSelf || screen.rows[31].twitterButton.activeSelf);

			// Offline, posting only opens the no-internet dialog and must not mark the achievement
			// as posted.
			screen.PostTwitter(0);
			Assert.Same(screen.waitMenu, BaseMenu.activePopupMenu);
			Assert.Equal(LocalizedTexts.GetValue(TEXT_ID.FB_NO_INTERNET_MASSAGE), screen.waitMenu.text.text);
			screen.waitMenu.Ok();
			Assert.Same(screen, BaseMenu.activeMenu);
			Assert.False(MelriRo_Progress.WasPostedTwitter(ACHIEVEMENT.CAPTAIN));
			Assert.Empty(PlayerLoop.errors);
		}

		[Fact]
		public void WithoutAdsEscapeOpensTheExitPromptItsBackReturnsAndQuitQuitsTheHost() {
			// The flag is static, so the finally block restores it for the tests that follow.
			CytarenSdk.IsNoAds = true;
			try {
				MainMenu main = Scene();
				Input.PressKey(KeyCode.Escape);
				Frames(1);
				Assert.Same(main.exitMenu, BaseMenu.activePopupMenu);
				Input.PressKey(KeyCode.Escape);
				Frames(1);
				Assert.True(BaseMenu.activePopupMenu == null);
				Assert.Same(main, BaseMenu.activeMenu);

				// Quit quits the host as the OS does: the reminders are set, the prefs are written and it ends.
				main.ExitPrompt();
				// Set after the prompt opens, so finding it after the reload shows that Quit wrote
				// the prefs; Run returning false shows that the host ended.
				PlayerPrefs.SetInt("unsaved", 1);
				Assert.False(Host.Program.Run("click ExitMenu.Quit"));
				PlayerPrefs.Reload();
				Assert.Equal(1, PlayerPrefs.GetInt("unsaved"));
				Assert.True(PlayerPrefs.HasKey("NotifyId"));
			}
			finally {
				CytarenSdk.IsNoAds = false;
			}
		}

		[Fact]
		public void PromoCodeLeftEmptyShowsTheErrorAndItsOkClosesTheWaitDialog() {
			MainMenu main = Scene();
			main.EnterPromoCode();
			Assert.Same(main.waitMenu, BaseMenu.activePopupMenu);
			// Cancelling the prompt leaves the code empty; answering the error alert with its
			// button 1 must close the wait dialog too.
			Assert.True(EtceteraAndroid.CancelPrompt());
			Assert.True(AMAlerts.Answer(1));
			Assert.False(main.waitMenu.gameObject.activeSelf);
		}

		[Fact]
		public void MapShowsStarsCurrentLevelLocksAndStartsALevelThroughTheBriefing() {
			CameraHorFOV.needAnim = false;
			// Three stars on level 0 and one on level 1, so the map shows 3, 1, then 0 on the
			// playable level 2 and -1 on the locked level 3.
			Win(0, CONST.STAR_PRICE[0, 0, 2]);
			Win(1, 100);
			MainMenu main = Scene();
			OpenMap(main);
			LevelSelectMenu map = main.levelSelectMenu;
			Assert.Equal(new[] { 3, 1, 0, -1 }, new[] { map.buttons[0].starCount, map.buttons[1].starCount, map.buttons[2].starCount, map.buttons[3].starCount });
			Assert.Equal(2, GameLogic.levelLocationNumber);
			// The avatar stands at the current level's button, compared through anchorMax.
			Assert.Equal(map.buttons[2].GetComponent<RectTransform>().anchorMax, map.myAvatar.GetComponent<RectTransform>().anchorMax);
			// The captain waits on his next level; location 1 is locked behind its balloon.
			Assert.True(map.bossAvatars[0].gameObject.activeSelf);
			Assert.Equal(map.buttons[9].GetComponent<RectTransform>().anchorMax, map.bossAvatars[0].anchorMax);
			Assert.True(map.locationLocks[1].baloon.gameObject.activeSelf);
			// 4 is the stars so far, 3 plus 1, against the location's start price.
			Assert.Equal("4/" + CONST.LOCATION_START_PRICE[1], map.locationLocks[1].starLabels.text);

			map.PlayLevel(2);
			Assert.Same(map.briefingMenu, BaseMenu.activePopupMenu);
			Assert.Equal("Score: 0", map.briefingMenu.points.text);
			map.briefingMenu.StartLevel();
			Assert.Equal("02_back_3", PlayerLoop.TakeSceneRequest());
			Assert.Equal(2, GameLogic.levelLocationNumber);
			Assert.Empty(PlayerLoop.errors);

			// Past the Dyson's first level (location 3, level 5) its marker waits on level 10.
			for (int i = 2; i <= 64; i++) Win(i, 100);
			map.Setup();
			Assert.Equal(map.buttons[69].GetComponent<RectTransform>().anchorMax, map.bossAvatars[3].anchorMax);
		}

		[Fact]
		public void LocationUnlocksForCoinsAndShortCoinsOfferAPackTheStoreRefuses() {
			MainMenu main = Scene();
			OpenMap(main);
			LevelSelectMenu map = main.levelSelectMenu;
			map.OpenLocation(1);
			Assert.Same(map.openLocationWindow, BaseMenu.activePopupMenu);
			map.openLocationWindow.Ok();
			// No coins: the smallest pack covering the price is offered, and the store says no.
			Assert.Same(map.waitMenu, BaseMenu.activePopupMenu);
			Assert.Contains(CONST.PRICE_COINS[2].ToString(), map.waitMenu.text.text);
			map.waitMenu.Ok();
			// The frames let the store's refusal arrive before its caption is checked.
			Frames(2);
			Assert.Equal(LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL), map.waitMenu.caption.text);
			map.waitMenu.Ok();
			Assert.False(Upgrade.WasLocationUnlocked(1));

			// Exactly the unlock price, so the coins end at 0.
			Upgrade.AddCoins(CONST.PRICE_SPEC[8]);
			map.OpenLocation(1);
			map.openLocationWindow.Ok();
			Assert.True(Upgrade.WasLocationUnlocked(1));
			Assert.Equal(0, Upgrade.GetCoins());
		}

		[Fact]
		public void AfterAFirstWinTheAvatarWalksOnAndTheNextBriefingOpens() {
			CameraHorFOV.needAnim = false;
			Win(0, 100);
			Win(1, 100);
			// A deal is queued, and needMove makes the avatar walk; input stays locked and level 1
			// shows 0 stars until the walk ends.
			Discount.Add(true, 0);
			LevelSelectMenu.needMove = true;
			MainMenu main = Scene();
			OpenMap(main);
			LevelSelectMenu map = main.levelSelectMenu;
			Assert.True(map.lockInput.activeSelf);
			Assert.Equal(0, map.buttons[1].starCount);
			Assert.True(BaseMenu.activePopupMenu == null);
			// Three seconds cover the walk, after which the star, the briefing and the queued deal
			// appear.
			Seconds(3f);
			Assert.False(LevelSelectMenu.needMove);
			Assert.Equal(1, map.buttons[1].starCount);
			Assert.Same(map.briefingMenu, BaseMenu.activePopupMenu);
			// The deal queued by the win started once the walk was over.
			Assert.Single(Discount.list);
			Assert.True(map.buttonIcons[0].transform.parent.gameObject.activeSelf);
			Assert.Empty(PlayerLoop.errors);
		}

		[Fact]
		public void LivesRefillForTwoMedalsAndOtherwiseTheAlertOffersMedals() {
			MainMenu main = Scene();
			OpenMap(main);
			LevelSelectMenu map = main.levelSelectMenu;
			Upgrade.SpendLife();
			Upgrade.SpendLife();
			// With no medals, Ok on the health menu opens the Cancel/Buy alert, and answer 0
			// cancels it.
			Assert.Equal(CONST.MAX_LIFE_COUNT - 2, Upgrade.GetLifes());
			map.ShowLifes();
			map.healthMenu.Ok();
			Assert.Equal(new[] { "Cancel", "Buy" }, AMAlerts.openButtons);
			Assert.True(AMAlerts.Answer(0));
			// Three medals: the refill costs two and leaves one.
			Upgrade.AddMedals(3);
			map.ShowLifes();
			map.healthMenu.Ok();
			Assert.Equal(CONST.MAX_LIFE_COUNT, Upgrade.GetLifes());
			Assert.Equal(1, Upgrade.GetMedals());
		}

		[Fact]
		public void ShopBuysAPlantAPowerupAndMedalsAndResetClearsIt() {
			MainMenu main = Scene();
			// Coins for exactly the plant and the powerup, so both purchases bring them to 0 and
			// the badge counts one affordable upgrade.
			Upgrade.AddCoins(CONST.PRICE_PLANT[0] + CONST.PRICE_SPEC[2]);
			main.OpenShop();
			Frames(2);
			ShopMenu shop = main.shopMenu;
			Assert.Equal((CONST.PRICE_PLANT[0] + CONST.PRICE_SPEC[2]).ToString(), shop.coins.text);
			Assert.Equal("1", shop.upgradeCount.text);

			shop.BuyPlant(0);
			Assert.Equal(1, Upgrade.GetValue(UPGRADE_ENTITY.SUNFLOWER));
			Assert.Same(shop.successMenu, BaseMenu.activePopupMenu);
			Assert.Equal("Sunflower I", shop.successMenu.caption.text);
			shop.successMenu.Ok();
			Assert.True(shop.shopPlantsTab.gameObject.activeSelf);
			Assert.Equal("Sunflower II", shop.shopPlantsTab.slots[0].caption.text);
			Assert.Equal("Available from level 3", shop.shopPlantsTab.slots[1].description[0].text);

			shop.BuyPowerup(2);
			Assert.Equal(1, Upgrade.GetSpec(1));
			Assert.Equal(0, Upgrade.GetCoins());
			shop.successMenu.Ok();
			Assert.True(shop.shopPowerupsTab.gameObject.activeSelf);

			// Tab 3 is the medals tab; opening it hides the plants tab.
			shop.OpenTab(3);
			shop.BuyMedals(0);
			Assert.Equal(CONST.MEDAL_PRICE[0], Upgrade.GetMedals());
			shop.successMenu.Ok();
			Assert.True(shop.shopMedalsTab.gameObject.activeSelf);
			Assert.False(shop.shopPlantsTab.gameObject.activeSelf);

			// Reset clears medals and upgrades, and the sunflower slot goes back to its first
			// grade.
			shop.ResetProgress();
			Assert.Equal(0, Upgrade.GetMedals());
			Assert.Equal(0, Upgrade.GetValue(UPGRADE_ENTITY.SUNFLOWER));
			Assert.Equal("Sunflower I", shop.shopPlantsTab.slots[0].caption.text);
			Assert.False(shop.salesTabButton.interactable);
			Assert.Empty(PlayerLoop.errors);
		}

		// Rules ------------------------------------------------------------------------------

		[Fact]
		public void PlantsArriveWithTheirLevelAndTheTemporaryUpgradeAddsOne() {
			Assert.Equal(0, Upgrade.GetValue(UPGRADE_ENTITY.SUNFLOWER));
			// The tomato is -1 until levels 0 and 1 are won, then 0.
			Assert.Equal(-1, Upgrade.GetValue(UPGRADE_ENTITY.TOMATO));
			Win(0, 100);
			Win(1, 100);
			Assert.Equal(0, Upgrade.GetValue(UPGRADE_ENTITY.TOMATO));
			// tempUpgrade is static, so the finally block sets it back to ALL.
			Upgrade.tempUpgrade = UPGRADE_ENTITY.TOMATO;
			try {
				Assert.Equal(1, Upgrade.GetValue(UPGRADE_ENTITY.TOMATO));
			}
			finally {
				Upgrade.tempUpgrade = UPGRADE_ENTITY.ALL;
			}
			// Sunflower and tomato upgrades and the pistol are for sale; the manure needs level 3.
			Assert.Equal(3, Upgrade.GetShopEnabledPlantCount(100000));
			Assert.Equal(0, Upgrade.GetSaleCount());
		}

		[Fact]
		public void LivesComeBackOverTimeAndCanBeGivenBack() {
			Assert.Equal(CONST.MAX_LIFE_COUNT, Upgrade.GetLifes());
			Upgrade.SpendLife();
			Assert.Equal(CONST.MAX_LIFE_COUNT - 1, Upgrade.GetLifes());
			// The next life is due within the last minute before LIFE_RESTORE_MINUTES.
			double minutes = (Upgrade.maxLifesTime - DateTime.UtcNow).TotalMinutes;
			Assert.InRange(minutes, Upgrade.LIFE_RESTORE_MINUTES - 1, Upgrade.LIFE_RESTORE_MINUTES);
			// Spending more lives than exist stops at 0.
			for (int i = 0; i < CONST.MAX_LIFE_COUNT + 2; i++) Upgrade.SpendLife();
			Assert.Equal(0, Upgrade.GetLifes());
			Upgrade.UnSpendLife(1, false);
			Assert.Equal(1, Upgrade.GetLifes());
			Upgrade.SetMaxLifes();
			Assert.Equal(CONST.MAX_LIFE_COUNT, Upgrade.GetLifes());
		}

		[Fact]
		public void LocationsUnlockInTurn() {
			Assert.True(Upgrade.WasLocationUnlocked(0));
			Assert.Equal(1, Upgrade.UnlockNextLocation(true));
			Assert.Equal(2, Upgrade.UnlockNextLocation(true));
			// This lands on location 3's first level only while Win's 30 levels per location
			// equals LEVELS_IN_LOCATION.
			Win(CONST.LEVELS_IN_LOCATION * 3, 100);
			Upgrade.CheckUnlock();
			Assert.True(Upgrade.WasLocationUnlocked(3));
			Assert.Equal(0, Upgrade.UnlockNextLocation(true));
		}

		[Fact]
		public void DiscountsQueueStartAtMostTwoAndDropWhenUnusable() {
			int changes = 0;
			Action<Discount[]> listener = l => changes++;
			Discount.onChange += listener;
			try {
				// Add only queues a deal; the list stays empty until StartNext.
				Discount.Add(false, 1);
				Assert.Empty(Discount.list);
				Discount.StartNext();
				Assert.True(Discount.isNew);
				Assert.Equal(Discount.TYPE.POT, Discount.list[0].type);
				Assert.Equal(MelriRo_ITEM.POT, Discount.list[0].item);
				Discount.Add(true, 0);
				Discount.StartNext();
				Assert.Equal(Discount.TYPE.PARTIAL, Discount.list[1].type);
				Discount.Add(false, 2);
				Discount.StartNext();
				Assert.Equal(2, Discount.list.Length);
				// Three StartNext calls give two changes: the third starts nothing, as no more
				// than two deals run at once.
				Assert.Equal(2, changes);
				// Every plant at the top: the plant deal can't be used any more.
				for (int i = 0; i < 7; i++) Upgrade.SetValue((UPGRADE_ENTITY)i, 2);
				Discount.RemoveUnavailable();
				Assert.Single(Discount.list);
				// Applying the remaining deal pays PRICE_COINS[2] coins.
				Discount.list[0].Apply();
				Assert.Equal(CONST.PRICE_COINS[2], Upgrade.GetCoins());
			}
			finally {
				// onChange is static, so the listener has to go even when an assert fails.
				Discount.onChange -= listener;
			}
		}
	}
}
