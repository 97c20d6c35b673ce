using UnityEngine;

/// <summary>
/// A comic-book word (POW, BANG, BOOM, SPLAT) that pops up over a hit, grows for a moment and is
/// gone after LIFE_TIME seconds.
/// </summary>
public class ComicsText : MonoBehaviour
{
	private const float LIFE_TIME = 0.6f;

	public COMICS_TEXT type;
	private float _time;

	public static ComicsText Appearance(Vector3 position, COMICS_TEXT type)
	{
		GameObject go = new GameObject("ComicsText " + type);
		Transform parent = Enemies.GetTransform();
		if (parent != null)
		{
			go.transform.parent = parent;
		}

		// In front of every enemy and plant.
		go.transform.position = new Vector3(position.x, position.y, -8f);
		go.transform.localScale = Vector3.zero;
		ComicsText text = go.AddComponent<ComicsText>();
		text.type = type;
		return text;
	}

	public void Update()
	{
		_time += Time.deltaTime;
		// Grows to full size in the first third of its life, then holds.
		transform.localScale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER * Mathf.Clamp01(3f * _time / LIFE_TIME);
		if (_time >= LIFE_TIME)
		{
			Destroy(gameObject);
		}
	}
}
