using UnityEngine;

/// <summary>
/// The bonuses of a level with bonus chances (GameLogic.bonusChanses): every minTime to maxTime
/// seconds one bonus, its kind picked by the level's weights, shows on the field for lifeTime
/// seconds until the player taps it (GameLogic.TakeBonus). count is how many of the level's
/// totalCount were given out; when all were and the field is clear, the level is won. Also the
/// effects that last: the reload bonus (isReload for reloadTime seconds) and the earthquake
/// waiting to be used (canShake).
/// </summary>
public class Bonuses : InputElementBase
{
	public static int count;
	public static bool isReload;
	public static bool canShake;

	/// <summary>
	/// One object per BONUS_TYPE, shown where the bonus appears.
	/// </summary>
	public GameObject[] bonusObjects = new GameObject[0];
	public float reloadTime = 10f;
	public float minTime = 3f;
	public float maxTime = 6f;
	public float lifeTime = 5f;
	/// <summary>
	/// Tap radius in cell radii.
	/// </summary>
	public float radius = 0.8f;
	public AudioClip takeSound;

	private static Bonuses _this;
	private float _reloadTime;
	private float _time;
	private float _bonusTime;
	private int _bonus = -1;

	public override PRIORITY priority
	{
		get { return PRIORITY.BONUS; }
	}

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

	public static void StartLevel()
	{
		count = 0;
		isReload = false;
		canShake = false;
		if (_this == null)
		{
			return;
		}
		_this._reloadTime = 0;
		_this.Hide();
		_this._time = _this.NextTime();
	}

	/// <summary>
	/// Plants skip their reload loops for reloadTime seconds.
	/// </summary>
	public static void Reload()
	{
		isReload = true;
		if (_this != null)
		{
			_this._reloadTime = _this.reloadTime;
		}
		Debug.Log("Bonus reload");
	}

	/// <summary>
	/// The kind of the bonus on the field now, or -1.
	/// </summary>
	public static int current
	{
		get { return _this == null ? -1 : _this._bonus; }
	}

	public void Update()
	{
		if (GameLogic.isPause)
		{
			return;
		}
		if (_reloadTime > 0)
		{
			_reloadTime -= Time.deltaTime;
			if (_reloadTime <= 0)
			{
				isReload = false;
			}
		}
		if (GameLogic.isEnd)
		{
			return;
		}
		BonusChanses chanses = GameLogic.bonusChanses;
		if (chanses == null || chanses.totalCount <= 0)
		{
			return;
		}
		if (_bonus >= 0)
		{
			_bonusTime -= Time.deltaTime;
			if (_bonusTime <= 0)
			{
				Hide();
			}
		}
		else if (count < chanses.totalCount)
		{
			_time -= Time.deltaTime;
			if (_time <= 0)
			{
				_time = NextTime();
				Appear(Pick(chanses));
			}
		}
		else if (AeroBase.all.Count <= 0 && BaseEnemy.all.Count - PlateEnemy.all.Count <= 0)
		{
			GameLogic.GameOver(true);
		}
	}

	/// <summary>
	/// A tap within radius of the bonus on the field takes it.
	/// </summary>
	public override InputElementBase Press(Vector2 position)
	{
		if (_bonus < 0 || GameLogic.isPause || GameLogic.isEnd)
		{
			return null;
		}
		Vector2 at = new Vector2(transform.position.x, transform.position.y);
		if ((at - position).sqrMagnitude > radius * radius * CONST.CELL_RADIUS * CONST.CELL_RADIUS)
		{
			return null;
		}
		Take();
		return this;
	}

	/// <summary>
	/// Takes the bonus on the field now, as a tap on it does.
	/// </summary>
	public static void Take()
	{
		if (_this == null || _this._bonus < 0)
		{
			return;
		}
		BONUS_TYPE type = (BONUS_TYPE)_this._bonus;
		_this.Hide();
		if (_this.takeSound != null && _this.GetComponent<AudioSource>() != null)
		{
			_this.GetComponent<AudioSource>().clip = _this.takeSound;
			_this.GetComponent<AudioSource>().Play();
		}
		Debug.Log("Bonus taken: " + type);
		GameLogic.TakeBonus(type);
	}

	private void Appear(int type)
	{
		count++;
		if (type < 0)
		{
			return;
		}
		_bonus = type;
		_bonusTime = lifeTime;
		transform.position = PathClass.XYToCellCenter(4 + (int)(Random.value * 6), 1 + (int)(Random.value * 5)) - Vector3.forward;
		for (int i = 0; i < bonusObjects.Length; i++)
		{
			if (bonusObjects[i] != null)
			{
				bonusObjects[i].SetActive(i == type);
			}
		}
		Debug.Log("Bonus " + (BONUS_TYPE)type + " at " + transform.position + " (" + count + " of " + GameLogic.bonusChanses.totalCount + ")");
		GameLogic.ViewEnemy(typeof(Bonus));
	}

	private void Hide()
	{
		_bonus = -1;
		foreach (GameObject bonus in bonusObjects)
		{
			if (bonus != null)
			{
				bonus.SetActive(false);
			}
		}
	}

	private float NextTime()
	{
		return minTime + Random.value * (maxTime - minTime);
	}

	/// <summary>
	/// A BONUS_TYPE by the level's weights (normalized by GameLogic), or -1 when all are 0.
	/// </summary>
	private static int Pick(BonusChanses chanses)
	{
		float value = Random.value;
		float sum = 0;
		int last = -1;
		for (int i = 0; i < chanses.chanses.Length; i++)
		{
			if (chanses.chanses[i] <= 0)
			{
				continue;
			}
			last = i;
			sum += chanses.chanses[i];
			if (value < sum)
			{
				return i;
			}
		}
		return last;
	}
}
