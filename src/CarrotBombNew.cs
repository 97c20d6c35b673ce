/*
 * Jump enemy with 7 health that starts with _back set and attacks only when heading for end node
 * 3. Its death shows an explosion and destroys it in place of the base death.
 */
using TorreNor;
using UnityEngine;

public class CarrotBombNew : JumpEnemy
{

	public override void Init()
	{
		base.Init();
		_health = 7;
		_healthMax = _health;
		// Example: Random.value 0.5 gives 1 / 1.5 ≈ 0.667 s for clip 2; the ±15% spread keeps the
		// jumps out of step.
		animLength[2] = (1 + (Random.value * 2 - 1) * 0.15f) / 1.5f;
		XUtility.GetAnim(anim, _animName[2]).speed = XUtility.GetAnim(anim, _animName[2]).length / animLength[2];
		_back = true;
	}

	public override Box _GetCollider()
	{
		return new Box(new Vector2(transform.position.x - 0.4f * CONST.CELL_RADIUS, transform.position.y), new Vector2(transform.position.x + 0.2f * CONST.CELL_RADIUS, transform.position.y + 1.2f * CONST.CELL_RADIUS));
	}

	protected override bool CanAttack ()
	{
		return _nextNode == Node.endNodes [3];
	}

	protected override void StartDeath(bool burn)
	{
		// The base StartDeath is not called, so no death animation or base death handling runs.
		Boom.Show(transform.position, 1.3f * CONST.CELL_RADIUS, 5.1f, true);
		Destroy(gameObject);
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
}
