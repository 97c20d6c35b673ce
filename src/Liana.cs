using UnityEngine;

/// <summary>
/// Short-lived vine effect that flies off and is destroyed after 1.2 seconds of unpaused time.
/// </summary>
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

        // Zero doubles as "not captured yet", so an object that really starts at the origin
        // re-captures its start position every frame.
        if (_startPosition == Vector3.zero)
        {
            _startPosition = transform.position;
        }
        _time += Time.deltaTime;

        if (isBig)
        {
            // The big variant rises with quadratic speed, 5·t² cells up.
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
