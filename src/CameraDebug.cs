using UnityEngine;

/// <summary>
/// On the level camera: calls the after-render callbacks each frame and shakes the camera after
/// explosions.
/// </summary>
public class CameraDebug : MonoBehaviour
{
	public delegate void DeferredResultDelegate();

	public static DeferredResultDelegate onPostRenderCallback;

	private const float SHAKE_TIME = 0.4f;
	private const float SHAKE_AMPLITUDE = 0.1f;

	private static CameraDebug _this;
	private Vector3 _startPosition;
	private float _shakeTime;

	public void Awake()
	{
		_this = this;
		_startPosition = transform.position;
	}

	public void OnDestroy()
	{
		if (_this == this)
		{
			_this = null;
		}

		onPostRenderCallback = null;
	}

	/// <summary>
	/// Shakes the camera for SHAKE_TIME seconds, fading out.
	/// </summary>
	public static void Shake()
	{
		if (_this != null)
		{
			_this._shakeTime = SHAKE_TIME;
		}
	}

	public void LateUpdate()
	{
		if (_shakeTime > 0)
		{
			_shakeTime -= Time.deltaTime;
			float amplitude = SHAKE_AMPLITUDE * Mathf.Max(0, _shakeTime) / SHAKE_TIME;
			transform.position = _startPosition + new Vector3((Random.value * 2 - 1) * amplitude, (Random.value * 2 - 1) * amplitude, 0);
		}
		else if (transform.position != _startPosition)
		{
			transform.position = _startPosition;
		}

		// The engine stand-in has no render step, so the after-render callbacks run here.
		if (onPostRenderCallback != null)
		{
			onPostRenderCallback();
		}
	}
}
