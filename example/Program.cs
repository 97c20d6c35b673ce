// The host: plays Unity's part for the game's scripts. Reads commands, one a line, from standard
// input or the file named as the first argument, builds scenes, runs frames and feeds input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host {
	/// <summary>
	/// Commands flow from Main through Run, and frame-running commands go on into Frames. A scene
	/// the game asks for is loaded after each frame, and again after each command in Main, so a
	/// later command always sees the new scene.
	/// </summary>
	public static class Program {
		const string Help = @"commands:
  scene NAME            build and wake a scene (0 splash, 1 menus, 02_back_3 level, 04_intro, 05_final) and run its first frame
  frames N | seconds S  run the frame loop (60 frames a second)
  tap X Y               press and release the mouse at world point X Y
  press X Y | move X Y | release    mouse input in world units
  key NAME              press a key for a frame (Escape)
  click Type.Method [args]          call a public method, static or of the active component of that type
  alert N               answer the open native alert with button N
  prompt [TEXT] | cancelprompt      answer or cancel the open text prompt
  show | prefs          print the active menus and labels, coins, lives, level phase | PlayerPrefs
  pause | resume | quit as the OS would
  seed N                seed the random numbers";

		/// <summary>
		/// Input is read until it ends. Each command is echoed with "&gt; " before it runs. Errors
		/// are printed per command, so one failing line does not stop the script. The return value
		/// is 0 whatever happened.
		/// </summary>
		public static int Main(string[] args) {
			TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
			// The fixed seed 1 makes two runs of the same script give the same random numbers
			// unless a seed command changes it.
			UnityEngine.Random.InitState(1);
			string line;
			while ((line = input.ReadLine()) != null) {
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				try {
					// Run returns false after quit, which ends the loop and leaves any later lines
					// unread.
					if (!Run(line)) break;
				}
				catch (Exception e) {
					// Methods called through reflection, as in Click, report their failure wrapped
					// in TargetInvocationException. Unwrapping it prints the game's own exception
					// type and message instead.
					Exception inner = e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e;
					Console.WriteLine("[host] error: " + inner.GetType().Name + ": " + inner.Message);
				}
				// This runs even after a failed command. A scene requested during the command but
				// outside Frames, for example by a clicked method, is then built before the next
				// line.
				LoadRequestedScene();
			}
			return 0;
		}

		/// <summary>Runs one command; false after quit.</summary>
		public static bool Run(string line) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// The text after the command word, trimmed: "click Shop.Buy 3" gives "Shop.Buy 3".
			string rest = line.Length > words[0].Length ? line.Substring(words[0].Length).Trim() : "";
			switch (words[0]) {
				case "help": Console.WriteLine(Help); break;
				case "scene": if (Scenes.Load(rest)) Frames(1); break;
				case "frames": Frames(int.Parse(rest)); break;
				// Seconds are turned into a whole number of frames. At the help's 60 frames a
				// second, "seconds 1.5" gives 90 frames. The invariant culture makes the decimal
				// point parse in any locale.
				case "seconds": Frames((int)Math.Round(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture) / PlayerLoop.FrameTime)); break;
				// The button is held for one frame and released for another, so the scripts see
				// both a press frame and a release frame at the same point.
				case "tap": Mouse(words, true); Frames(1); Input.SetMouseButton(0, false); Frames(1); break;
				case "press": Mouse(words, true); Frames(1); break;
				// The button keeps its current state: after press this is a drag, otherwise a
				// plain move.
				case "move": Mouse(words, Input.GetMouseButton(0)); Frames(1); break;
				case "release": Input.SetMouseButton(0, false); Frames(1); break;
				// The key name is matched case-insensitively, so "escape" works. An unknown name
				// throws, and Main reports it.
				case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); Frames(1); break;
				case "click": Click(rest); break;
				case "alert": Console.WriteLine(AMAlerts.Answer(int.Parse(rest)) ? "[host] alert answered" : "[host] no alert is open"); break;
				case "prompt": EtceteraAndroid.AnswerPrompt(rest); break;
				case "cancelprompt": EtceteraAndroid.CancelPrompt(); break;
				case "show": Show.Print(); break;
				case "prefs": foreach (var pair in PlayerPrefs.All()) Console.WriteLine("  " + pair.Key + " = " + pair.Value); break;
				case "pause": PlayerLoop.Pause(true); break;
				case "resume": PlayerLoop.Pause(false); break;
				case "quit": PlayerLoop.Quit(); return false;
				case "seed": UnityEngine.Random.InitState(int.Parse(rest)); break;
				default: Console.WriteLine("[host] unknown command; try help"); break;
			}
			// The game quit (Application.Quit): the host quits as the OS does.
			if (Application.quitRequested) PlayerLoop.Quit();
			// Once the game has asked to quit, false ends Main's loop just as the quit command
			// does.
			return !Application.quitRequested;
		}

		/// <summary>Runs frames; a scene the game requests is loaded after its frame.</summary>
		public static void Frames(int count) {
			for (int i = 0; i < count; i++) {
				// SplashScene.Watch and the scene load run between frames, so the next frame
				// already runs in the requested scene.
				PlayerLoop.RunFrame();
				SplashScene.Watch();
				LoadRequestedScene();
				// The remaining frames are skipped once quit is requested.
				if (Application.quitRequested) return;
			}
		}

		public static void LoadRequestedScene() {
			string scene = PlayerLoop.TakeSceneRequest();
			// A null from TakeSceneRequest means no scene was asked for.
			if (scene != null) Scenes.Load(scene);
		}

		/// <summary>The mouse at a world point, turned into screen pixels through the main camera.</summary>
		static void Mouse(string[] words, bool held) {
			// With no coordinates, as in a bare "press", the pointer stays where it was and only
			// the button changes.
			if (words.Length >= 3) {
				var world = new Vector3(Parse(words[1]), Parse(words[2]), 0);
				Camera cam = Camera.main;
				// Without a main camera the world point is used as screen pixels unchanged.
				Input.mousePosition = cam != null ? cam.WorldToScreenPoint(world) : world;
			}
			Input.SetMouseButton(0, held);
		}
		static float Parse(string s) => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

		/// <summary>Calls a public method as a button wired in the scene would, arguments converted to its parameter types.</summary>
		public static object Click(string text) {
			string[] words = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			int dot = words[0].LastIndexOf('.');
			// The split is at the last dot, so "A.B.Method" gives type "A.B". A text with no dot
			// makes dot -1, and Substring throws.
			string typeName = words[0].Substring(0, dot), methodName = words[0].Substring(dot + 1);
			string[] args = words.Skip(1).ToArray();
			Type type = FindType(typeName) ?? throw new ArgumentException("no type " + typeName);
			// The method is chosen by name and argument count only. Among overloads with the same
			// count, the first one GetMethods lists wins, whatever the argument text.
			MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance)
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length)
				?? throw new ArgumentException("no public method " + typeName + "." + methodName + " with " + args.Length + " arguments");
			object target = null;
			if (!method.IsStatic) {
				// An instance method runs on the first object FindObjectsOfType returns. With
				// several active objects of the type, that order decides which one is used.
				target = UnityEngine.Object.FindObjectsOfType(type).FirstOrDefault() ?? throw new ArgumentException("no active " + typeName);
			}
			ParameterInfo[] ps = method.GetParameters();
			object[] values = new object[args.Length];
			for (int i = 0; i < args.Length; i++) values[i] = Convert(args[i], ps[i].ParameterType);
			object result = method.Invoke(target, values);
			// Only non-void results are printed, and a null result prints as "null".
			if (method.ReturnType != typeof(void)) Console.WriteLine("[host] " + words[0] + " returned " + (result ?? "null"));
			return result;
		}

		static object Convert(string s, Type type) {
			// Enums are parsed by name, ignoring case. A string passes unchanged. Other types go
			// through ChangeType with the invariant culture, so "2.5" becomes a float 2.5.
			if (type.IsEnum) return Enum.Parse(type, s, true);
			if (type == typeof(string)) return s;
			return System.Convert.ChangeType(s, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>A type of the game's own (not of the stand-ins: a store answers unpaid whatever the host does).</summary>
		public static Type FindType(string name) {
			Assembly game = typeof(LogoLoader).Assembly;
			// The full name is tried first, then the simple name. With two types sharing a simple
			// name, the first one GetTypes lists is used.
			return game.GetType(name) ?? game.GetTypes().FirstOrDefault(x => x.Name == name);
		}
	}
}
