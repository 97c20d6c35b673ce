/*
 * Jump enemy with 7 health that never attacks, can't be eaten, ignores pumpkin collisions, ignores
 * hits of 5000 or more and skips the base retire. Its death reports to Enemies. In level location
 * 3, its change from death start to death loop shows hint 12.
 */
using TorreNor;
using UnityEngine;

public class Carrot : JumpEnemy
{

	public override void Init()
	{
		base.Init();
		_health = 7;
		_healthMax = _health;
		// Jump clip time is 1 s ±15% divided by 1.5: Random.value 1 gives 1.15 / 1.5 ≈ 0.767 s,
		// and 0 gives ≈ 0.567 s. The speed makes the whole clip fit that time.
		animLength[2] = (1 + (Random.value * 2 - 1) * 0.15f) / 1.5f;
		XUtility.GetAnim(anim, _animName[2]).speed = XUtility.GetAnim(anim, _animName[2]).length / animLength[2];
	}

	public override Box _GetCollider()
	{
		return new Box(new Vector2(transform.position.x - 0.2f * CONST.CELL_RADIUS, transform.position.y), new Vector2(transform.position.x + 0.4f * CONST.CELL_RADIUS, transform.position.y + 1.2f * CONST.CELL_RADIUS));
	}

	protected override bool CanAttack ()
	{
		return false;
	}

	protected override void StartDeath(bool burn)
	{
		Enemies.KillCarrot ();
		base.StartDeath (burn);
	}

	protected override void NextPhase (bool blend)
	{
		// Read before the base call, because NextPhase changes _phase.
		bool wasDeathStart = _phase == JUMP_ENEMY_PHASE.DEATH_START;
		base.NextPhase (blend);
		if (wasDeathStart && _phase == JUMP_ENEMY_PHASE.DEATH_LOOP) {
			if (GameLogic.levelLocationNumber == 3)
				GameLogic.SetHint (12);
		}
	}

	protected override void ChangeState()
	{
		if(smr == null) return;
		Mesh mesh = Object.Instantiate(smr.sharedMesh);
		Vector2[] uv = mesh.uv;
		for(int j = 0; j < uv.Length; j++)
		{
			uv[j] = uv[j] + new Vector2(0.497f, -0.069f);
		}
		mesh.uv = uv;
		smr.sharedMesh = mesh;
	}

	public override  bool CanEat()
	{
		return false;
	}

	public override  bool PumpkinCollide(Node node)
	{
		return false;
	}

	public override void ApplyDamage(float value, bool burn)
	{
		if (value < 5000) {
			base.ApplyDamage(value, burn);
		}
	}

	public override void StartRetire ()
	{
		// Clears the flag without calling the base, so this enemy never retires.
		_retireStarted = false;
	}
}
