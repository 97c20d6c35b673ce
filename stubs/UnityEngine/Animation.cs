// Stand-in for the Unity engine's legacy Animation: named clips with a length, played, crossfaded
// and stopped; each state's time advances by its speed every frame. Nothing is sampled.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	public class AnimationClip : Object {
		public float length { get; set; } = 1f;
		public float frameRate { get; set; } = 30f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; } = true;
		public static AnimationClip Create(string name, float length, WrapMode wrapMode = WrapMode.Default) => new AnimationClip { name = name, length = length, wrapMode = wrapMode };
	}

	public struct AnimatorClipInfo {
		public AnimationClip clip;
		public float weight;
	}

	/// <summary>Mecanim animator reduced to one clip (set by the host) whose time advances by Update(dt) times speed.</summary>
	public class Animator : Behaviour {
		public AnimationClip clip;
		public float speed { get; set; } = 1f;
		public float time { get; private set; }
		public void Update(float deltaTime) { time += deltaTime * speed; }
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) => clip == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = clip, weight = 1f } };
	}

	public class AnimationState {
		/// <summary>A state that exists is true, as Unity's TrackedReference is.</summary>
		public static implicit operator bool(AnimationState s) => !ReferenceEquals(s, null);
		public AnimationClip clip { get; internal set; }
		public string name { get; internal set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float weight { get; set; }
		public bool enabled { get; set; }
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationBlendMode blendMode { get; set; }
		public float length => clip.length;
		public float normalizedTime { get => length > 0 ? time / length : 0; set => time = value * length; }
		public float normalizedSpeed { get => length > 0 ? speed / length : 0; set => speed = value * length; }
	}

	public class Animation : Behaviour, IEnumerable {
		[SerializeField] internal List<AnimationClip> _clips = new List<AnimationClip>();
		[SerializeField] internal AnimationClip _clip;
		[SerializeField] internal WrapMode _wrapMode;
		List<AnimationState> _states;
		bool _autoPlayed;
		internal static readonly List<Animation> s_all = new List<Animation>();

		internal override void Attach(GameObject go) { base.Attach(go); s_all.Add(this); }

		public AnimationClip clip { get => _clip; set => _clip = value; }
		public WrapMode wrapMode { get => _wrapMode; set { _wrapMode = value; foreach (AnimationState s in States) s.wrapMode = value; } }
		public bool playAutomatically { get; set; } = true;
		public bool animatePhysics { get; set; }

		List<AnimationState> States {
			get {
				if (_states == null) {
					_states = new List<AnimationState>();
					foreach (AnimationClip c in _clips) _states.Add(NewState(c, c.name));
				}
				return _states;
			}
		}
		AnimationState NewState(AnimationClip c, string stateName) => new AnimationState { clip = c, name = stateName, wrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : _wrapMode };

		public void AddClip(AnimationClip c, string newName) {
			_clips.Add(c);
			States.RemoveAll(s => s.name == newName);
			States.Add(NewState(c, newName));
		}
		public void RemoveClip(string clipName) { States.RemoveAll(s => s.name == clipName); _clips.RemoveAll(c => c.name == clipName); }
		public AnimationClip GetClip(string clipName) => this[clipName]?.clip;
		public int GetClipCount() => States.Count;
		public AnimationState this[string stateName] => States.Find(s => s.name == stateName);
		public IEnumerator GetEnumerator() => States.ToArray().GetEnumerator();

		public bool isPlaying => States.Exists(s => s.enabled);
		public bool IsPlaying(string stateName) { AnimationState s = this[stateName]; return s != null && s.enabled; }

		public bool Play() => _clip != null && Play(_clip.name);
		public bool Play(PlayMode mode) => Play();
		public bool Play(string stateName) => Play(stateName, PlayMode.StopSameLayer);
		public bool Play(string stateName, PlayMode mode) {
			AnimationState state = this[stateName];
			if (state == null) { Debug.LogWarning("The animation state " + stateName + " could not be played because it couldn't be found!"); return false; }
			// The states it stops rewind, as Stop does; the played one keeps its time (set before Play, it starts there).
			foreach (AnimationState s in States) if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer)) { s.enabled = false; s.weight = 0; s.time = 0; }
			state.enabled = true;
			state.weight = 1;
			return true;
		}
		public void CrossFade(string stateName) => CrossFade(stateName, 0.3f);
		public void CrossFade(string stateName, float fadeLength) => CrossFade(stateName, fadeLength, PlayMode.StopSameLayer);
		/// <summary>
		/// CrossFade ignores fadeLength and switches at once through Play, so the new state's
		/// weight jumps straight to 1. Unity instead fades weights over fadeLength seconds.
		/// </summary>
		public void CrossFade(string stateName, float fadeLength, PlayMode mode) => Play(stateName, mode);
		/// <summary>
		/// PlayQueued starts the state right away and returns the existing state. Unity waits for
		/// the others to finish and plays a queued copy of the state.
		/// </summary>
		public AnimationState PlayQueued(string stateName) { Play(stateName); return this[stateName]; }
		public void Stop() { foreach (AnimationState s in States) { s.enabled = false; s.time = 0; } }
		public void Stop(string stateName) { AnimationState s = this[stateName]; if (s != null) { s.enabled = false; s.time = 0; } }
		public void Rewind() { foreach (AnimationState s in States) s.time = 0; }
		public void Rewind(string stateName) { AnimationState s = this[stateName]; if (s != null) s.time = 0; }
		public void Sample() { }
		/// <summary>
		/// The weight is set at once and fadeLength is ignored. Unity fades toward targetWeight
		/// over fadeLength seconds.
		/// </summary>
		public void Blend(string stateName, float targetWeight = 1f, float fadeLength = 0.3f) { AnimationState s = this[stateName]; if (s != null) { s.enabled = true; s.weight = targetWeight; } }

		/// <summary>Once clips stop at their end, loops wrap, ClampForever holds the last frame.</summary>
		internal void Advance(float dt) {
			if (!enabled) return;
			if (!_autoPlayed) { _autoPlayed = true; if (playAutomatically && _clip != null && !isPlaying) Play(); }
			foreach (AnimationState s in States) {
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				if (s.length <= 0) continue;
				switch (s.wrapMode) {
					case WrapMode.Loop: s.time = Mathf.Repeat(s.time, s.length); break;
					case WrapMode.PingPong: break;
					case WrapMode.ClampForever: if (s.time > s.length) s.time = s.length; break;
					default:
						if (s.time >= s.length || s.time < 0) { s.enabled = false; s.time = 0; }
						break;
				}
			}
		}
	}
}
