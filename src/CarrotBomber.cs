/*
 * Flying enemy that enters at cell -1, is flipped to face right, and flies right. On the way it
 * drops one CarrotBox of its boxType at a slot picked in Init. PhaseUpdate runs a phase machine.
 * MOVE and DESCENT move it sideways and spawn the drop, ESCAPE sends it along a curve with the
 * gravity term subtracted until it passes row -2, and the death phases drop it along a curve with
 * gravity added until it passes row 9 or hits an enemy. Slowdown halves flight speed and move and
 * attack clip speeds. Phases before DEATH_START count as alive for collider shape, slowdown and
 * poison.
 */
using TorreNor;
using UnityEngine;

public class CarrotBomber : BaseEnemy
{
	protected static readonly string[] _animName = { "mov", "at", "death", "death_loop" };

	protected float _speed;
	private bool _wasView;
	protected PILOT_PHASE _phase = PILOT_PHASE.NO;//Переменная хранит историю о текущей фазе врага.
	private int _descentSlot = -1;
	private int _descentCount;
	private Vector3 _startEscapePosition = Vector3.zero;
	private Vector3 _startEscapeVelocity = Vector3.zero;
	private Vector3 _startDeathPosition = Vector3.zero;
	private Vector3 _startDeathVelocity = Vector3.zero;

	public CARROT_BOX_TYPE boxType;
	/// <summary>
	/// One flag per drop slot; the slot index _descentSlot is matched against these as the bomber flies.
	/// </summary>
	private bool[] descentPosition = new bool[6] { false, false, false, false, false, false }; //Определяем есть ли сброс в данной позиции?

	private float[] _animSpeed;

	protected override string[] animName 
	{
		get
		{
			return _animName;
		}
	}

	public override void Init()
	{
		base.Init();
		// Four clip lengths are read, one per _animName entry; a clip that is missing gets length
		// 0.
		animLength = new float[4];
		for(int i = 0; i < 4; i++)
		{
			if(XUtility.GetAnim(anim, _animName[i]))
				animLength[i] = XUtility.GetAnim(anim, _animName[i]).length;
			else
				animLength[i] = 0;
		}
		_descentCount = 1; //Количество сброса в течении полета ягоды.
		for (int i = 0; i < _descentCount; i++) {
			int descentPositionNumber;
			do {
				// Random.value can be exactly 1, giving 6, which % 6 folds into slot 0. Since
				// slots up to 3 are rejected, only 4 or 5 can be chosen.
				descentPositionNumber = (int)(Random.value * 6) % 6;
			} while(descentPosition[descentPositionNumber] || descentPositionNumber <= 3);
			descentPosition[descentPositionNumber] = true;
		}

		_health = 5;
		_healthMax = _health;
		_speed = 1.75f;
	}

	public override void Appearance()
	{
		transform.position = new Vector3(PathClass.XToCellCenterX(-1), PathClass.YToCellBottomY(0), 0.05f);
		transform.localScale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER;
		Vector3 scale = transform.localScale;
		scale.x *= -1;
		transform.localScale = scale;

		StartMove();

		EnemyDepthSort.AddFly(transform);
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		EnemyDepthSort.RemoveFly(transform);
	}

	protected override void PhaseUpdate()
	{
		switch (_phase)
		{
			case PILOT_PHASE.MOVE:
			case PILOT_PHASE.DESCENT:
				// Once the attack clip has played, the bomber escapes if no drops are left, or
				// else goes back to plain moving.
				if(_phase == PILOT_PHASE.DESCENT && (_time > animLength[(int)PILOT_ANIM.ATTACK]))
				{
					if (_descentCount <= 0)
					{
						StartEscape();
					}
					else
					{
						StartMove();
					}
				}
				// GetCoef scales the speed: at 1.75 and coef 1 it moves 1.75 cells per second, and
				// at coef 0.5 while slowed it moves 0.875.
				transform.position += _speed * Time.deltaTime * CONST.CELL_SIZE.x * Vector3.right * GetCoef();
				if (transform.position.x > PathClass.XToCellCenterX(13))
					Destroy(gameObject);
				// Each slot window is one cell wide starting 4.25 cells past the current index;
				// _descentSlot is pre-incremented so each slot is checked once, up to index 5.
				if(transform.position.x > PathClass.XToCellCenterX(_descentSlot + 4.25f)) //4.25 cells.
				{
					// Trace: with _descentSlot at -1, the first window lies between cell centers
					// 3.25 and 4.25 and checks slot 0. Slot 4 is checked between 7.25 and 8.25,
					// and slot 5 between 8.25 and 9.25.
					if(transform.position.x < PathClass.XToCellCenterX(_descentSlot + 5.25f) && _descentSlot < 5) //5.25 cells.
					{
						if(descentPosition[_descentSlot += 1] == true)
						{
							StartDescent(_descentSlot);
						}
					}
				}
				if(_wasView == false)
				{
					// It enters at cell -1 moving right, so this holds on its first moving frame
					// and the view is reported once.
					if(transform.position.x < PathClass.XToCellCenterX(11))
					{
						_wasView = true;
						GameLogic.ViewEnemy(GetType());
					}
				}
				break;
			case PILOT_PHASE.DEATH_START:
			case PILOT_PHASE.DEATH_LOOP:
				Vector3 oldPosD = transform.position;
				// The fall starts from the death point with a leftward velocity of _speed cells
				// per second, and the t² gravity term bends the path. Rotation follows the change
				// in position each frame.
				transform.position = _startDeathPosition + _startDeathVelocity * _time + CONST.GRAVITY * 0.125f * _time * _time * CONST.CELL_SIZE.y;
				SetRotation(transform.position - oldPosD);
				if (transform.position.y <= PathClass.YToCellCenterY(9))
					Destroy(gameObject);

				// The base IsCollisionCircleEnemy always returns noExist, so this explosion
				// happens only in types that override it.
				if (IsCollisionCircleEnemy(new Circle(new Vector2(transform.position.x - 0.2f * CONST.CELL_RADIUS, transform.position.y), 0.4f * CONST.CELL_RADIUS)).isExist == true)
				{
					Boom.Show(transform.position, 1.3f * CONST.CELL_RADIUS, 5.1f, true);
					CameraDebug.Shake();
					Destroy(gameObject);
				}

				// DEATH_START switches to the looping death clip once the start clip's length has
				// passed.
				if(_phase == PILOT_PHASE.DEATH_START && (_time > animLength[(int)PILOT_ANIM.DEATH_START]))
				{
					_phase = PILOT_PHASE.DEATH_LOOP;
					PlayAnim((int)PILOT_ANIM.DEATH_LOOP);
				}
				break;
			case PILOT_PHASE.ESCAPE:
				Vector3 oldPos = transform.position;
				// Escape starts at 1.5× the flight speed to the right, set in StartEscape. This
				// curve subtracts the gravity term, so it bends the opposite way from the death
				// fall.
				transform.position = _startEscapePosition + _startEscapeVelocity * _time - CONST.GRAVITY * 0.05f * _time * _time * CONST.CELL_SIZE.y;
				SetRotation(transform.position - oldPos);
				if (transform.position.y >= PathClass.YToCellCenterY(-2)) 
					Destroy(gameObject);
				break;
		}
	}

	private void StartMove()
	{
		_phase = PILOT_PHASE.MOVE;
		_time = 0;
		// Casting the phase to an int uses it as an animation index, so PILOT_PHASE values must
		// line up with _animName.
		PlayAnim((int)PILOT_PHASE.MOVE);
	}

	private void StartDescent(int position)
	{
		// The spawned enemy is cast to CarrotBox to pass on this bomber's boxType; it lands at the
		// slot index as its position.
		JumpEnemy jumpEnemy = (JumpEnemy)Enemies.DescentEnemy(ENEMY_TYPE.PILOT_GOOD);
		jumpEnemy.Appearance(true, position);
		(jumpEnemy as CarrotBox).boxType = boxType;
		_time = 0;
		PlayAnim((int)PILOT_ANIM.ATTACK);
		_phase = PILOT_PHASE.DESCENT;
		// With the single drop set in Init, this reaches 0, and the end of the attack clip then
		// leads to StartEscape.
		_descentCount--;
	}

	private void StartEscape()
	{
		_startEscapePosition = transform.position;
		_startEscapeVelocity = 1.5f * Vector3.right * _speed * CONST.CELL_SIZE.x;
		_time = 0;
		PlayAnim((int)PILOT_PHASE.MOVE);
		_phase = PILOT_PHASE.ESCAPE;
	}

	protected override void StartDeath(bool burn)
	{
		base.StartDeath(burn);
		_startDeathPosition = transform.position;
		_startDeathVelocity = -Vector3.right * _speed * CONST.CELL_SIZE.x;
		_time = 0;
		_phase = PILOT_PHASE.DEATH_START;
		// Like StartMove, this relies on PILOT_PHASE.DEATH_START matching the index of the death
		// clip.
		PlayAnim((int)PILOT_PHASE.DEATH_START);
	}

	public override bool CanCollide()
	{
		return false;
	}

	public override Box _GetCollider()
	{
		// The collider is a box around the body while alive; during death its right edge pulls in
		// from 0.6 to 0.2 cells and it shifts down.
		if(_phase < PILOT_PHASE.DEATH_START)
			return new Box(new Vector2(transform.position.x - 0.6f * CONST.CELL_RADIUS, transform.position.y - 0.2f * CONST.CELL_RADIUS), new Vector2(transform.position.x + 0.6f * CONST.CELL_RADIUS, transform.position.y + 0.9f * CONST.CELL_RADIUS));
		else
			return new Box(new Vector2(transform.position.x - 0.6f * CONST.CELL_RADIUS, transform.position.y - 0.4f * CONST.CELL_RADIUS), new Vector2(transform.position.x + 0.2f * CONST.CELL_RADIUS, transform.position.y + 0.7f * CONST.CELL_RADIUS));
	}

	protected virtual IntersectResult IsCollisionCircleEnemy(Circle collider)
	{
		return IntersectResult.noExist;
	}

    protected void SetRotation(Vector3 velocity)
	{
		// Only leftward or zero horizontal motion changes the angle. Moving straight left gives
		// 0°, and velocity (-1, -1) gives atan2(1, 1) = 45°.
		if(velocity.x > 0) return;
		transform.eulerAngles = new Vector3(0, 0, Mathf.Rad2Deg * (Mathf.Atan2(-velocity.y, -velocity.x)));
	}

	public override  bool Slowdown(float time)
	{
		return _phase < PILOT_PHASE.DEATH_START && base.Slowdown(time);
	}

	private void SaveDefaultValues()
	{
		// The original clip speeds are saved once, on the first slowdown, so SetDefaultEffect can
		// restore them later; if the bomber was never slowed, the restore is skipped.
		if(_animSpeed == null)
		{
			_animSpeed = new float[2];
			_animSpeed[0] = XUtility.GetAnim(anim, animName[0]).speed;
			_animSpeed[1] = XUtility.GetAnim(anim, animName[1]).speed;
		}
	}

	protected override void SetSlowdownEffect()
	{
		SaveDefaultValues();	
		base.SetSlowdownEffect();
		XUtility.GetAnim(anim, animName[0]).speed = _animSpeed[0] * 0.5f;
		XUtility.GetAnim(anim, animName[1]).speed = _animSpeed[1] * 0.5f;
	}

	public override void Poison(float time)
	{
		if(_phase < PILOT_PHASE.DEATH_START)
			base.Poison(time);
	}

	protected override void SetDefaultEffect()
	{
		base.SetDefaultEffect();
		if(_animSpeed != null)
		{
			XUtility.GetAnim(anim, animName[0]).speed = _animSpeed[0];
			XUtility.GetAnim(anim, animName[1]).speed = _animSpeed[1];
		}
	}

	protected override float GetCoef()
	{
		float value = base.GetCoef();
		// While slowed in MOVE or DESCENT, the factor is fixed at 0.5 whatever the base returned.
		if (_slowdownTime > 0)
		{
			if (_phase == PILOT_PHASE.MOVE || _phase == PILOT_PHASE.DESCENT)
				value = 0.5f;
		}
		return value;
	}

	public override  bool CanEat()
	{
		return false;
	}

	public override void StartEat()
	{
		base.StartEat();
		// Freezes the current clip by setting its speed to 0.
		XUtility.GetAnim(anim, animName[_currentAnim]).speed = 0;
	}

	public override void ApplyDamage(float value, bool burn)
	{
		if (_health <= 0 || _isEating || (GameLogic.isEnd && value < Enemies.DEATH_DAMAGE)) return;
		// Taken before the damage is applied, so the achievement counts only a killing hit landed
		// while the bomber was already slowed.
		bool isSlow = _health > 0 && !_isEating && _slowdownTime > 0;
		base.ApplyDamage(value, burn);
		if(isSlow && _health <= 0) MelriRo_Progress.IncParam(ACHIEVEMENT.PILOT_SLOW);
	}
}
