using TorreNor;
using UnityEngine;

/// <summary>
/// A shot in flight: thrown with a start velocity, moved along its path each frame, tested
/// against the enemies' colliders and spent on the first enemy it meets. Damage and splash come
/// from the prefab or the subclass's Init.
/// </summary>
public class BaseAmmo : MonoBehaviour
{
	/// <summary>
	/// Model size of an ammo at scale 1, in cell radii.
	/// </summary>
	protected const float NATIVE_SIZE = 0.3f;

	public float _damage = 1f;
	/// <summary>
	/// Splash reach in cell radii (0: no splash).
	/// </summary>
	[SerializeField] protected float _damageRadius;
	/// <summary>
	/// Collision radius in cell radii.
	/// </summary>
	[SerializeField] protected float _radius;
	/// <summary>
	/// Burning shots kill with the burn death.
	/// </summary>
	[SerializeField] protected bool _burn;

	protected Vector3 _startPosition;
	protected Vector3 _startVelocity;
	protected Transform _transform;

	public int wave;
	public BasePlant plant;

	private float _time;
	private bool _thrown;
	private BaseEnemy _impactEnemy;

	public void Awake()
	{
		_transform = transform;
		Init();
	}

	/// <summary>
	/// A prefab without a collision radius gets the size of its model.
	/// </summary>
	protected virtual void Init()
	{
		if (_radius <= 0)
		{
			_radius = NATIVE_SIZE * _transform.localScale.x;
		}
	}

	public virtual void Throw(Vector2 velocity)
	{
		_startPosition = _transform.position;
		_startVelocity = velocity;
		_time = 0;
		_thrown = true;
		SetRotation(velocity);
		Debug.Log("Shot " + GetType().Name + " from " + _startPosition + " at " + velocity);
	}

	/// <summary>
	/// Throw velocity that carries a shot from from to target under CONST.GRAVITY at horizontal
	/// speed speed. A target not to the right of from gets a straight shot to the right.
	/// </summary>
	public static Vector2 AimVelocity(Vector2 from, Vector2 target, float speed)
	{
		float dx = target.x - from.x;
		if (dx <= 0.01f)
		{
			return new Vector2(speed, 0);
		}

		float t = dx / speed;
		return new Vector2(speed, (target.y - from.y) / t - 0.5f * CONST.GRAVITY.y * t);
	}

	public void Update()
	{
		if (!_thrown || GameLogic.isPause)
		{
			return;
		}

		_time += Time.deltaTime;
		Vector3 oldPosition = _transform.position;
		UpdatePosition(_time);
		Vector3 newPosition = _transform.position;
		SetRotation(newPosition - oldPosition);
		CheckCollision(oldPosition, newPosition);

		// Leaves the field below row 10 or past column 14.
		if (this && (newPosition.y < PathClass.YToCellCenterY(10f) || newPosition.x > PathClass.XToCellCenterX(14f) || newPosition.x < PathClass.XToCellCenterX(-2f)))
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Ballistic flight: time seconds after the throw under CONST.GRAVITY.
	/// </summary>
	protected virtual void UpdatePosition(float time)
	{
		Vector3 position = _startPosition + _startVelocity * time + 0.5f * CONST.GRAVITY * time * time;
		position.z = _startPosition.z;
		_transform.position = position;
	}

	/// <summary>
	/// Tests the circle at the new position; a hit spends the ammo.
	/// </summary>
	protected virtual void CheckCollision(Vector3 oldPosition, Vector3 newPosition)
	{
		Circle bounds = new Circle(new Vector2(newPosition.x, newPosition.y), _radius * CONST.CELL_RADIUS);
		if (IsCollisionCircleEnemy(bounds))
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// The first enemy that can be hit and whose box meets the circle takes the Impact.
	/// </summary>
	protected bool IsCollisionCircleEnemy(Circle collider)
	{
		foreach (var enemy in BaseEnemy.all.ToArray())
		{
			if (enemy && enemy.CanCollide() && Intersect(enemy.GetCollider(), collider))
			{
				Impact(enemy);
				return true;
			}
		}

		return false;
	}

	private static bool Intersect(Box box, Circle circle)
	{
		float x = Mathf.Clamp(circle.center.x, box.min.x, box.max.x);
		float y = Mathf.Clamp(circle.center.y, box.min.y, box.max.y);
		return (new Vector2(x, y) - circle.center).sqrMagnitude <= circle.sqrRadius;
	}

	/// <summary>
	/// Damages the enemy and gives the plant back the shot's price (once per wave).
	/// </summary>
	protected virtual void Impact(BaseEnemy enemy)
	{
		_impactEnemy = enemy;
		Debug.Log("Hit " + enemy.GetType().Name + " for " + _damage + ", health " + Mathf.Max(0, enemy.health - _damage) + "/" + enemy.healthMax);
		enemy.ApplyDamage(_damage, _burn);
		if (plant != null)
		{
			plant.ImpactAmmo(wave);
		}
	}

	protected virtual void SetRotation(Vector3 velocity)
	{
		if (velocity.sqrMagnitude <= 0)
		{
			return;
		}

		_transform.eulerAngles = new Vector3(0, 0, Mathf.Rad2Deg * Mathf.Atan2(velocity.y, velocity.x));
	}

	/// <summary>
	/// Damages up to count other enemies within _damageRadius cell radii, nearest first.
	/// </summary>
	protected void MakeSplashDamage(int count, bool burn)
	{
		Vector2 center = _transform.position;
		float reach = _damageRadius * CONST.CELL_RADIUS;
		var list = BaseEnemy.all.FindAll(e => e && e != _impactEnemy && e.CanCollide() && Intersect(e.GetCollider(), new Circle(center, reach)));
		list.Sort((a, b) => Distance(a, center).CompareTo(Distance(b, center)));
		for (int i = 0; i < list.Count && i < count; i++)
		{
			list[i].ApplyDamage(_damage, burn);
		}
	}

	/// <summary>
	/// Slows every enemy within _damageRadius cell radii, the one hit included.
	/// </summary>
	protected void MakeSplashSlowdown()
	{
		Vector2 center = _transform.position;
		var circle = new Circle(center, _damageRadius * CONST.CELL_RADIUS);
		foreach (var enemy in BaseEnemy.all.ToArray())
		{
			if (enemy && (enemy == _impactEnemy || Intersect(enemy.GetCollider(), circle)))
			{
				enemy.Slowdown(BaseEnemy.SLOWDOWN_TIME);
			}
		}
	}

	private static float Distance(BaseEnemy enemy, Vector2 center)
	{
		Box box = enemy.GetCollider();
		return (0.5f * (box.min + box.max) - center).sqrMagnitude;
	}
}
