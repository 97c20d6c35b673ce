using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The briefing before a map level: its location and number, best score and stars. Start loads
/// the level scene for it, as MainMenu.Play does for the intro; with no lives left it offers the
/// refill instead.
/// </summary>
public class BriefingMenu : BaseMenu
{
	public Text caption;
	public Text points;
	public GameObject[] stars;
	public BaseMenu loadingMenu;
	public LevelSelectMenu levelSelectMenu;

	private int _number;

	/// <summary>
	/// Shows the packed level number (location * 30 + level).
	/// </summary>
	public void Setup(int number)
	{
		_number = number;
		int locationNumber = number / CONST.LEVELS_IN_LOCATION;
		int levelNumber = number % CONST.LEVELS_IN_LOCATION;
		caption.text = LocalizedTexts.GetValue((TEXT_ID)((int)TEXT_ID.LOCATION_NAME_1 + locationNumber)) + " " + (levelNumber + 1);
		int levelPoints = MelriRo_Progress.GetLevelPoints(locationNumber, levelNumber);
		points.text = LocalizedTexts.GetValue(TEXT_ID.SCORE) + ": " + Mathf.Max(levelPoints, 0);
		int starCount = levelPoints > 0 ? MelriRo_Progress.GetLevelStars(locationNumber, levelNumber) : 0;
		for (int i = 0; i < stars.Length; i++)
		{
			stars[i].SetActive(i < starCount);
		}
	}

	public void StartLevel()
	{
		if (Upgrade.GetLifes() <= 0)
		{
			levelSelectMenu.ShowLifes();
			return;
		}
		Debug.Log("StartLevel " + _number);
		GameLogic.SetLevelLocationNumber(_number % CONST.LEVELS_IN_LOCATION, _number / CONST.LEVELS_IN_LOCATION);
		loadingMenu.Open();
		Application.LoadLevelAsync("02_back_3");
	}
}
