using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A button that reacts to the left mouse button (or a touch) only.
/// </summary>
public class ButtonOnlyLeft : Button
{
	public override void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.button != PointerEventData.InputButton.Left)
		{
			return;
		}
		base.OnPointerClick(eventData);
	}
}
