/*
 * Moves a spawned object for 1.2 seconds of unpaused time, then destroys it. The big variant
 * accelerates upward, and the other drifts up-left at constant speed while spinning clockwise at
 * 60 degrees per second.
 */
using UnityEngine;

public class Liana : MonoBehaviour {

    float _time;

    public bool isBig;

    Vector3 _startPosition = Vector3.zero;

	public void LateUpdate()
    {
        if (GameLogic.isPause)
        {
            return;
        }

        // The start position is captured on the first unpaused frame, before any time has run.
        if (_time == 0)
        {
            _startPosition = transform.position;
        }
        _time += Time.deltaTime;

        if (isBig)
        {
            // The upward offset is CELL_RADIUS * 5 * _time², so at _time 1 it is five cell radii
            // above the start.
            transform.position = _startPosition + CONST.CELL_RADIUS * new Vector3(0, 5 * _time) * _time;
        }
        else
        {
            transform.eulerAngles -= Vector3.forward * (Time.deltaTime * 60);
            transform.position = _startPosition + CONST.CELL_RADIUS * new Vector3(-5, 5) * _time;
        }
        
        if (_time > 1.2f)
        {
            Destroy(gameObject);
        }
    }
}
