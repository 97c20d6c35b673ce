using UnityEngine;

/// <summary>
/// Peas: fast light peas; its attack loop fires several from one round.
/// </summary>
public class Peas : BasePlant
{
	/// <summary>
	/// Horizontal speed of the shot, world units per second.
	/// </summary>
	private const float SHOT_SPEED = 10f;

	/// <summary>
	/// Throws the ammo from the mouth so that it passes the aimed point. Every pea counts toward
	/// the PEAS_AMMO achievement (another plant's shot resets it).
	/// </summary>
	public override BaseAmmo MakeShot()
	{
		BaseAmmo ammo = base.MakeShot();
		MelriRo_Progress.IncParam(ACHIEVEMENT.PEAS_AMMO);
		ammo.Throw(BaseAmmo.AimVelocity(mouth.position, _aimPosition, SHOT_SPEED));
		return ammo;
	}
}
