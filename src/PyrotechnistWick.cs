using UnityEngine;

/// <summary>
/// Tap target on the pyrotechnist's wick; tapping it kills the pyrotechnist for bonus points.
/// </summary>
public class PyrotechnistWick : InputElementBase
{
	public Pyrotechnist pyrotechnist;

	public override PRIORITY priority => PRIORITY.EMENY;

	private bool HitTest(Vector2 position)
	{
		if (GameLogic.isPause)
		{
			return false;
		}
		// A tap hits within 0.4 of the cell radius; the squared distance meets the squared radius.
		return (new Vector2(base.transform.position.x, base.transform.position.y) - position).sqrMagnitude <= 0.4f * CONST.CELL_RADIUS * 0.4f * CONST.CELL_RADIUS;
	}

	public override InputElementBase Press(Vector2 position)
	{
		if (HitTest(position) && pyrotechnist.WickEnabled())
		{
			GameLogic.AddPoints(50, "PYROTECHNIST CLICK");
			pyrotechnist.StartSpecialDeath();
			return this;
		}
		return null;
	}
}
