using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The achievements screen: a row per achievement (in ACHIEVEMENT order) with its icon and
/// progress, and for an unlocked one a post button per network it was not posted to yet.
/// </summary>
public class AchievementsMenu : BaseMenu
{
	[Serializable]
	public class Row
	{
		public RawImage icon;
		public Text progress;
		public GameObject facebookButton;
		public GameObject twitterButton;
	}

	public Row[] rows;
	public WaitMenu waitMenu;

	public void OnEnable()
	{
		for (int i = 0; i < rows.Length; i++)
		{
			ACHIEVEMENT achievement = (ACHIEVEMENT)i;
			float progress = MelriRo_Progress.GetAchievementProgress(i);
			rows[i].icon.texture = Resources.Load<Texture2D>(MelriRo_Progress.GetAchievementFileName(achievement));
			rows[i].progress.text = progress.ToString("0") + "%";
			rows[i].facebookButton.SetActive(progress >= 100f && !MelriRo_Progress.WasPostedFacebook(achievement));
			rows[i].twitterButton.SetActive(progress >= 100f && !MelriRo_Progress.WasPostedTwitter(achievement));
		}
	}

	public void PostFacebook(int index)
	{
		Post(index, RequestsServer.Instance.FaceBookWallPost, MelriRo_Progress.PostFacebook);
	}

	public void PostTwitter(int index)
	{
		Post(index, RequestsServer.Instance.TwitterWallPost, MelriRo_Progress.PostTwitter);
	}

	/// <summary>
	/// Posts the achievement with its icon file; only a post that succeeds marks it posted.
	/// </summary>
	private void Post(int index, Func<string, string, string, Action<bool>, bool> wallPost, Action<ACHIEVEMENT> posted)
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			waitMenu.Show(
				LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL),
				LocalizedTexts.GetValue(TEXT_ID.FB_NO_INTERNET_MASSAGE),
				false, true, false, null, delegate(bool result) {});

			return;
		}

		ACHIEVEMENT achievement = (ACHIEVEMENT)index;
		wallPost(LocalizedTexts.GetValue(TEXT_ID.ACHIEV_POPUP_TEXT), MelriRo_Progress.GetAchievementFileName(achievement), MelriRo_Platform.review_link, delegate(bool result)
		{
			if (result)
			{
				posted(achievement);

				if (this != null)
					OnEnable();
			}
		});
	}
}
