// Stand-in for the Unity engine's PlayerPrefs (kept in a JSON file), WWW (no network here),
// AndroidJavaObject (Android only), and Canvas.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	/// <summary>Key/value settings kept in PlayerPrefs.json in Application.persistentDataPath, written by Save.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, JsonElement> s_values;
		static string s_path;

		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
		static Dictionary<string, JsonElement> Values {
			get {
				if (s_values == null || s_path != FilePath) {
					s_path = FilePath;
					s_values = File.Exists(s_path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(s_path)) : new Dictionary<string, JsonElement>();
				}
				return s_values;
			}
		}
		static void Set(string key, object value) => Values[key] = JsonSerializer.SerializeToElement(value);

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) => Values.Remove(key);
		public static void DeleteAll() => Values.Clear();
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
		/// <summary>Host and tests: forget what was read so the file is read again.</summary>
		public static void Reload() => s_values = null;
		/// <summary>Host: every key with its value, sorted.</summary>
		public static SortedDictionary<string, string> All() {
			var all = new SortedDictionary<string, string>();
			foreach (var pair in Values) all[pair.Key] = pair.Value.ToString();
			return all;
		}
	}

	public sealed class WWWForm {
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddField(string fieldName, string value) => fields[fieldName] = value;
		public void AddField(string fieldName, int value) => fields[fieldName] = value.ToString();
	}

	/// <summary>There is no network here: every request is done at once with an error.</summary>
	public class WWW : IDisposable {
		public string url { get; }
		public WWW(string url) { this.url = url; Debug.Log("[WWW] request " + url); }
		/// <summary>
		/// The form, or the post data and headers, given to these two constructors are ignored here
		/// and only the URL is logged; in Unity these constructors send them as a POST request.
		/// </summary>
		public WWW(string url, WWWForm form) : this(url) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url) { }
		public bool isDone => true;
		public string error => "no network";
		public string text => "";
		public byte[] bytes => new byte[0];
		public Texture2D texture => new Texture2D(8, 8) { name = url };
		public float progress => 1f;
		/// <summary>
		/// Dispose does nothing here; in Unity it aborts a download that is still running and frees
		/// the request.
		/// </summary>
		public void Dispose() { }
		public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "");
	}

	/// <summary>Java objects exist only on Android; off Android, as in Unity, they cannot be made or called.</summary>
	public class AndroidJavaObject : IDisposable {
		public AndroidJavaObject(string className, params object[] args) { throw new PlatformNotSupportedException("AndroidJavaObject is only supported on Android"); }
		public T Call<T>(string methodName, params object[] args) => throw new PlatformNotSupportedException("AndroidJavaObject is only supported on Android");
		public void Call(string methodName, params object[] args) => throw new PlatformNotSupportedException("AndroidJavaObject is only supported on Android");
		public T Get<T>(string fieldName) => throw new PlatformNotSupportedException("AndroidJavaObject is only supported on Android");
		public T CallStatic<T>(string methodName, params object[] args) => throw new PlatformNotSupportedException("AndroidJavaObject is only supported on Android");
		public void CallStatic(string methodName, params object[] args) => throw new PlatformNotSupportedException("AndroidJavaObject is only supported on Android");
		public T GetStatic<T>(string fieldName) => throw new PlatformNotSupportedException("AndroidJavaObject is only supported on Android");
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }
	}

	public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

	public sealed class Canvas : Behaviour {
		public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceOverlay;
		public float scaleFactor { get; set; } = 1f;
		public float referencePixelsPerUnit { get; set; } = 100f;
		public Camera worldCamera { get; set; }
		public int sortingOrder { get; set; }
		public bool isRootCanvas => transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null;
	}
}
