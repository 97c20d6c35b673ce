using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-level menu: progress bar with its wave marks, the boss icon, hints, powerup buttons
/// and hints, the carrot counter, the earthquake button, and the dialogs the level opens (extra
/// life, temp upgrade, got achievement, pause) up to the result (WinLoseMenu).
/// </summary>
public class GameMenu : BaseMenu
{
	/// <summary>
	/// Seconds a hint and the temp-upgrade notice stay up.
	/// </summary>
	public const float HINT_TIME = 5f;

	public Image progressBar;
	public Text progressText;
	public RectTransform waveMarkParent;
	public GameObject waveMarkPrefab;
	public float progressWidth = 300f;
	public Text wavesText;

	/// <summary>
	/// Boss icons indexed by BOSS_TYPE (DEFAULT to SECRET); the one of the level's boss is shown.
	/// </summary>
	public GameObject[] bossIcons = new GameObject[0];
	public Text bossText;

	/// <summary>
	/// Hint panels by the index GameLogic.SetHint gives; powerup hints by SetPowerupHint's index.
	/// </summary>
	public GameObject[] hints = new GameObject[0];
	public GameObject[] powerupHints = new GameObject[0];

	public GameObject carrotPanel;
	public Text carrotText;

	public Button earthQuakeButton;

	/// <summary>
	/// Powerup buttons and their stock labels: 0 first aid, 1 untouchable, 2 annihilation (the
	/// Upgrade spec indices).
	/// </summary>
	public Button[] powerupButtons = new Button[0];
	public Text[] powerupCounts = new Text[0];

	/// <summary>
	/// Seconds the untouchable powerup keeps the bags safe.
	/// </summary>
	public float untouchableTime = 10f;

	public BaseMenu additionalLifeMenu;
	public Text additionalLifeText;
	public BaseMenu tempUpgradeMenu;
	public Text tempUpgradeText;
	public BaseMenu gotAchievementMenu;
	public Text gotAchievementText;
	public BaseMenu pauseMenu;
	public WinLoseMenu winLoseMenu;

	private static GameMenu _this;
	private float _hintTime;
	private float _tempUpgradeTime;
	private bool _pausedByMenu;
	private int _points;
	private int _coins;
	private bool _newRecord;
	private int _carrotKilled;
	private int _carrotSaved;

	public override void Awake()
	{
		base.Awake();
		_this = this;
	}

	public void OnDestroy()
	{
		if (_this == this)
		{
			_this = null;
		}
	}

	public override void Update()
	{
		base.Update();
		if (_hintTime > 0)
		{
			_hintTime -= Time.deltaTime;
			if (_hintTime <= 0)
			{
				HideHints();
			}
		}
		if (_tempUpgradeTime > 0)
		{
			_tempUpgradeTime -= Time.deltaTime;
			if (_tempUpgradeTime <= 0 && tempUpgradeMenu != null)
			{
				tempUpgradeMenu.gameObject.SetActive(false);
			}
		}
		// The pause dialog closed by its back key resumes play as its button does.
		if (_pausedByMenu && pauseMenu != null && !pauseMenu.gameObject.activeSelf)
		{
			Resume();
		}
		UpdatePowerups();
	}

	public override void ClickBackButton()
	{
		// Back in the level pauses it.
		if (BaseMenu.activePopupMenu == null && BaseMenu.activeMenu == this && !GameLogic.isPause)
		{
			Pause();
		}
	}

	public void SetProgress(float value)
	{
		value = Mathf.Clamp01(value);
		if (progressBar != null)
		{
			progressBar.fillAmount = value;
		}
		if (progressText != null)
		{
			progressText.text = Mathf.RoundToInt(value * 100) + "%";
		}
	}

	/// <summary>
	/// Marks the waves on the progress bar: waves holds the wave start times, then the level's
	/// whole time last.
	/// </summary>
	public void InitWaves(float[] waves)
	{
		if (waveMarkParent != null)
		{
			foreach (Transform child in waveMarkParent)
			{
				Destroy(child.gameObject);
			}
		}
		float total = waves.Length > 0 ? waves[waves.Length - 1] : 0;
		List<string> marks = new List<string>();
		for (int i = 0; i < waves.Length - 1; i++)
		{
			float k = total <= 0 ? 0 : waves[i] / total;
			marks.Add(Mathf.RoundToInt(k * 100) + "%");
			if (waveMarkPrefab != null && waveMarkParent != null)
			{
				GameObject mark = Instantiate(waveMarkPrefab);
				mark.transform.SetParent(waveMarkParent, false);
				mark.transform.localPosition = new Vector3(k * progressWidth, 0, 0);
				mark.SetActive(true);
			}
		}
		if (wavesText != null)
		{
			wavesText.text = marks.Count > 0 ? "waves at " + string.Join(" ", marks.ToArray()) : string.Empty;
		}
	}

	/// <summary>
	/// Called once as each level starts: shows the boss's icon and resets the level's panels
	/// (hints, dialogs, carrot counter).
	/// </summary>
	public void SetBoss(BOSS_TYPE type)
	{
		for (int i = 0; i < bossIcons.Length; i++)
		{
			if (bossIcons[i] != null)
			{
				bossIcons[i].SetActive(i == (int)type);
			}
		}
		if (bossText != null)
		{
			bossText.text = type == BOSS_TYPE.NONE ? string.Empty : "boss " + type;
		}
		HideHints();
		foreach (BaseMenu menu in new BaseMenu[] { additionalLifeMenu, tempUpgradeMenu, gotAchievementMenu, pauseMenu, winLoseMenu })
		{
			if (menu != null)
			{
				menu.SetActive(false);
			}
		}
		_tempUpgradeTime = 0;
		_carrotKilled = 0;
		_carrotSaved = 0;
		if (carrotPanel != null)
		{
			carrotPanel.SetActive(GameLogic.carrotKillCount > 0);
		}
		ShowCarrots();
		SetProgress(0);
	}

	public void SetHint(int index)
	{
		HideHints();
		if (index >= 0 && index < hints.Length && hints[index] != null)
		{
			hints[index].SetActive(true);
			_hintTime = HINT_TIME;
			Debug.Log("Hint " + index);
		}
	}

	/// <summary>
	/// Points at a powerup button the first time its lesson level is played: 0 annihilation,
	/// 1 untouchable, 2 first aid.
	/// </summary>
	public void SetPowerupHint(int index)
	{
		HideHints();
		if (index >= 0 && index < powerupHints.Length && powerupHints[index] != null)
		{
			powerupHints[index].SetActive(true);
			_hintTime = HINT_TIME;
			Debug.Log("Powerup hint " + index);
		}
	}

	/// <summary>
	/// A carrot was killed (kill) or saved.
	/// </summary>
	public void SetCarrotKillCount(bool kill)
	{
		if (kill)
		{
			_carrotKilled++;
		}
		else
		{
			_carrotSaved++;
		}
		ShowCarrots();
	}

	public void ShowAdditionalLife()
	{
		if (additionalLifeMenu == null)
		{
			GameLogic.ForceLose();
			return;
		}
		if (additionalLifeText != null)
		{
			additionalLifeText.text = LocalizedTexts.GetValue(TEXT_ID.LIFE_LOST) + "\nfirst aid " + Upgrade.GetSpec(0) + " or " + CONST.PRICE_SPEC[0] + " coins";
		}
		additionalLifeMenu.Open();
		Debug.Log("Extra life offered");
	}

	/// <summary>
	/// The extra life taken: a first aid from the stock, else bought with coins; play goes on
	/// with the bags restored. False when neither can be had. Static, as the game menu itself is
	/// closed while the offer is open.
	/// </summary>
	public static bool TakeAdditionalLife()
	{
		if (Upgrade.SpendSpec(0) || Upgrade.SpendCoins(CONST.PRICE_SPEC[0]))
		{
			GameLogic.ContinueAfterGameOver();
			return true;
		}
		if (_this != null && _this.additionalLifeText != null)
		{
			_this.additionalLifeText.text = LocalizedTexts.GetValue(TEXT_ID.NOT_ENOUGH_CAPTION);
		}
		return false;
	}

	/// <summary>
	/// The extra life refused: the level is lost.
	/// </summary>
	public static void RefuseAdditionalLife()
	{
		GameLogic.ForceLose();
	}

	/// <summary>
	/// Shows that a plant (UPGRADE_ENTITY index) plays this level one upgrade above its level
	/// value.
	/// </summary>
	public void ShowTempUpgrade(int upgradeIndex, int value)
	{
		if (tempUpgradeMenu == null)
		{
			return;
		}
		if (tempUpgradeText != null)
		{
			tempUpgradeText.text = LocalizedTexts.GetValue(TEXT_ID.TEMP_CAPTION) + "\n" + (UPGRADE_ENTITY)upgradeIndex + " " + (value + 1) + " → " + (value + 2) + "\n" + LocalizedTexts.GetValue(TEXT_ID.TEMP_DESCRIPTION_SHOW);
		}
		tempUpgradeMenu.gameObject.SetActive(true);
		_tempUpgradeTime = HINT_TIME;
		Debug.Log("Temp upgrade " + (UPGRADE_ENTITY)upgradeIndex);
	}

	/// <summary>
	/// The achievements got in this level, before the result; CloseGotAchievement goes on to it.
	/// </summary>
	public void ShowGotAchievement()
	{
		List<string> names = new List<string>();
		foreach (int id in MelriRo_Progress.newAchievements)
		{
			names.Add(((ACHIEVEMENT)id).ToString());
		}
		if (gotAchievementMenu == null)
		{
			CloseGotAchievement();
			return;
		}
		if (gotAchievementText != null)
		{
			gotAchievementText.text = LocalizedTexts.GetValue(TEXT_ID.ACHIEV_POPUP_HEADER) + "\n" + string.Join("\n", names.ToArray());
		}
		gotAchievementMenu.Open();
		Debug.Log("Achievements: " + string.Join(", ", names.ToArray()));
	}

	public static void CloseGotAchievement()
	{
		MelriRo_Progress.newAchievements.Clear();
		if (_this == null)
		{
			return;
		}
		if (_this.gotAchievementMenu != null)
		{
			_this.gotAchievementMenu.SetActive(false);
		}
		_this.GameOver(!GameLogic.isLose);
	}

	/// <summary>
	/// The result to show once the level's end delay is over.
	/// </summary>
	public void PrepareGameOver(int points, int coins, bool newRecord)
	{
		_points = points;
		_coins = coins;
		_newRecord = newRecord;
	}

	public void GameOver(bool win)
	{
		HideHints();
		if (winLoseMenu != null)
		{
			winLoseMenu.Show(win, _points, _coins, _newRecord);
		}
	}

	public void Pause()
	{
		if (GameLogic.isPause || GameLogic.isEnd || GameLogic.isStartingLevel)
		{
			return;
		}
		GameLogic.Pause();
		if (pauseMenu != null)
		{
			pauseMenu.Open();
			_pausedByMenu = true;
		}
	}

	public void Resume()
	{
		_pausedByMenu = false;
		Open();
		GameLogic.UnPause();
	}

	/// <summary>
	/// Powerup 0: one bag back.
	/// </summary>
	public void UseFirstAid()
	{
		if (GameLogic.isPause || GameLogic.isEnd || !AnyBagHurt())
		{
			return;
		}
		if (Upgrade.SpendSpec(0))
		{
			GameLogic.AddPoints(Fertilizer.RestoreHealth() * CONST.FIRST_AID_POINTS, "FIRST AID");
		}
	}

	/// <summary>
	/// Powerup 1: the bags can't be hurt for untouchableTime seconds.
	/// </summary>
	public void UseUntouchable()
	{
		if (GameLogic.isPause || GameLogic.isEnd || Fertilizer.isUntouchable)
		{
			return;
		}
		if (Upgrade.SpendSpec(1))
		{
			Fertilizer.SetUntouchable(untouchableTime);
		}
	}

	/// <summary>
	/// Powerup 2: total annihilation.
	/// </summary>
	public void UseAnnihilation()
	{
		if (!GameLogic.CanAnnihilation())
		{
			return;
		}
		if (Upgrade.SpendSpec(2))
		{
			GameLogic.Annihilation();
		}
	}

	private static bool AnyBagHurt()
	{
		for (int i = 0; i < Fertilizer.PILE_COUNT * Fertilizer.BAGS_IN_PILE; i++)
		{
			if (Fertilizer.GetHealth(i) < Fertilizer.BAG_HEALTH)
			{
				return true;
			}
		}
		return false;
	}

	private void UpdatePowerups()
	{
		for (int i = 0; i < powerupCounts.Length; i++)
		{
			if (powerupCounts[i] != null)
			{
				string count = Upgrade.GetSpec(i).ToString();
				if (powerupCounts[i].text != count)
				{
					powerupCounts[i].text = count;
				}
			}
		}
		for (int i = 0; i < powerupButtons.Length; i++)
		{
			if (powerupButtons[i] != null)
			{
				powerupButtons[i].interactable = Upgrade.GetSpec(i) > 0;
			}
		}
	}

	private void HideHints()
	{
		_hintTime = 0;
		foreach (GameObject hint in hints)
		{
			if (hint != null)
			{
				hint.SetActive(false);
			}
		}
		foreach (GameObject hint in powerupHints)
		{
			if (hint != null)
			{
				hint.SetActive(false);
			}
		}
	}

	private void ShowCarrots()
	{
		if (carrotText != null)
		{
			carrotText.text = GameLogic.carrotKillCount > 0 ? "carrots saved " + _carrotSaved + ", lost " + _carrotKilled + " of " + GameLogic.carrotKillCount : string.Empty;
		}
	}
}
