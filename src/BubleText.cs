using UnityEngine;

/// <summary>
/// Speech bubble over a plant or a character ("Reload!", "Get help!"...), shown for a given time
/// or until hidden.
/// </summary>
public class BubleText : MonoBehaviour
{
	public BUBLE_TYPE type;
	public string text;
	private float _time;

	/// <summary>
	/// Shows the bubble of type at position for time seconds.
	/// </summary>
	public static BubleText Create(Vector3 position, BUBLE_TYPE type, float time)
	{
		GameObject go = new GameObject("BubleText " + type);
		Transform parent = Enemies.GetTransform();
		if (parent != null)
		{
			go.transform.parent = parent;
		}

		go.transform.position = new Vector3(position.x, position.y, -8f);
		BubleText buble = go.AddComponent<BubleText>();
		buble.type = type;
		// The bubble texts follow TEXT_ID.RELOAD in BUBLE_TYPE order.
		buble.text = LocalizedTexts.GetValue(TEXT_ID.RELOAD + (int) type);
		buble._time = time;
		return buble;
	}

	public void Update()
	{
		if (GameLogic.isPause)
		{
			return;
		}

		_time -= Time.deltaTime;
		if (_time <= 0)
		{
			Hide();
		}
	}

	public void Hide()
	{
		if (this)
		{
			Destroy(gameObject);
		}
	}
}
