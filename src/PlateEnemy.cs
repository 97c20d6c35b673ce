using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Grave plate: thrown in from the right onto a free cell of the shelves, where it stays as a
/// target worth a few points; plates do not count as enemies for the end of the level. all lists
/// the plates in play, GetCount how many there are.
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
	private Vector3 _endPosition;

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
			_node = null;
		}
	}

	public override int GetY()
	{
		return _node != null ? _node.y : base.GetY();
	}

	/// <summary>
	/// Picks a free cell of columns 3 to 9 and starts the throw there; with none free the plate is
	/// not used.
	/// </summary>
	public override void Appearance()
	{
		var free = new List<Node>();
		if (Node.all != null)
		{
			foreach (var node in Node.all)
			{
				if (node.shelf != null && !node.isBusy && node.x >= 3 && node.x <= 9)
				{
					free.Add(node);
				}
			}
		}

		if (free.Count == 0)
		{
			Destroy(gameObject);
			return;
		}

		_node = free[(int) (Random.value * free.Count) % free.Count];
		_node.isBusy = true;
		_startPosition = PathClass.XYToCellCenter(12.5f, _node.y);
		_endPosition = PathClass.NodeToCellBottom(_node);
		CacheTransform.position = _startPosition;
		CacheTransform.localScale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER;
		_time = 0;
		_phase = PLATE_PHASE.THROW;
		PlayAnim(0);
	}

	protected override void PhaseUpdate()
	{
		if (_phase != PLATE_PHASE.THROW)
		{
			return;
		}

		float k = Mathf.Clamp01(_time / THROW_TIME);
		// An arc two cells high over the straight way.
		CacheTransform.position = Vector3.Lerp(_startPosition, _endPosition, k) + Vector3.up * 8f * CONST.CELL_SIZE.y * k * (1 - k);
		if (k >= 1)
		{
			_phase = PLATE_PHASE.STAY;
			EnemyDepthSort.AddItem(this);
		}
	}

	protected override void StartDeath(bool burn)
	{
		base.StartDeath(burn);
		ComicsText.Appearance(CacheTransform.position, COMICS_TEXT.BANG);
		Destroy(gameObject);
	}

	public override bool CanCollide()
	{
		return base.CanCollide() && _phase == PLATE_PHASE.STAY;
	}

	public override bool PumpkinCollide(Node node)
	{
		return _phase == PLATE_PHASE.STAY && _node.x <= node.x + 1 && _node.x >= node.x - 1 && _node.y <= node.y + 1 && _node.y >= node.y - 1;
	}

	public override bool CanEat()
	{
		return false;
	}

	public override bool Slowdown(float time)
	{
		return false;
	}

	public override bool Freeze(float time)
	{
		return false;
	}
}
