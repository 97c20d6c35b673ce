using UnityEngine;

/// <summary>
/// Easing curves over t from 0 to 1.
/// </summary>
public static class Easing
{
	/// <summary>
	/// Starts fast and slows down to a stop: 1 - (1 - t)^3.
	/// </summary>
	public static float EaseOutCubic(float t)
	{
		t = Mathf.Clamp01(t);
		float u = 1f - t;
		return 1f - u * u * u;
	}
}
