using UnityEngine;

/// <summary>
/// Cucumber: heavy shots on a medium curve.
/// </summary>
public class Cucumber : BasePlant
{
	/// <summary>
	/// Horizontal speed of the shot, world units per second.
	/// </summary>
	private const float SHOT_SPEED = 7f;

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
