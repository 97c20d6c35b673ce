/*
 * Foldout forwards the slot's index to the callback its tab assigns and does nothing for an
 * unwired slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPowerupsSlot : ShopCoinsSlot
{
	public Image back;
	public GameObject[] toDisable;
	public Image foldout;
	public int index;
	public System.Action<int> foldoutCallbak;
	
	public void Foldout()
	{
		if (foldoutCallbak != null)
			foldoutCallbak( index );
	}
}
