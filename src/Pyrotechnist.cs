using UnityEngine;

/// <summary>
/// Walker that sets rockets (PyrotechnistRocket) on the cells it passes, at most MAX_ROCKETS, and
/// carries a lit wick on its back: tapping the wick (PyrotechnistWick) blows it up.
/// </summary>
public class Pyrotechnist : JumpEnemy
{
	private const int MAX_ROCKETS = 2;
	/// <summary>
	/// Chance to set a rocket on a free cell of columns 4 to 9.
	/// </summary>
	private const float ROCKET_CHANCE = 0.5f;

	public PyrotechnistRocket rocketPrefab;
	/// <summary>
	/// The tap target on its back.
	/// </summary>
	public PyrotechnistWick wick;
	public AudioClip specSound;

	private int _rocketCount;
	private bool _mustFire;
	private Node _specialNode;

	public override void Awake()
	{
		base.Awake();
		if (wick != null)
		{
			wick.pyrotechnist = this;
		}
	}

	/// <summary>
	/// The next free cell gets a rocket whatever the chance.
	/// </summary>
	public void MustFire()
	{
		_mustFire = true;
	}

	/// <summary>
	/// The wick can be tapped while the pyrotechnist walks or jumps and is not burning.
	/// </summary>
	public bool WickEnabled()
	{
		return _phase >= JUMP_ENEMY_PHASE.MOVE_IN_CELL && _phase <= JUMP_ENEMY_PHASE.SPECIAL_END && _burnTime <= 0 && _health > 0;
	}

	/// <summary>
	/// Tapped wick: the powder goes up, burning the pyrotechnist and whoever stands by.
	/// </summary>
	public void StartSpecialDeath()
	{
		if (_health <= 0)
		{
			return;
		}

		PlaySound(specSound);
		_health = 0;
		// Out of the list during the blast so it does not hit the pyrotechnist itself.
		BaseEnemy.all.Remove(this);
		Boom.Show(transform.position, 1.3f * CONST.CELL_RADIUS, 5.1f, true);
		BaseEnemy.all.Add(this);
		StartDeath(true);
	}

	/// <summary>
	/// On arriving at a free cell of columns 4 to 9 it may stop to set a rocket there (once per
	/// cell).
	/// </summary>
	protected override bool StartSpecial()
	{
		if (_specialNode == _nextNode || _back || _rocketCount >= MAX_ROCKETS || rocketPrefab == null)
		{
			return false;
		}

		if (_nextNode.x < 4 || _nextNode.x > 9 || _nextNode.isBusy || (!_mustFire && Random.value >= ROCKET_CHANCE))
		{
			return false;
		}

		_specialNode = _nextNode;
		_mustFire = false;
		_rocketCount++;
		_nextNode.isBusy = true;

		PyrotechnistRocket rocket = Instantiate(rocketPrefab);
		rocket.transform.parent = transform.parent;
		rocket.transform.position = PathClass.NodeToCellBottom(_nextNode);
		rocket.transform.localScale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER;
		rocket.pointsMul = pointsMul;
		rocket.node = _nextNode;
		rocket.Stay(_nextNode.y);
		Debug.Log("Pyrotechnist set a rocket at " + _nextNode);

		_phase = JUMP_ENEMY_PHASE.SPECIAL_START;
		PlayAnim((int) JUMP_ENEMY_ANIM.SPECIAL_START, _time);
		return true;
	}
}
