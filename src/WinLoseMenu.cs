using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The level's result: won or lost, points, stars and coins. Continue goes back to the map (the
/// menu scene opened at mapMenuIndex), Restart plays the level again while a life is left.
/// winCount and loseCount are the wins and losses in a row.
/// </summary>
public class WinLoseMenu : BaseMenu
{
	public static int winCount;
	public static int loseCount;

	public Text caption;
	public Text pointsText;
	public Text coinsText;
	public Text starsText;
	public GameObject[] stars = new GameObject[0];
	public GameObject newRecord;
	public Button restartButton;

	/// <summary>
	/// Index of the level-select map among the menu scene's MenuController menus.
	/// </summary>
	public int mapMenuIndex = 1;

	private bool _win;

	public void Show(bool win, int points, int coins, bool isNewRecord)
	{
		_win = win;
		int starCount = win ? MelriRo_Progress.GetLevelStars(GameLogic.locationNumber, GameLogic.levelNumber) : 0;
		if (caption != null)
		{
			caption.text = win ? LocalizedTexts.GetValue(TEXT_ID.WIN_LOSE_HEADER) : LocalizedTexts.GetValue(TEXT_ID.LOSER_CAPTION) + "\n" + LocalizedTexts.GetValue(TEXT_ID.LOSER_TEXT);
		}
		if (pointsText != null)
		{
			pointsText.text = LocalizedTexts.GetValue(TEXT_ID.SCORE) + " " + points;
		}
		if (coinsText != null)
		{
			coinsText.text = LocalizedTexts.GetValue(TEXT_ID.REWARD) + " " + coins;
		}
		if (starsText != null)
		{
			starsText.text = "stars " + starCount;
		}
		for (int i = 0; i < stars.Length; i++)
		{
			if (stars[i] != null)
			{
				stars[i].SetActive(i < starCount);
			}
		}
		if (newRecord != null)
		{
			newRecord.SetActive(win && isNewRecord);
		}
		Open();
		Debug.Log("Result: " + (win ? "win" : "lose") + ", points " + points + ", coins " + coins + ", stars " + starCount);
	}

	/// <summary>
	/// Back to the map; the rate prompt comes after the configured levels.
	/// </summary>
	public void Continue()
	{
		SetActive(false);
		Review_MelriRo.Leave(GameLogic.levelLocationNumber);
		MenuController.startMenuIndex = mapMenuIndex;
		SceneManager.LoadSceneAsync(1);
	}

	/// <summary>
	/// Back goes on to the map as Continue does.
	/// </summary>
	public override void ClickBackButton()
	{
		Continue();
	}

	/// <summary>
	/// The same level again; with no life left the map opens instead (lives are refilled there).
	/// </summary>
	public void Restart()
	{
		if (GameLogic.locationNumber >= 0 && Upgrade.GetLifes() <= 0)
		{
			Continue();
			return;
		}
		SetActive(false);
		GameLogic.PreStartLevel(false);
		GameLogic.ShowBannerWaiting();
	}

	public bool win
	{
		get { return _win; }
	}
}
