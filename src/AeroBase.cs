/*
 * Moves an airship across the top rows. Appearance places it at column 12.5 in row 0 or 1, and
 * PhaseUpdate slides it left by _speed cells per second times GetCoef, reports it seen past column
 * 11 and destroys it past column -2. After StartDeath it falls from where it was hit until row 9.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Airship: drifts in from the right high over the field and out at the left. Shot down, it
/// falls. all lists the airships in play (the bonus progress counts them).
/// </summary>
public class AeroBase : BaseEnemy
{
	/// <summary>
	/// Hides BaseEnemy.all; base.Awake still adds the airship there, so it sits in both lists.
	/// </summary>
	public new static List<AeroBase> all = new List<AeroBase>();

	protected static readonly string[] _animName = {"mov", "death"};

	/// <summary>
	/// Cells per second.
	/// </summary>
	protected float _speed = 0.5f;

	private bool _wasView;
	private Vector3 _startDeathPosition;

	protected override string[] animName
	{
		get { return _animName; }
	}

	public override void Awake()
	{
		base.Awake();
		all.Add(this);
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		all.Remove(this);
		EnemyDepthSort.RemoveFly(CacheTransform);
	}

	public override void Appearance()
	{
		_time = 0;
		CacheTransform.position = PathClass.XYToCellCenter(12.5f, Random.value > 0.5f ? 0 : 1);
		CacheTransform.localScale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER;
		PlayAnim(0);
		EnemyDepthSort.AddFly(CacheTransform);
	}

	protected override void PhaseUpdate()
	{
		if (_deathStarted)
		{
			// _time restarts at 0 in StartDeath and GetCoef is 1 while dying, so this is a free
			// fall timed in real seconds.
			CacheTransform.position = _startDeathPosition + 0.5f * CONST.GRAVITY * _time * _time;
			if (CacheTransform.position.y <= PathClass.YToCellCenterY(9))
			{
				Destroy(gameObject);
			}

			return;
		}

		CacheTransform.position += -_speed * Time.deltaTime * CONST.CELL_SIZE.x * Vector3.right * GetCoef();
		float x = CacheTransform.position.x;
		if (!_wasView && x < PathClass.XToCellCenterX(11))
		{
			_wasView = true;
			GameLogic.ViewEnemy(GetType());
		}

		if (x < PathClass.XToCellCenterX(-2))
		{
			Destroy(gameObject);
		}
	}

	protected override void StartDeath(bool burn)
	{
		base.StartDeath(burn);
		_time = 0;
		_startDeathPosition = CacheTransform.position;
		PlayAnim(1);
	}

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

		// With the default _speed of 0.5, a slowed airship moves 0.5 × 0.5 = a quarter cell per
		// second.
		return _slowdownTime > 0 ? 0.5f : base.GetCoef();
	}

	public override TorreNor.Box _GetCollider()
	{
		Vector3 p = CacheTransform.position;
		// The box is 1.6 cell radii wide and runs from 0.5 below to 0.6 above the centre.
		return new TorreNor.Box(new Vector2(p.x - 0.8f * CONST.CELL_RADIUS, p.y - 0.5f * CONST.CELL_RADIUS), new Vector2(p.x + 0.8f * CONST.CELL_RADIUS, p.y + 0.6f * CONST.CELL_RADIUS));
	}

	public override bool CanCollide()
	{
		return base.CanCollide() && !_deathStarted;
	}

	public override bool CanEat()
	{
		return false;
	}
}
