using UnityEngine;

/// <summary>
/// The fog over the field on foggy levels: Show turns it on or off, and while on it drifts from
/// side to side.
/// </summary>
public class FogAnim : MonoBehaviour
{
	/// <summary>
	/// World units the fog drifts each way, and seconds one drift back and forth takes.
	/// </summary>
	public float amplitude = 0.5f;
	public float period = 8f;

	private Vector3 _startPosition;
	private float _time;
	private bool _started;

	public void Show(bool value)
	{
		if (!_started)
		{
			_startPosition = transform.localPosition;
			_started = true;
		}
		_time = 0;
		transform.localPosition = _startPosition;
		gameObject.SetActive(value);
		Debug.Log("Fog " + (value ? "on" : "off"));
	}

	public void Update()
	{
		if (GameLogic.isPause)
		{
			return;
		}
		_time += Time.deltaTime;
		transform.localPosition = _startPosition + Vector3.right * amplitude * Mathf.Sin(2 * Mathf.PI * _time / period);
	}
}
