using UnityEngine;

/// <summary>
/// Attaching this script to the animation will offset the animation's start time, resulting in more varied-looking effects.
/// </summary>

public class AnimationRandom : MonoBehaviour
{
	/// How much to offset the animation by
	[Range(-0.5f, 0.5f)] public float phaseOffset = 0f;
	public float minSpeed = 0.5f;
	public float maxSpeed = 2.0f;
	[Range(-0.5f, 0f)] public float minPhaseOffset = -0.5f;
	[Range(0f, 0.5f)] public float maxPhaseOffset = 0.5f;
    public void Awake ()
	{
        // Animation component
        if (GetComponent<Animation>() != null)
        {
            // Note that we are iterating through states
            // but order doesn't matter since all states should be given a random offset
            foreach (AnimationState state in GetComponent<Animation>())
            {
				// Speed is drawn from [minSpeed, maxSpeed].
				state.speed = UnityEngine.Random.Range(minSpeed, maxSpeed);
				// Repeat wraps the phase into [0, 1). For example, 0 + (-0.2) becomes 0.8, so
				// playback starts at 80% of the clip.
				state.time =
					((Mathf.Repeat(phaseOffset + UnityEngine.Random.Range (minPhaseOffset, maxPhaseOffset), 1.0f)))
					* state.length;
            }
        }
        
		// Animator component
		Animator animator = GetComponent<Animator>();
		if (animator != null)
		{
			animator.speed = UnityEngine.Random.Range(minSpeed, maxSpeed);
			// A zero-length update first makes the current clip info available before the animator
			// is advanced. Layer 0 must be playing a clip, or the [0] index throws.
			animator.Update(0.0f);
			animator.Update(Mathf.Repeat(phaseOffset  +
				UnityEngine.Random.Range (minPhaseOffset, maxPhaseOffset), 1.0f) * animator.GetCurrentAnimatorClipInfo(0)[0].clip.length);
		}
    }
}
