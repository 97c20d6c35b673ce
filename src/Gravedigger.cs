using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cemetery walker: on arriving at its first cell in the field it stops (the special phase) and
/// throws a grave plate (PlateEnemy) onto a free cell of the shelves ahead of it.
/// </summary>
public class Gravedigger : JumpEnemy
{
	public PlateEnemy platePrefab;

	private bool _plateThrown;

	protected override bool StartSpecial()
	{
		if (_plateThrown || _back || platePrefab == null)
		{
			return false;
		}

		var free = new List<Node>();
		foreach (var node in Node.all)
		{
			if (node.shelf != null && !node.isBusy && node.x > PathClass.END_COLUMN && node.x < _nextNode.x)
			{
				free.Add(node);
			}
		}

		if (free.Count == 0)
		{
			return false;
		}

		_plateThrown = true;
		PlateEnemy plate = Instantiate(platePrefab);
		plate.transform.parent = transform.parent;
		plate.pointsMul = pointsMul;
		Node cell = free[(int) (Random.value * free.Count) % free.Count];
		plate.Throw(CacheTransform.position, cell);
		Debug.Log(GetType().Name + " threw a plate onto " + cell);

		_phase = JUMP_ENEMY_PHASE.SPECIAL_START;
		PlayAnim((int) JUMP_ENEMY_ANIM.SPECIAL_START, _time);
		return true;
	}
}
