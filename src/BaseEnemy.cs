using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Common part of every enemy: health and damage, death, the slowdown, freeze and poison effects,
/// clip playing by index into animName, colliders for the ammo, sounds and the list of live
/// enemies. Subclasses run their own phases in PhaseUpdate, timed by _time.
/// </summary>
public abstract class BaseEnemy : MonoBehaviour
{
	public static List<BaseEnemy> all = new List<BaseEnemy>();

	/// <summary>
	/// Bonus effect lengths in seconds (FreezeAll, SlowdownAll, PoisonAll) and the ammo slowdown.
	/// </summary>
	public const float FREEZE_TIME = 5f;
	public const float SLOWDOWN_TIME = 5f;
	public const float POISON_TIME = 5f;
	/// <summary>
	/// Poison takes this much health per second.
	/// </summary>
	public const float POISON_DAMAGE = 1f;

	public Animation anim;
	public SkinnedMeshRenderer smr;
	public SkinnedMeshRenderer[] smrAdd = new SkinnedMeshRenderer[0];
	/// <summary>
	/// Indexed by ENEMY_SOUND.
	/// </summary>
	public AudioClip[] sounds = new AudioClip[0];

	public float pointsMul = 1;
	public float speedScale = 1;

	protected float[] animLength = new float[0];
	protected int _currentAnim;
	protected float _time;

	/// <summary>
	/// Health of a kind that does not set its own in Init (set on the prefab).
	/// </summary>
	[SerializeField] protected float _healthMax = 1;
	protected float _health;

	protected bool _retireStarted;
	protected bool _isEating;

	protected float _slowdownTime;
	protected float _freezeTime;
	private float _poisonTime;

	private bool _stateChanged;
	protected bool _deathStarted;
	private bool _paused;

	protected SoundHolder _audio;
	private Transform _cacheTransform;

	private static readonly string[] _noAnimName = new string[0];

	/// <summary>
	/// Clip names by index; a kind without clips keeps the empty list.
	/// </summary>
	protected virtual string[] animName
	{
		get { return _noAnimName; }
	}

	protected Transform CacheTransform
	{
		get
		{
			if (_cacheTransform == null)
			{
				_cacheTransform = transform;
			}

			return _cacheTransform;
		}
	}

	public float health
	{
		get { return _health; }
	}

	public float healthMax
	{
		get { return _healthMax; }
	}

	public virtual void Awake()
	{
		if (anim == null)
		{
			anim = GetComponentInChildren<Animation>();
		}

		if (smr == null)
		{
			smr = GetComponentInChildren<SkinnedMeshRenderer>();
		}

		if (_audio == null)
		{
			AddAudio();
		}

		Init();
		all.Add(this);
	}

	public virtual void OnDestroy()
	{
		all.Remove(this);
	}

	/// <summary>
	/// Full health from the prefab and the lengths of the clips named in animName (0 for a missing
	/// clip). Subclasses set their own health after this.
	/// </summary>
	public virtual void Init()
	{
		_health = _healthMax;
		animLength = new float[animName.Length];
		for (int i = 0; i < animName.Length; i++)
		{
			var state = XUtility.GetAnim(anim, animName[i]);
			animLength[i] = state != null ? state.length : 0;
		}
	}

	/// <summary>
	/// Puts the enemy into play. Kinds with a path or a flight override it.
	/// </summary>
	public virtual void Appearance()
	{
		_time = 0;
		CacheTransform.localScale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER;
		PlayAnim(0);
	}

	/// <summary>
	/// Row of the grid the enemy stands in, counted down from row 0.
	/// </summary>
	public virtual int GetY()
	{
		return Mathf.RoundToInt((PathClass.YToCellBottomY(0) - CacheTransform.position.y) / CONST.CELL_SIZE.y);
	}

	public void Update()
	{
		if (GameLogic.isPause)
		{
			if (!_paused && anim != null)
			{
				anim.enabled = false;
			}

			_paused = true;
			return;
		}

		if (_paused)
		{
			_paused = false;
			if (anim != null)
			{
				anim.enabled = true;
			}
		}

		_time += Time.deltaTime * GetCoef();
		UpdateEffects();
		PhaseUpdate();
	}

	/// <summary>
	/// Counts the effect timers down; when freeze or slowdown runs out the enemy goes back to the
	/// next weaker look. Poison takes POISON_DAMAGE per second while it lasts.
	/// </summary>
	private void UpdateEffects()
	{
		if (_freezeTime > 0)
		{
			_freezeTime -= Time.deltaTime;
			if (_freezeTime <= 0)
			{
				_freezeTime = 0;
				SetDefaultEffect();
			}
		}
		else if (_slowdownTime > 0)
		{
			_slowdownTime -= Time.deltaTime;
			if (_slowdownTime <= 0)
			{
				_slowdownTime = 0;
				SetDefaultEffect();
			}
		}

		if (_poisonTime > 0 && _health > 0)
		{
			float dt = Mathf.Min(Time.deltaTime, _poisonTime);
			_poisonTime -= Time.deltaTime;
			ApplyDamage(POISON_DAMAGE * dt);
		}
	}

	protected abstract void PhaseUpdate();

	protected float PlayAnim(int anim)
	{
		return PlayAnim(anim, 0);
	}

	protected float PlayAnim(int anim, float time)
	{
		return PlayAnim(anim, time, false);
	}

	/// <summary>
	/// Plays clip animName[anim] from the given phase time (scaled by the clip's speed) and
	/// returns the clip's length in phase time, 0 when the clip is missing.
	/// </summary>
	protected virtual float PlayAnim(int anim, float time, bool blend)
	{
		_currentAnim = anim;
		if (anim < 0 || anim >= animName.Length)
		{
			return 0;
		}

		var state = XUtility.GetAnim(this.anim, animName[anim]);
		if (state == null)
		{
			return 0;
		}

		if (blend)
		{
			this.anim.CrossFade(state.name, 0.125f * state.length);
		}
		else
		{
			this.anim.Play(state.name);
		}

		state.time = time * state.speed;
		return anim < animLength.Length ? animLength[anim] : state.length;
	}

	public virtual void ApplyDamage(float value)
	{
		ApplyDamage(value, false);
	}

	/// <summary>
	/// Takes value from health. The first drop to half health or lower changes the look
	/// (ChangeState); reaching 0 starts the death, burning when burn is set.
	/// </summary>
	public virtual void ApplyDamage(float value, bool burn)
	{
		if (_health <= 0 || _deathStarted || value <= 0)
		{
			return;
		}

		_health -= value;
		if (_health <= 0)
		{
			_health = 0;
			StartDeath(burn);
			return;
		}

		if (!_stateChanged && _health <= 0.5f * _healthMax)
		{
			_stateChanged = true;
			ChangeState();
		}
	}

	/// <summary>
	/// Ends every effect, plays the death sound and scores the kill. Subclasses then play their
	/// fall or burn.
	/// </summary>
	protected virtual void StartDeath(bool burn)
	{
		_deathStarted = true;
		_health = 0;
		_freezeTime = 0;
		_slowdownTime = 0;
		_poisonTime = 0;
		SetDefaultEffect();
		PlaySound(ENEMY_SOUND.DEATH);
		GameLogic.DeathEnemy(GetType(), pointsMul);
	}

	/// <summary>
	/// Damaged look at half health: the atlas holds it in its right half.
	/// </summary>
	protected virtual void ChangeState()
	{
		if (smr == null || smr.sharedMesh == null)
		{
			return;
		}

		Mesh mesh = Object.Instantiate(smr.sharedMesh);
		Vector2[] uv = mesh.uv;
		for (int j = 0; j < uv.Length; j++)
		{
			uv[j] = uv[j] + Vector2.right * 0.5f;
		}

		mesh.uv = uv;
		smr.sharedMesh = mesh;
	}

	/// <summary>
	/// An attacking enemy shakes off slowdown and freeze.
	/// </summary>
	protected virtual void StartAttack()
	{
		_slowdownTime = 0;
		_freezeTime = 0;
	}

	public virtual void StartRetire()
	{
		_retireStarted = true;
	}

	public virtual bool CanCollide()
	{
		return _health > 0 && !_isEating;
	}

	public TorreNor.Box GetCollider()
	{
		return _GetCollider();
	}

	/// <summary>
	/// Box around the feet position: a cell radius wide and one and a half high.
	/// </summary>
	public virtual TorreNor.Box _GetCollider()
	{
		Vector3 p = CacheTransform.position;
		return new TorreNor.Box(new Vector2(p.x - 0.5f * CONST.CELL_RADIUS, p.y), new Vector2(p.x + 0.5f * CONST.CELL_RADIUS, p.y + 1.5f * CONST.CELL_RADIUS));
	}

	/// <summary>
	/// Halves the speed for time seconds. A frozen or dead enemy is not slowed.
	/// </summary>
	public virtual bool Slowdown(float time)
	{
		if (time <= 0 || _health <= 0 || _isEating || _freezeTime > 0)
		{
			return false;
		}

		_slowdownTime = Mathf.Max(_slowdownTime, time);
		SetSlowdownEffect();
		return true;
	}

	/// <summary>
	/// Stops the enemy for time seconds; freezing replaces a slowdown.
	/// </summary>
	public virtual bool Freeze(float time)
	{
		if (time <= 0 || _health <= 0 || _isEating)
		{
			return false;
		}

		_slowdownTime = 0;
		_freezeTime = Mathf.Max(_freezeTime, time);
		SetFreezeEffect();
		return true;
	}

	public virtual void Poison(float time)
	{
		if (time <= 0 || _health <= 0)
		{
			return;
		}

		_poisonTime = Mathf.Max(_poisonTime, time);
	}

	protected virtual void SetSlowdownEffect()
	{
		SetColor(new Color(0.6f, 0.8f, 1f, 1f));
	}

	protected virtual void SetFreezeEffect()
	{
		SetColor(new Color(0.3f, 0.5f, 1f, 1f));
	}

	protected virtual void SetDefaultEffect()
	{
		SetColor(Color.white);
	}

	private void SetColor(Color color)
	{
		if (smr != null && smr.sharedMaterial != null)
		{
			smr.material.color = color;
		}

		foreach (var item in smrAdd)
		{
			if (item != null && item.sharedMaterial != null)
			{
				item.material.color = color;
			}
		}
	}

	/// <summary>
	/// Speed factor of _time. Eaten enemies stand still.
	/// </summary>
	protected virtual float GetCoef()
	{
		return _isEating ? 0 : 1;
	}

	public virtual bool CanEat()
	{
		return _health > 0 && !_isEating && !_retireStarted;
	}

	public virtual void StartEat()
	{
		_isEating = true;
		_freezeTime = 0;
		_slowdownTime = 0;
		SetDefaultEffect();
	}

	/// <summary>
	/// Whether a pumpkin landing on node reaches this enemy. Only walkers can be reached.
	/// </summary>
	public virtual bool PumpkinCollide(Node node)
	{
		return false;
	}

	private void AddAudio()
	{
		GameObject go = new GameObject("Sound");
		go.transform.parent = CacheTransform;
		go.transform.localPosition = Vector3.zero;
		_audio = go.AddComponent<SoundHolder>();
		AudioSource audioSource = go.AddComponent<AudioSource>();
		audioSource.maxDistance = 20f;
		audioSource.rolloffMode = AudioRolloffMode.Linear;
	}

	protected void PlaySound(AudioClip clip)
	{
		if (_audio == null)
		{
			AddAudio();
		}

		if (clip != null)
		{
			_audio.GetComponent<AudioSource>().clip = clip;
			_audio.GetComponent<AudioSource>().Play();
		}
	}

	protected void PlaySound(ENEMY_SOUND sound)
	{
		if ((int) sound < sounds.Length)
		{
			PlaySound(sounds[(int) sound]);
		}
	}

	public static void FreezeAll()
	{
		foreach (var item in all.ToArray())
		{
			item.Freeze(FREEZE_TIME);
		}
	}

	public static void SlowdownAll()
	{
		foreach (var item in all.ToArray())
		{
			item.Slowdown(SLOWDOWN_TIME);
		}
	}

	public static void PoisonAll()
	{
		foreach (var item in all.ToArray())
		{
			item.Poison(POISON_TIME);
		}
	}
}
