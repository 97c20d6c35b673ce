using UnityEngine;

/// <summary>
/// A shop tab of one-line items (coin packs, double coins, restore, free coins): each slot shows
/// its item's caption, line and price from ShopDesc. The like and the follow, once had, show as
/// done and can't be pressed.
/// </summary>
public class ShopCoinsTab : MonoBehaviour
{
	public ShopCoinsSlot[] slots;
	public SHOP_ITEM[] items;

	public void OnEnable()
	{
		for (int i = 0; i < slots.Length; i++)
		{
			ShopCoinsSlot slot = slots[i];
			ShopDesc desc = ShopDesc.list[(int)items[i]];
			string[] text = desc.description[(int)Localization.language].Split('\n');
			slot.caption.text = text[0];
			slot.description[0].text = text.Length > 1 ? text[1] : string.Empty;
			bool done = IsDone(items[i]);
			slot.price.text = done ? LocalizedTexts.GetValue(TEXT_ID.SOCIAL_DONE) : desc.price;
			slot.GetComponent<ButtonOnlyLeft>().interactable = !done;
		}
	}

	private static bool IsDone(SHOP_ITEM item)
	{
		switch (item)
		{
			case SHOP_ITEM.COINS_FACEBOOK:
				return PlayerPrefs.HasKey("melriro_fb_like");
			case SHOP_ITEM.COINS_TWITTER:
				return PlayerPrefs.HasKey("melriro_tw_follow");
		}
		return false;
	}
}
