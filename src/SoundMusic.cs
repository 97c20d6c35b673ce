using UnityEngine;

/// <summary>
/// The sound setting, kept in PlayerPrefs across runs; off mutes every sound through the
/// listener volume.
/// </summary>
public class SoundMusic
{
	private const string KEY_SOUND = "melriro_sound";

	static SoundMusic()
	{
		AudioListener.volume = isOnSound ? 1f : 0f;
	}

	public static bool isOnSound
	{
		get
		{
			return PlayerPrefs.GetInt(KEY_SOUND, 1) == 1;
		}
		set
		{
			PlayerPrefs.SetInt(KEY_SOUND, value ? 1 : 0);
			PlayerPrefs.Save();
			AudioListener.volume = value ? 1f : 0f;
		}
	}
}
