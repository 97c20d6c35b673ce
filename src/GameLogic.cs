/*
 * Runs one level as a scene-wide controller. Awake stores the instance in a static field, so
 * static members can be called from anywhere, and many of them return defaults or do nothing after
 * OnDestroy clears it. Start builds the level with PreStartLevel, which leaves the phase at
 * START_LEVEL; the banner callback then calls StartLevel to enter PLAY. During PLAY, Update tracks
 * round time to spend a life, show tutorial hints and offer a temporary upgrade. GameOver moves to
 * END_LEVEL and settles points, coins, lives and statistics, and Update then loads a scene or
 * opens a menu after a delay. Location and level are packed into one static integer that survives
 * scene loads.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameLogic : MonoBehaviour
{
	/// <summary>
	/// Phase state machine: START_LEVEL until the banner closes, then PLAY or PAUSE, then END_LEVEL
	/// after GameOver, and MENU once the end delay has passed.
	/// </summary>
	private GAME_PHASE _phase;
	public PlantControl plants;
	public AllLevels allLevels;
	public GameLevel curentLevel;
	/// <summary>
	/// Packed as location * LEVELS_IN_LOCATION + level. It is static, so it keeps its value across
	/// scene reloads. Negative values mark intro levels.
	/// </summary>
	private static int _levelLocationNumber;
	private static GameLogic _this;
	private float _time;
	public static bool _wasLoser;
	private float _roundTime;
	private bool _lifeSpent;
	/// <summary>
	/// Counts the boss hints shown on packed level 1; it sets both the time and the boss-health
	/// threshold for the next hint.
	/// </summary>
	private int _hintNumber = 1;
	/// <summary>
	/// While positive, hint 1 repeats on packed level 2 every 12 seconds times this value.
	/// ShotTomato or IntroTutorial sets it to -1, which stops it.
	/// </summary>
	private int _tomatoSecondHint = 1;
	private int _killEnemyCount;
	private bool _tomatoShot;
	private bool _cornShot;
	public FogAnim fog;
	public Texture[] shelfTextures;
	public Material shelfMaterial;
	/// <summary>
	/// Grows through AddBoxPoints, is clamped at zero, and wins the level once it reaches the
	/// level's boxPoints.
	/// </summary>
	private float _boxPoints;
	private bool _win;
	/// <summary>
	/// True while the extra-life offer is pending. It blocks both a second offer and a win until
	/// ContinueAfterGameOver or a forced loss clears it.
	/// </summary>
	private bool _showAdditionalLife;
	/// <summary>
	/// Level score. PreStartLevel sets it to 18000, kills and fertilizer raise it, carrots lower
	/// it, and AddPoints keeps it at zero or above.
	/// </summary>
	private int _levelPoints;
	private int _levelCoins;
	/// <summary>
	/// Silver and gold coin bonuses collected in play; they are paid out only on a win.
	/// </summary>
	private int _coinsCoins;
	/// <summary>
	/// Once true, no more first-enemy or power-up hints are shown this level.
	/// wasShowFirstEnemyNumber counts the calls that lead up to it.
	/// </summary>
	private bool wasShowFirstEnemy;
	private int wasShowFirstEnemyNumber;
	public GameMenu gameMenu;
	public Image fade;
	public AudioClip[] musics;
	public BannerWaiting bannerWaiting;

	/// <summary>
	/// A negative levelNumber reads the intro level text; otherwise the text is read from allLevels
	/// by location and level. Needs Awake to have run, because _this is dereferenced.
	/// </summary>
	public static GameLevel GetLevel(int locationNumber, int levelNumber)
	{
		GameLevel result = new GameLevel();
		result.FromString(levelNumber < 0 ? _this.allLevels.introLevel.text : _this.allLevels[locationNumber][levelNumber].text);
		return result;
	}

	public static int levelLocationNumber
	{
		get { return _levelLocationNumber; }
	}

	public static int levelNumber
	{
		// C# / and % truncate toward zero, so a negative packed value gives a negative location
		// and a level of zero or below.
		get { return _levelLocationNumber % CONST.LEVELS_IN_LOCATION; }
	}

	public static int locationNumber
	{
		get { return _levelLocationNumber / CONST.LEVELS_IN_LOCATION; }
	}

	/// <summary>
	/// Level comes first in the argument order. For example, level 4 in location 1 packs to
	/// LEVELS_IN_LOCATION + 4.
	/// </summary>
	public static void SetLevelLocationNumber(int levelNumber, int locationNumber)
	{
		_levelLocationNumber = locationNumber * CONST.LEVELS_IN_LOCATION + levelNumber;
	}

	public void Awake()
	{
		// Must run before any static call; PreStartLevel from Start relies on it.
		_this = this;
	}

	public static bool inGame
	{
		get { return _this != null; }
	}

	public void OnDestroy()
	{
		// Clearing the instance makes inGame false and turns the null-guarded accessors back to
		// their defaults.
		_this = null;
		Upgrade.tempUpgrade = UPGRADE_ENTITY.ALL;
		// Leaving an intro level moves the packed number to location 0 with the same level number.
		if (locationNumber < 0)
		{
			SetLevelLocationNumber(levelNumber, 0);
		}
	}

	public void Start()
	{
		// PreStartLevel ends in START_LEVEL, and the level stays there until the banner callback
		// calls StartLevel.
		PreStartLevel(true);
		Pause();
		ShowBannerWaiting();
	}

	public static bool lifeSpent
	{
		// Always false for negative locations, even after _lifeSpent is set there.
		get { return _this != null && _this._lifeSpent && locationNumber >= 0; }
	}

	/// <summary>
	/// Stops both tomato hints and records which of the two was fired, for the ZeroEnd statistics.
	/// </summary>
	public static void ShotTomato(bool tomato)
	{
		_this._tomatoSecondHint = -1;

		if (tomato)
			_this._tomatoShot = true;
		else
			_this._cornShot = true;
	}

	public static void IntroTutorial()
	{
		// Fires at most once, only on packed level -31 and only before ShotTomato has run.
		if (_this != null && _this._tomatoSecondHint > 0 && levelLocationNumber == -31)
		{
			SetHint(15);
			_this._tomatoSecondHint = -1;
		}
	}

	public void Update()
	{
		switch (_phase)
		{
			case GAME_PHASE.PLAY:
				// Round time advances only in PLAY, so paused time does not count toward the free
				// round.
				_roundTime += Time.deltaTime;

				// Marks the life as spent once per level. For negative locations the flag is set
				// but no life is taken; GameOver later reads the flag to decide whether to refund
				// a life.
				if (!_lifeSpent && _roundTime >= CONST.FREE_ROUND_TIME)
				{
					_lifeSpent = true;
					if (locationNumber >= 0)
					{
						Upgrade.SpendLife();
					}

					Debug.Log("SpendLife");
				}

				// Boss hint n appears after 20n seconds if boss health is still at least 1 -
				// 0.05n. For example, hint 1 shows at 20 s with health at 95% or more, and hint 2
				// at 40 s with health at 90% or more.
				if (_roundTime > 20 * _hintNumber && levelLocationNumber == 1 && Enemies.bossHealthPercent >= 1 - 0.05f * _hintNumber)
				{
					_hintNumber++;
					SetHint(13);
				}

				// Shows hint 1 at 12 s, 24 s, 36 s and so on, until a shot sets the counter
				// negative.
				if (_tomatoSecondHint > 0 && _roundTime > 12 * _tomatoSecondHint && levelLocationNumber == 2)
				{
					SetHint(1);
					_tomatoSecondHint++;
				}

				// The level's index in TEMP_UPGRADE_LEVEL is cast to the upgrade entity. The offer
				// needs that upgrade to be below 2, and it fires once per level because
				// tempUpgrade stops being ALL until PreStartLevel or GameOver resets it.
				if (_roundTime > CONST.TEMP_UPGRADE_TIME && Upgrade.tempUpgrade == UPGRADE_ENTITY.ALL && Array.IndexOf(CONST.TEMP_UPGRADE_LEVEL, levelLocationNumber) >= 0 &&
				    Upgrade.GetValue((UPGRADE_ENTITY) Array.IndexOf(CONST.TEMP_UPGRADE_LEVEL, levelLocationNumber)) < 2)
				{
					int value = Upgrade.GetValue((UPGRADE_ENTITY) Array.IndexOf(CONST.TEMP_UPGRADE_LEVEL, levelLocationNumber));
					int upgradeIndex = Array.IndexOf(CONST.TEMP_UPGRADE_LEVEL, levelLocationNumber);

					Upgrade.tempUpgrade = (UPGRADE_ENTITY) upgradeIndex;
					gameMenu.ShowTempUpgrade(upgradeIndex, value);
					AfterUpgrade();
				}

				break;
			case GAME_PHASE.END_LEVEL:
				_time += Time.deltaTime;

				if (locationNumber >= 3 && _win ||
				    locationNumber < 0 || levelLocationNumber == -31)
				{
					// Color.black scaled by time keeps RGB at zero and raises alpha by 0.25 per
					// second, so the screen is fully black after 4 seconds. This fade is used for
					// the final win and for intro levels.
					fade.color = Color.black * _time * 0.25f;
				}

				// A loss on a normal level starts with _time already at END_LEVEL_DELAY, so the
				// menu opens on the next frame; other endings wait out the whole delay.
				if (_time > CONST.END_LEVEL_DELAY)
				{
					_phase = GAME_PHASE.MENU;
					_wasLoser = false;
					if (locationNumber < 0)
					{
						PlayerPrefs.SetInt("was_intro", 1);
						SceneManager.LoadSceneAsync("04_intro");
					}
					else if (locationNumber >= 3 && _win)
					{
						SceneManager.LoadSceneAsync("05_final");
					}
					else
					{
						// Newly earned achievements are shown in place of the game-over menu.
						if (MelriRo_Progress.newAchievements.Count > 0)
						{
							gameMenu.ShowGotAchievement();
						}
						else
						{
							gameMenu.GameOver(_win);
						}
					}
				}
				break;
		}
	}

	/// <summary>
	/// True when there is no instance, and in every phase except PLAY, END_LEVEL and MENU.
	/// </summary>
	public static bool isPause
	{
		get
		{
			if (_this == null)
			{
				return true;
			}
			bool result = _this._phase != GAME_PHASE.PLAY;
			if (_this._phase == GAME_PHASE.END_LEVEL || _this._phase == GAME_PHASE.MENU)
			{
				result = false;
			}
			return result;
		}
	}

	public static bool isStartingLevel
	{
		get { return _this == null || _this._phase == GAME_PHASE.START_LEVEL; }
	}

	public static bool isLose
	{
		get { return _this != null && (_this._phase == GAME_PHASE.END_LEVEL || _this._phase == GAME_PHASE.MENU) && !_this._win; }
	}

	public static bool isEnd
	{
		get { return _this != null && (_this._phase == GAME_PHASE.END_LEVEL || _this._phase == GAME_PHASE.MENU); }
	}

	public static void Pause()
	{
		if (_this != null && _this._phase == GAME_PHASE.PLAY)
		{
			_this._phase = GAME_PHASE.PAUSE;
		}
	}

	public static void UnPause()
	{
		if (_this != null && _this._phase == GAME_PHASE.PAUSE)
		{
			_this._phase = GAME_PHASE.PLAY;
		}
	}

	/// <summary>
	/// Outside PLAY and PAUSE this changes nothing, because Pause and UnPause act only from those
	/// two phases.
	/// </summary>
	public static void TogglePause()
	{
		if (_this != null)
		{
			if (isPause)
			{
				UnPause();
			}
			else
			{
				Pause();
			}
		}
	}

	/// <summary>
	/// Each call resets all level state. curentLevel must be loaded before plants, bonus chances,
	/// fog and SetBoss read it, because bossType comes from curentLevel.
	/// </summary>
	public static void PreStartLevel(bool fromMainMenu)
	{
		Upgrade.tempUpgrade = UPGRADE_ENTITY.ALL;

		MelriRo_Progress.ResetParamAll();

		MelriRo_Progress.SetPlayed(locationNumber, levelNumber);
		_this.curentLevel = GetLevel(locationNumber, levelNumber);
		CarrotBox.Reset();
		BaseMenu.CloseOpened();

		MelriRo_Progress.CalculateComplexity();

		// Negative locations use shelf texture 3; other locations use their own index.
		_this.shelfMaterial.mainTexture = _this.shelfTextures[locationNumber < 0 ? 3 : locationNumber];

		_this.plants.StartLevel(_this.curentLevel.plants);
		_this.curentLevel.bonusChanses.Normalize();
		PathClass.Generate();
		UnPause();
		Enemies.StartLevel();
		Bonuses.StartLevel();

		Fertilizer.Init();

		_this.gameMenu.SetBoss(bossType);
		_this._levelPoints = 18000;
		_this._levelCoins = 0;
		_this._coinsCoins = 0;
		_this._showAdditionalLife = false;
		_this._phase = GAME_PHASE.START_LEVEL;
		_this._time = 0;
		_this._boxPoints = 0;
		_this._roundTime = 0;
		_this._lifeSpent = false;
		_this.fog.Show(_this.curentLevel.fog);
		_this._hintNumber = 1;
		_this._tomatoSecondHint = 1;
		ApplicationStatistics.StartLevel();
		_this._killEnemyCount = 0;
		_this._tomatoShot = false;
		_this._cornShot = false;
		if (levelLocationNumber == -31)
		{
			// Whether play began from the main menu or a restart is reported only for the intro
			// level -31.
			ApplicationStatistics.ZeroStart(fromMainMenu ? "MainMenu" : "Restart");
		}

		SetEnableEarthQuake(false);
		_this.GetComponent<AudioSource>().clip = _this.musics[0];
		_this.GetComponent<AudioSource>().loop = true;
		_this.GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Called from the banner callback; this is where play and the round timer actually begin.
	/// </summary>
	public static void StartLevel()
	{
		_this._phase = GAME_PHASE.PLAY;
		_this.plants.SetInfo();
		_this.gameMenu.Open();
		_this.wasShowFirstEnemy = false;
		_this.wasShowFirstEnemyNumber = 0;
	}

	public static BonusChanses bonusChanses
	{
		get { return _this == null ? null : _this.curentLevel.bonusChanses; }
	}

	public static DescentParameter descentParameter
	{
		get { return _this == null ? null : _this.curentLevel.descentParameter; }
	}

	public static KamikazeParameter kamikazeParameter
	{
		get { return _this == null ? null : _this.curentLevel.kamikazeParameter; }
	}

	public static GoodPilotParameter goodPilotParameter
	{
		get { return _this == null ? null : _this.curentLevel.goodPilotParameter; }
	}

	public static int carrotKillCount
	{
		get { return _this == null ? 0 : _this.curentLevel.carrotKillCount; }
	}

	public static EnemyAppearance[] enemyAppearances
	{
		get { return _this == null ? null : _this.curentLevel.enemyAppearances; }
	}

	public static EnemyAppearance[] enemyLoopAppearances
	{
		// Looped enemy appearances apply only to levels that have a boss.
		get { return _this == null || bossType == BOSS_TYPE.NONE ? null : _this.curentLevel.enemyLoopAppearances; }
	}

	public static BOSS_TYPE bossType
	{
		get { return _this == null ? BOSS_TYPE.NONE : _this.curentLevel.bossType; }
	}

	public static ShelfPosition[] shelfPositions
	{
		get { return _this == null ? null : _this.curentLevel.shelfPositions; }
	}

	public static ShelfStuff[] shelfStuffs
	{
		get { return _this == null ? null : _this.curentLevel.shelfStuffs; }
	}

	public static FrogParameter frogParameter
	{
		get { return _this == null ? null : _this.curentLevel.frogParameter; }
	}

	public static float currentBoxPoints
	{
		get { return _this == null ? 0 : _this._boxPoints; }
	}

	public static float boxPoints
	{
		get { return _this == null ? 0 : _this.curentLevel.boxPoints; }
	}

	public static float dysonSpeed
	{
		// Falls back to 0.1 when the level's boss speed is zero or negative.
		get { return _this == null || _this.curentLevel.bossSpeed <= 0 ? 0.1f : _this.curentLevel.bossSpeed; }
	}

	public static float GetBossHealth(BOSS_TYPE bossType)
	{
		// A boss health of zero or below in the level falls back to the per-type default from
		// CONST.
		return _this == null || _this.curentLevel.bossHealth <= 0 ? CONST.BOSS_HEALTH(bossType) : _this.curentLevel.bossHealth;
	}

	/// <summary>
	/// Negative values lower the total, with a floor of zero. Reaching the target calls
	/// GameOver(true), which is ignored outside PLAY, while the progress bar is still set to full.
	/// </summary>
	public static void AddBoxPoints(float value)
	{
		if (_this != null)
		{
			_this._boxPoints += value;

			if (_this._boxPoints <= 0)
			{
				_this._boxPoints = 0;
			}
			else if (_this._boxPoints >= boxPoints)
			{
				GameOver(true);
				SetProgress(1);
			}
		}
	}

	public static void AfterUpgrade()
	{
		if (_this == null)
		{
			return;
		}

		_this.plants.AfterUpgrade();
	}

	public static void AddPoints(int value, string reason = "UNKNOWN")
	{
		// Zero is ignored, and the score is kept at zero or above.
		if (_this == null || value == 0)
		{
			return;
		}

		_this._levelPoints += value;

		if (_this._levelPoints < 0)
			_this._levelPoints = 0;
	}

	public static void DeKillEnemy(int value)
	{
		_this._killEnemyCount -= value;
	}

	/// <summary>
	/// Runs after the extra-life offer is accepted. The phase is still PLAY because GameOver
	/// returned before changing it. Health is restored and FIRST_AID_POINTS are awarded per unit
	/// returned by the restore call.
	/// </summary>
	public static void ContinueAfterGameOver()
	{
		_this.gameMenu.Open();
		AddPoints((CONST.ADDITIONAL_LIFE_ALL ? Fertilizer.RestoreAllHealth() : Fertilizer.RestoreHealth()) * CONST.FIRST_AID_POINTS, "RESTORE HEALTH");
		// Clearing the flag allows a later loss to show the offer again and allows wins to count.
		_this._showAdditionalLife = false;

		if (Enemies.gourmetEnd)
			Enemies.StartWave();
		Enemies.CheckBossWin();
	}

	public static void ForceLose()
	{
		// Setting the flag first skips the extra-life offer, so the loss goes through at once.
		_this._showAdditionalLife = true;
		GameOver(false);
	}

	public static void GameOver(bool win)
	{
		if (_this == null)
		{
			return;
		}

		// Only a level in PLAY can end; later calls in the same level do nothing.
		if (_this._phase != GAME_PHASE.PLAY)
		{
			return;
		}

		// While the extra-life offer is open, a win such as reaching the box target is ignored.
		if (_this._showAdditionalLife && win)
		{
			return;
		}

		BaseMenu.CloseOpened();

		Debug.Log("GameOver " + win);

		// A normal-level loss without a pending offer shows the offer and returns without ending
		// the level. Dyson boss levels and negative locations skip the offer.
		if (!win && !_this._showAdditionalLife && bossType != BOSS_TYPE.DYSON && locationNumber >= 0)
		{
			_this._showAdditionalLife = true;
			_this.gameMenu.ShowAdditionalLife();
			return;
		}

		_this._showAdditionalLife = false;

		if (locationNumber >= 0)
		{
			MelriRo_Progress.EndLevel(win, _this._levelPoints);
			
			if (!String.IsNullOrEmpty(MelriRo_Platform.flurry_key))
			{
				// Location 0, level 4, won, logs "Level_1_05_win".
				FlurryBinding.LogEvent("Level_" + (locationNumber + 1).ToString("0") + "_" + (levelNumber + 1).ToString("00") + (win ? "_win" : "_lose"), win);
			}
		}
		Upgrade.tempUpgrade = UPGRADE_ENTITY.ALL;
		AfterUpgrade();
		int coins = _this._coinsCoins;

		// Music clip 1 plays on a win and clip 2 on a loss, neither looped.
		_this.GetComponent<AudioSource>().clip = _this.musics[win ? 1 : 2];
		_this.GetComponent<AudioSource>().loop = false;
		_this.GetComponent<AudioSource>().Play();
		// Negative locations, such as the intro, have no coin tables: they end through the fade
		// below whether won or lost.
		if (win && locationNumber >= 0)
		{
			// needMove is true only for a first clear with points, judged before
			// MelriRo_Progress.AddPoints records this result below; moving that call earlier would
			// make every win look like a replay.
			LevelSelectMenu.needMove = (_this._levelPoints > 0) && !(MelriRo_Progress.GetLevelPoints() > 0);
			if (LevelSelectMenu.needMove)
				Discount.Add(win, locationNumber);
			coins += _this._levelCoins;
			// Coin tables are indexed by the packed level number, so they must cover every
			// location * 30 + level reached here.
			int fertilizerCoins = (LevelSelectMenu.needMove ? CONST.COINS_FERTILIZER : CONST.COINS_FERTILIZER_ANOTHER)[locationNumber * CONST.LEVELS_IN_LOCATION + levelNumber];
			// Collected coin bonuses, plus the remaining fertilizer count times the per-fertilizer
			// rate, plus the level table value. For example, 3 fertilizers at 5 coins each add 15.
			coins += Fertilizer.GetCount() * fertilizerCoins + (LevelSelectMenu.needMove ? CONST.COINS_LEVEL : CONST.COINS_LEVEL_ANOTHER)[locationNumber * CONST.LEVELS_IN_LOCATION + levelNumber];

			// On packed level 4, without a sunflower, coins are topped up to the price of the
			// first plant.
			if (levelLocationNumber == 4 && Upgrade.GetValue(UPGRADE_ENTITY.SUNFLOWER) < 1 && Upgrade.GetCoins() < CONST.PRICE_PLANT[0])
			{
				Upgrade.AddCoins(CONST.PRICE_PLANT[0] - Upgrade.GetCoins());
			}
			// The fertilizer bonus is added to the score before the score is passed to
			// PrepareGameOver and recorded.
			AddPoints(Fertilizer.GetCount() * 1000, "FERTILIZER");
			_this.plants.Victory(fertilizerCoins);
			WinLoseMenu.winCount++;
			WinLoseMenu.loseCount = 0;
			// Doubling applies to the full sum, bonus coins included.
			if (Upgrade.doubleCoins)
			{
				coins *= 2;
			}
			_this.gameMenu.PrepareGameOver(_this._levelPoints, coins, MelriRo_Progress.AddPoints(_this._levelPoints));
			Upgrade.AddCoins(coins);
		}
		else if (locationNumber >= 0)
		{
			_this.plants.Lose();
			_this.gameMenu.PrepareGameOver(0, 0, false);
			WinLoseMenu.loseCount++;
			// On a loss, a discount is added only once lives are used up.
			if (Upgrade.GetLifes() <= 0)
				Discount.Add(win, locationNumber);
		}
		else
		{
			_this.plants.Lose();
			_this.fade.gameObject.SetActive(true);
			_this.fade.color = Color.clear;
		}

		if (locationNumber >= 0)
		{
			ApplicationStatistics.WinLoseLevel(win, levelLocationNumber, MelriRo_Progress.GetLevelPoints(2, 29) > 0, 6 - Fertilizer.GetCount(),
				MelriRo_Progress.GetLevelStars(levelLocationNumber / CONST.LEVELS_IN_LOCATION, levelLocationNumber % CONST.LEVELS_IN_LOCATION),
				MelriRo_Progress.GetLocationStars(levelLocationNumber / CONST.LEVELS_IN_LOCATION),
				MelriRo_Progress.GetStarCount());
			MelriRo_Progress.SaveComplexityStatistic(win, Fertilizer.GetDeathFertilizerCount());
			Singleton<RequestsServer>.Instance.Login(false, false);
		}
		else
		{
			ApplicationStatistics.ZeroEnd(_this._killEnemyCount, _this._tomatoShot, _this._cornShot);
		}
		Debug.Log("You " + (win ? "win" : "lose") + "!");
		// A life is taken once per level: either here on a loss before FREE_ROUND_TIME, or in
		// Update once the round runs past it. A win after the life was already spent by time gives
		// it back; an early win never spends it. Negative locations never spend or give back one.
		if (!_this._lifeSpent)
		{
			_this._lifeSpent = true;
			if (!win && locationNumber >= 0)
			{
				Upgrade.SpendLife();
			}

			Debug.Log("SpendLife");
		}
		else if (win && locationNumber >= 0)
		{
			Upgrade.UnSpendLife(1, false);
			Debug.Log("UnSpendLife");
		}

		_this._phase = GAME_PHASE.END_LEVEL;
		// A normal-level loss jumps straight to the end delay; see the END_LEVEL case in Update.
		_this._time = locationNumber >= 0 && !win ? CONST.END_LEVEL_DELAY : 0;
		_this._win = win;
	}

	public static void TakeBonus(BONUS_TYPE type)
	{
		if (_this == null)
		{
			return;
		}

		switch (type)
		{
			case BONUS_TYPE.RELOAD:
				Bonuses.Reload();
				break;
			case BONUS_TYPE.HEALTH:
				Fertilizer.RestoreHealth();
				break;
			case BONUS_TYPE.FROZE:
				BaseEnemy.FreezeAll();
				break;
			case BONUS_TYPE.SLOW:
				BaseEnemy.SlowdownAll();
				break;
			case BONUS_TYPE.COIN_SILVER:
				// Coin bonuses are only counted here and paid out by GameOver on a win: 10 for
				// silver, 20 for gold.
				_this._coinsCoins += 10;
				break;
			case BONUS_TYPE.COIN_GOLD:
				_this._coinsCoins += 20;
				break;
			case BONUS_TYPE.POISON:
				BaseEnemy.PoisonAll();
				break;
			case BONUS_TYPE.EARTHQUAKE:
				// Earthquake does not shake at once; it enables the earthquake button.
				Bonuses.canShake = true;
				SetEnableEarthQuake(true);
				break;
		}
	}

	public static void TakeGadget(int index)
	{
		_this.plants.TakeGadget(index);
	}

	public static void Quake()
	{
		if (_this == null)
		{
			return;
		}

		_this.plants.Quake();
	}

	public static void Annihilation()
	{
		if (_this == null)
		{
			return;
		}

		_this.plants.Annihilation();
	}

	public static void Earthquake()
	{
		if (_this == null)
		{
			return;
		}

		_this.plants.Earthquake();
	}

	/// <summary>
	/// Counts calls and shows a power-up hint only on the first play of a level, when no points are
	/// stored yet: hint 0 on level 23 at the 22nd call, hint 1 on level 12 at the 32nd, hint 2 on
	/// level 16 at the first. Hints stop after that.
	/// </summary>
	public static void ViewEnemyMagic()
	{
		if (!_this.wasShowFirstEnemy)
		{
			_this.wasShowFirstEnemyNumber++;

			switch (levelLocationNumber)
			{
				case 23:
					if (_this.wasShowFirstEnemyNumber >= 22)
					{
						if (MelriRo_Progress.GetLevelPoints() <= 0)
						{
							_this.gameMenu.SetPowerupHint(0);
						}
						_this.wasShowFirstEnemy = true;
					}
					break;
				case 12:
					if (_this.wasShowFirstEnemyNumber >= 32)
					{
						if (MelriRo_Progress.GetLevelPoints() <= 0)
						{
							_this.gameMenu.SetPowerupHint(1);
						}
						_this.wasShowFirstEnemy = true;
					}
					break;
				case 16:
					if (MelriRo_Progress.GetLevelPoints() <= 0)
					{
						_this.gameMenu.SetPowerupHint(2);
					}
					_this.wasShowFirstEnemy = true;
					break;
			}
		}
	}

	/// <summary>
	/// Returns true only when hint 5 was shown. On level 11 the hint repeats on each call until a
	/// destroy call ends it; on level 13 it shows at most once; with destroy set, hints end without
	/// one being shown.
	/// </summary>
	public static bool KamikazeHint(bool destroy=false)
	{
		if (!_this.wasShowFirstEnemy)
		{
			switch (levelLocationNumber)
			{
				case 11:
					break;
				case 12:
					return false;
				case 13:
					_this.wasShowFirstEnemy = true;
					break;
				default:
					return false;
			}
			if (destroy)
			{
				_this.wasShowFirstEnemy = true;
				return false;
			}
			SetHint(5);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Levels 12, 16 and 23 are left to ViewEnemyMagic. Hint 11 on level 6 does not set the flag,
	/// yet it can only fire on the first call. The method returns false in every case.
	/// </summary>
	public static bool ViewEnemy(Type enemyType)
	{
		if (!_this.wasShowFirstEnemy)
		{
			switch (levelLocationNumber)
			{
				case 12:
				case 16:
				case 23:
					return false;
			}
			_this.wasShowFirstEnemyNumber++;

			int hintIndex = -1;
			switch (levelLocationNumber)
			{
				case -31:
					hintIndex = 14;
					break;
				case -4:
					if (enemyType == typeof (AeroEnemy))
					{
						hintIndex = 9;
					}
					break;
				case 0:
					hintIndex = 0;
					break;
				case 1:
					hintIndex = 13;
					break;
				case 2:
					hintIndex = 1;
					break;
				case 3:
					if (enemyType == typeof (Carrot))
					{
						hintIndex = 12;
					}
					break;
				case 6:
					if (_this.wasShowFirstEnemyNumber == 1)
					{
						hintIndex = 11;
					}
					break;
				case 7:
					hintIndex = 2;
					break;
				case 18:
					if (enemyType == typeof (Parachute))
					{
						hintIndex = 4;
					}
					break;
				case 19:
					if (enemyType == typeof (RedBaron))
					{
						hintIndex = 3;
					}
					break;
				case 41:
					if (enemyType == typeof (Pyrotechnist))
					{
						hintIndex = 8;
					}
					break;
				case 63:
					if (enemyType == typeof (Bonus))
					{
						hintIndex = 10;
					}
					break;
				case 65:
					if (enemyType == typeof (Frog))
					{
						hintIndex = 7;
					}
					break;
				case 68:
					if (enemyType == typeof (SturdyFellow))
					{
						hintIndex = 6;
					}
					break;
			}
			if (hintIndex >= 0)
			{
				if (hintIndex != 11)
				{
					_this.wasShowFirstEnemy = true;
				}
				SetHint(hintIndex);
			}
		}
		return false;
	}

	public static void DeathEnemy(Type enemyType, float pointsMul)
	{
		if (_this == null)
		{
			return;
		}

		// Points per enemy type. GorillaEnemy gives none, and carrots and carrot boxes take 100
		// away.
		if (enemyType == typeof (Infantry))
		{
			AddPoints(80, "KILL INFANTRY");
		}
		else if (enemyType == typeof (HeavyInfantry))
		{
			AddPoints(80, "KILL HEAVY INFANTRY");
		}
		else if (enemyType == typeof (Kamikaze))
		{
			AddPoints(167, "KILL KAMIKAZE");
		}
		else if (enemyType == typeof (Gravedigger))
		{
			AddPoints(160, "KILL GRAVEDIGGER");
		}
		else if (enemyType == typeof (SeniorGravedigger))
		{
			AddPoints(210, "KILL SENIOR_GRAVEDIGGER");
		}
		else if (enemyType == typeof (PlateEnemy))
		{
			AddPoints(50, "KILL PLATE");
		}
		else if (enemyType == typeof (Pyrotechnist))
		{
			AddPoints(268, "KILL PYROTECHNIST");
		}
		else if (enemyType == typeof (PyrotechnistRocket))
		{
			AddPoints(50, "KILL ROCKET");
		}
		else if (enemyType == typeof (Jackson))
		{
			AddPoints(387, "KILL JACKSON");
		}
		else if (enemyType == typeof (Pilot))
		{
			AddPoints(117, "KILL PILOT");
		}
		else if (enemyType == typeof (RedBaron))
		{
			AddPoints(170, "KILL RED BARON");
		}
		else if (enemyType == typeof (Elusive))
		{
			AddPoints(217, "KILL ELUSIVE");
		}
		else if (enemyType == typeof (Intelligent))
		{
			AddPoints(178, "KILL INTELLIGENT");
		}
		else if (enemyType == typeof (SturdyFellow))
		{
			AddPoints(268, "KILL STURDLY FELLOW");
		}
		else if (enemyType == typeof (GorillaEnemy))
		{
		}
		else if (enemyType == typeof (Captain))
		{
			AddPoints(4000, "KILL CAPTAIN");
		}
		else if (enemyType == typeof (Dracula))
		{
			AddPoints(5000, "KILL DRACULA");
		}
		else if (enemyType == typeof (Zombopoleon))
		{
			AddPoints(6000, "KILL ZOMBOPOLEON");
		}
		else if (enemyType == typeof (Dyson))
		{
			AddPoints(5500, "KILL DYSON");
		}
		else if (enemyType == typeof (KingBoss))
		{
			AddPoints(7000, "KILL KING");
		}
		else if (enemyType == typeof (BossPlant))
		{
			AddPoints(500, "KILL PLANT BOX");
		}
		else if (enemyType == typeof (Carrot))
		{
			AddPoints(-100, "KILL CARROT");
		}
		else if (enemyType == typeof (CarrotBox))
		{
			AddPoints(-100, "KILL CARROT");
		}

		// Every death is counted, carrots included, for the ZeroEnd statistics.
		_this._killEnemyCount++;

		Debug.Log("DeathEnemy " + enemyType);
	}

	public static bool CanAnnihilation()
	{
		return _this != null && _this.plants.CanAnnihilation();
	}

	public static void SetProgress(float value)
	{
		if (_this != null)
		{
			_this.gameMenu.SetProgress(value);
		}
	}

	public static void InitWaves(float[] waves)
	{
		if (_this != null)
		{
			_this.gameMenu.InitWaves(waves);
		}
	}

	public static void SetCarrotKillCount(bool kill)
	{
		if (_this != null)
		{
			_this.gameMenu.SetCarrotKillCount(kill);
		}
	}

	public static void SetHint(int index)
	{
		// Hints are dropped while the game menu object is inactive.
		if (_this != null && _this.gameMenu.gameObject.activeSelf)
		{
			_this.gameMenu.SetHint(index);
		}
	}

	public static void SetEnableEarthQuake(bool value)
	{
		if (_this != null)
		{
			_this.gameMenu.earthQuakeButton.gameObject.SetActive(value);
		}
	}

	public static void ShowBannerWaiting()
	{
		// StartLevel runs only when the banner calls back, which moves the level from START_LEVEL
		// to PLAY.
		_this.bannerWaiting.Show(() => { StartLevel(); });
	}
}
