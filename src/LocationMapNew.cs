/*
 * Scrolls a strip of map pieces sideways and shows only the pieces near the origin. It loads each
 * map texture from Resources when its piece first comes into range, and clears those textures on
 * destroy.
 */
using UnityEngine;

public class LocationMapNew : MonoBehaviour {

	public Material[] mapMaterials;
	public Transform[] mapTransforms;
	public Transform[] decorTransforms;

	private Transform _transform;

	public void Awake() {
		_transform = transform;
	}

	public void Scroll(float position) {
		_transform.position = Vector3.right * position;
		for (var i = 0; i < mapMaterials.Length; i++) {
			if (Mathf.Abs(mapTransforms[i].position.x) < 15f) {
				if (mapMaterials[i].mainTexture == null) {
					// Index 3 loads maps/map_03. The load runs only while the texture is null, so
					// it happens once until OnDestroy clears it.
					mapMaterials[i].mainTexture = Resources.Load<Texture>("maps/map_" + i.ToString("00"));
				}
				mapTransforms[i].gameObject.SetActive(true);
			}
			else {
				mapTransforms[i].gameObject.SetActive(false);
			}
		}

		for (var i = 0; i < decorTransforms.Length; i++) {
			if (Mathf.Abs(decorTransforms[i].position.x) < 11f) {
				decorTransforms[i].gameObject.SetActive(true);
			}
			else {
				decorTransforms[i].gameObject.SetActive(false);
			}
		}
	}

	public void OnDestroy() {
		// Releasing references to the loaded map textures
		for (var i = 0; i < mapMaterials.Length; i++) {
			mapMaterials[i].mainTexture = null;
		}
	}
}
