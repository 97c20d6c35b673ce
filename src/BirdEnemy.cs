using UnityEngine;

/// <summary>
/// Flying enemy: comes in from the right above the shelves and flies straight at a fertilizer
/// pile, beating its wings with two move clips in turn; there it strikes once (Fertilizer.MakeDamage)
/// and flies off upward. Shot down, it falls out of the field.
/// </summary>
public class BirdEnemy : BaseEnemy
{
	protected static readonly string[] _animName = {"mov", "mov2", "at", "death"};

	/// <summary>
	/// Cells per second.
	/// </summary>
	protected float _speed = 1f;

	private FLY_ENEMY_PHASE _phase = FLY_ENEMY_PHASE.MOVE;
	private int _target;
	private bool _escape;
	private bool _wasView;
	private Vector3 _startDeathPosition;

	protected override string[] animName
	{
		get { return _animName; }
	}

	public override void Appearance()
	{
		_time = 0;
		_target = Fertilizer.CanAttack(0) && (Random.value > 0.5f || !Fertilizer.CanAttack(1)) ? 0 : 1;
		CacheTransform.position = PathClass.XYToCellCenter(12.5f, 1 + (int) (Random.value * 3));
		CacheTransform.localScale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER;
		_phase = FLY_ENEMY_PHASE.MOVE;
		PlayAnim(0);
		EnemyDepthSort.AddFly(CacheTransform);
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		EnemyDepthSort.RemoveFly(CacheTransform);
	}

	protected override void PhaseUpdate()
	{
		if (_deathStarted)
		{
			// Free fall from where it was hit.
			CacheTransform.position = _startDeathPosition + 0.5f * CONST.GRAVITY * _time * _time;
			if (CacheTransform.position.y <= PathClass.YToCellCenterY(9))
			{
				Destroy(gameObject);
			}

			return;
		}

		if (_phase == FLY_ENEMY_PHASE.ATTACK)
		{
			if (_time >= animLength[2])
			{
				if (Fertilizer.CanAttack(_target))
				{
					Debug.Log(GetType().Name + " strikes pile " + _target);
					Fertilizer.MakeDamage(_target);
				}

				_escape = true;
				_phase = FLY_ENEMY_PHASE.MOVE;
				_time = 0;
				PlayAnim(0);
			}

			return;
		}

		// The two move clips alternate, each lasting its animLength.
		if (animLength[_currentAnim] > 0 && _time >= animLength[_currentAnim])
		{
			_time -= animLength[_currentAnim];
			PlayAnim(1 - _currentAnim, _time);
		}

		Vector3 position = CacheTransform.position;
		Vector3 target = _escape ? position + new Vector3(-1, 2, 0) : PathClass.XYToCellCenter(2, 3 + 2 * _target);
		Vector3 way = target - position;
		way.z = 0;
		float step = _speed * CONST.CELL_SIZE.x * Time.deltaTime * GetCoef();
		if (!_escape && way.magnitude <= step)
		{
			CacheTransform.position = new Vector3(target.x, target.y, position.z);
			_phase = FLY_ENEMY_PHASE.ATTACK;
			_time = 0;
			PlayAnim(2);
			PlaySound(ENEMY_SOUND.ATTACK);
			return;
		}

		CacheTransform.position = position + way.normalized * step;

		if (!_wasView && CacheTransform.position.x < PathClass.XToCellCenterX(11))
		{
			_wasView = true;
			GameLogic.ViewEnemy(GetType());
		}

		if (_escape && CacheTransform.position.y >= PathClass.YToCellCenterY(-2))
		{
			Destroy(gameObject);
		}
	}

	protected override void StartDeath(bool burn)
	{
		base.StartDeath(burn);
		_time = 0;
		_startDeathPosition = CacheTransform.position;
		PlayAnim(3);
	}

	public override bool CanCollide()
	{
		return base.CanCollide() && !_escape;
	}

	public override TorreNor.Box _GetCollider()
	{
		Vector3 p = CacheTransform.position;
		return new TorreNor.Box(new Vector2(p.x - 0.5f * CONST.CELL_RADIUS, p.y - 0.4f * CONST.CELL_RADIUS), new Vector2(p.x + 0.5f * CONST.CELL_RADIUS, p.y + 0.5f * CONST.CELL_RADIUS));
	}

	/// <summary>
	/// Slowed birds fly at half speed, frozen ones hang still.
	/// </summary>
	protected override float GetCoef()
	{
		if (_deathStarted)
		{
			return 1;
		}

		if (_freezeTime > 0)
		{
			return 0;
		}

		return _slowdownTime > 0 ? 0.5f * base.GetCoef() : base.GetCoef();
	}

	public override bool CanEat()
	{
		return false;
	}
}
