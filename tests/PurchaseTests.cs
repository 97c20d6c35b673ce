using System;
using com.amazon.device.iap.cpt;
using UnityEngine;
using Xunit;

namespace Tests {
	public class PurchaseTests : EngineTest {
		ShopMenu OpenShop() {
			Host.Scenes.Load("1");
			// The store answers Init's purchase updates on the next frame. Init runs once a
			// process: ask again, in case an earlier test ended before the store's answer.
			AmazonIapV2Impl.Instance.GetPurchaseUpdates(new ResetInput());
			Frames(2);
			Host.Program.Click("MainMenu.OpenShop");
			Frames(2);
			return UnityEngine.Object.FindObjectOfType<ShopMenu>();
		}

		[Fact]
		public void CoinPackOfferedWhenShortFailsUnpaidThenCreditsWhenPaid() {
			ShopMenu shop = OpenShop();
			WaitMenu wait = shop.waitMenu;
			shop.BuyPowerup(0);
			Assert.Equal("You need 200 more coins.\nBuy a pack of 1000 coins?", wait.text.text);
			wait.Ok();
			Frames(2);
			Assert.Equal(LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST_FAIL), wait.text.text);
			Assert.Equal(0, Upgrade.GetCoins());
			wait.Ok();

			AmazonIapV2Impl.answerPaid = true;
			try {
				shop.BuyPowerup(0);
				wait.Ok();
				Frames(2);
			} finally {
				AmazonIapV2Impl.answerPaid = false;
			}
			// The pack is credited and the powerup bought with it.
			Assert.Equal(CONST.PRICE_COINS[0] - CONST.PRICE_SPEC[0], Upgrade.GetCoins());
			Assert.Equal(CONST.POWERUP_ADD_COUNT[0], Upgrade.GetSpec(0));
			Assert.Empty(PlayerLoop.errors);
		}

		[Fact]
		public void StorePricesReachTheShop() {
			OpenShop();
			// The store lists no price here, so the coin packs show the buy button's text.
			Assert.Equal(22, BaseMenu.itemPrice.Length);
			Assert.Equal(LocalizedTexts.GetValue(TEXT_ID.BUY_BUTTON), ShopDesc.list[21].price);
		}

		[Fact]
		public void RewardVideoGivesOneHundredCoinsOnceOnTheVideoNetworksTurn() {
			// A second load of the menus must not add a second reward listener.
			OpenShop();
			OpenShop();
			PAI_ADV.TypeOfAdv = 0;
			PAI_ADV.ShowAdv(PAI_ADV.Adv_Type.FreeCoins_shop);
			Assert.Equal(0, Upgrade.GetCoins());
			PAI_ADV.ShowAdv(PAI_ADV.Adv_Type.FreeCoins_shop);
			Assert.Equal(100, Upgrade.GetCoins());
			// A non-reward ad ending gives nothing.
			PAI_ADV.ShowAdv(PAI_ADV.Adv_Type.Start);
			PAI_ADV.VungleEnd();
			Assert.Equal(100, Upgrade.GetCoins());
		}

		[Fact]
		public void FullscreenAdAnswersFalseOffAndroidAndNativeMessagesBecomeEvents() {
			// With no instance yet (as when no place id is set) the answer is false too.
			bool? answer = null;
			AdsSdk.ShowFullScreen(r => answer = r);
			Assert.False(answer);
			AdsSdk ads = new GameObject("AdsSdk").AddComponent<AdsSdk>();
			Frames(1);
			bool? shown = null;
			AdsSdk.ShowFullScreen(r => shown = r);
			Assert.False(shown);

			MonetizationListener listener = new GameObject("Listener").AddComponent<MonetizationListener>();
			PurchaseEventArgs got = null;
			EventHandler<PurchaseEventArgs> handler = (s, e) => got = e;
			MonetizationListener.PurchaseReceived += handler;
			try {
				listener.onPurchaseEventReceive(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("0|SMS|coins")));
			} finally {
				MonetizationListener.PurchaseReceived -= handler;
			}
			Assert.Equal("SMS", got.PaymentMethod);
			Assert.Equal("coins", got.MetaInfo);
		}
	}
}
