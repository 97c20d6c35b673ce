/*
 * Fills each coin-pack slot from consecutive shop entries starting at COINS_10 each time the tab
 * is enabled. Each slot gets a caption, its first description line and a price in the current
 * language.
 */
using UnityEngine;

public class ShopFreeCoinsTab : MonoBehaviour
{		
	public ShopCoinsSlot[] slots;
	
	// Event Methods ------------------------------------------------------------------
	
	public void OnEnable()
	{
		for (int i = 0; i < slots.Length; i++)
		{
			ShopCoinsSlot slot = slots[i];
			string[] text = ShopDesc.list[(int)SHOP_ITEM.COINS_10 + i].description[(int)Localization.language].Split('\n');
			slot.caption.text = text[0];
			slot.description[0].text = text[1];
			slot.price.text = ShopDesc.list[(int)SHOP_ITEM.COINS_10 + i].price;
		}
	}
}
