using UnityEngine;

/// <summary>
/// Sunflower: quick seeds on a flat curve.
/// </summary>
public class SunflowerAG : BasePlant
{
	/// <summary>
	/// Horizontal speed of the shot, world units per second.
	/// </summary>
	private const float SHOT_SPEED = 8f;

	/// <summary>
	/// Throws the ammo from the mouth so that it passes the aimed point.
	/// </summary>
	public override BaseAmmo MakeShot()
	{
		BaseAmmo ammo = base.MakeShot();
		ammo.Throw(BaseAmmo.AimVelocity(mouth.position, _aimPosition, SHOT_SPEED));
		return ammo;
	}
}
