using UnityEngine;

/// <summary>
/// One component of type T for the whole game. Instance returns the one in the scene, or makes a
/// GameObject for it when there is none; it lives across scene loads. A second copy destroys
/// itself in Awake. Init runs once the instance is set, Cleanup when it is destroyed.
/// </summary>
public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T> {
	private static T _instance;

	public static T Instance {
		get {
			if (_instance == null) {
				T[] found = FindObjectsOfType<T>();
				if (found.Length > 0) {
					_instance = found[0];
				} else {
					// AddComponent runs Awake, which sets _instance and calls Init.
					GameObject go = new GameObject(typeof(T).Name);
					_instance = go.AddComponent<T>();
				}
			}
			return _instance;
		}
	}

	public virtual void Awake() {
		if (_instance == null) {
			_instance = (T)this;
		} else if (_instance != this) {
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		Init();
	}

	public virtual void Init() {
	}

	public virtual void Cleanup() {
	}

	public virtual void OnDestroy() {
		if (_instance == this) {
			Cleanup();
			_instance = null;
		}
	}
}
