/// <summary>
/// Answer of a collision test: whether the shapes meet.
/// </summary>
public struct IntersectResult {
	public static readonly IntersectResult noExist = new IntersectResult();

	public bool isExist;
}
