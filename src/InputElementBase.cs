using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Something on the field a touch can take: a bonus, an enemy's wick, the plants. Active
/// elements are kept in all; Dispatch offers a press to them by priority (INTERFACE first, PLANT
/// last) and the first whose Press returns an element gets the touch. PlantControl calls
/// Dispatch when the mouse goes down.
/// </summary>
public abstract class InputElementBase : MonoBehaviour
{
	public static readonly List<InputElementBase> all = new List<InputElementBase>();

	public virtual PRIORITY priority
	{
		get { return PRIORITY.NO; }
	}

	/// <summary>
	/// Takes a press at position (world units): this (or the element that takes it) when the
	/// press is this element's, else null.
	/// </summary>
	public abstract InputElementBase Press(Vector2 position);

	public virtual void OnEnable()
	{
		if (!all.Contains(this))
		{
			all.Add(this);
		}
	}

	public virtual void OnDisable()
	{
		all.Remove(this);
	}

	/// <summary>
	/// Offers the press to the active elements, lower PRIORITY values first and within one value
	/// the newest first; returns the element that took it, or null.
	/// </summary>
	public static InputElementBase Dispatch(Vector2 position)
	{
		all.RemoveAll(e => e == null);
		List<InputElementBase> elements = new List<InputElementBase>(all);
		elements.Reverse();
		// A stable sort keeps the newest-first order inside one priority.
		List<InputElementBase> sorted = new List<InputElementBase>();
		for (PRIORITY p = PRIORITY.INTERFACE; p < PRIORITY.ALL; p++)
		{
			foreach (InputElementBase element in elements)
			{
				if (element != null && element.priority == p)
				{
					sorted.Add(element);
				}
			}
		}
		foreach (InputElementBase element in sorted)
		{
			if (element == null || !element.isActiveAndEnabled)
			{
				continue;
			}
			InputElementBase result = element.Press(position);
			if (result != null)
			{
				return result;
			}
		}
		return null;
	}
}
