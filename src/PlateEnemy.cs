using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Grave plate: thrown by a gravedigger onto a free cell of the shelves, where it stays as a
/// target until shot; plates do not count as enemies for the end of the level. all lists the
/// plates in play, GetCount how many there are.
/// </summary>
public class PlateEnemy : BaseEnemy
{
	public new static List<PlateEnemy> all = new List<PlateEnemy>();

	/// <summary>
	/// Seconds of the throw.
	/// </summary>
	private const float THROW_TIME = 1f;

	private PLATE_PHASE _phase = PLATE_PHASE.NO;
	private Node _node;
	private Vector3 _startPosition;

	public static int GetCount()
	{
		return all.Count;
	}

	public override void Awake()
	{
		base.Awake();
		all.Add(this);
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		all.Remove(this);
		EnemyDepthSort.RemoveItem(this);
		if (_node != null)
		{
			_node.isBusy = false;
		}
	}

	/// <summary>
	/// Flies from position onto the cell of node, which stays busy while the plate is there.
	/// </summary>
	public void Throw(Vector3 position, Node node)
	{
		_node = node;
		_node.isBusy = true;
		_startPosition = position;
		CacheTransform.position = position;
		Appearance();
		_phase = PLATE_PHASE.THROW;
	}

	protected override void PhaseUpdate()
	{
		if (_phase != PLATE_PHASE.THROW)
		{
			return;
		}

		float k = Mathf.Clamp01(_time / THROW_TIME);
		// An arc two cells high over the straight way.
		CacheTransform.position = Vector3.Lerp(_startPosition, PathClass.NodeToCellBottom(_node), k) + Vector3.up * 8f * CONST.CELL_SIZE.y * k * (1 - k);
		if (k >= 1)
		{
			_phase = PLATE_PHASE.STAY;
			EnemyDepthSort.AddItem(this);
		}
	}

	protected override void StartDeath(bool burn)
	{
		base.StartDeath(burn);
		Destroy(gameObject);
	}

	/// <summary>
	/// Only a plate that has landed can be hit.
	/// </summary>
	public override bool CanCollide()
	{
		return base.CanCollide() && _phase == PLATE_PHASE.STAY;
	}
}
