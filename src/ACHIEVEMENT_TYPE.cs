/// <summary>
/// INSTANT is unlocked by one event. LEVEL counts events within one level, GAME counts them over
/// all won levels; both complete at the record's criticalParam.
/// </summary>
public enum ACHIEVEMENT_TYPE {
	INSTANT = 0,
	LEVEL = 1,
	GAME = 2,
}
