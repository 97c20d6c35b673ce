using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests {
	public class SplashTests : EngineTest {
		static Material Mat(LogoLoader l) => l.GetComponent<Renderer>().material;

		[Fact]
		public void LogosShowInTurnWithFadesThenSceneOneIsRequested() {
			PlayerLoop.BeginScene("0");
			LogoLoader loader = Host.SplashScene.Build();
			PlayerLoop.EndScene();
			Assert.EndsWith("ApplicationStatistics.json", DataManager.Instance.path);
			Assert.StartsWith(saveDir, DataManager.Instance.path);

			// First logo: shown at once (no fade-in), held, then fades out.
			Seconds(1.5f);
			Assert.Equal("logo_publisher", Mat(loader).mainTexture.name);
			Assert.Equal(1f, Mat(loader).color.a, 3);
			Seconds(1f);
			Assert.InRange(Mat(loader).color.a, 0.4f, 0.6f);
			// Second logo fades in, with its background colour.
			Seconds(0.75f);
			Assert.Equal("logo_studio", Mat(loader).mainTexture.name);
			Assert.InRange(Mat(loader).color.a, 0.1f, 0.4f);
			Assert.Equal(Color.black, loader.ortoCamera.backgroundColor);
			Assert.Equal("0", SceneManager.GetActiveScene().name);
			// The last logo stops once fully shown and asks for the menus, which the host loads.
			Seconds(1f);
			Assert.False(loader);
			Assert.Equal("1", SceneManager.GetActiveScene().name);
			Assert.Empty(PlayerLoop.errors);
		}

		[Fact]
		public void ClickDuringHoldSkipsToFadeOut() {
			LogoLoader loader = Host.SplashScene.Build();
			PlayerLoop.EndScene();
			Seconds(0.5f);
			Input.SetMouseButton(0, true);
			Frames(1);
			Input.SetMouseButton(0, false);
			// The hold is cut: the fade-out starts at once and the next logo follows within the fade time.
			Frames(2);
			Assert.True(Mat(loader).color.a < 1f);
			Seconds(1f);
			Assert.Equal("logo_studio", Mat(loader).mainTexture.name);
		}
	}
}
