// The host's placeholder art and scene-building helpers: blank textures, sprites, sounds and clips
// that are only a name (and a length), and short ways to make the objects a scene holds.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host {
	public static class Art {
		public static Texture2D Texture(string name) => new Texture2D(256, 256) { name = name };
		public static Sprite Sprite(string name) => UnityEngine.Sprite.Create(Texture(name), new Rect(0, 0, 256, 256), new Vector2(0.5f, 0.5f));
		public static Sprite[] Sprites(string name, int count) { var s = new Sprite[count]; for (int i = 0; i < count; i++) s[i] = Sprite(name + i); return s; }
		public static AudioClip Sound(string name, float length = 1f) => AudioClip.Create(name, length);
		public static AudioClip[] Sounds(string name, int count) { var s = new AudioClip[count]; for (int i = 0; i < count; i++) s[i] = Sound(name + i); return s; }
		public static Material Material(string name) => new Material(Shader.Find("Unlit/Transparent")) { name = name };
		public static Mesh Mesh(string name) => new Mesh { name = name };

		/// <summary>An Animation with the named clips, each a name and a length (seconds).</summary>
		public static Animation Anim(GameObject go, float length, params string[] clips) {
			Animation anim = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
			foreach (string clip in clips) anim.AddClip(AnimationClip.Create(clip, length), clip);
			return anim;
		}
	}

	public static class Make {
		/// <summary>A GameObject under parent (or a root), active or not (inactive for prefabs).</summary>
		public static GameObject Obj(string name, Transform parent = null, bool active = true) {
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			go.SetActive(active);
			return go;
		}
		public static T Obj<T>(string name, Transform parent = null, bool active = true) where T : Component => Obj(name, parent, active).AddComponent<T>();

		/// <summary>The main camera: orthographic, of that size, looking at the field from z = -10.</summary>
		public static Camera Camera(float orthographicSize) {
			Camera camera = Obj<Camera>("Main Camera");
			camera.tag = "MainCamera";
			camera.orthographic = true;
			camera.orthographicSize = orthographicSize;
			camera.transform.position = new Vector3(0, 0, -10);
			return camera;
		}

		/// <summary>A UI object with a RectTransform.</summary>
		public static GameObject UI(string name, Transform parent, bool active = true) {
			var go = new GameObject(name, typeof(RectTransform));
			if (parent != null) go.transform.SetParent(parent, false);
			go.SetActive(active);
			return go;
		}
		public static T UI<T>(string name, Transform parent, bool active = true) where T : Component => UI(name, parent, active).AddComponent<T>();
		public static Text Label(string name, Transform parent, string text = "") { Text t = UI<Text>(name, parent); t.text = text; return t; }
		/// <summary>A fixed label: its LocalizedUIText writes the text of textId when it wakes.</summary>
		public static Text Label(string name, Transform parent, TEXT_ID textId) { Text t = Label(name, parent); t.gameObject.AddComponent<LocalizedUIText>().textId = textId; return t; }

		/// <summary>A menu (popup or not) with the panel its pop-in scales.</summary>
		public static T Menu<T>(string name, Transform parent, bool popup, bool active = true) where T : BaseMenu {
			T menu = UI<T>(name, parent, active);
			menu.popup = popup;
			menu.popupScale = new[] { UI("Panel", menu.transform).transform };
			return menu;
		}

		/// <summary>A button wired to action, with a label when text is given.</summary>
		public static Button Button<T>(Transform parent, string name, string text, UnityAction action) where T : Button {
			T button = UI<T>(name, parent);
			button.targetGraphic = button.gameObject.AddComponent<Image>();
			if (text != null) Label("Label", button.transform, text);
			button.onClick.AddListener(action);
			return button;
		}
		/// <summary>A button wired to action, with a fixed label of textId.</summary>
		public static Button Button<T>(Transform parent, string name, TEXT_ID textId, UnityAction action) where T : Button {
			Button button = Button<T>(parent, name, null, action);
			Label("Label", button.transform, textId);
			return button;
		}
	}
}
