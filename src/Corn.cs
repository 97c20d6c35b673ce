using UnityEngine;

/// <summary>
/// Corn: lobs heavy cobs high over the shelves.
/// </summary>
public class Corn : BasePlant
{
	/// <summary>
	/// Horizontal speed of the shot, world units per second.
	/// </summary>
	private const float SHOT_SPEED = 5f;

	/// <summary>
	/// Throws the ammo from the mouth so that it passes the aimed point.
	/// </summary>
	public override BaseAmmo MakeShot()
	{
		BaseAmmo ammo = base.MakeShot();
		ammo.Throw(BaseAmmo.AimVelocity(mouth.position, _aimPosition, SHOT_SPEED));
		GameLogic.ShotTomato(false);
		return ammo;
	}
}
