/*
 * Adds layered plant icons and a sold-out marker to the powerup slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPlantsSlot : ShopPowerupsSlot
{
	public Image[] icons;	
	public Image soldOut;
}
