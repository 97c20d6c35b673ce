using UnityEngine;

/// <summary>
/// The camera's component that keeps its horizontal field of view. needAnim asks the map for its
/// opening animation on the first level; it is set for a new run and cleared once the map has
/// played it.
/// </summary>
public class CameraHorFOV : MonoBehaviour
{
	public static bool needAnim = true;
}
