/// <summary>
/// The stronger gravedigger (more health on its prefab); it throws plates as the gravedigger does.
/// </summary>
public class SeniorGravedigger : Gravedigger
{
}
