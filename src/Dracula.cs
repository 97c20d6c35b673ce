/// <summary>
/// Boss kind named by the boss prefabs and the kill points.
/// </summary>
public class Dracula : DefaultBoss
{
}
