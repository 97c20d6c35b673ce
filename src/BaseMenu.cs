/*
 * Shows and hides menu screens, tracking in two static slots the one full-screen menu and the one
 * popup that are open. SetActive is the only place that fills and clears those slots, and Open,
 * OpenWithBack, ClickBackButton and CloseOpened all route through it. Popups grow in with an
 * overshooting scale animation driven from Update, and Escape triggers the back action. The static
 * Init runs once, from the first Awake, to derive screen-based sizes in CONST and to set up
 * progress and purchases; the price callback it registers later fills in shop prices.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BaseMenu : MonoBehaviour
{
	/// <summary>
	/// Each SetActive(false) also clears its own slot, so both slots end empty.
	/// </summary>
	public static void CloseOpened()
	{
		if(BaseMenu._activeMenu != null)
		{
			BaseMenu._activeMenu.SetActive(false);
		}
		if(BaseMenu._activePopupMenu != null)
		{
			BaseMenu._activePopupMenu.SetActive(false);
		}
	}

	public void ClickButton()
	{
		MenuController.Click();
	}

	public static BaseMenu activeMenu
	{
		get
		{
            return _activeMenu;
            }
	}

	public static BaseMenu activePopupMenu
	{
		get
		{
            return BaseMenu._activePopupMenu;
		}
	}

	/// <summary>
	/// Keeps the caller as a one-shot return target, which takes priority over the inspector's
	/// backMenu. This does not call CloseOpened, but SetActive still hides the previous occupant of
	/// the same slot.
	/// </summary>
	public virtual void OpenWithBack(BaseMenu backMenu)
	{
		this._backMenu = backMenu;
		this._popupTime = this.popup ? 1f : 0f;
		foreach (Transform scaled in this.popupScale)
		{
			scaled.localScale = (this.popup ? 0f : 1f) * Vector3.one;
		}
		this.SetActive(true);
		this.ClickButton();
	}

	public void Open()
	{
		// A full-screen menu also dismisses any open popup, because CloseOpened empties both
		// slots.
		if(!this.popup)
		{
			BaseMenu.CloseOpened();
		}
		this._popupTime = this.popup ? 1f : 0f;
		foreach (Transform scaled in this.popupScale)
		{
			scaled.localScale = (this.popup ? 0f : 1f) * Vector3.one;
		}
		this.SetActive(true);
		this.ClickButton();
	}

	public virtual void ClickBackButton()
	{
		// Every active menu's Update calls this on Escape, so only the topmost menu acts: the open
		// popup, or the full-screen menu when no popup is open.
		if((this.popup && BaseMenu._activePopupMenu == this) || (BaseMenu._activePopupMenu == null && !this.popup && BaseMenu._activeMenu == this))
		{
			List<string> list = new List<string>();
			list.Add("AchievementsMenu");
			list.Add("LevelSelectMenu");
			list.Add("BriefingWindow");
			// For these menus, and for the shop unless its return target is EndLevelWindows, the
			// CytarenSdk banner and native calls run before the menu closes.
			if(list.Contains(base.gameObject.name) || (base.gameObject.name == "ShopMenu" && (this._backMenu == null || this._backMenu.gameObject.name != "EndLevelWindows")))
			{
				X.Debug.Log("ShowBanner");
				CytarenSdk.Instance.ShowBannerBottom();
                                CytarenSdk.Instance.CloseBigNative();
                                CytarenSdk.Instance.LoadBigNativeNormal();
                                CytarenSdk.Instance.ShowBannerBottom();
                            }
			this.SetActive(false);
			// The one-shot target is used first and then cleared; otherwise the fixed backMenu is
			// shown.
			if(this._backMenu != null)
			{
				this._backMenu.SetActive(true);
				this._backMenu = null;
			}
			else if(this.backMenu != null)
			{
				this.backMenu.SetActive(true);
			}
			this.ClickButton();
		}
	}

	/// <summary>
	/// Activating a menu first deactivates a different occupant of its slot, and that nested call
	/// clears the slot. Deactivating clears the slot only if this menu holds it.
	/// </summary>
	public virtual void SetActive(bool value)
	{
		base.gameObject.SetActive(value);
		if(value)
		{
			if(this.popup)
			{
				if(BaseMenu._activePopupMenu != null && BaseMenu._activePopupMenu != this)
				{
					BaseMenu._activePopupMenu.SetActive(false);
					BaseMenu._activePopupMenu = null;
				}
				BaseMenu._activePopupMenu = this;
			}
			else
			{
				if(BaseMenu._activeMenu != null && BaseMenu._activeMenu != this)
				{
					BaseMenu._activeMenu.SetActive(false);
					BaseMenu._activeMenu = null;
				}
				BaseMenu._activeMenu = this;
			}
		}
		else
		{
			if(!this.popup && BaseMenu._activeMenu == this)
			{
				BaseMenu._activeMenu = null;
			}
			if(this.popup && BaseMenu._activePopupMenu == this)
			{
				BaseMenu._activePopupMenu = null;
			}
		}
	}

	public virtual void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			this.ClickBackButton();
		}
		// _popupTime falls from 1 to 0 at 4 per second, so the grow-in lasts 0.25 s.
		if(this._popupTime > 0f)
		{
			this._popupTime -= Time.deltaTime * 4f;
			if(this._popupTime <= 0f)
			{
				foreach (Transform scaled in this.popupScale)
				{
					scaled.localScale = Vector3.one;
				}
			}
			else
			{
				// With t = 1 - _popupTime, scale = (1 - (1.3t - 1)²) / 0.91. This gives 0 at t =
				// 0, (1 - 0.09) / 0.91 = 1 at t = 1, and a peak of about 1.1 near t ≈ 0.77, which
				// is the overshoot.
				float scale = 1f - this._popupTime;
				scale = 1.3f * scale - 1f;
				scale = (1f - scale * scale) / 0.91f;
				foreach (Transform scaled in this.popupScale)
				{
					scaled.localScale = Vector3.one * scale;
				}
			}
		}
	}

	public virtual void Awake()
	{
		BaseMenu.Init();
	}

	public static void Init()
	{
		if(BaseMenu._inited)
		{
			return;
		}
        BaseMenu._inited = true;
        BaseMenu._dimentions.x = Screen.width;
		BaseMenu._dimentions.y = Screen.height;
       
        // The swap makes x the longer side, so the ratio is at least 1 in either orientation.
        if (BaseMenu._dimentions.y > BaseMenu._dimentions.x)
        {
            float d = _dimentions.y;
            BaseMenu._dimentions.y = BaseMenu._dimentions.x;
            BaseMenu._dimentions.x = d;
        }
		
		UnityEngine.Debug.Log(BaseMenu._dimentions);
		BaseMenu.ratio = BaseMenu._dimentions.x / BaseMenu._dimentions.y;
		if(BaseMenu.ratio > 1.35f)
		{
			// Both branches end at pixelSize = 6.4 / height. In the 640 branch the divisor is 1;
			// in the 768 branch the value is 7.68 / height and the divisor is 1.2. At 1280×720
			// (ratio 1.78) this gives pixelSize ≈ 0.00889, cells of 106 by 90 pixels, and
			// CELL_SIZE ≈ (0.942, 0.8).
			BaseMenu.pixelSize = 0.01f / BaseMenu._dimentions.y * 640f;
			BaseMenu.pixelSize /= 0.5f * BaseMenu.pixelSize * BaseMenu._dimentions.y / 3.2f;
			CONST.CELL_SIZE = new Vector2(Mathf.Floor(BaseMenu._dimentions.x / 12f), Mathf.Floor(BaseMenu._dimentions.y / 8f));
		}
		else
		{
			BaseMenu.pixelSize = 0.01f / BaseMenu._dimentions.y * 768f;
			BaseMenu.pixelSize /= 0.5f * BaseMenu.pixelSize * BaseMenu._dimentions.y / 3.2f;
			CONST.CELL_SIZE = new Vector2(Mathf.Floor(BaseMenu._dimentions.x / 12.8f), Mathf.Floor(BaseMenu._dimentions.y / 9.6f));
		}
        UnityEngine.Debug.Log(BaseMenu.pixelSize);
		CONST.CELL_SIZE.x = CONST.CELL_SIZE.x * BaseMenu.pixelSize;
		CONST.CELL_SIZE.y = CONST.CELL_SIZE.y * BaseMenu.pixelSize;
		// For that example, CELL_RADIUS ≈ 0.871 and CHARACTER_SIZE_MULTIPLIER ≈ 1.089.
		CONST.CELL_RADIUS = 0.5f * (CONST.CELL_SIZE.x + CONST.CELL_SIZE.y);
		CONST.CHARACTER_SIZE_MULTIPLIER = CONST.CELL_RADIUS / 0.8f;
		// 1.3962634 rad is 80°. The maximum aim angle is that angle stretched by the cell aspect
		// ratio, then converted to degrees with Mathf.Rad2Deg.
		CONST.MAX_ANGLE = Mathf.Atan(CONST.CELL_SIZE.y / CONST.CELL_SIZE.x * Mathf.Tan(1.3962634f)) * Mathf.Rad2Deg;
		MelriRo_Progress.Init();
		AM_Purchase.productPricesReceived += BaseMenu.OnProductPricesReceived;
		if(!string.IsNullOrEmpty(MelriRo_Platform.validateURL))
		{
			MelriRo_Purchase.Init(new Action<object, Action<bool>>(RequestsServer.ValidatePurchase));
		}
		else
		{
			MelriRo_Purchase.Init(null);
		}
	}

	/// <summary>
	/// Every index read below must exist in the array. A null or empty array is stored but changes
	/// no prices. Blank shop entries fall back to the buy-button text, while blank discount entries
	/// keep their old price. Open shop tabs then rerun OnEnable to show the new values.
	/// </summary>
	private static void OnProductPricesReceived(string[] itemPrice)
	{
		BaseMenu.itemPrice = itemPrice;
		if(itemPrice == null || itemPrice.Length == 0)
		{
			return;
		}
		for(int i = 0; i < 5; i++)
		{
			if(!string.IsNullOrEmpty(itemPrice[i]))
			{
				ShopDesc.list[(int)SHOP_ITEM.COINS_10 + i].price = itemPrice[i];
			}
			else
			{
				ShopDesc.list[(int)SHOP_ITEM.COINS_10 + i].price = LocalizedTexts.GetValue(TEXT_ID.BUY_BUTTON);
			}
		}
		for(int j = 0; j < 7; j++)
		{
			if(!string.IsNullOrEmpty(itemPrice[(int)MelriRo_ITEM.PARTIAL + j]))
			{
				Discount.prices[j] = itemPrice[(int)MelriRo_ITEM.PARTIAL + j];
			}
		}
		for(int k = 0; k < 3; k++)
		{
			int entry = (int)SHOP_ITEM.MEDAL_5 + k;
			int priceIndex = (int)MelriRo_ITEM.STACK + k;
			if(!string.IsNullOrEmpty(itemPrice[priceIndex]))
			{
				ShopDesc.list[entry].price = itemPrice[priceIndex];
			}
			else
			{
				ShopDesc.list[entry].price = LocalizedTexts.GetValue(TEXT_ID.BUY_BUTTON);
			}
		}
		if(!string.IsNullOrEmpty(itemPrice[(int)MelriRo_ITEM.DOUBLE]))
		{
			ShopDesc.list[(int)SHOP_ITEM.DOUBLE].price = itemPrice[(int)MelriRo_ITEM.DOUBLE];
		}
		else
		{
			ShopDesc.list[(int)SHOP_ITEM.DOUBLE].price = LocalizedTexts.GetValue(TEXT_ID.BUY_BUTTON);
		}
		foreach(ShopCoinsTab shopCoinsTab in UnityEngine.Object.FindObjectsOfType<ShopCoinsTab>())
		{
			shopCoinsTab.OnEnable();
		}
		foreach(ShopMedalsTab shopMedalsTab in UnityEngine.Object.FindObjectsOfType<ShopMedalsTab>())
		{
			shopMedalsTab.OnEnable();
		}
		foreach(ShopSalesTab shopSalesTab in UnityEngine.Object.FindObjectsOfType<ShopSalesTab>())
		{
			shopSalesTab.OnEnable();
		}
	}

	protected static BaseMenu _activeMenu;
	protected static BaseMenu _activePopupMenu;
	protected static Vector2 _dimentions;

    public static float ratio;

    public static float pixelSize;

    private static bool _inited;

    public static string[] itemPrice;

    [Header("Timescale и пауза")]
    public bool popup;

    protected BaseMenu _backMenu;

    public BaseMenu backMenu;

    private float _popupTime;

    public Transform[] popupScale;
}
