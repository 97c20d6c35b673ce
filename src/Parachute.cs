/*
 * Drops a parachute enemy from a random column above the grid at a slightly randomized speed while
 * it sways. It reports itself once to GameLogic.ViewEnemy when it passes row 0 and destroys itself
 * below row 9.
 */
using UnityEngine;

public class Parachute : MonoBehaviour {
	protected const float SIZE = 0.91f;

	private float _speed = 1.8f;
	private float _time;
	private Vector3 _startPosition;
    private bool wasView = false;

	// Use this for initialization
	public void Start () {
		_startPosition = PathClass.XYToCellCenter((int)(4 + Random.value * 6), -2) - (7.6f + 0.2f * Random.value) * Vector3.forward;
		// The speed is scaled by 0.9 to 1.1, so 1.8 becomes 1.62 to 1.98 cells per second.
		_speed *= Random.value * 0.2f + 0.9f;
		transform.localScale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER * SIZE;
	}

	// Update is called once per frame
	public void Update () {
		if (GameLogic.isPause) {
			return;
		}
		_time += Time.deltaTime;
		transform.position = _startPosition - Vector3.up * _time * _speed * CONST.CELL_SIZE.y;
		transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Sin(_time) * 30f);
		if (transform.position.y < PathClass.YToCellCenterY(9)) {
			Destroy(gameObject);
		}
        if (!wasView)
        {
            if (transform.position.y < PathClass.YToCellCenterY(0f))
            {
                wasView = true;
                GameLogic.ViewEnemy(this.GetType());
            }
        }
	}
}
