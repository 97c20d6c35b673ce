/*
 * Sets up a six-health bird enemy. Its speed is 1.2 times the complexity multiplier, varied
 * randomly by up to 20%, and both animations are timed to that speed.
 */
using UnityEngine;

public class Elusive : BirdEnemy {
	public override void Init() {
		base.Init();
		_health = 6;
		_healthMax = _health;
		_speed = 1.2f * (1 + (Random.value * 2 - 1) * 0.2f) * CONST.FLY_SPEED_MUL[MelriRo_Progress.complexity + 2];
		// Each clip lasts the time it takes to cross half a cell at this speed.
		animLength[0] = animLength[1] = 0.5f * CONST.CELL_SIZE.x / _speed;
		XUtility.GetAnim(anim, animName[0]).speed = XUtility.GetAnim(anim, animName[0]).length / animLength[0];
		XUtility.GetAnim(anim, animName[1]).speed = XUtility.GetAnim(anim, animName[1]).length / animLength[1];
	}
}
