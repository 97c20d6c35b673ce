using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dialog for requests and questions: a caption, a text, the waiting sign while a request
/// runs, and OK and Cancel buttons. Closing it goes back to the menu it was opened from and then
/// answers the callback (true for OK, false for Cancel), so the callback may open it again.
/// Purchases and restores go through it to the store.
/// </summary>
public class WaitMenu : BaseMenu
{
	public Text caption;
	public Text text;
	public GameObject waiting;
	public GameObject okButton;
	public GameObject cancelButton;

	private Action<bool> _callback;
	private bool _waiting;

	/// <summary>
	/// Opens the dialog over backMenu. An empty caption or text keeps the one the dialog already
	/// shows.
	/// </summary>
	public void Show(string caption, string text, bool waiting, bool ok, bool cancel, BaseMenu backMenu, Action<bool> callback = null)
	{
		if (!string.IsNullOrEmpty(caption))
		{
			this.caption.text = caption;
		}
		if (!string.IsNullOrEmpty(text))
		{
			this.text.text = text;
		}
		_waiting = waiting;
		this.waiting.SetActive(waiting);
		okButton.SetActive(ok);
		cancelButton.SetActive(cancel);
		_callback = callback;
		OpenWithBack(backMenu);
	}

	public void Ok()
	{
		Close(true);
	}

	public void Cancel()
	{
		Close(false);
	}

	/// <summary>
	/// Back cancels, except while a request runs: then only its answer closes the dialog.
	/// </summary>
	public override void ClickBackButton()
	{
		if (_waiting || _activePopupMenu != this)
		{
			return;
		}
		Close(!cancelButton.activeSelf);
	}

	private void Close(bool result)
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
			callback(result);
		}
	}

	/// <summary>
	/// Buys the item from the store; the callback gets the result and the item bought.
	/// </summary>
	public void BuyItem(MelriRo_ITEM item, Action<bool, int> callback)
	{
		Debug.Log("BuyItem " + item);
		MelriRo_Purchase.BuyItem(item, callback);
	}

	/// <summary>
	/// Restores the purchases; a store that can't restore answers false at once.
	/// </summary>
	public void Restore(Action<bool> callback)
	{
		AM_BUY_ERROR error = MelriRo_Purchase.Restore(callback);
		if (error != AM_BUY_ERROR.OK)
		{
			Debug.Log("Restore " + error);
			callback(false);
		}
	}
}
