using UnityEngine;

/// <summary>
/// Keeps the camera's horizontal field of view whatever the screen's aspect ratio. needAnim asks
/// the map for its opening animation on the first level; it is set for a new run and cleared once
/// the map has played it.
/// </summary>
public class CameraHorFOV : MonoBehaviour
{
	public static bool needAnim = true;

	public float horizontalFOV = 90f;

	private Camera _camera;

	public void Awake()
	{
		_camera = GetComponent<Camera>();
	}

	public void Update()
	{
		if (_camera == null || _camera.orthographic)
		{
			return;
		}
		float aspect = (float)Screen.width / Screen.height;
		float halfWidth = Mathf.Tan(horizontalFOV * 0.5f * Mathf.Deg2Rad);
		_camera.fieldOfView = 2f * Mathf.Atan(halfWidth / aspect) * Mathf.Rad2Deg;
	}
}
