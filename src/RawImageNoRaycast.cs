/*
 * A RawImage whose Raycast always returns false, so it never catches UI pointer events.
 */
using UnityEngine;
using UnityEngine.UI;

public class RawImageNoRaycast : RawImage
{
	public override bool Raycast(Vector2 sp, Camera eventCamera)
	{
		return false;
	}
}
