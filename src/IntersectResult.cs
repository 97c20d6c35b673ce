using UnityEngine;

/// <summary>
/// Answer of a collision test: whether the shapes meet, and where.
/// </summary>
public struct IntersectResult {
	public static readonly IntersectResult noExist = new IntersectResult(false, Vector2.zero);

	public bool isExist;
	public Vector2 point;

	public IntersectResult(bool isExist, Vector2 point) {
		this.isExist = isExist;
		this.point = point;
	}

	public IntersectResult(bool isExist) : this(isExist, Vector2.zero) {
	}
}
