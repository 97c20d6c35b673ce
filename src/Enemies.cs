/*
 * Spawns a level's enemies from the GameLogic schedule. StartLevel resets the timers, creates the
 * boss and works out the wave and total times. Update then advances the clock on each unpaused
 * frame, and UpdateDefault spawns each EnemyAppearance once its accumulated delay has passed.
 * After the scripted list runs out, a looping list keeps spawning with a halving point multiplier,
 * or the level ends once the field is clear. The same frame spawns helper pilots, barons and frogs
 * on random timers and reports progress. Static methods reach the live instance through _this.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using TorreNorExtensions;

public class Enemies : MonoBehaviour {
	public const float DEATH_DAMAGE = 10000;
	
	public Frog frogPrefab;
	public AudioClip[] sounds;

	public Transform secretBoxes;
	public FlyAmmo flyAmmoPrefab;

	/// <summary>
	/// Seconds of unpaused play since StartLevel or the last StartWave; it is compared against
	/// _appearanceTime to release the next entry.
	/// </summary>
	private float _time;
	/// <summary>
	/// _timePilot, _timeBaron and _timeFrog count down to the next helper spawn. Each is refilled
	/// with a random value between its configured min and max.
	/// </summary>
	private float _timePilot;
	private float _timeBaron;
	private float _timeFrog;
	/// <summary>
	/// Clock value at which the next entry, from the main or loop list, is due; each spawn adds
	/// that entry's deltaTime.
	/// </summary>
	private float _appearanceTime;
	/// <summary>
	/// Index of the next entry in enemyAppearances; reaching its Length moves UpdateDefault into
	/// the end phase.
	/// </summary>
	private int _currentAppearanceEnemy;
	/// <summary>
	/// Index into enemyLoopAppearances, wrapping to 0 after the last entry.
	/// </summary>
	private int _currentAppearanceLoopEnemy;

	/// <summary>
	/// Carrot kills still allowed before the level is lost; seeded from GameLogic.carrotKillCount.
	/// </summary>
	private int _carrotKillCount;
	private bool _isGoodPilot;
	private bool _isGoodBaron;
	private bool _isFrog;
	private BaseEnemy _boss;
	private float _soundTime = 5;

	/// <summary>
	/// True until the first helper pilot or baron of the level appears, and passed to that helper's
	/// Appearance.
	/// </summary>
	private bool _wasntFirstGoodPilot = true;

	/// <summary>
	/// Number of CARROT entries not yet killed or reached; counted only when carrotKillCount is
	/// positive.
	/// </summary>
	private int _carrotCount;

	/// <summary>
	/// _cg reads coins and _ca adds coins; both are bound in Awake and used by StartWave to set
	/// _wh.
	/// </summary>
	private System.Action<int> _ca;
	private System.Func<int> _cg;
	/// <summary>
	/// When set, the main list restarts from index 0 instead of entering the end phase.
	/// </summary>
	private bool _wh;
	
	/// <summary>
	/// Set when the end check without a loop list calls GameOver on a level with a box-points goal,
	/// which keeps that check from firing again. StartLevel and StartWave clear it.
	/// </summary>
	public static bool gourmetEnd;

	/// <summary>
	/// Sum of every deltaTime in enemyAppearances; it is the denominator for time-based progress.
	/// </summary>
	private float levelTime;
	/// <summary>
	/// Last entry spawned from the main list; its bossHealth and waitForDeath decide when the next
	/// entry is released.
	/// </summary>
	private EnemyAppearance _currentEnemyAppearance;

	static Enemies _this;

	public Animation attack;

	/// <summary>
	/// Copied onto each new enemy. It starts at 1 for each level and halves when the main list ends
	/// and on each wrap of the loop list.
	/// </summary>
	public static float pointsMul;

	/// <summary>
	/// StartLevel, Untouchable, GetTransform, DescentEnemy and bossHealthPercent return early when
	/// _this is null; OnDestroy clears it.
	/// </summary>
	public void Awake() {
		_this = this;
		_cg += Upgrade.GetCoins;
		_ca += Upgrade.AddCoins;
	}

	public void OnDestroy() {
		_this = null;
	}
	
	public static Transform GetTransform() {
		Transform t = null;
		if (_this != null) t = _this.transform;
		return t;
	}

	/// <summary>
	/// A paused or ended game freezes every clock. Otherwise the main clock counts up and the
	/// countdowns count down before UpdateDefault acts on them.
	/// </summary>
	public void Update() {
		if (GameLogic.isPause || GameLogic.isEnd) return;
		_time += Time.deltaTime;
		_timePilot -= Time.deltaTime;
		_timeBaron -= Time.deltaTime;
		_soundTime -= Time.deltaTime;
		_timeFrog -= Time.deltaTime;

		UpdateDefault();
	}
	
	/// <summary>
	/// Only boss types that create a DefaultBoss are sent damage; NONE and DYSON are skipped.
	/// </summary>
	public static void ApplyDamageBoss(float value) {
		if (GameLogic.bossType != BOSS_TYPE.NONE && GameLogic.bossType != BOSS_TYPE.DYSON) {
			((DefaultBoss)_this._boss).ApplyDamageBoss(value);
		}
	}
	
	/// <summary>
	/// Reads the schedule, boss type and helper settings from GameLogic, so GameLogic must hold the
	/// new level's values first. Every child object, including spawned enemies and any previous
	/// boss, is destroyed before the state is reset.
	/// </summary>
	public static void StartLevel() {
		if (_this == null) return;
		pointsMul = 1;
		foreach (Transform child in _this.transform) {
			Destroy(child.gameObject);
		}
		_this._time = 0;
		_this._timePilot = 0;
		// The baron timer starts at a random time in its range. The pilot timer starts at 0, so
		// the first helper pilot comes on the first frame, and a max time of 0 disables that
		// helper.
		_this._timeBaron = Random.value * (GameLogic.goodPilotParameter.baronMaxTime - GameLogic.goodPilotParameter.baronMinTime) + GameLogic.goodPilotParameter.baronMinTime;
		_this._isGoodPilot = GameLogic.goodPilotParameter.pilotMaxTime > 0;
		_this._isGoodBaron = GameLogic.goodPilotParameter.baronMaxTime > 0;
		_this._wasntFirstGoodPilot = true;
		_this._timeFrog = Random.value * (GameLogic.frogParameter.frogMaxTime - GameLogic.frogParameter.frogMinTime) + GameLogic.frogParameter.frogMinTime;
		// Frogs need both a positive count and a positive max time.
		_this._isFrog = GameLogic.frogParameter.frogCount > 0 && GameLogic.frogParameter.frogMaxTime > 0;
		_this._soundTime = 0;
		_this._appearanceTime = 0;
		_this._currentAppearanceEnemy = 0;
		_this._currentAppearanceLoopEnemy = 0;
		_this._carrotKillCount = GameLogic.carrotKillCount;
		
		// A DYSON level with a carrot bomber in its main or loop list is built as SECRET. bt is
		// used only for this switch; later checks read GameLogic.bossType.
		BOSS_TYPE bt = GameLogic.bossType;
		if (bt == BOSS_TYPE.DYSON && GameLogic.enemyAppearances != null) {
			for (int i = 0; i < GameLogic.enemyAppearances.Length; i++) {
				if (GameLogic.enemyAppearances[i].enemyType == ENEMY_TYPE.CARROT_BOMBER_GADGET || GameLogic.enemyAppearances[i].enemyType == ENEMY_TYPE.CARROT_BOMBER_COIN) {
					bt = BOSS_TYPE.SECRET;
					break;
				}
			}
		}
		if (bt == BOSS_TYPE.DYSON && GameLogic.enemyLoopAppearances != null) {
			for (int i = 0; i < GameLogic.enemyLoopAppearances.Length; i++) {
				if (GameLogic.enemyLoopAppearances[i].enemyType == ENEMY_TYPE.CARROT_BOMBER_GADGET || GameLogic.enemyLoopAppearances[i].enemyType == ENEMY_TYPE.CARROT_BOMBER_COIN) {
					bt = BOSS_TYPE.SECRET;
					break;
				}
			}
		}
		
		//BOSSES
		switch (bt) {
			case BOSS_TYPE.NONE: _this._boss = null; break;
			case BOSS_TYPE.DEFAULT: {
				_this._boss = (DefaultBoss)Instantiate(Prefabs.bossPrefabs[1]);
				break;
			}
			case BOSS_TYPE.ZOMBOPOLEON: {
				_this._boss = (DefaultBoss)Instantiate(Prefabs.bossPrefabs[3]);
				break;
			}
			case BOSS_TYPE.DRACULA: {
				_this._boss = (DefaultBoss)Instantiate(Prefabs.bossPrefabs[5]);
				break;
			}
			case BOSS_TYPE.SECRET: {
				Transform t = Instantiate(_this.secretBoxes) as Transform;
				t.parent = _this.transform;
				t.localScale *= CONST.CHARACTER_SIZE_MULTIPLIER;
				t.position = new Vector3(PathClass.XToCellCenterX(10.75f), PathClass.YToCellBottomY(4), 0.6f);
				break;
			}
			case BOSS_TYPE.DYSON: {
				_this._boss = null;
				break;
			}
			case BOSS_TYPE.KING: {
				_this._boss = (DefaultBoss)Instantiate(Prefabs.bossPrefabs[4]);
				break;
			}
			default: {
				_this._boss = (DefaultBoss)Instantiate(Prefabs.bossPrefabs[2]);
				break;
			}
		}

		// Uses the configured type, so a DYSON level built as SECRET has no boss to parent.
		if (GameLogic.bossType != BOSS_TYPE.NONE && GameLogic.bossType != BOSS_TYPE.DYSON && GameLogic.bossType != BOSS_TYPE.SECRET) {
			_this._boss.transform.parent = _this.transform;
		}
		_this.levelTime = 0;
		// Example: deltas 2, 3 (WAVE) and 5 give levelTime 10 and waveTime [5, 10]; the total time
		// is always added as the last entry.
		List<float> waveTime = new List<float>();
		foreach (var item in GameLogic.enemyAppearances) {
			_this.levelTime += item.deltaTime;
			if (item.enemyType == ENEMY_TYPE.WAVE) {
				waveTime.Add(_this.levelTime);
			}
		}
		waveTime.Add(_this.levelTime);
		GameLogic.InitWaves(waveTime.ToArray());
		// Turns the component back on after StartWin has turned it off.
		_this.enabled = true;

		_this._carrotCount = 0;
		if (GameLogic.carrotKillCount > 0) {
			foreach (var item in GameLogic.enemyAppearances) {
				if (item.enemyType == ENEMY_TYPE.CARROT) {
					_this._carrotCount++;
				}
			}
		}

		gourmetEnd = false;
	}
	
	/// <summary>
	/// The schedule's overload; it always calls ViewEnemyMagic.
	/// </summary>
	private BaseEnemy NewEnemy(ENEMY_TYPE type, float speedScale) {
		return NewEnemy(type, true, speedScale);
	}

	/// <summary>
	/// A WAVE entry spawns nothing: it plays the attack animation and sounds[8], then returns null,
	/// so callers check for null. Prefabs are looked up by ENEMY_TYPE value. The AERO range shares
	/// the AERO_CUCUMBERS prefab with an _id offset counted from 0, and both carrot bomber variants
	/// share the CARROT_BOMBER prefab with a box type.
	/// </summary>
	private BaseEnemy NewEnemy(ENEMY_TYPE type, bool notDescent, float speedScale) {
		if (type == ENEMY_TYPE.WAVE) {
			attack.Play();
			_this.GetComponent<AudioSource>().clip = _this.sounds[8];
			_this.GetComponent<AudioSource>().Play();
			return null;
		}
		BaseEnemy e;
		if (type >= ENEMY_TYPE.AERO_CUCUMBERS && type <= ENEMY_TYPE.AERO_CORN_WITH_BOMBS) {
			e = Instantiate(Prefabs.enemyPrefabs[(int)ENEMY_TYPE.AERO_CUCUMBERS]);
			((AeroEnemy)e)._id = (int)type - (int)ENEMY_TYPE.AERO_CUCUMBERS;
		} else if (type == ENEMY_TYPE.CARROT_BOMBER_GADGET || type == ENEMY_TYPE.CARROT_BOMBER_COIN) {
			e = Instantiate(Prefabs.enemyPrefabs[(int)ENEMY_TYPE.CARROT_BOMBER]);
			((CarrotBomber)e).boxType = (type == ENEMY_TYPE.CARROT_BOMBER_GADGET ? CARROT_BOX_TYPE.GADGET : CARROT_BOX_TYPE.COINS);
		} else {
			e = Instantiate(Prefabs.enemyPrefabs[(int)type]);
		}
		// Parenting lets StartLevel clear enemies by destroying children. pointsMul is copied at
		// spawn, so later halving affects only new enemies.
		e.transform.parent = transform;
		e.pointsMul = pointsMul;
		e.speedScale = speedScale;
		if (notDescent) GameLogic.ViewEnemyMagic();
		return e;
	}

	/// <summary>
	/// Points used for loop penalties and early-end bonuses; any unlisted type, WAVE included,
	/// gives 0. Pilot and baron grow with the descent counts, so countPilot 2 gives 117 + 160 =
	/// 277.
	/// </summary>
	private int GetEnemyPoints(ENEMY_TYPE type) {
		int points = 0;
		switch (type) {
			case ENEMY_TYPE.INFANTRY: points = 80;break;
			case ENEMY_TYPE.HEAVY_INFANTRY: points = 80;break;
			case ENEMY_TYPE.KAMIKAZE: points = 167;break;
			case ENEMY_TYPE.PILOT: points = 117 + GameLogic.descentParameter.countPilot * 80;break;
			case ENEMY_TYPE.GRAVEDIGGER: points = 210;break;
			case ENEMY_TYPE.RED_BARON: points = 170 + GameLogic.descentParameter.countBaron * 80;break;
			case ENEMY_TYPE.INTELLIGENT: points = 178;break;
			case ENEMY_TYPE.ELUSIVE: points = 217;break;
			case ENEMY_TYPE.STURDY_FELLOW: points = 268;break;
			case ENEMY_TYPE.PYROTECHNIST: points = 318;break;
			case ENEMY_TYPE.SENIOR_GRAVEDIGGER: points = 260;break;
			case ENEMY_TYPE.JACKSON: points = 387;break;
			case ENEMY_TYPE.GORILLA: points = 275;break;
			case ENEMY_TYPE.GORILLA_BIG: points = 358;break;
			case ENEMY_TYPE.BOX_PEPPER: points = CONST.PARASHUTE_BOX_POINTS[0];break;
			case ENEMY_TYPE.BOX_CUCUMBER: points = CONST.PARASHUTE_BOX_POINTS[1];break;
			case ENEMY_TYPE.BOX_TOMATO: points = CONST.PARASHUTE_BOX_POINTS[2];break;
			case ENEMY_TYPE.BOX_SUNFLOWER: points = CONST.PARASHUTE_BOX_POINTS[3];break;
			case ENEMY_TYPE.BOX_PEAS: points = CONST.PARASHUTE_BOX_POINTS[4];break;
			case ENEMY_TYPE.BOX_CORN: points = CONST.PARASHUTE_BOX_POINTS[5];break;
			case ENEMY_TYPE.CARROT_BOMBER_COIN: points = 784 - 384;break;
			case ENEMY_TYPE.CARROT_BOMBER_GADGET: points = 784 - 384;break;
		}
		return points;
	}

	public static void Untouchable() {
		if (_this == null) return;
		_this.GetComponent<AudioSource>().clip = _this.sounds[7];
		_this.GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Restarts the main list from index 0 with the clock at zero.
	/// </summary>
	public static void StartWave() {
		_this._currentAppearanceEnemy = 0;
		_this._time = 0;
		_this._appearanceTime = _this._time;
		// Reads the coin total, adds one coin and subtracts the new total, then removes the coin.
		// tmp is -1 when the add raised the total by exactly one, and _wh is set for any other
		// change.
		int tmp = _this._cg();
		_this._ca(1);
		tmp -= _this._cg();
		_this._ca(-1);
		_this._wh = tmp != -1;
		gourmetEnd = false;
	}

	private void UpdateDefault() {
		// When the countdown has run out and nothing is playing, a random clip is loaded and the
		// next check is set 10 to 15 seconds ahead. The clip is played except on one-based levels
		// 13, 29, 34 and 42.
		if (_soundTime <= 0 && !GetComponent<AudioSource>().isPlaying) {
			_soundTime = Random.value * 5 + 10;
			GetComponent<AudioSource>().clip = sounds[(int)(Random.value * 7)];
			int oneBasedLevel = GameLogic.levelLocationNumber + 1;
			if (oneBasedLevel != 13 && oneBasedLevel != 29 && oneBasedLevel != 34 && oneBasedLevel != 42) {
				GetComponent<AudioSource>().Play();
			}
		}

		if (_currentAppearanceEnemy >= GameLogic.enemyAppearances.Length) {
			if (_wh) {
				_currentAppearanceEnemy = 0;
			} else {
				// DYSON's boss is created here, once, when the main list ends.
				if (_boss == null && GameLogic.bossType == BOSS_TYPE.DYSON) {
					_boss = NewEnemy(ENEMY_TYPE.BOSS, 1);
					_boss.Appearance();
				}
				if (_boss != null && !_boss.enabled) {
					_boss.enabled = true;
				}
				// The loop list can spawn several entries in one frame if the clock is far ahead.
				// Each full pass halves pointsMul: 0.5 after the main list becomes 0.25 after the
				// first wrap and 0.125 after the second.
				if (GameLogic.enemyLoopAppearances != null && GameLogic.enemyLoopAppearances.Length > 0) {
					while (_time >= _appearanceTime) {
						var loopAppearance = GameLogic.enemyLoopAppearances[_currentAppearanceLoopEnemy++];
						if (_currentAppearanceLoopEnemy >= GameLogic.enemyLoopAppearances.Length) {
							_currentAppearanceLoopEnemy = 0;
							pointsMul *= 0.5f;
						}
						_appearanceTime += loopAppearance.deltaTime;
						BaseEnemy e = NewEnemy(loopAppearance.enemyType, loopAppearance.speedScale);
						if (e != null) {
							if (GameLogic.bossType != BOSS_TYPE.DYSON) {
								// Except on DYSON levels, every looped enemy takes away twice its
								// point value.
								GameLogic.AddPoints(-GetEnemyPoints(loopAppearance.enemyType) * 2, "LOOP PENALTY " + loopAppearance.enemyType);
							}
							e.Appearance();
						}
						// On any boss level, a spawned pilot or baron calls Captain.AirHelp.
						if (loopAppearance.enemyType == ENEMY_TYPE.PILOT ||
							loopAppearance.enemyType == ENEMY_TYPE.RED_BARON)
						{
							if (GameLogic.bossType != BOSS_TYPE.NONE) {
								Captain.AirHelp();
							}
						}
					}
				} else {
					// With no loop list, the level ends once only PlateEnemy instances remain and
					// no bonus chances are left. It is a win when there is no box-points goal or
					// the goal has been met.
					if (BaseEnemy.all.Count - PlateEnemy.all.Count <= 0 && GameLogic.bonusChanses.totalCount <= 0 && !gourmetEnd) {
						GameLogic.GameOver(GameLogic.boxPoints <= 0 || GameLogic.currentBoxPoints >= GameLogic.boxPoints);
						gourmetEnd = GameLogic.boxPoints > 0;
					}
				}
			}
		} else {
			// An entry with a positive bossHealth releases the next entry early when the boss is
			// missing or its health ratio is below that threshold, by pulling the clock up to the
			// due time.
			if (GameLogic.bossType != BOSS_TYPE.NONE && _currentEnemyAppearance != null && _currentEnemyAppearance.bossHealth > 0) {
				if (_boss == null || _boss.health / _boss.healthMax < _currentEnemyAppearance.bossHealth) {
					_time = _appearanceTime;
				}
			}
			// waitForDeath overrides the delay. The next entry comes as soon as the non-plate
			// enemy count drops to 1 on a level without a boss, or 0 on a boss level; otherwise it
			// is held just short of due for as long as that takes.
			if (_currentEnemyAppearance != null && _currentEnemyAppearance.waitForDeath) {
				if (BaseEnemy.all.Count - PlateEnemy.all.Count <= (GameLogic.bossType == BOSS_TYPE.NONE ? 1 : 0)) {
					_time = _appearanceTime;
				} else {
					_time = _appearanceTime - 0.1f;
				}
			}
			while (_time >= _appearanceTime && _currentAppearanceEnemy < GameLogic.enemyAppearances.Length) {
				// When leaving an entry with a bossHealth threshold, a DefaultBoss is told
				// HaveProblem before the next spawn.
				if (_currentEnemyAppearance != null && _currentEnemyAppearance.bossHealth > 0 && GameLogic.bossType != BOSS_TYPE.NONE && GameLogic.bossType != BOSS_TYPE.DYSON) {
					((DefaultBoss)_this._boss).HaveProblem();
				}
				_currentEnemyAppearance = GameLogic.enemyAppearances[_currentAppearanceEnemy++];
				_appearanceTime += _currentEnemyAppearance.deltaTime;
				BaseEnemy e = NewEnemy(_currentEnemyAppearance.enemyType, _currentEnemyAppearance.speedScale);
				if (e != null) e.Appearance();
				if (_currentEnemyAppearance.enemyType == ENEMY_TYPE.PILOT ||
				    _currentEnemyAppearance.enemyType == ENEMY_TYPE.RED_BARON)
				{
					if (GameLogic.bossType != BOSS_TYPE.NONE) {
						Captain.AirHelp();
					}
				}
			}
			// The main list ended during this frame. The end phase runs from then on, so this
			// halving happens once per pass.
			if (_currentAppearanceEnemy >= GameLogic.enemyAppearances.Length) {
				pointsMul *= 0.5f;
			}
		}

		// The timer is refilled before spawning. The level's first helper, pilot or baron, gets
		// true in Appearance.
		if (_isGoodPilot && _timePilot < 0) {
			_timePilot = Random.value * (GameLogic.goodPilotParameter.pilotMaxTime - GameLogic.goodPilotParameter.pilotMinTime) + GameLogic.goodPilotParameter.pilotMinTime;
			GoodPilotBase e = Instantiate(Prefabs.goodPilotBase[0]);
			e.transform.parent = transform;
			e.Appearance(_wasntFirstGoodPilot);
			_wasntFirstGoodPilot = false;
		}
		
		if (_isGoodBaron && _timeBaron < 0) {
			_timeBaron = Random.value * (GameLogic.goodPilotParameter.baronMaxTime - GameLogic.goodPilotParameter.baronMinTime) + GameLogic.goodPilotParameter.baronMinTime;
			GoodPilotBase e = Instantiate(Prefabs.goodPilotBase[1]);
			e.transform.parent = transform;
			e.Appearance(_wasntFirstGoodPilot);
			_wasntFirstGoodPilot = false;
		}

		// The timer restarts even when the frog cap blocks the spawn.
		if (_isFrog && _timeFrog < 0) {
			_timeFrog = Random.value * (GameLogic.frogParameter.frogMaxTime - GameLogic.frogParameter.frogMinTime) + GameLogic.frogParameter.frogMinTime;
			if (Frog.Count < GameLogic.frogParameter.frogCount) {
				Frog f = Instantiate(frogPrefab);
				f.transform.parent = transform;
				f.Appearance();
			}
		}

		// Progress comes from the first case that applies. First, box points collected. Next, boss
		// damage on boss levels other than SECRET, scaled by 0.65 when CONST.MUST_BOSS_RETIRE is
		// true and 0 until a DYSON boss exists. Then bonuses collected against chances plus live
		// AeroBase instances. Otherwise, elapsed time over levelTime.
		float p;
		if (GameLogic.boxPoints > 0) {
			p = GameLogic.currentBoxPoints / GameLogic.boxPoints;
		} else if (GameLogic.bossType != BOSS_TYPE.NONE && GameLogic.bossType != BOSS_TYPE.SECRET) {
			if (_boss != null) {
				p = _boss.healthMax <= 0 ? 0 : (_boss.healthMax - _boss.health) / _boss.healthMax;
				if (CONST.MUST_BOSS_RETIRE(BOSS_TYPE.NONE, GameLogic.locationNumber, GameLogic.levelNumber)) {
					p *= 0.65f;
				}
			} else {
				p = 0;
			}
		} else if (GameLogic.bonusChanses.totalCount > 0) {
			p = 1f * Bonuses.count / (GameLogic.bonusChanses.totalCount + AeroBase.all.Count);
		} else {
			p = levelTime <= 0 ? 0 : _time / levelTime;
		}
		
		GameLogic.SetProgress(p);
	}

	/// <summary>
	/// Spawns an enemy outside the schedule at normal speed without calling ViewEnemyMagic. It
	/// returns null when there is no instance, and for WAVE.
	/// </summary>
	public static BaseEnemy DescentEnemy(ENEMY_TYPE type) {
		if (_this == null) return null;
		return _this.NewEnemy(type, false, 1);
	}

	/// <summary>
	/// A killed carrot uses one unit of the kill allowance. Reaching zero loses the level;
	/// otherwise the level is won once no carrots remain. With no allowance left, only the carrot
	/// count drops.
	/// </summary>
	public static void KillCarrot() {
		_this._carrotCount--;
		if (_this._carrotKillCount > 0) {
			_this._carrotKillCount--;
			GameLogic.SetCarrotKillCount(true);
			if (_this._carrotKillCount <= 0) {
				GameLogic.ForceLose();
			} else if (_this._carrotCount <= 0) {
				StartWin();
				GameLogic.GameOver(true);
			}
		}
	}

	/// <summary>
	/// A carrot that reaches its goal also counts as resolved, and the last one wins the level.
	/// </summary>
	public static void ReachCarrot() {
		GameLogic.SetCarrotKillCount(false);
		if (--_this._carrotCount <= 0) {
			StartWin();
			GameLogic.GameOver(true);
		}
	}

	public static float bossHealthPercent {
		get {
		    return (_this == null || _this._boss == null) ? 0 : _this._boss.health / _this._boss.healthMax;
		}
	}

	/// <summary>
	/// Wins when a real boss is gone or has no health left, or when a carrot level has no carrots
	/// remaining.
	/// </summary>
	public static void CheckBossWin() {
		if ((GameLogic.bossType != BOSS_TYPE.NONE && GameLogic.bossType != BOSS_TYPE.SECRET && (_this._boss == null || _this._boss.health <= 0)) || ((GameLogic.carrotKillCount > 0) && (_this._carrotCount <= 0))) {
			GameLogic.GameOver(true);
		}
	}

	/// <summary>
	/// Retires every live enemy, and except on DYSON levels credits the points of every main entry
	/// not yet spawned. It then turns the component off so Update stops spawning.
	/// </summary>
	public static void StartWin() {
		foreach (var item in BaseEnemy.all) {
			item.StartRetire();
		}
		Debug.Log(GameLogic.bossType);
		if (GameLogic.bossType != BOSS_TYPE.DYSON) {
			while (_this._currentAppearanceEnemy < GameLogic.enemyAppearances.Length) {
				_this._currentEnemyAppearance = GameLogic.enemyAppearances[_this._currentAppearanceEnemy++];
				GameLogic.AddPoints(_this.GetEnemyPoints(_this._currentEnemyAppearance.enemyType), "EARLY END " + _this._currentEnemyAppearance.enemyType);
			}
		}

		_this.enabled = false;
	}
}

[System.Serializable]
public class EnemyAppearance {
	public ENEMY_TYPE enemyType;
	public float deltaTime;
	public float bossHealth;
	public bool waitForDeath;
	public float speedScale;

	public EnemyAppearance() :
		this(ENEMY_TYPE.UNKNOWN, 0, 0, false, 1)
	{}
	
	public EnemyAppearance(ENEMY_TYPE enemyType, float deltaTime) :
		this(enemyType, deltaTime, 0, false, 1)
    {}

	public EnemyAppearance(ENEMY_TYPE enemyType, float deltaTime, float bossHealth, bool waitForDeath, float speedScale) {
        this.enemyType = enemyType;
		this.deltaTime = deltaTime;
		this.bossHealth = bossHealth;
		this.waitForDeath = waitForDeath;
		this.speedScale = speedScale;
    }

	public EnemyAppearance(string data) {
		// Format is "TYPE delta bossHealth waitForDeath speedScale", with anything after "//"
		// ignored. Split("//") splits on every '/'. Numbers are read with the invariant culture's
		// '.' decimal point, as ToString writes them.
		string[] p = data.Split("//".ToCharArray())[0].Split(" ".ToCharArray());
		if (p.Length > 0) {
			enemyType = p[0].EnumParse<ENEMY_TYPE>();
		} else {
			enemyType = ENEMY_TYPE.UNKNOWN;
		}
		if (p.Length > 1) {
			deltaTime = float.Parse(p[1], CultureInfo.InvariantCulture);
		} else {
			deltaTime = 0;
		}
        if (p.Length > 2) {
			bossHealth = float.Parse(p[2], CultureInfo.InvariantCulture);
		} else {
			bossHealth = 0;
		}
        if (p.Length > 3) {
			// Compared with bool.ToString, so only the exact text True sets the flag.
			waitForDeath = true.ToString() == p[3];
		} else {
			waitForDeath = false;
		}
		if (p.Length > 4) {
			speedScale = float.Parse(p[4], CultureInfo.InvariantCulture);
		} else {
			speedScale = 1;
		}
	}

	/// <summary>
	/// Writes the space-separated form that the string constructor reads back.
	/// </summary>
	public override string ToString() {
		string s = string.Empty;
		s += enemyType.ToString() + " ";
		s += deltaTime.ToString(CultureInfo.InvariantCulture) + " ";
		s += bossHealth.ToString(CultureInfo.InvariantCulture) + " ";
		s += waitForDeath.ToString() + " ";
		s += speedScale.ToString(CultureInfo.InvariantCulture);
		return s;
	}
}

/// <summary>
/// Sets depth from list position. Flying enemies start at z -5 and ground items at z 0.7, and each
/// later entry in a list is 0.1 lower.
/// </summary>
public class EnemyDepthSort {

	private static readonly List<Transform> _flyEnemies = new List<Transform>();

	public static void AddFly(Transform enemy) {
		AddFly(enemy, true);
	}

	/// <summary>
	/// front appends and otherwise inserts at index 0, then every z is rewritten; three entries get
	/// -5, -5.1 and -5.2.
	/// </summary>
	public static void AddFly(Transform enemy, bool front) {
		if (front) {
			_flyEnemies.Add(enemy);
		} else {
			_flyEnemies.Insert(0, enemy);
		}
		SortFly();
	}

	/// <summary>
	/// Removing leaves the other z values unchanged until the next add.
	/// </summary>
	public static void RemoveFly(Transform enemy) {
		_flyEnemies.Remove(enemy);
	}

	private static void SortFly() {
		for (int i = 0; i < _flyEnemies.Count; i++) {
			Transform t = _flyEnemies[i];
			Vector3 pos = t.position;
			pos.z = -5f - 0.1f * i;
			t.position = pos;
		}
	}

	private static readonly List<BaseEnemy> _enemyItems = new List<BaseEnemy>();
	public static List<BaseEnemy> enemyItems {
	    get {
	        return _enemyItems;
	    }
	}
	
    public static void AddItem(BaseEnemy item) {
        AddItem(item, true);
    }

    /// <summary>
    /// Keeps the list sorted by ascending GetY. front inserts after items with an equal Y,
    /// otherwise before them: Ys [1, 3] plus a new 3 gives [1, 3, new] or [1, new, 3].
    /// </summary>
    public static void AddItem(BaseEnemy item, bool front) {
        if (front) {
            int i = _enemyItems.Count - 1;
            for (; i >= 0; i--) {
                BaseEnemy e = _enemyItems[i];
                if (e.GetY() <= item.GetY()) break;
            }
            _enemyItems.Insert(i + 1, item);
        } else {
            int i = 0;
            for (; i < _enemyItems.Count; i++) {
                BaseEnemy e = _enemyItems[i];
                if (e.GetY() >= item.GetY()) break;
            }
            _enemyItems.Insert(i, item);
        }
        SortItem();
    }

    public static void RemoveItem(BaseEnemy item) {
        _enemyItems.Remove(item);
    }

    private static void SortItem() {
        for (int i = 0; i < _enemyItems.Count; i++) {
            Transform t = _enemyItems[i].transform;
            Vector3 pos = t.position;
            pos.z = 0.7f - 0.1f * i;
            t.position = pos;
        }
    }

    /// <summary>
    /// Needed when an item's Y changes, because the list is ordered only at insertion.
    /// </summary>
    public static void Resort(BaseEnemy item, bool front) {
	    RemoveItem(item);
        AddItem(item, front);
	}
}
