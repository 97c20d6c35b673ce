using UnityEngine;

/// <summary>
/// The fertilizer bags the walkers attack: two piles (targets 0 and 1, on the end nodes of
/// PathClass.END_ROWS) of BAGS_IN_PILE bags each, bags[target * BAGS_IN_PILE + i]. Each bag
/// takes BAG_HEALTH hits; the top live bag of a pile is hit first. The level is lost when the
/// last bag goes. The static API reaches the scene's instance.
/// </summary>
public class Fertilizer : MonoBehaviour
{
	public const int PILE_COUNT = 2;
	public const int BAGS_IN_PILE = 3;
	public const int BAG_HEALTH = 3;
	/// <summary>
	/// The piles stand in this column of their rows (PathClass.END_ROWS), the walkers' end
	/// column, each bag a quarter cell above the one under it.
	/// </summary>
	public const int BAG_COLUMN = PathClass.END_COLUMN;

	/// <summary>
	/// The bag objects, PILE_COUNT * BAGS_IN_PILE, each pile from the bottom bag up.
	/// </summary>
	public GameObject[] bags;
	public AudioClip damageSound;

	private static Fertilizer _this;
	private int[] _health = new int[PILE_COUNT * BAGS_IN_PILE];
	private float _untouchableTime;

	public void Awake()
	{
		_this = this;
	}

	public void OnDestroy()
	{
		if (_this == this)
		{
			_this = null;
		}
	}

	public void Update()
	{
		if (_untouchableTime > 0 && !GameLogic.isPause)
		{
			_untouchableTime -= Time.deltaTime;
		}
	}

	/// <summary>
	/// Every bag whole again at the start of a level.
	/// </summary>
	public static void Init()
	{
		if (_this == null)
		{
			return;
		}
		for (int i = 0; i < _this._health.Length; i++)
		{
			_this._health[i] = BAG_HEALTH;
			if (_this.bags != null && i < _this.bags.Length && _this.bags[i] != null)
			{
				_this.bags[i].transform.position = new Vector3(PathClass.XToCellCenterX(BAG_COLUMN), PathClass.YToCellBottomY(PathClass.END_ROWS[i / BAGS_IN_PILE]) + 0.25f * CONST.CELL_SIZE.y * (i % BAGS_IN_PILE), 0.4f);
			}
			_this.ShowBag(i);
		}
		_this._untouchableTime = 0;
		MelriRo_Progress.wasFertilizerDamage = false;
	}

	/// <summary>
	/// True while the pile of this target has a live bag; any other target (the top row's end,
	/// or -1) has none.
	/// </summary>
	public static bool CanAttack(int target)
	{
		if (_this == null || target < 0 || target >= PILE_COUNT)
		{
			return false;
		}
		return _this.TopBag(target) >= 0;
	}

	/// <summary>
	/// One hit on the pile's top live bag, unless the bags are untouchable now. The last bag lost
	/// loses the level.
	/// </summary>
	public static void MakeDamage(int target)
	{
		if (_this == null || !CanAttack(target) || GameLogic.isEnd)
		{
			return;
		}
		if (_this._untouchableTime > 0)
		{
			Enemies.Untouchable();
			return;
		}
		int bag = _this.TopBag(target);
		_this._health[bag]--;
		MelriRo_Progress.wasFertilizerDamage = true;
		if (_this.damageSound != null && _this.GetComponent<AudioSource>() != null)
		{
			_this.GetComponent<AudioSource>().clip = _this.damageSound;
			_this.GetComponent<AudioSource>().Play();
		}
		if (_this._health[bag] <= 0)
		{
			Debug.Log("Fertilizer bag " + bag + " lost");
			if (Prefabs.fertelizerEffect != null && Prefabs.fertelizerEffect.Length > 0 && Prefabs.fertelizerEffect[0] != null && _this.bags[bag] != null)
			{
				GameObject effect = Instantiate(Prefabs.fertelizerEffect[0]);
				effect.transform.position = _this.bags[bag].transform.position;
				effect.SetActive(true);
				Destroy(effect, 2f);
			}
		}
		_this.ShowBag(bag);
		if (GetCount() <= 0)
		{
			GameLogic.GameOver(false);
		}
	}

	/// <summary>
	/// Live bags.
	/// </summary>
	public static int GetCount()
	{
		if (_this == null)
		{
			return 0;
		}
		int count = 0;
		foreach (int health in _this._health)
		{
			if (health > 0)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Bags lost.
	/// </summary>
	public static int GetDeathFertilizerCount()
	{
		return _this == null ? 0 : _this._health.Length - GetCount();
	}

	/// <summary>
	/// First aid for one bag: the first lost bag comes back whole, or when none is lost the most
	/// hurt bag is healed. Returns the bags restored (0 or 1).
	/// </summary>
	public static int RestoreHealth()
	{
		if (_this == null)
		{
			return 0;
		}
		int bag = -1;
		for (int i = 0; i < _this._health.Length && bag < 0; i++)
		{
			if (_this._health[i] <= 0)
			{
				bag = i;
			}
		}
		for (int i = 0; i < _this._health.Length && bag < 0; i++)
		{
			if (_this._health[i] < BAG_HEALTH && (bag < 0 || _this._health[i] < _this._health[bag]))
			{
				bag = i;
			}
		}
		if (bag < 0)
		{
			return 0;
		}
		_this._health[bag] = BAG_HEALTH;
		_this.ShowBag(bag);
		Debug.Log("Fertilizer bag " + bag + " restored");
		return 1;
	}

	/// <summary>
	/// Every lost or hurt bag whole again; returns how many were restored.
	/// </summary>
	public static int RestoreAllHealth()
	{
		if (_this == null)
		{
			return 0;
		}
		int count = 0;
		for (int i = 0; i < _this._health.Length; i++)
		{
			if (_this._health[i] < BAG_HEALTH)
			{
				_this._health[i] = BAG_HEALTH;
				_this.ShowBag(i);
				count++;
			}
		}
		Debug.Log("Fertilizer: " + count + " bags restored");
		return count;
	}

	/// <summary>
	/// For seconds no hit harms a bag (the untouchable powerup).
	/// </summary>
	public static void SetUntouchable(float seconds)
	{
		if (_this != null)
		{
			_this._untouchableTime = seconds;
			Enemies.Untouchable();
		}
	}

	public static bool isUntouchable
	{
		get { return _this != null && _this._untouchableTime > 0; }
	}

	/// <summary>
	/// Health of bag index, for the menu and the host: 0 lost, BAG_HEALTH whole.
	/// </summary>
	public static int GetHealth(int index)
	{
		return _this == null ? 0 : _this._health[index];
	}

	private int TopBag(int target)
	{
		for (int i = BAGS_IN_PILE - 1; i >= 0; i--)
		{
			if (_health[target * BAGS_IN_PILE + i] > 0)
			{
				return target * BAGS_IN_PILE + i;
			}
		}
		return -1;
	}

	private void ShowBag(int index)
	{
		if (bags != null && index < bags.Length && bags[index] != null)
		{
			bags[index].SetActive(_health[index] > 0);
		}
	}
}
