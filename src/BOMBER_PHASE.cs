/// <summary>
/// MOVE to DEATH_LOOP double as clip indices of the carrot bomber (CarrotBomber casts them to
/// int), so they keep the numbers 0 to 3. ESCAPE replays the MOVE clip. Phases before
/// DEATH_START are the living ones.
/// </summary>
public enum BOMBER_PHASE {
	NO = -1,
	MOVE = 0,
	DESCENT = 1,
	DEATH_START = 2,
	DEATH_LOOP = 3,
	ESCAPE = 4,
}
