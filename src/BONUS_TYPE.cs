/// <summary>
/// BonusChanses keeps one weight per value, indexed by the value, so the numbering has no gaps.
/// </summary>
public enum BONUS_TYPE {
	RELOAD = 0,
	HEALTH = 1,
	FROZE = 2,
	SLOW = 3,
	COIN_SILVER = 4,
	COIN_GOLD = 5,
	POISON = 6,
	EARTHQUAKE = 7,
}
