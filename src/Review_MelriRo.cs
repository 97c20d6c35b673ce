/*
 * Decides when to ask the player for a store review and shows the prompt. A PlayerPrefs step,
 * default 1, marks where the scan of review_level_numbers resumes. MustShow moves the step to a
 * match, and Leave shows the alert and bumps the step once more. Choosing Rate opens the review
 * link and sets the step to 0; startIndex then becomes -1, so MustShow returns false from then on.
 */
using UnityEngine;

public static class Review_MelriRo
{
	private static string _KEY_REVIEW = "MelriRo_Reviw";

	private static int _step
	{
		get
		{
			return PlayerPrefs.GetInt(_KEY_REVIEW, 1);
		}
		set
		{
			PlayerPrefs.SetInt(_KEY_REVIEW, value);
			PlayerPrefs.Save();
		}
	}

	public static bool MustShow(int number)
	{
		if (string.IsNullOrEmpty(MelriRo_Platform.review_link))
		{
			return false;
		}
		int startIndex = _step - 1;
		if (startIndex >= 0 && startIndex < MelriRo_Platform.review_level_numbers.Length)
		{
			for (int i = startIndex; i < MelriRo_Platform.review_level_numbers.Length; i++)
			{
				// number is zero-based while the list is one-based. With step 1 and a list of 5
				// and 10, number 4 matches index 0 and sets the step to 1.
				if (number + 1 == MelriRo_Platform.review_level_numbers[i])
				{
					_step = i + 1;
					return true;
				}
			}
		}
		return false;
	}

	public static void Leave(int number = 0)
	{
		Debug.Log("Review_MelriRo " + number);
		if (MustShow(number))
		{
			Debug.LogWarning("Review_MelriRo SHOW");
			// The step now points past the matched entry: in the example above it becomes 2, so
			// the next scan starts at 10.
			_step++;
			// The RATE_US text holds the title and the message separated by a newline.
			string[] titleAndMessage = LocalizedTexts.GetValue(TEXT_ID.RATE_US).Split('\n');
			Debug.Log(AMAlerts.Show(titleAndMessage[0], titleAndMessage[1], new string[2]
			{
				LocalizedTexts.GetValue(TEXT_ID.LATER),
				LocalizedTexts.GetValue(TEXT_ID.RATE)
			}, ReviewCallback));
		}
	}

	public static void ReviewCallback(int index)
	{
		Debug.Log("Review_MelriRo ClickedButtonAtIndex " + index);
		// Index 1 is the Rate button, the second of the two buttons passed to the alert.
		if (index == 1)
		{
			Application.OpenURL(MelriRo_Platform.review_link);
			_step = 0;
		}
	}
}
