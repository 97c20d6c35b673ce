using UnityEngine;

/// <summary>
/// The sales tab: the manure (every plant to level 2) and the powerup pack, each open or sold
/// out as the plants and powerups tabs judge them.
/// </summary>
public class ShopSalesTab : MonoBehaviour
{
	public ShopPowerupsSlot[] slots;
	public SHOP_ITEM[] items;
	public Sprite[] backSprites;

	public void OnEnable()
	{
		for (int i = 0; i < slots.Length; i++)
		{
			ShopPowerupsSlot slot = slots[i];
			ShopDesc desc = ShopDesc.list[(int)items[i]];
			string[] text = desc.description[(int)Localization.language].Split('\n');
			slot.caption.text = text[0];
			for (int j = 0; j < slot.description.Length; j++)
			{
				slot.description[j].text = j + 1 < text.Length ? text[j + 1] : string.Empty;
			}
			slot.price.text = desc.price;

			bool enable = items[i] == SHOP_ITEM.UPGRADE_ALL ? Upgrade.IsManureOpen() : Upgrade.IsSpecOpen(6);
			slot.back.sprite = backSprites[enable ? 0 : 1];
			foreach (GameObject go in slot.toDisable)
			{
				go.SetActive(enable);
			}
			slot.GetComponent<ButtonOnlyLeft>().interactable = enable;
			slot.foldout.gameObject.SetActive(enable);
		}
	}
}
