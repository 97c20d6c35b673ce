/// <summary>
/// Pilot ammo dealing 5 damage within a 1.8 radius; both values are set before the base Init runs.
/// </summary>
public class RedBaronAmmo : PilotAmmoBase
{
	protected override void Init()
	{
		_damage = 5f;
		_damageRadius = 1.8f;
		base.Init();
	}
}
