/*
 * Enemy pilot with 8 health whose speed is 0.7, varied randomly by up to 20% either way and scaled
 * by the difficulty entry of FLY_SPEED_MUL.
 */
using UnityEngine;

public class RedBaron : PilotBase
{
	public override void Init()
	{
		base.Init();
		_health = 8f;
		_healthMax = _health;
		// Random.value * 2 - 1 spans -1 to 1, so the factor runs from 0.8 to 1.2; the index
		// complexity + 2 selects the multiplier.
		_speed = 0.7f * (1f + (Random.value * 2f - 1f) * 0.2f) * CONST.FLY_SPEED_MUL[MelriRo_Progress.complexity + 2];
	}
}
