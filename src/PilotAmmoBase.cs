using UnityEngine;

/// <summary>
/// Shot of an enemy plane at a fertilizer pile: flies straight to the pile and explodes there,
/// hurting the pile (Fertilizer.MakeDamage) and, with _damage, every enemy within _damageRadius
/// cell radii. It does not hit enemies on the way.
/// </summary>
public class PilotAmmoBase : BaseAmmo
{
	/// <summary>
	/// Seconds from the plane to the pile.
	/// </summary>
	private const float FLY_TIME = 1.2f;

	private int _target;
	private Vector3 _targetPosition;
	/// <summary>
	/// How close to the pile the shot goes off: half its blast.
	/// </summary>
	private float _reach;

	protected override void Init()
	{
		base.Init();
		_reach = 0.5f * _damageRadius * CONST.CELL_RADIUS;
	}

	/// <summary>
	/// Sends the shot at pile target (0 or 1).
	/// </summary>
	public void Fire(int target)
	{
		_target = target;
		_targetPosition = PathClass.XYToCellCenter(2, 4 + 2 * target);
		_targetPosition.z = _transform.position.z;
		Throw((_targetPosition - _transform.position) / FLY_TIME);
	}

	protected override void UpdatePosition(float time)
	{
		_transform.position = _startPosition + _startVelocity * time;
	}

	protected override void CheckCollision(Vector3 oldPosition, Vector3 newPosition)
	{
		Vector3 way = _targetPosition - newPosition;
		way.z = 0;
		// Goes off near the pile or once it has passed it.
		if (way.magnitude <= _reach || Vector3.Dot(way, _startVelocity) <= 0)
		{
			Destroy(gameObject);
			Boom.Show(_targetPosition, _damageRadius * CONST.CELL_RADIUS, _damage, false, 0, false);
			if (Fertilizer.CanAttack(_target))
			{
				Fertilizer.MakeDamage(_target);
			}
		}
	}
}
