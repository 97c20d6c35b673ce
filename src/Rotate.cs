using UnityEngine;

public class Rotate : MonoBehaviour
{
	/// <summary>
	/// Each instance keeps its own time and phase, so every one steps at its own speed.
	/// </summary>
	private float _time;

	private int phase;

	public float speed = 1f;

	public void Update()
	{
		_time += Time.deltaTime * speed;
		if (_time >= 1f)
		{
			phase--;
			if (phase < 0)
			{
				phase += 12;
			}
			// Jumps in 30 degree steps, twelve per turn, rather than turning smoothly.
			base.transform.eulerAngles = new Vector3(0f, 0f, phase * 30);
			_time -= 1f;
		}
	}
}
