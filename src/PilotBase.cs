using TorreNor;
using UnityEngine;

/// <summary>
/// Enemy plane: flies in from the right along the top row and off at the left, dropping
/// paratroopers (infantry, Enemies.DescentEnemy) over columns 4 to 9 - DescentParameter.countPilot
/// of them, countBaron for a red baron - and, for a red baron, one shot at a fertilizer pile.
/// Shot down, it falls out of the field.
/// </summary>
public class PilotBase : BaseEnemy
{
	protected static readonly string[] _animName = {"mov", "at", "death", "death_loop"};

	/// <summary>
	/// Drop slots: slot i is column i + 4.
	/// </summary>
	private const int SLOT_COUNT = 6;

	/// <summary>
	/// The red baron's shot.
	/// </summary>
	public RedBaronAmmo ammo;

	/// <summary>
	/// Cells per second.
	/// </summary>
	protected float _speed;

	private PILOT_PHASE _phase = PILOT_PHASE.NO;
	private readonly bool[] _descentPosition = new bool[SLOT_COUNT];
	private int _nextSlot = SLOT_COUNT - 1;
	private bool _wasShot;
	private bool _wasView;
	private Vector3 _startDeathPosition;
	private Vector3 _startDeathVelocity;

	protected override string[] animName
	{
		get { return _animName; }
	}

	public override void Init()
	{
		base.Init();
		_speed = 0.7f * CONST.FLY_SPEED_MUL[MelriRo_Progress.complexity + 2];

		DescentParameter parameter = GameLogic.descentParameter ?? new DescentParameter();
		int count = Mathf.Clamp(GetType() == typeof(RedBaron) ? parameter.countBaron : parameter.countPilot, 0, SLOT_COUNT);
		for (int i = 0; i < count; i++)
		{
			int slot;
			do
			{
				slot = (int) (Random.value * SLOT_COUNT) % SLOT_COUNT;
			} while (_descentPosition[slot]);

			_descentPosition[slot] = true;
		}
	}

	public override void Appearance()
	{
		CacheTransform.position = new Vector3(PathClass.XToCellCenterX(13), PathClass.YToCellBottomY(0), 0.05f);
		CacheTransform.localScale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER;
		StartMove();
		EnemyDepthSort.AddFly(CacheTransform);
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		EnemyDepthSort.RemoveFly(CacheTransform);
	}

	protected override void PhaseUpdate()
	{
		switch (_phase)
		{
			case PILOT_PHASE.MOVE:
			case PILOT_PHASE.DESCENT:
				if (_phase == PILOT_PHASE.DESCENT && _time >= animLength[(int) PILOT_ANIM.ATTACK])
				{
					StartMove();
				}

				CacheTransform.position += -_speed * Time.deltaTime * CONST.CELL_SIZE.x * Vector3.right * GetCoef();
				float x = CacheTransform.position.x;

				// Slots are passed from the right, one check each.
				while (_nextSlot >= 0 && x <= PathClass.XToCellCenterX(_nextSlot + 4))
				{
					if (_descentPosition[_nextSlot])
					{
						StartDescent(_nextSlot);
					}

					_nextSlot--;
				}

				if (GetType() == typeof(RedBaron) && ammo != null && !_wasShot && x <= PathClass.XToCellCenterX(8))
				{
					Shoot();
				}

				if (!_wasView && x < PathClass.XToCellCenterX(11))
				{
					_wasView = true;
					GameLogic.ViewEnemy(GetType());
				}

				if (x < PathClass.XToCellCenterX(-2))
				{
					Destroy(gameObject);
				}

				break;
			case PILOT_PHASE.DEATH_START:
			case PILOT_PHASE.DEATH_LOOP:
				CacheTransform.position = _startDeathPosition + _startDeathVelocity * _time + CONST.GRAVITY * 0.125f * _time * _time * CONST.CELL_SIZE.y;
				if (CacheTransform.position.y <= PathClass.YToCellCenterY(9))
				{
					Destroy(gameObject);
					break;
				}

				// The falling plane crashes into the first enemy it meets.
				if (IsCollisionCircleEnemy(new Circle(new Vector2(CacheTransform.position.x, CacheTransform.position.y), 0.4f * CONST.CELL_RADIUS)))
				{
					Destroy(gameObject);
					Boom.Show(CacheTransform.position, 1.3f * CONST.CELL_RADIUS, 5.1f, true);
					CameraDebug.Shake();
					break;
				}

				if (_phase == PILOT_PHASE.DEATH_START && _time > animLength[(int) PILOT_ANIM.DEATH_START])
				{
					_phase = PILOT_PHASE.DEATH_LOOP;
					PlayAnim((int) PILOT_ANIM.DEATH_LOOP);
				}

				break;
		}
	}

	private void StartMove()
	{
		_phase = PILOT_PHASE.MOVE;
		_time = 0;
		PlayAnim((int) PILOT_ANIM.MOVE);
	}

	private void StartDescent(int slot)
	{
		JumpEnemy trooper = Enemies.DescentEnemy(ENEMY_TYPE.INFANTRY) as JumpEnemy;
		if (trooper != null)
		{
			trooper.pointsMul = pointsMul;
			trooper.Appearance(true, slot);
			Debug.Log(GetType().Name + " dropped a paratrooper over column " + (slot + 4));
		}

		_phase = PILOT_PHASE.DESCENT;
		_time = 0;
		PlayAnim((int) PILOT_ANIM.ATTACK);
	}

	/// <summary>
	/// One shot at a pile that can still be hit.
	/// </summary>
	private void Shoot()
	{
		_wasShot = true;
		int target = Fertilizer.CanAttack(0) && (Random.value > 0.5f || !Fertilizer.CanAttack(1)) ? 0 : 1;
		if (!Fertilizer.CanAttack(target))
		{
			return;
		}

		RedBaronAmmo shot = Instantiate(ammo);
		shot.transform.parent = CacheTransform.parent;
		shot.transform.position = CacheTransform.position;
		shot.Fire(target);
		PlaySound(ENEMY_SOUND.ATTACK);
	}

	protected override void StartDeath(bool burn)
	{
		base.StartDeath(burn);
		_startDeathPosition = CacheTransform.position;
		_startDeathVelocity = -Vector3.right * _speed * CONST.CELL_SIZE.x;
		_time = 0;
		_phase = PILOT_PHASE.DEATH_START;
		PlayAnim((int) PILOT_ANIM.DEATH_START);
	}

	private bool IsCollisionCircleEnemy(Circle circle)
	{
		foreach (var enemy in all)
		{
			if (enemy != this && enemy && enemy.health > 0 && enemy.CanCollide())
			{
				Box box = enemy.GetCollider();
				float x = Mathf.Clamp(circle.center.x, box.min.x, box.max.x);
				float y = Mathf.Clamp(circle.center.y, box.min.y, box.max.y);
				if ((new Vector2(x, y) - circle.center).sqrMagnitude <= circle.sqrRadius)
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// A plane shot down while slowed counts for the PILOT_SLOW achievement.
	/// </summary>
	public override void ApplyDamage(float value, bool burn)
	{
		if (_health <= 0 || _isEating || (GameLogic.isEnd && value < Enemies.DEATH_DAMAGE))
		{
			return;
		}

		bool isSlow = _slowdownTime > 0;
		base.ApplyDamage(value, burn);
		if (isSlow && _health <= 0)
		{
			MelriRo_Progress.IncParam(ACHIEVEMENT.PILOT_SLOW);
		}
	}

	public override bool CanCollide()
	{
		return base.CanCollide() && _phase < PILOT_PHASE.DEATH_START;
	}

	public override Box _GetCollider()
	{
		Vector3 p = CacheTransform.position;
		return new Box(new Vector2(p.x - 0.6f * CONST.CELL_RADIUS, p.y - 0.2f * CONST.CELL_RADIUS), new Vector2(p.x + 0.6f * CONST.CELL_RADIUS, p.y + 0.9f * CONST.CELL_RADIUS));
	}

	public override bool Slowdown(float time)
	{
		return _phase < PILOT_PHASE.DEATH_START && base.Slowdown(time);
	}

	/// <summary>
	/// Planes cannot stop in the air: freezing only slows them like a slowdown.
	/// </summary>
	public override bool Freeze(float time)
	{
		return Slowdown(time);
	}

	protected override float GetCoef()
	{
		return _slowdownTime > 0 && _phase < PILOT_PHASE.DEATH_START ? 0.5f : base.GetCoef();
	}

	public override bool CanEat()
	{
		return false;
	}
}
