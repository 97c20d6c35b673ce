/*
 * Builds the plant upgrade list: seven per-plant slots whose text, icons and state come from
 * stored upgrade levels, plus two extra items from UPGRADE_ALL onward. Each slot's fold button
 * calls back into Foldout, which stacks the active slots top to bottom and resizes the scroll
 * content. OnEnable ends by collapsing every slot, and ShopMenu calls OnEnable after purchases to
 * redraw.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPlantsTab : MonoBehaviour
{		
	/// <summary>
	/// Maps slot indices 0 to 6 to their upgrade entities; ShopMenu uses the same table for prices
	/// and levels.
	/// </summary>
	public static UPGRADE_ENTITY[] adapter = new UPGRADE_ENTITY[]{ UPGRADE_ENTITY.SUNFLOWER, UPGRADE_ENTITY.TOMATO,
		UPGRADE_ENTITY.PUMPKIN, UPGRADE_ENTITY.PEAS, UPGRADE_ENTITY.CUCUMBER, UPGRADE_ENTITY.CORN, UPGRADE_ENTITY.PEPPER };
	
	public ShopPlantsSlot[] slots;
	public  Sprite[]	backSprites;
	public  Sprite[]	backIconSprites;
	public  Sprite[]	frontIconSprites;
	public RectTransform	content;	
	
	public Sprite[]		foldoutSprites;
	
	/// <summary>
	/// Index of the expanded slot, or -1 when all slots are collapsed.
	/// </summary>
	int					_selectedSlot = -1;
	
	// Event Methods ------------------------------------------------------------------
			
	public void Awake()
	{
		// Each slot reports its own index through this callback.
		for (int i = 0; i < slots.Length; i++)
			slots[i].foldoutCallbak = Foldout;
	}
	
	public void OnEnable()
	{				
		for (int i = 0; i < 7; i++)
		{
			int value = Upgrade.GetValue( adapter[i] );
			// A level below 0 means locked, 0 or 1 purchasable, and 2 or more sold out. The text
			// shows the next purchase: level 0 uses i*2, and level 1 and above use i*2+1.
			int index = i*2 + Mathf.Min( Mathf.Max( value, 0 ), 1 );
			ShopPlantsSlot slot = slots[i];
			string[] text = ShopDesc.list[ index ].description[ (int)Localization.language ].Split('\n');
			slot.caption.text = text[0];
			slot.description[0].text = text[1];
			if ( value < 0 )
			{				
				// Locked slots replace the first description line with AVAILABLE_FROM, with this
				// slot's entry from the list substituted for '#'.
				slot.description[0].text = LocalizedTexts.GetValue(TEXT_ID.AVAILABLE_FROM).Replace( "#", 
					new string[]{ "1", "3", "7", "32", "36", "39", "62" }[i]);
			}
			slot.description[1].text = text[2];
			slot.description[2].text = text[3];
			slot.price.text = ShopDesc.list[ index ].price;
			// Icon arrays are indexed by the level clamped at 0, so they need an entry for every
			// level that can be stored.
			slot.icons[0].sprite = backIconSprites[ Mathf.Max( value, 0 ) ];
			slot.icons[1].sprite = frontIconSprites[ Mathf.Max( value, 0 ) ];
			// enabled is true when the slot cannot be bought (locked or sold out); it selects
			// backSprites[1], hides toDisable and turns the button and fold control off.
			bool enabled = value < 0 || value >= 2;
			slot.back.sprite = backSprites[ enabled ? 1 : 0 ];
			foreach ( GameObject go in slot.toDisable )
				go.SetActive( !enabled );
			slot.soldOut.gameObject.SetActive( value >= 2 );
			slot.GetComponent<ButtonOnlyLeft>().interactable = !enabled;
			slot.foldout.gameObject.SetActive( !enabled );
		}
		
		for (int i = 7; i < 9; i++)
		{
			int index = (int)SHOP_ITEM.UPGRADE_ALL + i - 7;
			ShopPlantsSlot slot = slots[i];
			string[] text = ShopDesc.list[ index ].description[ (int)Localization.language ].Split('\n');
			slot.caption.text = text[0];
			slot.description[0].text = text[1];
			slot.description[1].text = text[2];
			slot.description[2].text = text[3];	
			slot.price.text = ShopDesc.list[ index ].price;
			
			if ( i == 7 )
			{
				// Slot 7 is inactive, without a sold-out marker, while GetLevelPoints(0, 2) is 0
				// or less. After that it stays buyable while any entity 0 to 6 is below level 2.
				if ( MelriRo_Progress.GetLevelPoints( 0, 2 ) <= 0 )
				{
					slot.back.sprite = backSprites[1];
					foreach ( GameObject go in slot.toDisable )
						go.SetActive( false );
					slot.soldOut.gameObject.SetActive( false );
					slot.GetComponent<ButtonOnlyLeft>().interactable = false;
					slot.foldout.gameObject.SetActive( false );
				}
				else
				{
					bool enable = false;
					for (int j = 0; j < 7; j++)
						if ( Upgrade.GetValue((UPGRADE_ENTITY)j) < 2)
						{
							enable = true;
							break;
						}
					slot.back.sprite = backSprites[ enable ? 0 : 1 ];
					foreach ( GameObject go in slot.toDisable )
						go.SetActive( enable );
					slot.soldOut.gameObject.SetActive( !enable );
					slot.GetComponent<ButtonOnlyLeft>().interactable = enable;
					slot.foldout.gameObject.SetActive( enable );
				}
			}
			else if ( i == 8 )
			{
				// Slot 8 stays buyable until IsAddDamage returns true.
				bool enable = !Upgrade.IsAddDamage();
				slot.back.sprite = backSprites[ enable ? 0 : 1 ];
				foreach ( GameObject go in slot.toDisable )
					go.SetActive( enable );
				slot.soldOut.gameObject.SetActive( !enable );
				slot.GetComponent<ButtonOnlyLeft>().interactable = enable;
				slot.foldout.gameObject.SetActive( enable );
			}
		}
		
		// Passing -1 sets _selectedSlot to -1 in both branches, so every slot is collapsed and
		// laid out again.
		Foldout(-1);
	}
	
	public void Foldout( int index )
	{
		// Clicking the expanded slot again collapses it; clicking another slot expands that one
		// instead.
		if ( _selectedSlot == index )
			_selectedSlot = -1;
		else
			_selectedSlot = index;
		
		float posY = 0.0f;
		for (int i = 0; i < slots.Length; i++)
		{
			ShopPlantsSlot slot = slots[ i ];
			if (slot.gameObject.activeInHierarchy)
			{
				// Inactive slots take no space. Each slot is 188 high collapsed or 332 expanded,
				// plus an 8 gap. Nine active slots with one expanded give posY 8*196 + 340 = 1908
				// and a content height of 1916.
				slot.GetComponent<RectTransform>().anchoredPosition = new Vector2( 0.0f, -posY );
				Vector2 size = new Vector2( 0.0f, _selectedSlot != slot.index ? 188 : 332 );
				slot.GetComponent<RectTransform>().sizeDelta = size;
				posY += size.y + 8;
				for (int j = 1; j < 3; j++)
					slot.description[ j ].gameObject.SetActive( _selectedSlot == slot.index );
				slot.toDisable[0].SetActive( _selectedSlot == slot.index );
				slot.foldout.sprite = foldoutSprites[ _selectedSlot != slot.index ? 0 : 1 ];
			}
		}
			
		content.sizeDelta = new Vector2( 0.0f, posY + 8 );
	}
}
