// Stand-in for the Unity engine's rendering, audio and asset classes (Renderer, Material, Mesh,
// Texture, Sprite, Camera, AudioSource, ParticleSystem, TextAsset, Resources): blank placeholders
// that keep the values the scripts set; nothing is drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Shader : Object {
		/// <summary>
		/// Any name gives a new shader here. Unity's Shader.Find returns null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object {
		readonly Dictionary<string, object> _props = new Dictionary<string, object>();
		public Shader shader { get; set; }
		public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }
		public Material(Material source) { shader = source.shader; name = source.name; _props = new Dictionary<string, object>(source._props); }
		internal override Object CloneAsset() => new Material(this);
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Vector2 mainTextureScale { get => _props.TryGetValue("_MainTex_ST", out object v) ? (Vector2)v : Vector2.one; set => _props["_MainTex_ST"] = value; }
		public Vector2 mainTextureOffset { get => _props.TryGetValue("_MainTex_Offset", out object v) ? (Vector2)v : Vector2.zero; set => _props["_MainTex_Offset"] = value; }
		public bool HasProperty(string prop) => _props.ContainsKey(prop);
		public void SetFloat(string prop, float value) => _props[prop] = value;
		public float GetFloat(string prop) => _props.TryGetValue(prop, out object v) ? (float)v : 0f;
		public void SetColor(string prop, Color value) => _props[prop] = value;
		public Color GetColor(string prop) => _props.TryGetValue(prop, out object v) ? (Color)v : Color.white;
		public void SetTexture(string prop, Texture value) => _props[prop] = value;
		public Texture GetTexture(string prop) => _props.TryGetValue(prop, out object v) ? (Texture)v : null;
	}

	public class Texture : Object {
		public virtual int width { get; set; } = 256;
		public virtual int height { get; set; } = 256;
		public FilterMode filterMode { get; set; }
		public TextureWrapMode wrapMode { get; set; }
	}
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public void Apply() { }
		/// <summary>
		/// Any non-empty array counts as success here, and width and height stay unchanged. Unity
		/// decodes PNG or JPG data and resizes the texture to the image.
		/// </summary>
		public bool LoadImage(byte[] data) => data != null && data.Length > 0;
	}
	public class RenderTexture : Texture { }

	public class Sprite : Object {
		public Texture2D texture { get; set; }
		public Rect rect { get; set; }
		public Vector2 pivot { get; set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture?.name ?? "" };
	}

	public class Mesh : Object {
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
		public Color[] colors { get; set; } = new Color[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Bounds bounds { get; private set; }
		public int vertexCount => vertices.Length;
		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; colors = new Color[0]; normals = new Vector3[0]; }
		public void MarkDynamic() { }
		/// <summary>
		/// Every normal is set to Vector3.back whatever the triangles are. Unity computes normals
		/// from the triangles.
		/// </summary>
		public void RecalculateNormals() { normals = Array.ConvertAll(vertices, v => Vector3.back); }
		public void RecalculateBounds() {
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Vector3 min = vertices[0], max = vertices[0];
			foreach (Vector3 v in vertices) {
				min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
				max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z));
			}
			bounds = new Bounds((min + max) * 0.5f, max - min);
		}
		internal override Object CloneAsset() {
			Mesh m = (Mesh)base.CloneAsset();
			m.vertices = (Vector3[])vertices.Clone(); m.uv = (Vector2[])uv.Clone(); m.triangles = (int[])triangles.Clone();
			m.colors = (Color[])colors.Clone(); m.normals = (Vector3[])normals.Clone();
			return m;
		}
	}

	public class MeshFilter : Component {
		[SerializeField] internal Mesh _sharedMesh;
		bool _own;
		public Mesh sharedMesh { get => _sharedMesh; set { _sharedMesh = value; _own = false; } }
		/// <summary>The filter's own copy of the shared mesh, made on first use.</summary>
		public Mesh mesh {
			get {
				if (!_own) { _sharedMesh = _sharedMesh != null ? (Mesh)_sharedMesh.CloneAsset() : new Mesh(); _own = true; }
				return _sharedMesh;
			}
			set { _sharedMesh = value; _own = true; }
		}
	}

	public class Renderer : Component {
		[SerializeField] internal Material _sharedMaterial;
		[SerializeField] internal bool _enabled = true;
		bool _own;
		public bool enabled { get => _enabled; set => _enabled = value; }
		public bool isVisible => _enabled && gameObject.activeInHierarchy;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public Material sharedMaterial { get => _sharedMaterial; set { _sharedMaterial = value; _own = false; } }
		/// <summary>The renderer's own copy of the shared material, made on first use, as in Unity.</summary>
		public Material material {
			get {
				if (!_own) { _sharedMaterial = _sharedMaterial != null ? new Material(_sharedMaterial) : new Material((Shader)null); _own = true; }
				return _sharedMaterial;
			}
			set { _sharedMaterial = value; _own = true; }
		}
		/// <summary>
		/// Only one material is returned here. Unity returns one per sub-mesh slot.
		/// </summary>
		public Material[] materials { get => new[] { material }; set => material = value.Length > 0 ? value[0] : null; }
		public Material[] sharedMaterials { get => new[] { _sharedMaterial }; set => sharedMaterial = value.Length > 0 ? value[0] : null; }
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer {
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}
	public class SkinnedMeshRenderer : Renderer {
		[SerializeField] internal Mesh _mesh;
		public Mesh sharedMesh { get => _mesh; set => _mesh = value; }
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	/// <summary>An orthographic or perspective camera looking down +z; converts screen pixels and world points.</summary>
	public class Camera : Behaviour {
		[SerializeField] internal bool _orthographic = true;
		[SerializeField] internal float _orthographicSize = 3.84f;
		[SerializeField] internal float _fieldOfView = 60f;
		[SerializeField] internal Color _backgroundColor = Color.black;

		/// <summary>
		/// With no camera tagged MainCamera, the first camera found is returned here. Unity returns
		/// null in that case.
		/// </summary>
		public static Camera main {
			get {
				Camera first = null;
				foreach (Camera c in FindObjectsOfType<Camera>()) {
					if (c.CompareTag("MainCamera")) return c;
					if (first == null) first = c;
				}
				return first;
			}
		}
		public static Camera current => main;
		public bool orthographic { get => _orthographic; set => _orthographic = value; }
		public float orthographicSize { get => _orthographicSize; set => _orthographicSize = value; }
		public float fieldOfView { get => _fieldOfView; set => _fieldOfView = value; }
		public Color backgroundColor { get => _backgroundColor; set => _backgroundColor = value; }
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.SolidColor;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float aspect => (float)Screen.width / Screen.height;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;

		float HalfHeightAt(float distance) => _orthographic ? _orthographicSize : distance * Mathf.Tan(_fieldOfView * 0.5f * Mathf.Deg2Rad);

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float h = HalfHeightAt(p.z);
			float x = (p.x / Screen.width * 2 - 1) * h * aspect;
			float y = (p.y / Screen.height * 2 - 1) * h;
			return transform.TransformPoint(new Vector3(x, y, p.z));
		}
		public Vector3 WorldToScreenPoint(Vector3 world) {
			Vector3 local = transform.InverseTransformPoint(world);
			float h = HalfHeightAt(local.z);
			return new Vector3((local.x / (h * aspect) + 1) / 2 * Screen.width, (local.y / h + 1) / 2 * Screen.height, local.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 p) => ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z));
		public Vector3 WorldToViewportPoint(Vector3 w) { Vector3 s = WorldToScreenPoint(w); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
	}

	public class AudioClip : Object {
		public float length { get; set; } = 1f;
		public static AudioClip Create(string name, float length) => new AudioClip { name = name, length = length };
	}

	/// <summary>Plays nothing; isPlaying holds for the clip's length (or while looping).</summary>
	public class AudioSource : Behaviour {
		[SerializeField] internal AudioClip _clip;
		float _endTime = -1;
		public AudioClip clip { get => _clip; set => _clip = value; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool mute { get; set; }
		public bool playOnAwake { get; set; }
		public float maxDistance { get; set; } = 500f;
		public AudioRolloffMode rolloffMode { get; set; }
		public bool isPlaying => _endTime >= 0 && (loop || Time.time < _endTime);
		public void Play() { _endTime = Time.time + (_clip != null ? _clip.length : 0); }
		public void Stop() { _endTime = -1; }
		/// <summary>
		/// Pause clears the play state just as Stop does, so a later Play starts the clip over.
		/// Unity keeps the position and resumes from it.
		/// </summary>
		public void Pause() { _endTime = -1; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }
	public class AudioListener : Behaviour {
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public int particleCount { get; private set; }
		public void Play() { isPlaying = true; }
		public void Play(bool withChildren) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Stop(bool withChildren) { isPlaying = false; }
		public void Clear() { particleCount = 0; }
		/// <summary>
		/// The count only grows, because emitted particles never expire here. In Unity the count
		/// falls as particles die.
		/// </summary>
		public void Emit(int count) { particleCount += count; }
	}

	public class TextAsset : Object {
		readonly string _text;
		public TextAsset() : this("") { }
		public TextAsset(string text) { _text = text ?? ""; }
		public string text => _text;
		public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(_text);
		public override string ToString() => _text;
	}

	public static class Resources {
		/// <summary>A blank placeholder of the asked type, named after the path.</summary>
		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
		public static Object Load(string path) => Load(path, typeof(Object));
		public static Object Load(string path, Type type) {
			// A placeholder is made for any path here. Unity returns null when nothing is found at
			// the path.
			Object o = type == typeof(Texture) || type == typeof(Texture2D) ? new Texture2D(256, 256) : type == typeof(Material) ? new Material((Shader)null) : (Object)Activator.CreateInstance(type, true);
			o.name = path;
			return o;
		}
		public static void UnloadUnusedAssets() { }
	}

	public enum SystemLanguage {
		Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7, Danish = 8, Dutch = 9,
		English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15, Greek = 16, Hebrew = 17, Hungarian = 18,
		Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26,
		Polish = 27, Portuguese = 28, Romanian = 29, Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34,
		Swedish = 35, Thai = 36, Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class PropertyAttribute : Attribute { }
	public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
	public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
	public sealed class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
	public sealed class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
	public sealed class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } public TextAreaAttribute(int min, int max) { } }
	public sealed class MultilineAttribute : PropertyAttribute { public MultilineAttribute() { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0, m_Type1;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}
	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class DisallowMultipleComponent : Attribute { }
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
}
