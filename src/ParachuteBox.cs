using UnityEngine;

/// <summary>
/// A plant box dropped on a parachute on box-points levels (ENEMY_TYPE.BOX_PEPPER to BOX_CORN).
/// The Parachute component on the same object moves it down the field; shooting it open adds
/// its box points (CONST.PARASHUTE_BOX_POINTS by index) towards the level's target.
/// </summary>
public class ParachuteBox : BaseEnemy
{
	/// <summary>
	/// Which plant's box: 0 pepper, 1 cucumber, 2 tomato, 3 sunflower, 4 peas, 5 corn.
	/// </summary>
	public int index;

	protected override void PhaseUpdate()
	{
		// No phases of its own: the Parachute falls, swings and removes the box below the field.
	}

	protected override void StartDeath(bool burn)
	{
		base.StartDeath(burn);
		GameLogic.AddBoxPoints(CONST.PARASHUTE_BOX_POINTS[index]);
		Object.Destroy(gameObject);
	}
}
