/*
 * Builds the powerup list from consecutive shop entries starting at FIRS_AID, disabling items
 * until their progress checks pass, then collapses and stacks the slots. Slots call Foldout
 * through the callback set in Awake. Layout follows a fixed display order rather than array order.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPowerupsTab : MonoBehaviour
{		
	public ShopPowerupsSlot[] slots;
	public Sprite[]	backSprites;
	public RectTransform	content;	
	
	public Sprite[]		foldoutSprites;
	
	int					_selectedSlot = -1;
	
	// Event Methods ------------------------------------------------------------------
	
	public void OnEnable()
	{				
		for (int i = 0; i < slots.Length; i++)
		{
			ShopPowerupsSlot slot = slots[i];
			string[] text = ShopDesc.list[ (int)SHOP_ITEM.FIRS_AID + i ].description[ (int)Localization.language ].Split('\n');
			slot.caption.text = text[0];
			slot.description[0].text = text[1];
			slot.description[1].text = text[2];
			slot.price.text = ShopDesc.list[ (int)SHOP_ITEM.FIRS_AID + i ].price;
			
			// Each pair of items unlocks when GetLevelPoints(0, n) is positive or
			// levelLocationNumber equals n; the AVAILABLE_FROM text then shows n + 1.
			bool disable = false;
			switch ( i )
			{
			case 0:
			case 1:				
				if ( MelriRo_Progress.GetLevelPoints(0,16) <= 0 && 
    				GameLogic.levelLocationNumber != 16 )
				{
					disable = true;
					slot.description[0].text = LocalizedTexts.GetValue(TEXT_ID.AVAILABLE_FROM).Replace( "#", "17" );
				}
				break;
			case 2:
			case 3:
				if ( MelriRo_Progress.GetLevelPoints(0,12) <= 0 && 
					GameLogic.levelLocationNumber != 12 )
				{
					disable = true;
					slot.description[0].text = LocalizedTexts.GetValue(TEXT_ID.AVAILABLE_FROM).Replace( "#", "13" );
				}
				break;
			case 4:
			case 5:
				if ( MelriRo_Progress.GetLevelPoints(0,23) <= 0 && 
					GameLogic.levelLocationNumber != 23 )
				{
					disable = true;
					slot.description[0].text = LocalizedTexts.GetValue(TEXT_ID.AVAILABLE_FROM).Replace( "#", "24" );
				}
				break;
			case 6:
				// Item 6 needs all three unlock conditions and keeps its normal description while
				// locked.
				if ( ( MelriRo_Progress.GetLevelPoints(0,16) <= 0 && 
    				GameLogic.levelLocationNumber != 16
					) || 
					( MelriRo_Progress.GetLevelPoints(0,12) <= 0 && 
    				GameLogic.levelLocationNumber != 12
					) || 
					( MelriRo_Progress.GetLevelPoints(0,23) <= 0 && 
    				GameLogic.levelLocationNumber != 23
					) )
				{
					disable = true;					
				}
				break;
			}
			
			// There is no sold-out state here; disabled items use backSprites[1] and lose their
			// button and fold control.
			foreach ( GameObject go in slot.toDisable )
				go.SetActive( !disable );
			
			slot.back.sprite = backSprites[ disable ? 1 : 0 ];
			slot.GetComponent<ButtonOnlyLeft>().interactable = !disable;			
			slot.foldout.gameObject.SetActive( !disable );
		}
		
		Foldout(-1);
	}	
	
	public void Awake()
	{
		for (int i = 0; i < slots.Length; i++)
			slots[i].foldoutCallbak = Foldout;
	}
	
	public void Foldout( int index )
	{
		if ( _selectedSlot == index )
			_selectedSlot = -1;
		else
			_selectedSlot = index;
		
		// Display order puts items 2 and 3 first, then 0 and 1, then 4 to 6. The loop indexes it
		// up to slots.Length, so both arrays must have seven entries.
		int[] order = new int[]{ 2,3,0,1,4,5,6 };
		
		float posY = 0.0f;
		for (int i = 0; i < slots.Length; i++)
		{
			ShopPowerupsSlot slot = slots[ order[ i ] ];
			if (slot.gameObject.activeInHierarchy)
			{
				slot.GetComponent<RectTransform>().anchoredPosition = new Vector2( 0.0f, -posY );
				Vector2 size = new Vector2( 0.0f, _selectedSlot != slot.index ? 188 : 332 );
				slot.GetComponent<RectTransform>().sizeDelta = size;
				posY += size.y + 8;
				for (int j = 1; j < 2; j++)
					slot.description[ j ].gameObject.SetActive( _selectedSlot == slot.index );
				slot.toDisable[0].SetActive( _selectedSlot == slot.index );
				slot.foldout.sprite = foldoutSprites[ _selectedSlot != slot.index ? 0 : 1 ];
			}
		}
			
		content.sizeDelta = new Vector2( 0.0f, posY + 8 );
	}
}
