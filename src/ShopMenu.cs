/*
 * Runs the shop screen: it switches tab groups, grants purchases and shows result dialogs. Plant
 * and powerup purchases go through a private try-buy method that spends coins. When coins fall
 * short, the public wrapper offers the first coin pack that covers the shortfall through waitMenu,
 * credits it on success and calls the same try-buy method again. Coin, medal and double-coin
 * rewards are granted directly by GetReward. Most result dialogs reopen a tab when closed: plants
 * return to tab 0, powerups to 1, coin rewards to 2, medals to 3, and a few items to 5.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopMenu : CurrencyMenu
{
	/// <summary>
	/// Serializable wrapper so the inspector can hold a jagged array, with one list of GameObjects
	/// per tab.
	/// </summary>
	[System.Serializable]
	public class TabList
	{
		public GameObject[] list;		
	}

	/// <summary>
	/// GetReward has branches for COINS, MEDALS and COINS_DOUBLE; Restore runs its own flow.
	/// </summary>
	public enum BUY_TYPE
	{
		COINS = 0,
		MEDALS = 1,
		COINS_DOUBLE = 2,
		RESTORE = 3,
	}

	// Inspector Fields ---------------------------------------------------------------
	
	public TabList[] tabGameObjects;
	public RectTransform[] tabContainers;
	public WaitMenu waitMenu;
	public SuccessMenu successMenu;
	/// <summary>
	/// Badge texts whose parent objects are shown only while their count is positive.
	/// </summary>
	public Text		powerupCount;
	public Text		upgradeCount;
	public Text		saleCount;
		
	public ShopPlantsTab	shopPlantsTab;
	public ShopPowerupsTab	shopPowerupsTab;
	public ShopCoinsTab		shopCoinsTab;
	public ShopMedalsTab	shopMedalsTab;
	public ShopCoinsTab		shopFreeCoinsTab;
	public ShopSalesTab		shopSalesTab;
	public ScrollRect[]		scrollRects;
	
	// Hint
	public GameObject		hint;
	public ButtonOnlyLeft	salesTabButton;
	
	// Event Methods ------------------------------------------------------------------
		
	public void OpenTab( int index )
	{		
		// Deactivates every other tab's objects before activating the chosen tab's, so an object
		// listed under several tabs ends up active whenever any of them opens. Null entries are
		// skipped, and an index outside the array leaves every tab hidden.
		for ( int i = 0; i < tabGameObjects.Length; i++ )
			if ( index != i )
				foreach ( GameObject go in tabGameObjects[i].list )
					if ( go != null )
						go.SetActive( false );

		for ( int i = 0; i < tabGameObjects.Length; i++ )
			if ( index == i )
				foreach ( GameObject go in tabGameObjects[i].list )
					if ( go != null )
						go.SetActive( true );
	}		
	
	// Public Methods -----------------------------------------------------------------
	
	public override void SetActive(bool value)
	{
		base.SetActive (value);
		
		if ( value && hint != null )
		{
			// The hint is shown only at levelLocationNumber 4, while the SUNFLOWER upgrade is
			// below 1 and GameLogic reports the round ended without a loss; otherwise it is
			// hidden.
			hint.SetActive( GameLogic.levelLocationNumber == 4 && Upgrade.GetValue(UPGRADE_ENTITY.SUNFLOWER) < 1 &&
				GameLogic.isEnd && !GameLogic.isLose );
		}
		if ( value )
		{
			// Opens tab 0 if any plant upgrade is affordable at the current balance, else tab 1 if
			// any powerup is, else tab 2.
			if ( Upgrade.GetShopEnabledPlantCount( Upgrade.GetCoins() ) > 0 )
				OpenTab(0);
			else if ( Upgrade.GetShopEnabledSpecCount( Upgrade.GetCoins() ) > 0 )
				OpenTab(1);
			else
				OpenTab(2);
		}
		
		if (value)
		{
			SetupSalesTabButton();
		}
	}
	
	/// <summary>
	/// Applies the same effect as buying item 7 in _BuyPlant, setting upgrade entities 0 to 6 to
	/// level 2, but spends no coins.
	/// </summary>
	public void GetManureReward()
	{		
		int plantIndex = 7;
		for ( int i = 0; i < 7; i++ )
			Upgrade.SetValue( (UPGRADE_ENTITY)i, 2 );
		
		shopSalesTab.OnEnable();
				
		// With plantIndex fixed at 7, this resolves to SHOP_ITEM.UPGRADE_ALL and the callback
		// reopens tab 5.
		int index = (int)SHOP_ITEM.UPGRADE_ALL + plantIndex - 7;
		string[] text = ShopDesc.list[ index ].description[ (int)Localization.language ].Split('\n');
		successMenu.Show( text[0], text[1], this, SuccessMenu.SUCCESS_TYPE.PLANTS, plantIndex, delegate(bool result)
		{	
			OpenTab( plantIndex != 7 ? 0 : 5 );
		});
		
		GameLogic.AfterUpgrade();
	}

	/// <summary>
	/// Returns false when SpendCoins refuses, which lets BuyPlant fall back to the coin-pack offer.
	/// Values 0 to 6 are plant slots mapped through ShopPlantsTab.adapter; 7 and 8 are the items
	/// handled in the switch below.
	/// </summary>
	private bool _BuyPlant( int value )
	{
		if ( value < 7 )
		{
			int curValue = Upgrade.GetValue( ShopPlantsTab.adapter[value] );
			// PRICE_PLANT is read as rows of 8: the row is the current level and the column is the
			// entity's enum value. For example, level 1 of an entity with value 3 reads index 11.
			// ShopPlantsTab makes this button interactable only at levels 0 and 1.
			int price = CONST.PRICE_PLANT[ curValue*8 + (int)ShopPlantsTab.adapter[value] ];
		
			if ( Upgrade.SpendCoins( price ) )
			{
				curValue++;
				Upgrade.SetValue( ShopPlantsTab.adapter[value], curValue );
				shopPlantsTab.OnEnable();
								
				// Picks the entry the slot showed when it was bought: after the first purchase
				// curValue is 1 and this gives value*2; after the second it is 2 and gives
				// value*2+1.
				int index = value*2 + Mathf.Min( Mathf.Max( curValue-1, 0 ), 1 );
				string[] text = ShopDesc.list[ index ].description[ (int)Localization.language ].Split('\n');
				successMenu.Show( text[0], text[1], this, SuccessMenu.SUCCESS_TYPE.PLANTS, value, delegate(bool result)
				{	
					OpenTab(0);
				});
				
				// AfterUpgrade runs after each successful plant purchase and after
				// GetManureReward, but not after powerup purchases.
				GameLogic.AfterUpgrade();
				return true;
			}
		}
		else
		{
			// Items 7 and 8 use column 7 of rows 0 and 1 respectively.
			int price = CONST.PRICE_PLANT[ (value-7)*8 + 7 ];
			if ( Upgrade.SpendCoins( price ) )
			{
				switch ( value )
				{
				case 7: // Manure
                        for ( int i = 0; i < 7; i++ )
						    Upgrade.SetValue( (UPGRADE_ENTITY)i, 2 );
				
						shopSalesTab.OnEnable();
				
						break;
				case 8: // Pistol
                        Upgrade.AddDamage();
                        shopPlantsTab.OnEnable();
                        break;
				}	
				
				// Entries for items 7 and 8 follow UPGRADE_ALL in order, matching the indices
				// ShopPlantsTab displays.
				int index = (int)SHOP_ITEM.UPGRADE_ALL + value - 7;
				string[] text = ShopDesc.list[ index ].description[ (int)Localization.language ].Split('\n');
				successMenu.Show( text[0], text[1], this, SuccessMenu.SUCCESS_TYPE.PLANTS, value, delegate(bool result)
				{	
					OpenTab( value != 7 ? 0 : 5 );
				});
				
				GameLogic.AfterUpgrade();
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// On a failed attempt, recomputes the price _BuyPlant used and hands _BuyPlant itself to the
	/// shortage offer as the retry, together with the tab to return to.
	/// </summary>
	public void BuyPlant( int value )
	{
		if (!_BuyPlant(value))
		{
			if ( value < 7 )
			{
				int curValue = Upgrade.GetValue( ShopPlantsTab.adapter[value] );
				int price = CONST.PRICE_PLANT[ curValue*8 + (int)ShopPlantsTab.adapter[value] ];
				BuyPlantOrPowerup(value, price, 0, _BuyPlant );
			}
			else
			{
				int price = CONST.PRICE_PLANT[ (value-7)*8 + 7 ];
				BuyPlantOrPowerup(value, price, value != 7 ? 0 : 5, _BuyPlant );
			}
		}
	}
	
	private bool _BuyPowerup(int value)
	{
		int price = CONST.PRICE_SPEC[value];
		if (Upgrade.SpendCoins(price))
		{
			// POWERUP_ADD_COUNT is read as 3 rows of 7: a purchase adds row i's entry for this
			// item to spec counter i. For example, item 2 adds entries 2, 9 and 16.
			for (int i = 0; i < 3; i++)
				Upgrade.AddSpec(i, CONST.POWERUP_ADD_COUNT[i * 7 + value]);
		
			string[] text = ShopDesc.list[(int)SHOP_ITEM.FIRS_AID + value].description[(int)Localization.language].Split('\n');
			successMenu.Show(text[0], text[1], this, SuccessMenu.SUCCESS_TYPE.POWERUPS, value, delegate(bool result)
			{
				// Item 6 returns to tab 5; the others return to the powerups tab 1.
				OpenTab(value != 6 ? 1 : 5);
			});

			return true;
		}

		return false;
	}
	
	public void BuyPowerup(int value)
	{
		if (!_BuyPowerup(value))
		{
			int price = CONST.PRICE_SPEC[value];
			BuyPlantOrPowerup(value, price, value != 6 ? 1 : 5, _BuyPowerup );
		}
	}
	
	/// <summary>
	/// Offers the first of five coin packs (indices 0 to 4) whose PRICE_COINS amount covers the
	/// shortfall. For example, a price of 500 with 120 coins gives needPrice 380, and the first
	/// index whose amount is at least 380 is chosen. If no pack covers it, the method returns
	/// without a dialog.
	/// </summary>
	private void BuyPlantOrPowerup(int value, int price, int backTab, System.Func<int, bool> buyFunc )
	{	
		int needPrice = price - Upgrade.GetCoins();
		int i = 0;
		for ( i = 0; i <= 4; i++ )
			if ( needPrice <= CONST.PRICE_COINS[i] ){
				break;
			}
			
		if ( i > 4 )
			return;
			
		// NOT_ENOUGH_TEXT must split into at least four lines; the shortfall and the pack amount
		// are inserted between them.
		string[] notEnoughTexts = LocalizedTexts.GetValue(TEXT_ID.NOT_ENOUGH_TEXT).Split('\n');
		waitMenu.Show( LocalizedTexts.GetValue(TEXT_ID.NOT_ENOUGH_CAPTION),  
			notEnoughTexts[0] + needPrice.ToString() + notEnoughTexts[1] + "\n" + notEnoughTexts[2] + CONST.PRICE_COINS[i].ToString() + notEnoughTexts[3], 
			false, true, true, this, delegate(bool ok) 
		{
			if ( ok )
			{
				// Replaces the offer with a waiting message while the store request runs.
				waitMenu.Show(
					LocalizedTexts.GetValue(TEXT_ID.PROC_WAIT),  // Ожидание операции
					LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST),  // Запрос отправлен\nОжидайте пожалуйста ...
					true, false, false, this);																								
						
				// The pack index i is passed as the store item. On success the amount for the
				// returned val is credited and buyFunc retries the original purchase.
				waitMenu.BuyItem((MelriRo_ITEM)i, delegate (bool success, int val)
				{
					if ( success )
					{
						int s = CONST.PRICE_COINS[ val ];
						Upgrade.AddCoins( s );
						buyFunc.Invoke(value);
					}
					else
						waitMenu.Show( LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST_FAIL), 
							false, true, false, this, delegate(bool a) 
						{
							OpenTab( backTab );
						});
				});
			}
			
			// Runs after the ok branch as well as on cancel, so the tab is reopened as soon as the
			// first dialog closes.
			OpenTab(backTab);
		});
	}
	
	public void BuyCoins( int value )
	{		
		PAI_ADV.NoCBOnResume = true;
		Buy( value, BUY_TYPE.COINS );		
	}

	public void BuyDoubleCoins()
	{
		Buy( 0, BUY_TYPE.COINS_DOUBLE );
	}

	public void Restore()
	{
		waitMenu.Show(
			LocalizedTexts.GetValue(TEXT_ID.PROC_WAIT),  // Ожидание операции
			LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST),  // Запрос отправлен\nОжидайте пожалуйста ...
			true, false, false, this);
		
		// On success sets doubleCoins and shows the RESTORE entry; on failure shows the
		// request-fail dialog. Both paths return to tab 2.
		waitMenu.Restore( delegate(bool success)
		{									
			int index = (int)SHOP_ITEM.RESTORE;		
			SuccessMenu.SUCCESS_TYPE successType = SuccessMenu.SUCCESS_TYPE.COINS;
			if ( success )								
				Upgrade.doubleCoins = true;
						
			// Back to menu
			int backTab = 2;
			if ( success )
			{
				string[] text = ShopDesc.list[index].description[ (int)Localization.language ].Split('\n');
				successMenu.Show( text[0], text[1], this, 
				successType, 5, delegate(bool result)
				{	
					OpenTab(backTab);
				});
			}
			else
			{
				waitMenu.Show( LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL),
					LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST_FAIL),
					false, true, false, this, delegate(bool result)
				{
					OpenTab(backTab);
				});
			}
		});
	}
	
	public void BuyMedals( int value )
	{
		Buy( value, BUY_TYPE.MEDALS );
	}
	
	private void Buy( int value, BUY_TYPE type )
	{
		GetReward( value, type );
	}
	
	/// <summary>
	/// Grants the reward immediately and shows its shop text; PRICE_COINS and MEDAL_PRICE entries
	/// are the amounts added to the balance.
	/// </summary>
	private void GetReward( int value, BUY_TYPE type )
	{		
		int index = 0;
		// These defaults (index 0, UNKNOWN, tab 0) remain only for a type with no branch below.
		SuccessMenu.SUCCESS_TYPE successType = SuccessMenu.SUCCESS_TYPE.UNKNOWN;
		int backTab = 0;
		switch ( type )
		{
		case BUY_TYPE.COINS:
			index = (int)SHOP_ITEM.COINS_10 + value;
			successType = SuccessMenu.SUCCESS_TYPE.COINS;
			Upgrade.AddCoins( CONST.PRICE_COINS[ value ] );
			backTab = 2;			
			break;
		case BUY_TYPE.MEDALS:
			index = (int)SHOP_ITEM.MEDAL_5 + value;
			successType = SuccessMenu.SUCCESS_TYPE.MEDALS;
			Upgrade.AddMedals( CONST.MEDAL_PRICE[ value ] );
			backTab = 3;
			break;
		case BUY_TYPE.COINS_DOUBLE:
			index = (int)SHOP_ITEM.DOUBLE;
			successType = SuccessMenu.SUCCESS_TYPE.COINS;
			Upgrade.doubleCoins = true;
			backTab = 2;
			// value is used afterwards only by successMenu, so the dialog receives 5 rather than
			// the caller's 0, the same value Restore passes.
			value = 5;
			break;
		}	
		
		string[] text = ShopDesc.list[index].description[ (int)Localization.language ].Split('\n');
		successMenu.Show( text[0], text[1], this, 
			successType, value, delegate(bool result)
		{	
			OpenTab(backTab);
		});
	}
	
	// Protected methods --------------------------------------------------------------
	
	protected override void OnChangeCoins (int value)
	{
		// After the base handler, recounts affordable powerups and plant upgrades for the new
		// balance and hides each badge when its count is zero.
		base.OnChangeCoins (value);
		
		int newPowerupCount = Upgrade.GetShopEnabledSpecCount( value );
		powerupCount.transform.parent.gameObject.SetActive( newPowerupCount > 0 );
		powerupCount.text = newPowerupCount.ToString();
		
		int newUpgradeCount = Upgrade.GetShopEnabledPlantCount( value );
		upgradeCount.transform.parent.gameObject.SetActive( newUpgradeCount > 0 );
		upgradeCount.text = newUpgradeCount.ToString();
	}

	public void ResetProgress()
	{
		// DeleteAll also removes the one-time reward keys set by LikeFB and FollowTW, so those
		// rewards become claimable again. The tabs are then refreshed to show the reset state.
		Upgrade.Reset();
		PlayerPrefs.DeleteAll();
		
		shopPlantsTab.OnEnable();
        shopPowerupsTab.OnEnable();
        shopCoinsTab.OnEnable();
        shopMedalsTab.OnEnable();
        shopSalesTab.OnEnable();
	}
	
	public void SetupSalesTabButton()
	{
		// The sales badge and tab button follow the sale count: shown and clickable when it is
		// positive, hidden and disabled at zero.
		int salesCount = Upgrade.GetSaleCount();
		if (salesCount > 0)
		{
			saleCount.transform.parent.gameObject.SetActive(true);
			saleCount.text = Upgrade.GetSaleCount().ToString();
			salesTabButton.interactable = true;
		}
		else
		{
			saleCount.transform.parent.gameObject.SetActive(false);
			salesTabButton.interactable = false;
		}
	}
	
	public void LikeFB()
	{
		// Without network reachability, shows a failure dialog and stops before any request is
		// made.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{			
			waitMenu.Show(
				LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL),
				LocalizedTexts.GetValue(TEXT_ID.FB_NO_INTERNET_MASSAGE),
				false, true, false, null, delegate(bool result) {});
			
			return;
		}
		
		RequestsServer.Instance.CheckLike( delegate(bool result)
		{
			// The PlayerPrefs key makes the 400-coin reward one-time until PlayerPrefs is cleared;
			// a repeated positive check adds nothing.
			if ( result && !PlayerPrefs.HasKey( "melriro_fb_like" ) )
			{
				PlayerPrefs.SetInt( "melriro_fb_like", 1 );
				Upgrade.AddCoins( 400 );
				
				// Unity makes a destroyed MonoBehaviour compare equal to null, so the tab is
				// refreshed only if this menu still exists when the callback runs.
				if ( this != null )
					shopFreeCoinsTab.OnEnable();
			}
		});		
	}
	
	public void FollowTW()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{			
			waitMenu.Show(
				LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL),
				LocalizedTexts.GetValue(TEXT_ID.FB_NO_INTERNET_MASSAGE),
				false, true, false, null, delegate(bool result) {});
			
			return;
		}
		
		// Same one-time 400-coin flow as LikeFB, with its own PlayerPrefs key.
		RequestsServer.Instance.CheckTwitterFollow( delegate(bool result)
		{
			if ( result && !PlayerPrefs.HasKey( "melriro_tw_follow" ) )
			{
				PlayerPrefs.SetInt( "melriro_tw_follow", 1 );
				Upgrade.AddCoins( 400 );
				
				if ( this != null )
					shopFreeCoinsTab.OnEnable();
			}
		});		
	}
	
	public void GetFreeCoins()
	{
		PAI_ADV._waitmenu = waitMenu;
		if ( Application.internetReachability == NetworkReachability.NotReachable )
		{
			waitMenu.Show(
				LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL),
				LocalizedTexts.GetValue(TEXT_ID.FB_NO_INTERNET_MASSAGE),
				false, true, false, null, delegate(bool result) {});
			
			return;
		}
		
		waitMenu.Show(
				LocalizedTexts.GetValue(TEXT_ID.PROC_WAIT),  // Ожидание операции
				LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST),  // Запрос отправлен\nОжидайте пожалуйста ...
				true, false, false, this);
		
		Debug.Log("Vungle play "+ Vungle.isAdvertAvailable().ToString());
		
		// The wait dialog is followed directly by an ADS_NO_DATA failure dialog whose callback
		// hides waitMenu, so this path grants no coins.
		waitMenu.Show(
				LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL),
				LocalizedTexts.GetValue(TEXT_ID.ADS_NO_DATA),
				false, true, false, null, delegate(bool r){
			
			waitMenu.SetActive(false);
		});
	}		
}
