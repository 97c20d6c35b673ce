using UnityEngine;

/// <summary>
/// Animation helpers that tolerate a missing Animation component or clip.
/// </summary>
public static class XUtility {
	/// <summary>
	/// The state of the named clip, or null when there is no animation or no such clip.
	/// </summary>
	public static AnimationState GetAnim(Animation anim, string name) {
		if (anim == null || string.IsNullOrEmpty(name)) {
			return null;
		}
		return anim[name];
	}

	public static bool ExsistAnim(Animation anim, string name) {
		return GetAnim(anim, name) != null;
	}
}
