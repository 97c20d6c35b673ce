// The host's scenes: each is built in code with the components and inspector fields that the
// scripts use, then woken as Unity wakes a loaded scene.
using System;
using UnityEngine;

namespace Host {
	public static class Scenes {
		/// <summary>Builds the named scene ("0" splash, "1" menus, "02_back_3" level, the films "04_intro" and "05_final" that then load the menus) and wakes it; false for an unknown name.</summary>
		public static bool Load(string name) {
			switch (name) {
				case "0":
					Begin(name);
					SplashScene.Build();
					break;
				case "1":
					Begin(name);
					MenuScene.Build();
					break;
				case "02_back_3":
					Begin(name);
					LevelScene.Build();
					break;
				case "04_intro":
				case "05_final":
					Begin(name);
					Console.WriteLine("[host] scene " + name + " shown (a film with no scripts of its own)");
					// The film ends by loading the menus.
					UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(1);
					break;
				default:
					Console.WriteLine("[host] unknown scene " + name);
					return false;
			}
			PlayerLoop.EndScene();
			return true;
		}

		static void Begin(string name) {
			Console.WriteLine("[host] loading scene " + name);
			PlayerLoop.BeginScene(name);
		}
	}

	public static class SplashScene {
		/// <summary>The splash: LogoLoader on a quad with its renderer, the orthographic camera, logos, colours and the chamoline.</summary>
		public static LogoLoader Build() {
			Camera camera = Make.Camera(3.84f);
			GameObject chamoline = Make.Obj("chamoline", null, false);
			GameObject logo = Make.Obj("Logo", null, false);
			logo.AddComponent<MeshRenderer>().sharedMaterial = Art.Material("logo");
			LogoLoader loader = logo.AddComponent<LogoLoader>();
			loader.logos = new Texture[] { Art.Texture("logo_publisher"), Art.Texture("logo_studio") };
			loader.colors = new[] { Color.white, Color.black };
			loader.ortoCamera = camera;
			loader.chamoline = chamoline;
			logo.SetActive(true);
			return loader;
		}

		static Texture s_shownLogo;

		/// <summary>Says which logo the splash shows when it changes (run after each frame).</summary>
		public static void Watch() {
			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "0") return;
			foreach (LogoLoader loader in UnityEngine.Object.FindObjectsOfType<LogoLoader>()) {
				Texture logo = loader.GetComponent<Renderer>().material.mainTexture;
				if (logo != s_shownLogo) Console.WriteLine("[host] splash shows " + logo.name);
				s_shownLogo = logo;
			}
		}
	}
}
