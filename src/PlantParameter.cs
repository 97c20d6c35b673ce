/// <summary>
/// Timing and ammo of one plant. phaseLength holds one length in seconds per PLANT_PHASE from
/// IDLE to VICTORY (10 slots); BasePlant.Init overwrites the slots that have an animation clip.
/// A length of 0 makes the plant pass through that phase at once.
/// </summary>
[System.Serializable]
public class PlantParameter {
	public double[] phaseLength = new double[10] { 1, 0.2, 0.5, 0.3, 0.3, 0.2, 0.3, 0.5, 0.3, 1 };
	public int ammoCount = 3;
	public int attackLoopCount;
	public float attackLoopPeriod = 0.3f;
	public int reloadLoopCount = 2;
}
