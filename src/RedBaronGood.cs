/*
 * Friendly pilot with 8 health and speed 1.2, varied randomly by up to 20% either way.
 */
using UnityEngine;

public class RedBaronGood : GoodPilotBase
{
	public override void Init()
	{
		base.Init();
		_health = 8f;
		_healthMax = _health;
		_speed = 1.2f * (1f + (Random.value * 2f - 1f) * 0.2f);
	}
}
