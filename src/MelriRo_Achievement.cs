/// <summary>
/// Holds one achievement's state and persists it in PlayerPrefs under keys built from
/// MelriRo_Progress.PREFIX_KEY, "ach_" and the id, with suffixes _p for progress, _r for the
/// reported flag, _o for param, _f and _t for the share flags. The one-argument constructor makes
/// an INSTANT achievement; the other takes a type and criticalParam and restores param only for
/// GAME. Both treat zero progress as already reported, so only a stored nonzero progress reads _r.
/// Save writes all five keys but not levelParam or criticalParam.
/// </summary>
public class MelriRo_Achievement
{
	public ACHIEVEMENT_TYPE type;

	public string id;

	public double progress;

	public bool wasReported;

	//INSTANT

	//CAMPAIGN/ULTIMATE
	//GAME
	public int param;
	public int levelParam;

	//ULTIMATE
	public int criticalParam;

	public bool facebook;
	public bool twitter;

	public MelriRo_Achievement(string id)//INSTANT
	{
		type = ACHIEVEMENT_TYPE.INSTANT;
		this.id = id;
		progress = UnityEngine.PlayerPrefs.GetFloat(GetKey() + "_p", 0.0f);
		wasReported = progress == 0.0 || UnityEngine.PlayerPrefs.GetInt(GetKey() + "_r", 0) != 0;
		facebook = UnityEngine.PlayerPrefs.GetInt(GetKey() + "_f", 0) > 0;
		twitter = UnityEngine.PlayerPrefs.GetInt(GetKey() + "_t", 0) > 0;
		param = 0;
		levelParam = 0;
		criticalParam = 0;
	}

	public MelriRo_Achievement(string id, ACHIEVEMENT_TYPE type, int criticalParam)//CAMPAIGN/ULTIMATE, GAME
	{
		this.type = type;
		this.id = id;
		progress = UnityEngine.PlayerPrefs.GetFloat(GetKey() + "_p", 0.0f);
		wasReported = progress == 0.0 || UnityEngine.PlayerPrefs.GetInt(GetKey() + "_r", 0) != 0;
		if(type == ACHIEVEMENT_TYPE.GAME)
		{
			param = UnityEngine.PlayerPrefs.GetInt(GetKey() + "_o", 0);
		}
		else
		{
			param = 0;
		}
		levelParam = 0;
		this.criticalParam = criticalParam;
		facebook = UnityEngine.PlayerPrefs.GetInt(GetKey() + "_f", 0) > 0;
		twitter = UnityEngine.PlayerPrefs.GetInt(GetKey() + "_t", 0) > 0;
	}

	private string GetKey()
	{
		return MelriRo_Progress.PREFIX_KEY + "ach_" + id;
	}

	public void Save()
	{
		UnityEngine.PlayerPrefs.SetFloat(GetKey() + "_p", (float)progress);
		UnityEngine.PlayerPrefs.SetInt(GetKey() + "_r", wasReported ? 1 : 0);
		UnityEngine.PlayerPrefs.SetInt(GetKey() + "_o", param);
		UnityEngine.PlayerPrefs.SetInt(GetKey() + "_f", facebook ? 1 : 0);
		UnityEngine.PlayerPrefs.SetInt(GetKey() + "_t", twitter ? 1 : 0);
	}
}
