/// <summary>
/// Walker kind named by the enemy prefabs and the kill points.
/// </summary>
public class Intelligent : JumpEnemy
{
}
