using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hot deals: store products sold at a discount for a day. A first win or a loss without lives
/// queues the next deal (Add); the map starts it once its animation is over (StartNext) and
/// drops deals that ran out or can no longer be used (RemoveUnavailable). At most two run at a
/// time, one per button on the map. Kept in PlayerPrefs.
/// </summary>
public class Discount
{
	/// <summary>
	/// Also the order of the discount products: MelriRo_ITEM.PARTIAL + type.
	/// </summary>
	public enum TYPE
	{
		PARTIAL = 0,
		COMPLETE = 1,
		GROUP = 2,
		PACK = 3,
		BAG = 4,
		POT = 5,
		CHEST = 6,
	}

	public const int MAX_COUNT = 2;
	public const int HOURS = 24;

	private const string KEY_LIST = "melriro_discounts";
	private const string KEY_NEXT = "melriro_discount_next";
	private const string KEY_WIN_COUNT = "melriro_discount_wins";

	/// <summary>
	/// Deals offered after wins, in turn.
	/// </summary>
	private static readonly TYPE[] WIN_TYPES = { TYPE.PARTIAL, TYPE.GROUP, TYPE.COMPLETE, TYPE.PACK };

	/// <summary>
	/// Store prices per TYPE; BaseMenu puts the store's own prices here when they arrive.
	/// </summary>
	public static string[] prices = { "$0.99", "$1.99", "$0.99", "$1.99", "$0.99", "$1.99", "$2.99" };

	/// <summary>
	/// True when StartNext has just started a deal the player has not seen yet.
	/// </summary>
	public static bool isNew;

	public static event Action<Discount[]> onChange;

	public TYPE type;
	public DateTime endTime;

	public Discount(TYPE type, DateTime endTime)
	{
		this.type = type;
		this.endTime = endTime;
	}

	/// <summary>
	/// The deals running now, read from PlayerPrefs.
	/// </summary>
	public static Discount[] list
	{
		get
		{
			return Load();
		}
	}

	public MelriRo_ITEM item
	{
		get
		{
			return (MelriRo_ITEM)((int)MelriRo_ITEM.PARTIAL + (int)type);
		}
	}

	public string price
	{
		get
		{
			return prices[(int)type];
		}
	}

	public TimeSpan timeLeft
	{
		get
		{
			TimeSpan left = endTime - DateTime.UtcNow;
			return left < TimeSpan.Zero ? TimeSpan.Zero : left;
		}
	}

	public string caption
	{
		get
		{
			switch (type)
			{
				case TYPE.PARTIAL:
					return LocalizedTexts.GetValue(TEXT_ID.DISCOUNT_PARTIAL);
				case TYPE.COMPLETE:
					return LocalizedTexts.GetValue(TEXT_ID.DISCOUNT_COMPLETE);
				case TYPE.GROUP:
					return LocalizedTexts.GetValue(TEXT_ID.DISCOUNT_GROUP);
				case TYPE.PACK:
					return LocalizedTexts.GetValue(TEXT_ID.DISCOUNT_PACK);
			}
			return LocalizedTexts.GetValue(TEXT_ID.DISCOUNT_COINS);
		}
	}

	/// <summary>
	/// What the deal gives, one line each.
	/// </summary>
	public string[] includes
	{
		get
		{
			switch (type)
			{
				case TYPE.PARTIAL:
					return new string[] { LocalizedTexts.GetValue(TEXT_ID.HOT_DEALS_UPGRADE_2) };
				case TYPE.COMPLETE:
					return new string[] { LocalizedTexts.GetValue(TEXT_ID.HOT_DEALS_UPGRADE_3) };
				case TYPE.GROUP:
					return new string[] { LocalizedTexts.GetValue(TEXT_ID.HOT_DEALS_FIRSTAID) + " x3", LocalizedTexts.GetValue(TEXT_ID.HOT_DEALS_UNTOUCHABLE) + " x3" };
				case TYPE.PACK:
					return new string[] { LocalizedTexts.GetValue(TEXT_ID.HOT_DEALS_FIRSTAID) + " x3", LocalizedTexts.GetValue(TEXT_ID.HOT_DEALS_UNTOUCHABLE) + " x3", LocalizedTexts.GetValue(TEXT_ID.HOT_DEALS_AIRSTRIKE) + " x3" };
				case TYPE.BAG:
					return new string[] { LocalizedTexts.GetValue(TEXT_ID.HOT_DEALS_MONEY_1) + ": " + CONST.PRICE_COINS[1] };
				case TYPE.POT:
					return new string[] { LocalizedTexts.GetValue(TEXT_ID.HOT_DEALS_MONEY_2) + ": " + CONST.PRICE_COINS[2] };
			}
			return new string[] { LocalizedTexts.GetValue(TEXT_ID.HOT_DEALS_MONEY_3) + ": " + CONST.PRICE_COINS[3] };
		}
	}

	/// <summary>
	/// Gives what the deal holds: plant upgrades (the lowest plants first), powerups or coins.
	/// </summary>
	public void Apply()
	{
		switch (type)
		{
			case TYPE.PARTIAL:
				UpgradePlants(2);
				break;
			case TYPE.COMPLETE:
				UpgradePlants(3);
				break;
			case TYPE.GROUP:
				Upgrade.AddSpec(0, 3);
				Upgrade.AddSpec(1, 3);
				break;
			case TYPE.PACK:
				Upgrade.AddSpec(0, 3);
				Upgrade.AddSpec(1, 3);
				Upgrade.AddSpec(2, 3);
				break;
			case TYPE.BAG:
				Upgrade.AddCoins(CONST.PRICE_COINS[1]);
				break;
			case TYPE.POT:
				Upgrade.AddCoins(CONST.PRICE_COINS[2]);
				break;
			case TYPE.CHEST:
				Upgrade.AddCoins(CONST.PRICE_COINS[3]);
				break;
		}
	}

	private static void UpgradePlants(int count)
	{
		for (int n = 0; n < count; n++)
		{
			int best = -1;
			int bestValue = 2;
			for (int i = 0; i < 7; i++)
			{
				int value = Upgrade.GetValue((UPGRADE_ENTITY)i);
				if (value >= 0 && value < bestValue)
				{
					best = i;
					bestValue = value;
				}
			}
			if (best < 0)
			{
				return;
			}
			Upgrade.SetValue((UPGRADE_ENTITY)best, bestValue + 1);
		}
	}

	/// <summary>
	/// Plant deals need a plant to upgrade, powerup deals their lessons passed.
	/// </summary>
	public static bool IsAvailable(TYPE type)
	{
		switch (type)
		{
			case TYPE.PARTIAL:
			case TYPE.COMPLETE:
				for (int i = 0; i < 7; i++)
				{
					int value = Upgrade.GetValue((UPGRADE_ENTITY)i);
					if (value >= 0 && value < 2)
					{
						return true;
					}
				}
				return false;
			case TYPE.GROUP:
				return Upgrade.IsSpecOpen(0) && Upgrade.IsSpecOpen(2);
			case TYPE.PACK:
				return Upgrade.IsSpecOpen(6);
		}
		return true;
	}

	/// <summary>
	/// Queues the deal for the map to start: after a win the next upgrade or powerup deal in turn,
	/// after a loss without lives a coin deal, larger in later locations.
	/// </summary>
	public static void Add(bool win, int location)
	{
		int next = -1;
		if (win)
		{
			int wins = PlayerPrefs.GetInt(KEY_WIN_COUNT, 0);
			for (int i = 0; i < WIN_TYPES.Length; i++)
			{
				TYPE type = WIN_TYPES[(wins + i) % WIN_TYPES.Length];
				if (IsAvailable(type) && !Contains(type))
				{
					next = (int)type;
					PlayerPrefs.SetInt(KEY_WIN_COUNT, wins + i + 1);
					break;
				}
			}
		}
		else
		{
			TYPE type = (TYPE)((int)TYPE.BAG + Mathf.Clamp(location, 0, 2));
			if (!Contains(type))
			{
				next = (int)type;
			}
		}
		if (next >= 0)
		{
			PlayerPrefs.SetInt(KEY_NEXT, next);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Starts the queued deal when a button is free; isNew tells the map.
	/// </summary>
	public static void StartNext()
	{
		List<Discount> current = new List<Discount>(list);
		bool changed = current.RemoveAll(d => d.timeLeft <= TimeSpan.Zero) > 0;
		int next = PlayerPrefs.GetInt(KEY_NEXT, -1);
		if (next >= 0 && current.Count < MAX_COUNT)
		{
			PlayerPrefs.DeleteKey(KEY_NEXT);
			if (!Contains((TYPE)next))
			{
				current.Add(new Discount((TYPE)next, DateTime.UtcNow.AddHours(HOURS)));
				isNew = true;
				changed = true;
			}
		}
		if (changed)
		{
			SetList(current);
		}
	}

	/// <summary>
	/// Drops deals that ran out or can no longer be used.
	/// </summary>
	public static void RemoveUnavailable()
	{
		List<Discount> current = new List<Discount>(list);
		if (current.RemoveAll(d => d.timeLeft <= TimeSpan.Zero || !IsAvailable(d.type)) > 0)
		{
			SetList(current);
		}
	}

	/// <summary>
	/// Ends a deal, once bought.
	/// </summary>
	public static void Remove(TYPE type)
	{
		List<Discount> current = new List<Discount>(list);
		if (current.RemoveAll(d => d.type == type) > 0)
		{
			SetList(current);
		}
	}

	private static bool Contains(TYPE type)
	{
		foreach (Discount d in list)
		{
			if (d.type == type)
			{
				return true;
			}
		}
		return false;
	}

	private static void SetList(List<Discount> current)
	{
		string[] parts = new string[current.Count];
		for (int i = 0; i < current.Count; i++)
		{
			parts[i] = (int)current[i].type + ":" + current[i].endTime.Ticks;
		}
		PlayerPrefs.SetString(KEY_LIST, string.Join(";", parts));
		PlayerPrefs.Save();
		if (onChange != null)
		{
			onChange(current.ToArray());
		}
	}

	/// <summary>
	/// Reads "type:ticks;type:ticks" from PlayerPrefs.
	/// </summary>
	private static Discount[] Load()
	{
		List<Discount> result = new List<Discount>();
		string value = PlayerPrefs.GetString(KEY_LIST, string.Empty);
		foreach (string part in value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] fields = part.Split(':');
			int type;
			long ticks;
			if (fields.Length == 2 && int.TryParse(fields[0], out type) && long.TryParse(fields[1], out ticks) && type >= 0 && type <= (int)TYPE.CHEST)
			{
				result.Add(new Discount((TYPE)type, new DateTime(ticks, DateTimeKind.Utc)));
			}
		}
		return result.ToArray();
	}
}
