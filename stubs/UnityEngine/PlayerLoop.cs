// Stand-in for the Unity engine's player loop, coroutines and scene loading: the host builds a
// scene between BeginScene and EndScene and calls RunFrame once a frame; requested scenes are
// picked up by the host after the frame (TakeSceneRequest).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public static class PlayerLoop {
		internal static bool s_loading;
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<(Object obj, float at)> s_destroyQueue = new List<(Object, float)>();
		static readonly List<Coroutine> s_endOfFrame = new List<Coroutine>();
		internal static string s_requestedScene;

		/// <summary>Exceptions thrown by the scripts' messages and coroutines, logged as Unity logs them.</summary>
		public static readonly List<Exception> errors = new List<Exception>();
		internal static void Report(Exception e) {
			errors.Add(e);
			Debug.LogException(e);
		}

		internal class Invocation {
			public string method;
			public float at;
			public float repeat;
		}

		/// <summary>Seconds a frame at normal speed (60 frames a second).</summary>
		public const float FrameTime = 1f / 60f;

		internal static void Track(MonoBehaviour mb) { if (!s_behaviours.Contains(mb)) s_behaviours.Add(mb); }
		internal static void Forget(Component c) { if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); s_behaviours.Remove(mb); } }
		internal static void QueueDestroy(Object obj, float t) => s_destroyQueue.Add((obj, Time.time + t));
		internal static void QueueEndOfFrame(Coroutine co) => s_endOfFrame.Add(co);

		/// <summary>Unloads the scene's objects (not those kept by DontDestroyOnLoad); objects made until EndScene wake together.</summary>
		public static void BeginScene(string name) {
			foreach (GameObject root in SceneRegistry.roots.ToArray()) if (!root._persistent) Object.DestroyImmediate(root);
			SceneManagement.SceneManager.s_active = new SceneManagement.Scene(name);
			s_loading = true;
		}

		/// <summary>Awake and OnEnable for every active object of the scene, as a scene load does.</summary>
		public static void EndScene() {
			s_loading = false;
			foreach (GameObject root in SceneRegistry.roots.ToArray()) if (root && root.activeInHierarchy) root.Activate();
		}

		/// <summary>A requested scene (name or build index as text), or null; clears the request.</summary>
		public static string TakeSceneRequest() {
			string s = s_requestedScene;
			s_requestedScene = null;
			return s;
		}

		/// <summary>One frame: Start, Update, invokes, coroutines, animations, LateUpdate, end of frame, destroys.</summary>
		public static void RunFrame() {
			Time.Advance(FrameTime);
			foreach (MonoBehaviour mb in Live()) if (!mb._started) { mb._started = true; Messages.Call(mb, "Start"); }
			foreach (MonoBehaviour mb in Live()) if (mb._started) Messages.Call(mb, "Update");
			foreach (MonoBehaviour mb in Live()) RunInvokes(mb);
			foreach (MonoBehaviour mb in s_behaviours.ToArray()) {
				if (!mb || !mb.gameObject.activeInHierarchy) continue;
				foreach (Coroutine co in mb._coroutines.ToArray()) if (!co.waitingEndOfFrame) co.Step(true);
			}
			Animation.s_all.RemoveAll(a => !a);
			foreach (Animation anim in Animation.s_all.ToArray()) if (anim.isActiveAndEnabled) anim.Advance(Time.deltaTime);
			foreach (MonoBehaviour mb in Live()) if (mb._started) Messages.Call(mb, "LateUpdate");
			Coroutine[] end = s_endOfFrame.ToArray();
			s_endOfFrame.Clear();
			foreach (Coroutine co in end) { co.waitingEndOfFrame = false; co.Step(false); }
			foreach (var item in s_destroyQueue.ToArray()) {
				if (item.at > Time.time + 1e-5f) continue;
				s_destroyQueue.Remove(item);
				Object.DestroyImmediate(item.obj);
			}
			Input.EndFrame();
		}

		static IEnumerable<MonoBehaviour> Live() {
			foreach (MonoBehaviour mb in s_behaviours.ToArray()) if (mb && mb.isActiveAndEnabled && mb._awoken) yield return mb;
		}

		static void RunInvokes(MonoBehaviour mb) {
			foreach (Invocation inv in mb._invokes.ToArray()) {
				if (inv.at > Time.time + 1e-5f) continue;
				if (inv.repeat > 0) inv.at += inv.repeat;
				else mb._invokes.Remove(inv);
				Messages.Call(mb, inv.method);
			}
		}

		/// <summary>OnApplicationPause(paused) to every behaviour, as the OS sends it.</summary>
		public static void Pause(bool paused) {
			foreach (MonoBehaviour mb in s_behaviours.ToArray()) if (mb) Messages.Call(mb, "OnApplicationPause", new object[] { paused });
		}

		/// <summary>OnApplicationQuit to every behaviour, then PlayerPrefs are written.</summary>
		public static void Quit() {
			foreach (MonoBehaviour mb in s_behaviours.ToArray()) if (mb) Messages.Call(mb, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		/// <summary>Destroys every object, the kept ones too, and starts time and input anew (between tests).</summary>
		public static void Reset() {
			s_loading = false;
			// What a behaviour's OnDestroy makes during the teardown (a singleton's Instance) goes too.
			while (SceneRegistry.roots.Exists(root => root))
				foreach (GameObject root in SceneRegistry.roots.ToArray()) Object.DestroyImmediate(root);
			SceneRegistry.roots.Clear();
			s_behaviours.Clear();
			Animation.s_all.Clear();
			s_destroyQueue.Clear();
			s_endOfFrame.Clear();
			s_requestedScene = null;
			errors.Clear();
			Time.Reset();
			Input.Reset();
			Application.s_quitRequested = false;
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public abstract class CustomYieldInstruction : IEnumerator {
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}

	public sealed class Coroutine : YieldInstruction {
		readonly MonoBehaviour _owner;
		readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		internal readonly IEnumerator root;
		internal string methodName;
		internal bool done, waitingEndOfFrame;
		object _waitFor;
		float _resumeAt;
		int _waitFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			_owner = owner;
			root = routine;
			_stack.Push(routine);
		}

		internal void Stop() {
			done = true;
			_owner._coroutines.Remove(this);
		}

		/// <summary>Runs until the next yield that is not yet satisfied.</summary>
		internal void Step(bool frame) {
			while (!done) {
				if (_waitFor != null && !Ready(frame)) return;
				_waitFor = null;
				frame = false;
				IEnumerator top = _stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				}
				catch (Exception e) {
					PlayerLoop.Report(e);
					Stop();
					return;
				}
				if (!more) {
					_stack.Pop();
					if (_stack.Count == 0) { Stop(); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { _stack.Push(nested); continue; }
				if (y is WaitForSeconds w) _resumeAt = Time.time + w.seconds;
				if (y is WaitForEndOfFrame) { waitingEndOfFrame = true; PlayerLoop.QueueEndOfFrame(this); _waitFor = y; return; }
				_waitFor = y ?? this;
				_waitFrame = Time.frameCount;
				if (!Ready(false)) return;
			}
		}

		bool Ready(bool frame) {
			switch (_waitFor) {
				case Coroutine co when co != this: return co.done;
				case Coroutine _: return frame && Time.frameCount > _waitFrame;
				case WaitForSeconds _: return Time.time + 1e-5f >= _resumeAt;
				case WaitForEndOfFrame _: return !waitingEndOfFrame;
				case CustomYieldInstruction c: return !c.keepWaiting;
				case WWW www: return www.isDone;
				case AsyncOperation op: return op.isDone;
				default: return frame && Time.frameCount > _waitFrame;
			}
		}
	}

	public static class Time {
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		/// <summary>
		/// Here this counts from the last Time.Reset, not from the last scene load, because
		/// BeginScene leaves time alone. In Unity it restarts at each level load.
		/// </summary>
		public static float timeSinceLevelLoad => time;
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;

		internal static void Advance(float dt) {
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			unscaledTime += dt;
			// Here this advances by the frame time handed to Advance, unlike Unity, where it is
			// wall-clock time since startup.
			realtimeSinceStartup += dt;
			frameCount++;
		}
		internal static void Reset() { deltaTime = unscaledDeltaTime = time = unscaledTime = 0; timeScale = 1; frameCount = 0; }
	}

	public enum DeviceOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, FaceUp = 5, FaceDown = 6 }
	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32 }

	/// <summary>Input state that the host sets: the mouse in screen pixels, buttons, keys, device orientation.</summary>
	public static class Input {
		static readonly bool[] s_held = new bool[3], s_down = new bool[3], s_up = new bool[3];
		static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>(), s_keysHeld = new HashSet<KeyCode>(), s_keysUp = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; set; }
		public static DeviceOrientation deviceOrientation { get; set; } = DeviceOrientation.LandscapeLeft;
		public static bool multiTouchEnabled { get; set; }
		public static bool anyKeyDown => s_keysDown.Count > 0 || s_down[0] || s_down[1] || s_down[2];
		/// <summary>
		/// Here this is always zero, unlike Unity on a touch device, which reports the current
		/// touches.
		/// </summary>
		public static int touchCount => 0;

		public static bool GetMouseButton(int button) => s_held[button];
		public static bool GetMouseButtonDown(int button) => s_down[button];
		public static bool GetMouseButtonUp(int button) => s_up[button];
		public static bool GetKeyDown(KeyCode key) => s_keysDown.Contains(key);
		public static bool GetKey(KeyCode key) => s_keysHeld.Contains(key);
		public static bool GetKeyUp(KeyCode key) => s_keysUp.Contains(key);

		/// <summary>Host: press or release a mouse button for the next frame.</summary>
		public static void SetMouseButton(int button, bool held) {
			if (held && !s_held[button]) s_down[button] = true;
			if (!held && s_held[button]) s_up[button] = true;
			s_held[button] = held;
		}
		/// <summary>Host: a key pressed in the next frame (and released after it).</summary>
		public static void PressKey(KeyCode key) { s_keysDown.Add(key); s_keysHeld.Add(key); }

		internal static void EndFrame() {
			for (int i = 0; i < 3; i++) s_down[i] = s_up[i] = false;
			s_keysUp.Clear();
			s_keysUp.UnionWith(s_keysDown);
			s_keysHeld.Clear();
			s_keysDown.Clear();
		}
		internal static void Reset() {
			for (int i = 0; i < 3; i++) s_held[i] = s_down[i] = s_up[i] = false;
			s_keysDown.Clear(); s_keysHeld.Clear(); s_keysUp.Clear();
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen {
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
		public static float dpi { get; set; } = 160;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout { get; set; }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public static class Application {
		internal static bool s_quitRequested;
		/// <summary>
		/// These are fixed values whatever the machine, unlike Unity, which reports the platform
		/// and editor it actually runs on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static bool isEditor => false;
		public static bool isMobilePlatform => false;
		/// <summary>No network here.</summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.NotReachable;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static int targetFrameRate { get; set; } = 60;
		public static bool runInBackground { get; set; }
		/// <summary>
		/// This is a fixed string here, while Unity returns the version set in the player settings.
		/// </summary>
		public static string version => "1.0";
		/// <summary>
		/// The PERSISTENT_DATA_PATH environment variable is used, or else a save folder under the
		/// current directory; the folder is created if missing. Unity gives a per-platform folder
		/// instead.
		/// </summary>
		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = System.IO.Path.Combine(Environment.CurrentDirectory, "save");
				System.IO.Directory.CreateDirectory(path);
				return path;
			}
		}
		public static string streamingAssetsPath => System.IO.Path.Combine(Environment.CurrentDirectory, "StreamingAssets");
		public static string dataPath => Environment.CurrentDirectory;
		public static bool quitRequested => s_quitRequested;
		/// <summary>
		/// This only logs and sets quitRequested for the host to read, whereas Unity closes the
		/// player.
		/// </summary>
		public static void Quit() { Debug.Log("[Application] Quit"); s_quitRequested = true; }
		/// <summary>
		/// This only logs the link, while Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("[Application] OpenURL " + url);
		public static AsyncOperation LoadLevelAsync(int index) => SceneManagement.SceneManager.LoadSceneAsync(index);
		public static AsyncOperation LoadLevelAsync(string name) => SceneManagement.SceneManager.LoadSceneAsync(name);
		public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
		public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
		public static int loadedLevel => SceneManagement.SceneManager.GetActiveScene().buildIndex;
		public static string loadedLevelName => SceneManagement.SceneManager.GetActiveScene().name;
	}

	public class AsyncOperation : YieldInstruction {
		public bool isDone { get; internal set; }
		/// <summary>
		/// This reads 0.9 until isDone is set and 1 after it, while Unity's progress climbs from 0
		/// during the load.
		/// </summary>
		public float progress => isDone ? 1 : 0.9f;
		public bool allowSceneActivation { get; set; } = true;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
		public static void Log(object message, Object context) => Console.WriteLine(message);
		public static void LogFormat(string format, params object[] args) => Console.WriteLine(format, args);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
		public static void LogError(object message, Object context) => LogError(message);
		public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
		public static void LogException(Exception e) => Console.WriteLine("Exception: " + e);
		/// <summary>
		/// These draw nothing here, while Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c, float duration) { }
		public static bool isDebugBuild => true;
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name { get; }
		public Scene(string name) { this.name = name; }
		/// <summary>
		/// The index is parsed from the scene's name, so a scene loaded by name gives -1 here.
		/// Unity looks the scene up in the build settings.
		/// </summary>
		public int buildIndex => int.TryParse(name, out int i) ? i : -1;
		public bool IsValid() => name != null;
	}

	public enum LoadSceneMode { Single = 0, Additive = 1 }

	/// <summary>Records the requested scene; the host loads it after the frame.</summary>
	public static class SceneManager {
		internal static Scene s_active = new Scene("");
		public static Scene GetActiveScene() => s_active;
		public static AsyncOperation LoadSceneAsync(int index) => LoadSceneAsync(index.ToString());
		public static AsyncOperation LoadSceneAsync(string name) {
			Debug.Log("[SceneManager] load scene " + name + " requested");
			PlayerLoop.s_requestedScene = name;
			return new AsyncOperation();
		}
		/// <summary>
		/// The mode is dropped, so an additive request is recorded just like a single load. Unity
		/// keeps the current scenes loaded for LoadSceneMode.Additive.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode) => LoadSceneAsync(name);
		public static void LoadScene(int index) => LoadSceneAsync(index);
		public static void LoadScene(string name) => LoadSceneAsync(name);
	}
}
