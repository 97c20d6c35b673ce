// Test helpers: every test starts from an empty engine with its own save folder, and the tests
// run one at a time since the engine's state is static, as Unity's is.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests {
	public abstract class EngineTest : IDisposable {
		protected readonly string saveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

		protected EngineTest() {
			Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", saveDir);
			PlayerLoop.Reset();
			PlayerPrefs.Reload();
			UnityEngine.Random.InitState(1);
		}

		/// <summary>Runs frames as the host does, loading a scene the game requests after its frame.</summary>
		protected static void Frames(int count) => Host.Program.Frames(count);
		protected static void Seconds(float seconds) => Frames((int)Math.Round(seconds / PlayerLoop.FrameTime));

		public virtual void Dispose() {
			PlayerLoop.Reset();
			PlayerPrefs.Reload();
			if (Directory.Exists(saveDir)) Directory.Delete(saveDir, true);
		}
	}
}
