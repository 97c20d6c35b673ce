using System;
using UnityEngine;

/// <summary>
/// The player's persistent state, kept in PlayerPrefs: coins, medals, plant upgrade levels, the
/// powerup stock, the pistol, the opened locations, lives and double coins. A plant's value is -1
/// until the map reaches the level where the plant arrives, then 0 (not upgraded) to 2 (fully
/// upgraded). Lives refill one every LIFE_RESTORE_MINUTES; maxLifesTime is the moment they are full.
/// </summary>
public class Upgrade
{
	private const string KEY_COINS = "melriro_coins";
	private const string KEY_MEDALS = "melriro_medals";
	private const string KEY_VALUE = "melriro_upgrade_";
	private const string KEY_SPEC = "melriro_spec_";
	private const string KEY_ADD_DAMAGE = "melriro_add_damage";
	private const string KEY_LOCATION = "melriro_location_";
	private const string KEY_LIFES_TIME = "melriro_lifes_time";
	private const string KEY_DOUBLE = "melriro_double_coins";

	/// <summary>
	/// Minutes one life takes to come back.
	/// </summary>
	public const int LIFE_RESTORE_MINUTES = 20;

	/// <summary>
	/// Packed level on which each plant arrives, indexed by UPGRADE_ENTITY (SUNFLOWER to PEPPER);
	/// the shop shows them one-based as "available from".
	/// </summary>
	private static readonly int[] PLANT_LEVEL = { 0, 2, 38, 31, 35, 6, 61 };

	/// <summary>
	/// Packed level that opens each shop powerup (FIRS_AID to PACK, in slot order); the pack
	/// needs all three.
	/// </summary>
	private static readonly int[] SPEC_LEVEL = { 16, 16, 12, 12, 23, 23 };

	/// <summary>
	/// Called with the new balance whenever the coins change.
	/// </summary>
	public static event Action<int> onChangeCoins;

	/// <summary>
	/// The plant upgraded for the current level only (one level up); ALL when there is none.
	/// </summary>
	public static UPGRADE_ENTITY tempUpgrade = UPGRADE_ENTITY.ALL;

	// Coins ---------------------------------------------------------------------------------

	public static int GetCoins()
	{
		return PlayerPrefs.GetInt(KEY_COINS, 0);
	}

	/// <summary>
	/// Adds value coins (a negative value takes them back) and tells the listeners.
	/// </summary>
	public static void AddCoins(int value)
	{
		int coins = GetCoins() + value;
		PlayerPrefs.SetInt(KEY_COINS, coins);
		PlayerPrefs.Save();
		if (onChangeCoins != null)
		{
			onChangeCoins(coins);
		}
	}

	/// <summary>
	/// Takes the price when there are enough coins; false and nothing spent otherwise.
	/// </summary>
	public static bool SpendCoins(int price)
	{
		if (price > GetCoins())
		{
			return false;
		}
		AddCoins(-price);
		return true;
	}

	/// <summary>
	/// Level coins are doubled when the double coins product was bought.
	/// </summary>
	public static bool doubleCoins
	{
		get
		{
			return PlayerPrefs.GetInt(KEY_DOUBLE, 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt(KEY_DOUBLE, value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	// Medals --------------------------------------------------------------------------------

	public static int GetMedals()
	{
		return PlayerPrefs.GetInt(KEY_MEDALS, 0);
	}

	public static void AddMedals(int value)
	{
		PlayerPrefs.SetInt(KEY_MEDALS, GetMedals() + value);
		PlayerPrefs.Save();
	}

	public static bool SpendMedals(int value)
	{
		if (value > GetMedals())
		{
			return false;
		}
		AddMedals(-value);
		return true;
	}

	// Plants --------------------------------------------------------------------------------

	/// <summary>
	/// Upgrade level of a plant: -1 before the plant arrives on the map, else 0 to 2; the
	/// temporary upgrade adds one level for the current level. Other entities read their stored
	/// value.
	/// </summary>
	public static int GetValue(UPGRADE_ENTITY entity)
	{
		int index = (int)entity;
		int value = PlayerPrefs.GetInt(KEY_VALUE + index, 0);
		if (index < PLANT_LEVEL.Length && value <= 0 && !IsLevelReached(PLANT_LEVEL[index]))
		{
			return -1;
		}
		if (entity == tempUpgrade)
		{
			value = Mathf.Min(value + 1, 2);
		}
		return value;
	}

	public static void SetValue(UPGRADE_ENTITY entity, int value)
	{
		PlayerPrefs.SetInt(KEY_VALUE + (int)entity, value);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The pistol: every plant reloads quicker.
	/// </summary>
	public static void AddDamage()
	{
		PlayerPrefs.SetInt(KEY_ADD_DAMAGE, 1);
		PlayerPrefs.Save();
	}

	public static bool IsAddDamage()
	{
		return PlayerPrefs.GetInt(KEY_ADD_DAMAGE, 0) == 1;
	}

	// Powerups ------------------------------------------------------------------------------

	/// <summary>
	/// Powerups in stock: 0 first aid, 1 untouchable, 2 annihilation.
	/// </summary>
	public static int GetSpec(int index)
	{
		return PlayerPrefs.GetInt(KEY_SPEC + index, 0);
	}

	public static void AddSpec(int index, int count)
	{
		PlayerPrefs.SetInt(KEY_SPEC + index, GetSpec(index) + count);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Uses one powerup from the stock; false when there is none.
	/// </summary>
	public static bool SpendSpec(int index)
	{
		if (GetSpec(index) <= 0)
		{
			return false;
		}
		AddSpec(index, -1);
		return true;
	}

	// Shop counts ---------------------------------------------------------------------------

	/// <summary>
	/// Shop powerups (slots 0 to 6) that are open and cost no more than coins.
	/// </summary>
	public static int GetShopEnabledSpecCount(int coins)
	{
		int count = 0;
		for (int i = 0; i < 7; i++)
		{
			if (IsSpecOpen(i) && CONST.PRICE_SPEC[i] <= coins)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Plants-tab items that can be bought now and cost no more than coins: the next level of each
	/// arrived plant, the manure and the pistol.
	/// </summary>
	public static int GetShopEnabledPlantCount(int coins)
	{
		int count = 0;
		for (int i = 0; i < 7; i++)
		{
			int value = GetValue((UPGRADE_ENTITY)i);
			if (value >= 0 && value < 2 && CONST.PRICE_PLANT[value * 8 + i] <= coins)
			{
				count++;
			}
		}
		if (IsManureOpen() && CONST.PRICE_PLANT[7] <= coins)
		{
			count++;
		}
		if (!IsAddDamage() && CONST.PRICE_PLANT[15] <= coins)
		{
			count++;
		}
		return count;
	}

	/// <summary>
	/// Offers in the sales tab that can be bought now: the manure and the powerup pack.
	/// </summary>
	public static int GetSaleCount()
	{
		int count = 0;
		if (IsManureOpen())
		{
			count++;
		}
		if (IsSpecOpen(6))
		{
			count++;
		}
		return count;
	}

	/// <summary>
	/// The manure opens after level 3 and sells while some plant is below level 2.
	/// </summary>
	public static bool IsManureOpen()
	{
		if (MelriRo_Progress.GetLevelPoints(0, 2) <= 0)
		{
			return false;
		}
		for (int i = 0; i < 7; i++)
		{
			if (PlayerPrefs.GetInt(KEY_VALUE + i, 0) < 2)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A shop powerup is open once its lesson level is won or being played; the pack (6) needs all
	/// three lessons.
	/// </summary>
	public static bool IsSpecOpen(int slot)
	{
		if (slot >= SPEC_LEVEL.Length)
		{
			for (int i = 0; i < SPEC_LEVEL.Length; i++)
			{
				if (!IsSpecOpen(i))
				{
					return false;
				}
			}
			return true;
		}
		int level = SPEC_LEVEL[slot];
		return MelriRo_Progress.GetLevelPoints(level / CONST.LEVELS_IN_LOCATION, level % CONST.LEVELS_IN_LOCATION) > 0 || GameLogic.levelLocationNumber == level;
	}

	/// <summary>
	/// A packed level is reached when it is the first or the one before it has points.
	/// </summary>
	private static bool IsLevelReached(int levelLocationNumber)
	{
		if (levelLocationNumber <= 0)
		{
			return true;
		}
		int previous = levelLocationNumber - 1;
		return MelriRo_Progress.GetLevelPoints(previous / CONST.LEVELS_IN_LOCATION, previous % CONST.LEVELS_IN_LOCATION) > 0;
	}

	// Locations -----------------------------------------------------------------------------

	/// <summary>
	/// Location 0 is always open; the others once unlocked by stars or coins.
	/// </summary>
	public static bool WasLocationUnlocked(int locationNumber)
	{
		if (locationNumber <= 0)
		{
			return true;
		}
		return PlayerPrefs.GetInt(KEY_LOCATION + locationNumber, 0) == 1;
	}

	/// <summary>
	/// Unlocks the first location still locked and returns its number; 0 when all are open.
	/// </summary>
	public static int UnlockNextLocation(bool save)
	{
		for (int i = 1; i < CONST.LOCATION_COUNT; i++)
		{
			if (!WasLocationUnlocked(i))
			{
				PlayerPrefs.SetInt(KEY_LOCATION + i, 1);
				if (save)
				{
					PlayerPrefs.Save();
				}
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// A location where a level already has points was reached, so it counts as unlocked.
	/// </summary>
	public static void CheckUnlock()
	{
		for (int location = 1; location < CONST.LOCATION_COUNT; location++)
		{
			if (WasLocationUnlocked(location))
			{
				continue;
			}
			for (int level = 0; level < CONST.LEVELS_IN_LOCATION; level++)
			{
				if (MelriRo_Progress.GetLevelPoints(location, level) > 0)
				{
					PlayerPrefs.SetInt(KEY_LOCATION + location, 1);
					PlayerPrefs.Save();
					break;
				}
			}
		}
	}

	// Lives ---------------------------------------------------------------------------------

	/// <summary>
	/// The moment (UTC) all lives are back; in the past when they are full.
	/// </summary>
	public static DateTime maxLifesTime
	{
		get
		{
			string value = PlayerPrefs.GetString(KEY_LIFES_TIME, string.Empty);
			long ticks;
			if (string.IsNullOrEmpty(value) || !long.TryParse(value, out ticks))
			{
				return DateTime.UtcNow;
			}
			return new DateTime(ticks, DateTimeKind.Utc);
		}
		private set
		{
			PlayerPrefs.SetString(KEY_LIFES_TIME, value.Ticks.ToString());
		}
	}

	/// <summary>
	/// Lives now: the maximum less one for each restore period still to run.
	/// </summary>
	public static int GetLifes()
	{
		double minutes = (maxLifesTime - DateTime.UtcNow).TotalMinutes;
		if (minutes <= 0)
		{
			return CONST.MAX_LIFE_COUNT;
		}
		int missing = (int)Math.Ceiling(minutes / LIFE_RESTORE_MINUTES);
		return Mathf.Clamp(CONST.MAX_LIFE_COUNT - missing, 0, CONST.MAX_LIFE_COUNT);
	}

	/// <summary>
	/// Takes a life: full lives start the refill now, otherwise one more period is queued.
	/// </summary>
	public static void SpendLife()
	{
		DateTime now = DateTime.UtcNow;
		DateTime full = maxLifesTime;
		if (full < now)
		{
			full = now;
		}
		full = full.AddMinutes(LIFE_RESTORE_MINUTES);
		DateTime limit = now.AddMinutes(LIFE_RESTORE_MINUTES * CONST.MAX_LIFE_COUNT);
		maxLifesTime = full > limit ? limit : full;
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Gives back count lives (never above the maximum); save writes the prefs at once.
	/// </summary>
	public static void UnSpendLife(int count, bool save)
	{
		DateTime full = maxLifesTime.AddMinutes(-LIFE_RESTORE_MINUTES * count);
		maxLifesTime = full < DateTime.UtcNow ? DateTime.UtcNow : full;
		if (save)
		{
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Fills every life at once.
	/// </summary>
	public static void SetMaxLifes()
	{
		maxLifesTime = DateTime.UtcNow;
		PlayerPrefs.Save();
	}

	// Reset ---------------------------------------------------------------------------------

	/// <summary>
	/// Forgets the whole state kept here and shows the new balance.
	/// </summary>
	public static void Reset()
	{
		PlayerPrefs.DeleteKey(KEY_COINS);
		PlayerPrefs.DeleteKey(KEY_MEDALS);
		PlayerPrefs.DeleteKey(KEY_ADD_DAMAGE);
		PlayerPrefs.DeleteKey(KEY_LIFES_TIME);
		PlayerPrefs.DeleteKey(KEY_DOUBLE);
		for (int i = 0; i < (int)UPGRADE_ENTITY.ALL; i++)
		{
			PlayerPrefs.DeleteKey(KEY_VALUE + i);
		}
		for (int i = 0; i < 3; i++)
		{
			PlayerPrefs.DeleteKey(KEY_SPEC + i);
		}
		for (int i = 1; i < CONST.LOCATION_COUNT; i++)
		{
			PlayerPrefs.DeleteKey(KEY_LOCATION + i);
		}
		PlayerPrefs.Save();
		tempUpgrade = UPGRADE_ENTITY.ALL;
		if (onChangeCoins != null)
		{
			onChangeCoins(GetCoins());
		}
	}
}
