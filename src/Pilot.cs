/// <summary>
/// Plain enemy plane named by the enemy prefabs and the kill points.
/// </summary>
public class Pilot : PilotBase
{
}
