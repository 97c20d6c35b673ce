using UnityEngine;

/// <summary>
/// A boss standing at the far end of the field: health from the level (GameLogic.GetBossHealth),
/// hit reactions, a call for help when the script waits on its health, and at 0 health a death
/// or retire clip (CONST.MUST_BOSS_DIE) after which the level is won. Clip 0 is idle, 1 the hit
/// reaction, 2 death and 3 retire; Captain keeps 0 and 1 and adds its own.
/// </summary>
public class DefaultBoss : BaseEnemy
{
	protected static readonly string[] _animName = {"idle", "hit", "death", "retire"};

	/// <summary>
	/// Time left of the reaction or death clip started here; at its end the boss idles again, or
	/// after death the level ends.
	/// </summary>
	private float _animTime;

	protected override string[] animName
	{
		get { return _animName; }
	}

	public override void Init()
	{
		base.Init();
		_health = GameLogic.GetBossHealth(GameLogic.bossType);
		_healthMax = _health;
	}

	public override void Awake()
	{
		base.Awake();
		PlayAnim(0);
	}

	/// <summary>
	/// Damage taken straight, without the hit reactions of ApplyDamage(value, burn).
	/// </summary>
	public override void ApplyDamage(float value)
	{
		base.ApplyDamage(value, false);
	}

	/// <summary>
	/// Plays the hit reaction unless another clip is still running. At level end only killing
	/// damage counts.
	/// </summary>
	public override void ApplyDamage(float value, bool burn)
	{
		if (GameLogic.isEnd && value < Enemies.DEATH_DAMAGE)
		{
			return;
		}

		base.ApplyDamage(value, false);
		if (_health > 0 && _animTime <= 0)
		{
			_animTime = PlayAnim(1);
		}
	}

	/// <summary>
	/// Damage from an enemy of the boss's own side that reached the back (see JumpEnemy).
	/// </summary>
	public void ApplyDamageBoss(float value)
	{
		ApplyDamage(value, false);
	}

	/// <summary>
	/// The script waits for the boss to lose health: it flinches and calls for help, and the next
	/// enemies come.
	/// </summary>
	public virtual void HaveProblem()
	{
		if (_health <= 0)
		{
			return;
		}

		_animTime = PlayAnim(1);
		BubleText.Create(CacheTransform.position + new Vector3(-0.3f, 2f * CONST.CELL_RADIUS), BUBLE_TYPE.GET_HELP, 2.5f);
	}

	protected override void StartDeath(bool burn)
	{
		base.StartDeath(false);
		Death();
	}

	protected virtual void Death()
	{
		CameraDebug.Shake();
		_animTime = PlayAnim(CONST.MUST_BOSS_DIE(GameLogic.bossType, GameLogic.locationNumber, GameLogic.levelNumber) ? 2 : 3);
		if (_animTime <= 0)
		{
			GameLogic.GameOver(true);
		}
	}

	/// <summary>
	/// At half health the boss reels (the hit reaction) instead of changing its look.
	/// </summary>
	protected override void ChangeState()
	{
		_animTime = PlayAnim(1);
	}

	protected override void PhaseUpdate()
	{
		if (_animTime > 0)
		{
			_animTime -= Time.deltaTime;
			if (_animTime <= 0)
			{
				if (_health <= 0)
				{
					GameLogic.GameOver(true);
				}
				else
				{
					PlayAnim(0);
				}
			}
		}
	}

	/// <summary>
	/// Two cells wide and three cell radii high around the feet.
	/// </summary>
	public override TorreNor.Box _GetCollider()
	{
		Vector3 p = CacheTransform.position;
		return new TorreNor.Box(new Vector2(p.x - CONST.CELL_RADIUS, p.y), new Vector2(p.x + CONST.CELL_RADIUS, p.y + 3f * CONST.CELL_RADIUS));
	}

	/// <summary>
	/// Bosses do not leave the field and cannot be eaten or slowed.
	/// </summary>
	public override bool CanEat()
	{
		return false;
	}

	public override bool Slowdown(float time)
	{
		return false;
	}

	public override bool Freeze(float time)
	{
		return false;
	}
}
