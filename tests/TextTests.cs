/*
 * Checks texts and fill meshes. Every text id must have an English value, and a LocalizedUIText
 * must set its label on activation. LinearFillMesh must split its vertices, UVs and colours at the
 * fill fraction. AmmoInfo must lay out bullet markers and show a reload fill. Each test builds its
 * objects in code and steps frames so the components run their updates.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests {
	public class TextTests : EngineTest {
		[Fact]
		public void EveryTextIsSetAndLabelsTakeTheirsOnAwake() {
			// The language follows the device's (English here).
			Assert.Equal(LANGUAGE.ENGLISH, Localization.language);
			foreach (TEXT_ID id in Enum.GetValues(typeof(TEXT_ID))) {
				// Negative ids and ALL are left out of the check; the id name labels a failure.
				if (id >= 0 && id != TEXT_ID.ALL) {
					Assert.False(string.IsNullOrEmpty(LocalizedTexts.GetValue(id)), id.ToString());
				}
			}
			GameObject go = new GameObject("Label");
			// Built inactive so the text id is set before Awake runs when the object is activated.
			go.SetActive(false);
			go.AddComponent<Text>();
			go.AddComponent<LocalizedUIText>().textId = TEXT_ID.PLAY_BUTTON;
			go.SetActive(true);
			Assert.Equal("Play", go.GetComponent<Text>().text);
		}

		/// <summary>
		/// Builds a fill and steps one frame so it builds its mesh. textureRect covers u 0.5 to 1
		/// and v 0 to 0.25.
		/// </summary>
		static LinearFillMesh Fill(LinearFillMesh.TYPE type, float fill) {
			GameObject go = new GameObject("Fill", typeof(MeshRenderer), typeof(MeshFilter));
			LinearFillMesh f = go.AddComponent<LinearFillMesh>();
			f.type = type;
			f.fill = fill;
			f.textureRect = new Rect(0.5f, 0f, 0.5f, 0.25f);
			Frames(1);
			return f;
		}

		[Fact]
		public void HorizontalFillSplitsVerticesAndUVsAtTheFill() {
			Mesh mesh = Fill(LinearFillMesh.TYPE.HORIZONTAL, 0.25f).GetComponent<MeshFilter>().mesh;
			// The quad spans -0.5 to 0.5, so fill 0.25 splits it at x = -0.5 + 0.25 = -0.25, and
			// in UV at 0.5 + 0.25 × 0.5 = 0.625.
			Assert.Equal(new Vector3(-0.25f, 0.5f), mesh.vertices[1]);
			Assert.Equal(new Vector3(-0.25f, -0.5f), mesh.vertices[6]);
			Assert.Equal(new Vector3(0.5f, -0.5f), mesh.vertices[7]);
			Assert.Equal(new Vector2(0.625f, 0.25f), mesh.uv[2]);
			Assert.Equal(new Vector2(0.625f, 0f), mesh.uv[5]);
			// The vertex on the filled side is white and the one past the split is clear.
			Assert.Equal(Color.white, mesh.colors[5]);
			Assert.Equal(Color.clear, mesh.colors[6]);
		}

		[Fact]
		public void VerticalFillSplitsVerticesAndUVsAtTheFillAndFollowsChanges() {
			LinearFillMesh f = Fill(LinearFillMesh.TYPE.VERTICAL, 0.75f);
			Mesh mesh = f.GetComponent<MeshFilter>().mesh;
			// Fill 0.75 splits at y = -0.5 + 0.75 = 0.25 and v = 0.75 × 0.25 = 0.1875.
			Assert.Equal(new Vector3(-0.5f, 0.25f), mesh.vertices[1]);
			Assert.Equal(new Vector3(0.5f, 0.25f), mesh.vertices[6]);
			Assert.Equal(new Vector2(0.5f, 0.1875f), mesh.uv[2]);
			Assert.Equal(new Vector2(1f, 0.1875f), mesh.uv[5]);
			// A fill above 1 reads back as 1 after a frame, and the mesh reaches the top edge.
			f.fill = 2f;
			Frames(1);
			Assert.Equal(1f, f.fill);
			Assert.Equal(new Vector3(0.5f, 0.5f), mesh.vertices[5]);
		}

		[Fact]
		public void AmmoBarShowsBulletsForCountsAndTheReloadFill() {
			GameObject bar = new GameObject("AmmoInfo");
			AmmoInfo info = bar.AddComponent<AmmoInfo>();
			// Material 0 marks an empty bullet and material 1 a full one; the names are what the
			// check reads.
			info.bulletMaterials = new[] { new Material((Shader)null) { name = "empty" }, new Material((Shader)null) { name = "full" } };
			info.firstBullet = new GameObject("Bullet", typeof(MeshRenderer));
			info.firstBullet.transform.parent = bar.transform;
			info.reload = new GameObject("Reload", typeof(MeshRenderer), typeof(MeshFilter)).AddComponent<CircleFillMesh>();
			info.reload.transform.parent = bar.transform;

			// Two of four loaded: the bar ends with four bullet markers plus the reload, five
			// children, and full markers come first.
			info.SetInfo(2, 4);
			Assert.False(info.reload.gameObject.activeSelf);
			Assert.Equal(5, bar.transform.childCount);
			string names = "";
			foreach (Transform t in bar.transform) {
				if (t.GetComponent<AmmoInfo>() == null && t != info.reload.transform) {
					Assert.True(t.gameObject.activeSelf);
					names += t.GetComponent<Renderer>().sharedMaterial.name + " ";
				}
			}
			Assert.Equal("full full empty empty ", names);

			// A partial reload shows the circle at that fill; a full reload hides the first
			// bullet.
			info.Reload(0.5f);
			Assert.True(info.reload.gameObject.activeSelf);
			Assert.Equal(0.5f, info.reload.fill);
			info.Reload(1f);
			Assert.False(info.firstBullet.activeSelf);

			info.SetInfo(1, 1);
			Assert.False(info.firstBullet.activeSelf);
		}
	}
}
