using UnityEngine;

/// <summary>
/// Helper plane: flies in from the left along the top row and off at the right, dropping its
/// ammo on the walkers it passes over. It is on the player's side: not in the enemy list, never
/// hit by the player's shots. Its first appearance in a level calls out "Attack! Attack!".
/// </summary>
public class GoodPilotBase : BaseEnemy
{
	protected static readonly string[] _animName = {"mov", "at"};

	/// <summary>
	/// The bomb it drops (thrown straight down).
	/// </summary>
	public BaseAmmo ammo;

	/// <summary>
	/// Cells per second.
	/// </summary>
	protected float _speed = 1f;

	private GOOD_PILOT_PHASE _phase = GOOD_PILOT_PHASE.NO;
	private JumpEnemy _lastTarget;

	protected override string[] animName
	{
		get { return _animName; }
	}

	public override void Awake()
	{
		base.Awake();
		all.Remove(this);
	}

	public void Appearance(bool first)
	{
		CacheTransform.position = new Vector3(PathClass.XToCellCenterX(-1), PathClass.YToCellBottomY(0), 0.05f);
		Vector3 scale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER;
		// Faces right.
		scale.x *= -1;
		CacheTransform.localScale = scale;
		StartMove();
		EnemyDepthSort.AddFly(CacheTransform);
		if (first)
		{
			BubleText.Create(CacheTransform.position + new Vector3(0.3f, 0.6f), BUBLE_TYPE.ATTACK, 2.5f);
		}

		Debug.Log(GetType().Name + " flies in to help");
	}

	public override void Appearance()
	{
		Appearance(false);
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		EnemyDepthSort.RemoveFly(CacheTransform);
	}

	protected override void PhaseUpdate()
	{
		if (_phase == GOOD_PILOT_PHASE.ATTACK && _time >= animLength[(int) GOOD_PILOT_ANIM.ATTACK])
		{
			StartMove();
		}

		CacheTransform.position += _speed * Time.deltaTime * CONST.CELL_SIZE.x * Vector3.right * GetCoef();
		if (_phase == GOOD_PILOT_PHASE.MOVE && ammo != null)
		{
			JumpEnemy target = FindTarget();
			if (target != null)
			{
				Attack(target);
			}
		}

		if (CacheTransform.position.x > PathClass.XToCellCenterX(13))
		{
			_phase = GOOD_PILOT_PHASE.ESCAPE;
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// A walker that can be hit, right under the plane (within a quarter cell), not bombed yet.
	/// </summary>
	private JumpEnemy FindTarget()
	{
		float x = CacheTransform.position.x;
		foreach (var enemy in JumpEnemy.all)
		{
			if (enemy && enemy != _lastTarget && enemy.CanCollide() && !(enemy is Carrot) && !(enemy is CarrotBox) && Mathf.Abs(enemy.transform.position.x - x) <= 0.25f * CONST.CELL_SIZE.x)
			{
				return enemy;
			}
		}

		return null;
	}

	private void StartMove()
	{
		_phase = GOOD_PILOT_PHASE.MOVE;
		_time = 0;
		PlayAnim((int) GOOD_PILOT_ANIM.MOVE);
	}

	private void Attack(JumpEnemy target)
	{
		_lastTarget = target;
		_phase = GOOD_PILOT_PHASE.ATTACK;
		_time = 0;
		PlayAnim((int) GOOD_PILOT_ANIM.ATTACK);
		PlaySound(ENEMY_SOUND.ATTACK);

		BaseAmmo bomb = Instantiate(ammo);
		bomb.transform.parent = CacheTransform.parent;
		bomb.transform.position = CacheTransform.position;
		bomb.Throw(new Vector2(0, -8f));
	}

	public override bool CanCollide()
	{
		return false;
	}

	public override bool CanEat()
	{
		return false;
	}
}
