/*
 * Shows a row of bullet icons and a circular reload fill. SetInfo hides the fill and clones
 * firstBullet until there is one icon per unit of total, each shifted one more offset from the
 * original; icons past total are hidden, the first count use material 1 and the rest material 0.
 * Reload shows the fill and hides all icons when it reaches exactly 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class AmmoInfo : MonoBehaviour
{
	public Vector3 offset = Vector3.right * 0.3f;

	public Material[] bulletMaterials;

	public GameObject firstBullet;

	private List<GameObject> _bullets = new List<GameObject>();

	public CircleFillMesh reload;

	public void Reload(float value)
	{
		reload.gameObject.SetActive(true);
		reload.fill = value;

		if(value == 1.0f)
		{
			for(int i = 0; i < _bullets.Count; ++i)
			{
				_bullets[i].SetActive(false);
			}
		}
	}

	public void SetInfo(int count, int total)
	{
		reload.gameObject.SetActive(false);

		// A total of 0 or 1 hides every icon, including firstBullet.
		if(total <= 1)
		{
			for(int i = 0; i < _bullets.Count; ++i)
			{
				_bullets[i].SetActive(false);
			}
			firstBullet.gameObject.SetActive(false);
		}
		else
		{
			if(_bullets.Count == 0)
			{
				_bullets.Add(firstBullet);
			}

			while(_bullets.Count < total)
			{
				GameObject bullet = Instantiate(firstBullet) as GameObject;
				bullet.transform.parent = firstBullet.transform.parent;
				bullet.transform.localScale = firstBullet.transform.localScale;
				bullet.transform.localPosition = firstBullet.transform.localPosition + offset * (float)_bullets.Count;
				_bullets.Add(bullet);
			}

			for(int i = 0; i < _bullets.Count; ++i)
			{
				if(i >= total)
				{
					_bullets[i].SetActive(false);
				}
				else
				{
					_bullets[i].SetActive(true);
					_bullets[i].GetComponent<Renderer>().sharedMaterial = bulletMaterials[i >= count ? 0 : 1];
				}
			}
		}
	}
}
