using TorreNor;
using UnityEngine;

/// <summary>
/// Explosions. The level scene holds one Boom with the explosion effects and sound; Show damages
/// the enemies around a point and puts an effect there.
/// </summary>
public class Boom : MonoBehaviour
{
	/// <summary>
	/// Explosion effect prefabs, picked by Show's effect index.
	/// </summary>
	public GameObject[] effects = new GameObject[0];
	public AudioClip sound;

	private static Boom _this;

	public void Awake()
	{
		_this = this;
	}

	public void OnDestroy()
	{
		if (_this == this)
		{
			_this = null;
		}
	}

	/// <summary>
	/// Damages every living enemy whose box lies within radius of position (burning them when burn
	/// is set), shows effect number effect and, with text, the BOOM word. Returns how many enemies
	/// it hit.
	/// </summary>
	public static int Show(Vector3 position, float radius, float damage, bool burn, int effect = 0, bool text = true)
	{
		int count = 0;
		var circle = new Circle(new Vector2(position.x, position.y), radius);
		foreach (var enemy in BaseEnemy.all.ToArray())
		{
			if (enemy && enemy.health > 0 && enemy.CanCollide() && Intersect(enemy.GetCollider(), circle))
			{
				enemy.ApplyDamage(damage, burn);
				count++;
			}
		}

		if (_this != null)
		{
			if (effect >= 0 && effect < _this.effects.Length && _this.effects[effect] != null)
			{
				GameObject fx = Instantiate(_this.effects[effect]);
				fx.transform.parent = _this.transform;
				fx.transform.position = position;
				Destroy(fx, 1f);
			}

			var source = _this.GetComponent<AudioSource>();
			if (source != null && _this.sound != null)
			{
				source.clip = _this.sound;
				source.Play();
			}
		}

		if (text)
		{
			ComicsText.Appearance(position, COMICS_TEXT.BOOM);
		}

		Debug.Log("Boom at " + position + " hit " + count);
		return count;
	}

	private static bool Intersect(Box box, Circle circle)
	{
		float x = Mathf.Clamp(circle.center.x, box.min.x, box.max.x);
		float y = Mathf.Clamp(circle.center.y, box.min.y, box.max.y);
		return (new Vector2(x, y) - circle.center).sqrMagnitude <= circle.sqrRadius;
	}
}
