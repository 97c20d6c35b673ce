/*
 * A rocket enemy that stands on a grid node and pulses its width for six seconds, then flies a
 * two-second arc to one of two Fertilizer targets. If neither target can be attacked, it flies to
 * a cell off those rows instead. Stay must be called first: it enters the STAY phase and registers
 * the rocket with EnemyDepthSort, after which PhaseUpdate advances the phases using the base
 * class's _time. While standing, the rocket can collide, can be eaten and answers PumpkinCollide;
 * once flying, its collider shrinks to a point. Launching or being destroyed releases the node it
 * held.
 */
using UnityEngine;

public class PyrotechnistRocket : BaseEnemy
{
	public Node node;
	/// <summary>
	/// Row used for depth sorting, set by Stay and returned by GetY.
	/// </summary>
	private int _y;
	private Vector3 _startFlyPosition;
	private Vector3 _endFlyPosition;
	public ParticleSystem stars;
	public ParticleSystem fire;
	public AudioClip sound;
	protected ROCKET_PHASE _phase = ROCKET_PHASE.NO;
	private Vector3 _startScale = Vector3.zero;
	/// <summary>
	/// Index of the attacked target. Fly sets 0 or 1, and the default 2 means no target, so landing
	/// then deals no damage.
	/// </summary>
	private int _target = 2;

	public override void Awake()
	{
		base.Awake();
		stars.Stop();
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		EnemyDepthSort.RemoveItem(this);
		if (node != null)
		{
			node.isBusy = false;
			node = null;
		}
	}

	public override void Init()
	{
		base.Init();
		_health = 3f;
		_healthMax = _health;
	}

	public override int GetY()
	{
		return _y;
	}

	public void Stay(int y)
	{
		// Resetting _time starts the six-second STAY countdown that PhaseUpdate measures.
		_time = 0f;
		_phase = ROCKET_PHASE.STAY;
		// The scale captured here is the base that the STAY pulse multiplies each frame, so the
		// pulse never compounds.
		_startScale = base.transform.localScale;
		_y = y;
		EnemyDepthSort.AddItem(this);
		stars.Play();
	}

	protected override void PhaseUpdate()
	{
		switch (_phase)
		{
		case ROCKET_PHASE.STAY:
		{
			// A retire during STAY destroys the rocket with an explosion instead of letting it
			// launch.
			if (_retireStarted)
			{
				Object.Destroy(base.gameObject);
				Boom.Show(base.transform.position, 1.3f * CONST.CELL_RADIUS, 5.1f, true, 0, true);
				break;
			}
			if (_time >= 6f)
			{
				Fly();
				break;
			}
			Vector3 localScale = _startScale;
			// The width factor runs from 1.0 to 1.4. At _time 0 the cosine is 1, giving 1.0, and
			// at 6 s the argument reaches 9π, so the width completes four and a half pulses.
			localScale.x *= 1.2f - 0.2f * Mathf.Cos(_time / 6f * Mathf.PI * 9f);
			base.transform.localScale = localScale;
			break;
		}
		case ROCKET_PHASE.FLY:
		{
			if (_time >= 2f)
			{
				Object.Destroy(base.gameObject);
				// Only a real target gets an explosion and damage: target 0 explodes at cell (2,
				// 4) and target 1 at cell (2, 6). With _target 2 the rocket simply vanishes.
				if (_target < 2)
				{
					Boom.Show(PathClass.XYToCellCenter(2f, 4 + 2 * _target), 2f * CONST.CELL_RADIUS, 4.1f, false, 0, false);
					Fertilizer.MakeDamage(_target);
				}
				break;
			}
			float t = Mathf.Clamp(_time / 2f, 0f, 1f);
			// Cubing t makes the flight ease in: at _time 1, t is 0.125, so only an eighth of the
			// straight-line path is covered.
			t *= t * t;
			Vector3 position = t * _endFlyPosition + (1f - t) * _startFlyPosition;
			// (1 - t) * t peaks at 0.25 when t is 0.5, lifting the rocket 3.75 cell heights above
			// the straight line at mid-flight.
			position += (1f - t) * t * Vector3.up * CONST.CELL_SIZE.y * 15f;
			position.z = base.transform.position.z;
			base.transform.position = position;
			// The first Euler angle moves from 350 to 180 degrees as t goes from 0 to 1.
			Vector3 euler = new Vector3(t * 180f + (1f - t) * 350f, 90f, 270f);
			base.transform.localRotation = Quaternion.Euler(euler);
			break;
		}
		}
	}

	private void Fly()
	{
		_time = 0f;
		_phase = ROCKET_PHASE.FLY;
		_startFlyPosition = base.transform.position;
		// Target 0 is chosen when it is attackable and either a coin flip succeeds or target 1 is
		// not attackable; otherwise target 1 is chosen if it is attackable.
		if (Fertilizer.CanAttack(0) && (Random.value > 0.5f || !Fertilizer.CanAttack(1)))
		{
			_target = 0;
			_endFlyPosition = PathClass.XYToCellCenter(2f, 3f);
		}
		else if (Fertilizer.CanAttack(1))
		{
			_target = 1;
			_endFlyPosition = PathClass.XYToCellCenter(2f, 5f);
		}
		else
		{
			_endFlyPosition = PathClass.XYToCellCenter(5f, -2f);
		}
		// Clearing isBusy at launch means OnDestroy later finds node null and skips the release.
		if (node != null)
		{
			node.isBusy = false;
			node = null;
		}
		stars.Stop();
		fire.Play();
		PlaySound(sound);
	}

	public override bool CanCollide()
	{
		return _phase == ROCKET_PHASE.STAY;
	}

	public override TorreNor.Box _GetCollider()
	{
		if (_phase == ROCKET_PHASE.STAY)
		{
			// In STAY the box is half a cell radius wide, centred on x, and rises 1.25 cell radii
			// above the position.
			return new TorreNor.Box(new Vector2(base.transform.position.x - 0.25f * CONST.CELL_RADIUS, base.transform.position.y), new Vector2(base.transform.position.x + 0.25f * CONST.CELL_RADIUS, base.transform.position.y + 1.25f * CONST.CELL_RADIUS));
		}
		// Outside STAY the box has zero size at the position, matching CanCollide returning false.
		return new TorreNor.Box(new Vector2(base.transform.position.x, base.transform.position.y), new Vector2(base.transform.position.x, base.transform.position.y));
	}

	protected override void StartDeath(bool burn = false)
	{
		Object.Destroy(base.gameObject);
		// The hit count returned by Boom.Show gives one WICK progress increment per hit.
		for (int hits = Boom.Show(base.transform.position, 1.3f * CONST.CELL_RADIUS, 5.1f, true, 0, true); hits > 0; hits--)
		{
			MelriRo_Progress.IncParam(ACHIEVEMENT.WICK);
		}
		GameLogic.DeathEnemy(GetType(), pointsMul);
	}

	public override bool PumpkinCollide(Node node)
	{
		// True only in STAY when this rocket's node lies within one cell of the given node on both
		// axes, which forms a 3x3 square.
		return _phase == ROCKET_PHASE.STAY && this.node.x <= node.x + 1 && this.node.x >= node.x - 1 && this.node.y <= node.y + 1 && this.node.y >= node.y - 1;
	}

	public override bool CanEat()
	{
		return base.CanEat() && _phase == ROCKET_PHASE.STAY;
	}
}
