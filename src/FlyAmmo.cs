/// <summary>
/// Bomb of the flying enemies (Enemies.flyAmmoPrefab).
/// </summary>
public class FlyAmmo : PilotAmmoBase
{
}
