/*
 * Boss whose reactions are timed animations with sounds, and _clipTimeLeft blocks any new reaction
 * until the current clip has run out. ApplyDamage plays a hit reaction whenever health falls into
 * a lower tenth of its maximum, and it shifts texture coordinates as health passes 75%, 50% and
 * 25%. PhaseUpdate counts the clip down and returns to idle. After 15 idle seconds it plays an
 * idle variant, and after death it ends the level as a win once the death or retire clip has
 * finished. A static reference to the live instance lets AirHelp trigger a reaction from outside.
 */
using UnityEngine;

public class Captain : DefaultBoss
{
	private const float step = 0.1f;

	public AudioClip[] sounds;
	private int _dmg;
	private float _clipTimeLeft;
	private float _timeIdle;
	private readonly float[] _percent = {0.75f, 0.5f, 0.25f};

    protected static readonly string[] _animName = { "idle", "idle4", "idle2", "idle3", "death", "retire"};

	protected override string[] animName 
	{
		get
		{
			return _animName;
		}
	}

	public override void Init()
	{
		base.Init();
		animLength = new float[animName.Length];
		// The count 6 matches the six entries of _animName; a clip that is missing gets length 0.
		for(int i = 0; i < 6; i++)
		{
			if(XUtility.GetAnim(anim, animName[i]))
				animLength[i] = XUtility.GetAnim(anim, animName[i]).length;
			else
				animLength[i] = 0;
		}
	}

	static Captain _this = null;

	public override void Awake()
	{
		base.Awake();
		_this = this;
		PlayAnim(0, 0);
	}

	public override void OnDestroy()
	{
		if(_this == this) _this = null;
		base.OnDestroy();
	}

	public override void ApplyDamage(float value, bool burn)
	{
		// Example: health 55 of 100 gives floor(5.5) = 5; a hit down to 48 gives 4, so the
		// reaction below plays.
		int healthStep = Mathf.FloorToInt (_health / healthMax / step);
		base.ApplyDamage(value);
		// At level end only damage of at least Enemies.DEATH_DAMAGE gets reactions.
		if (_health <= 0f || (GameLogic.isEnd && value < Enemies.DEATH_DAMAGE)) return;

		int healthStepNew = Mathf.FloorToInt (_health / healthMax / step);
		// Reaction is suppressed while another timed animation (_clipTimeLeft > 0) is still playing.
		if (healthStep != healthStepNew && _clipTimeLeft <= 0f) {
			_audio.GetComponent<AudioSource>().clip = sounds[2];
			_audio.GetComponent<AudioSource>().Play();
			_clipTimeLeft = PlayAnim(1);
		}

		// _dmg advances by at most one threshold per call, so a single hit from 80% to 20% only
		// reaches stage 1, and later hits move it on.
		if(_dmg < _percent.Length && _health / _healthMax < _percent[_dmg])
		{
			_dmg++;
			if(smr == null) return;
			// The copy is made from the current sharedMesh, so offsets add up: +0.5 u, then (0,
			// +0.5), then (+0.5, +0.5) overall.
			Mesh mesh = Object.Instantiate(smr.sharedMesh);
			Vector2[] uv = mesh.uv;
			for(int j = 0; j < uv.Length; j++)
			{
				switch(_dmg)
				{
					case 1:
						uv[j] = uv[j] + Vector2.right * 0.5f;
						break;
					case 2:
						uv[j] = uv[j] + new Vector2(-0.5f, 0.5f);
						break;
					case 3:
						uv[j] = uv[j] + Vector2.right * 0.5f;
						break;
				}
			}
			mesh.uv = uv;
			smr.sharedMesh = mesh;
		}
	}

	protected override void ChangeState()
	{
		
	}

	protected override void Death()
	{
		CameraDebug.Shake();
		// The death clip plays when the boss must die on this level; otherwise the retire clip
		// plays. Either way its length starts the countdown in PhaseUpdate.
		if (CONST.MUST_BOSS_DIE (BOSS_TYPE.DEFAULT, GameLogic.locationNumber, GameLogic.levelNumber)) {
			_clipTimeLeft = PlayAnim (4);
		} else {
			_clipTimeLeft = PlayAnim (5);
		}
	}

	protected override void PhaseUpdate()
	{
		base.PhaseUpdate();
		// After death _clipTimeLeft counts down the death or retire clip, then the level ends as a win.
		if(_health <= 0)
		{
			_clipTimeLeft -= Time.deltaTime;
			if(_clipTimeLeft <= 0)
			{
				GameLogic.GameOver(true);
			}
		}else if(_clipTimeLeft > 0)
		{
			_clipTimeLeft -= Time.deltaTime;
			if(_clipTimeLeft <= 0)
			{
				PlayAnim(0);
			}
		}else
		{
			_timeIdle += Time.deltaTime;
			// Only reached with no clip running; the idle timer resets after each 15-second
			// trigger.
			if(_timeIdle >= 15)
			{
				_clipTimeLeft = PlayAnim(3);
				_timeIdle = 0;
				_audio.GetComponent<AudioSource>().clip = sounds[1];
				_audio.GetComponent<AudioSource>().Play();
			}
		}
	}

	public static void AirHelp()
	{
		// The call is ignored when no captain exists or a timed clip is still running.
		if(_this != null && _this._clipTimeLeft <= 0)
		{
			
			_this._clipTimeLeft = _this.PlayAnim(2);
			_this._audio.GetComponent<AudioSource>().clip = _this.sounds[0];
			_this._audio.GetComponent<AudioSource>().Play();
		}
	}
}
