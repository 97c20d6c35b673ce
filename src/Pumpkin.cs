using UnityEngine;

/// <summary>
/// Pumpkin: does not throw; each shot is a stomp on its own cell that hits every enemy within a
/// cell of it (BaseEnemy.PumpkinCollide). The ammo prefab only carries the damage.
/// </summary>
public class Pumpkin : BasePlant
{
	public AudioClip[] sounds = new AudioClip[0];

	public override BaseAmmo MakeShot()
	{
		BaseAmmo ammo = base.MakeShot();
		PlaySound(sounds.Length > (int) PUMPKIN_SOUND.JUMP_END ? sounds[(int) PUMPKIN_SOUND.JUMP_END] : null);
		Node node = GetNode();
		int count = 0;
		if (node != null)
		{
			foreach (var enemy in BaseEnemy.all.ToArray())
			{
				if (enemy && enemy.CanCollide() && enemy.PumpkinCollide(node))
				{
					enemy.ApplyDamage(ammo._damage);
					count++;
				}
			}
		}

		if (count > 0)
		{
			ImpactAmmo(ammo.wave);
			ComicsText.Appearance(transform.position, COMICS_TEXT.BANG);
		}

		Debug.Log("Pumpkin stomp hit " + count);
		Destroy(ammo.gameObject);
		return ammo;
	}

	/// <summary>
	/// The path cell the pumpkin stands on: the nearest node to its feet.
	/// </summary>
	private Node GetNode()
	{
		if (Node.all == null)
		{
			return null;
		}

		Node result = null;
		float best = float.MaxValue;
		foreach (var node in Node.all)
		{
			float d = (PathClass.NodeToCellBottom(node) - transform.position).sqrMagnitude;
			if (d < best)
			{
				best = d;
				result = node;
			}
		}

		return result;
	}
}
