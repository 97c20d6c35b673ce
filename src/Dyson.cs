using UnityEngine;

/// <summary>
/// Boss of the Dyson levels, no DefaultBoss: Enemies brings it on after the level's script at the
/// far end of the field (where its prefab stands) and it comes on toward the bags at
/// GameLogic.dysonSpeed cells a second; there it loses the level, with no extra life. Its health is
/// the level's boss health; killed, it wins the level.
/// </summary>
public class Dyson : BaseEnemy
{
	public override void Init()
	{
		base.Init();
		_health = GameLogic.GetBossHealth(BOSS_TYPE.DYSON);
		_healthMax = _health;
	}

	protected override void PhaseUpdate()
	{
		if (_health <= 0 || GameLogic.isEnd)
		{
			return;
		}

		CacheTransform.position += Vector3.left * GameLogic.dysonSpeed * CONST.CELL_SIZE.x * Time.deltaTime;
		if (CacheTransform.position.x <= PathClass.XToCellCenterX(Fertilizer.BAG_COLUMN))
		{
			GameLogic.GameOver(false);
		}
	}

	protected override void StartDeath(bool burn)
	{
		base.StartDeath(burn);
		GameLogic.GameOver(true);
	}
}
