using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dialog after a purchase: what was bought, with its picture, and an OK that goes back to
/// the menu it was opened from and answers the callback.
/// </summary>
public class SuccessMenu : BaseMenu
{
	public enum SUCCESS_TYPE
	{
		UNKNOWN = -1,
		PLANTS = 0,
		POWERUPS = 1,
		COINS = 2,
		MEDALS = 3,
	}

	[Serializable]
	public class IconList
	{
		public Sprite[] list;
	}

	public Text caption;
	public Text text;
	public Image icon;
	/// <summary>
	/// Pictures per SUCCESS_TYPE, indexed by the item's number within its type.
	/// </summary>
	public IconList[] icons;

	private Action<bool> _callback;

	public void Show(string caption, string text, BaseMenu back, SUCCESS_TYPE type, int index, Action<bool> callback)
	{
		this.caption.text = caption;
		this.text.text = text;
		icon.sprite = icons[(int)type].list[index];
		_callback = callback;
		OpenWithBack(back);
	}

	public void Ok()
	{
		Action<bool> callback = _callback;
		_callback = null;
		BaseMenu back = _backMenu;
		_backMenu = null;
		SetActive(false);
		if (back != null && back != this)
		{
			back.SetActive(true);
		}
		ClickButton();
		if (callback != null)
		{
			callback(true);
		}
	}

	public override void ClickBackButton()
	{
		if (_activePopupMenu == this)
		{
			Ok();
		}
	}
}
