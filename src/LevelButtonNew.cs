using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A level's button on the map. SetStarCount(-1) locks it; 0 to 3 opens it with that many stars.
/// inTangent and outTangent shape the path the avatar walks between buttons.
/// </summary>
public class LevelButtonNew : MonoBehaviour
{
	public Transform inTangent;
	public Transform outTangent;
	public GameObject[] stars;
	public GameObject lockIcon;
	public Text numberLabel;
	public Button button;

	private int _starCount = -1;

	public int starCount
	{
		get
		{
			return _starCount;
		}
	}

	public void SetStarCount(int count)
	{
		_starCount = count;
		bool locked = count < 0;
		for (int i = 0; i < stars.Length; i++)
		{
			stars[i].SetActive(i < count);
		}
		lockIcon.SetActive(locked);
		numberLabel.gameObject.SetActive(!locked);
		button.interactable = !locked;
	}
}
