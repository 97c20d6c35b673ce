/*
 * A thrown rock that moves in a straight line, hits an enemy whose circle it overlaps, and deals
 * splash damage and slowdown. It then destroys itself and shows a POW text. Throw scales the
 * rock's size and hit radius by the throw's downward speed.
 */
using UnityEngine;

public class RockAmmo : BaseAmmo
{
	protected override void Init()
	{
		_damage = 5f;
		_damageRadius = 0.5f;
		// _radius is in cell radii; CheckCollision multiplies it by CELL_RADIUS.
		_radius = 0.415f;
	}

	protected override void UpdatePosition(float time)
	{
		_transform.position = PathClass.CalculatePositionLine(_startPosition, _startVelocity, time);
	}

	protected override void CheckCollision(Vector3 oldPosition, Vector3 newPosition)
	{
		TorreNor.Circle bounds = new TorreNor.Circle(new Vector2(newPosition.x, newPosition.y), _radius * CONST.CELL_RADIUS);
		IsCollisionCircleEnemy(bounds);
	}

	protected override void Impact(BaseEnemy enemy)
	{
		base.Impact(enemy);
		MakeSplashDamage(3, false);
		MakeSplashSlowdown();
		Object.Destroy(base.gameObject);
		ComicsText.Appearance(base.transform.position, COMICS_TEXT.POW);
	}

	/// <summary>
	/// Left empty, so the rock's rotation is only what Throw sets.
	/// </summary>
	protected override void SetRotation(Vector3 velocity)
	{
	}

	public override void Throw(Vector2 velocity)
	{
		// Scale is -velocity.y / 8: a y velocity of -8 gives 1 and -4 gives 0.5, and it scales
		// both the sprite and _radius.
		float scale = 0f - velocity.y / 8f;
		base.transform.localScale *= scale * 0.415f / NATIVE_SIZE;
		_radius *= scale;
		base.Throw(velocity);
		// The first Euler angle is a random value from 240 to 300 degrees.
		_transform.eulerAngles = new Vector3(240f + 60f * Random.value, 90f, 270f);
	}
}
