using UnityEngine;

/// <summary>
/// Play statistics kept on the device: every call hands its event on to DataManager, which keeps
/// the counts as JSON at the path LogoLoader sets. Level records use 1-based numbers, so that
/// DataManager.GetMaxLevel's 0 still means "no record".
/// </summary>
public static class ApplicationStatistics
{
	private static bool _sessionStarted = false;

	/// <summary>
	/// The first level of a run starts the session, so the per-session counts begin at zero.
	/// </summary>
	public static void StartLevel()
	{
		if (!_sessionStarted)
		{
			_sessionStarted = true;
			DataManager.Instance.ClearAllCountPerSession();
		}
		DataManager.Instance.CountedEvent("Level_Start");
	}

	/// <summary>
	/// number is the 0-based level number across locations (location * 30 + level).
	/// </summary>
	public static void WinLoseLevel(bool win, int number, bool gameCompleted, int lostBags, int levelStars, int locationStars, int totalStars)
	{
		DataManager.Instance.WinLoseLevel(win, number + 1);
		Debug.Log("ApplicationStatistics: level " + (number + 1) + (win ? " win" : " lose") + " (wins " + DataManager.Instance.GetWinLoseCount(true, number + 1) + ", losses " + DataManager.Instance.GetWinLoseCount(false, number + 1) + ") game completed " + gameCompleted + ", bags lost " + lostBags + ", stars " + levelStars + "/" + locationStars + "/" + totalStars);
	}

	/// <summary>
	/// The intro level began; from says where from ("MainMenu" or "Restart").
	/// </summary>
	public static void ZeroStart(string from)
	{
		DataManager.Instance.ZeroStart();
		DataManager.Instance.CountedEvent("LevelZero_Start_" + from);
	}

	public static void ZeroEnd(int killCount, bool tomatoShot, bool cornShot)
	{
		DataManager.Instance.CountedEvent("LevelZero_End");
		if (tomatoShot)
		{
			DataManager.Instance.CountedEvent("LevelZero_TomatoShot");
		}
		if (cornShot)
		{
			DataManager.Instance.CountedEvent("LevelZero_CornShot");
		}
		Debug.Log("ApplicationStatistics: intro level end, enemies killed " + killCount + ", tomato shot " + tomatoShot + ", corn shot " + cornShot);
	}
}
