using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A friend's marker on the map: the picture and the arrow shown on the first marker of a level.
/// </summary>
public class FriendAvatar : MonoBehaviour
{
	public RectTransform rectTransform;
	public RawImage image;
	public GameObject arrow;
}
