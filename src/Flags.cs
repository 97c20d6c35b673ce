using UnityEngine;

/// <summary>
/// Flags on the map planted on the levels already passed: flag i stands on packed level
/// levelNumbers[i].
/// </summary>
public class Flags : MonoBehaviour
{
	public GameObject[] flags;
	public int[] levelNumbers;

	/// <summary>
	/// Shows the flags on levels up to and including the given packed level.
	/// </summary>
	public void ShowFlag(int levelLocationNumber)
	{
		for (int i = 0; i < flags.Length; i++)
		{
			flags[i].SetActive(levelNumbers[i] <= levelLocationNumber);
		}
	}
}
