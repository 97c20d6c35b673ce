using System.Collections.Generic;

/// <summary>
/// Grave plate: a target on the shelves that does not count as an enemy for the end of the
/// level. all lists the plates in play, GetCount how many there are.
/// </summary>
public abstract class PlateEnemy : BaseEnemy
{
	public new static List<PlateEnemy> all = new List<PlateEnemy>();

	public static int GetCount()
	{
		return all.Count;
	}

	public override void Awake()
	{
		base.Awake();
		all.Add(this);
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		all.Remove(this);
	}
}
