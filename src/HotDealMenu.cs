using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A hot deal from Discount.list: what it holds, its store price and the time left. Buy goes
/// through the store; the deal is given and ended on success. The callback runs once the dialog
/// is done with, bought or not.
/// </summary>
public class HotDealMenu : BaseMenu
{
	public Text caption;
	public Text includes;
	public Text price;
	public Text timer;
	public WaitMenu waitMenu;

	private Discount _discount;
	private BaseMenu _back;
	private Action _callback;

	public void Show(int index, BaseMenu back, Action callback)
	{
		_discount = Discount.list[index];
		_back = back;
		_callback = callback;
		caption.text = _discount.caption;
		includes.text = LocalizedTexts.GetValue(TEXT_ID.DISCOUNT_INCLUDE) + "\n" + string.Join("\n", _discount.includes);
		price.text = _discount.price;
		UpdateTimer();
		OpenWithBack(back);
	}

	public override void Update()
	{
		base.Update();
		if (_discount != null)
		{
			UpdateTimer();
			// A deal that runs out while shown closes the dialog.
			if (_discount.timeLeft <= TimeSpan.Zero && _activePopupMenu == this)
			{
				Discount.RemoveUnavailable();
				Close();
			}
		}
	}

	private void UpdateTimer()
	{
		TimeSpan left = _discount.timeLeft;
		timer.text = string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
	}

	public void Buy()
	{
		Discount discount = _discount;
		BaseMenu back = _back;
		waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_WAIT), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST), true, false, false, back, null);
		waitMenu.BuyItem(discount.item, delegate(bool success, int value)
		{
			if (success)
			{
				discount.Apply();
				Discount.Remove(discount.type);
				GameLogic.AfterUpgrade();
				waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.DISCOUNT_CONGRATULATIONS), string.Join("\n", discount.includes), false, true, false, back, delegate(bool r)
				{
					Finish();
				});
			}
			else
			{
				waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST_FAIL), false, true, false, back, delegate(bool r)
				{
					Finish();
				});
			}
		});
	}

	public void Close()
	{
		ClickBackButton();
	}

	public override void ClickBackButton()
	{
		if (_activePopupMenu != this)
		{
			return;
		}
		base.ClickBackButton();
		Finish();
	}

	private void Finish()
	{
		_discount = null;
		Action callback = _callback;
		_callback = null;
		if (callback != null)
		{
			callback();
		}
	}
}
