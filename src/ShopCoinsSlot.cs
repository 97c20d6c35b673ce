using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A shop slot: caption, description lines and price.
/// </summary>
public class ShopCoinsSlot : MonoBehaviour
{
	public Text caption;
	public Text[] description;
	public Text price;
}
