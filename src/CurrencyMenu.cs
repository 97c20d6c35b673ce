using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A menu that shows the player's coins and follows every change of them.
/// </summary>
public class CurrencyMenu : BaseMenu
{
	public Text coins;

	public override void Awake()
	{
		base.Awake();
	}

	public virtual void Start()
	{
		Upgrade.onChangeCoins += OnChangeCoins;
	}

	public override void Update()
	{
		base.Update();
	}

	public virtual void OnDestroy()
	{
		Upgrade.onChangeCoins -= OnChangeCoins;
	}

	/// <summary>
	/// Opening shows the balance at once, before the first Start has subscribed to changes.
	/// </summary>
	public override void SetActive(bool value)
	{
		base.SetActive(value);
		if (value)
		{
			OnChangeCoins(Upgrade.GetCoins());
		}
	}

	protected virtual void OnChangeCoins(int value)
	{
		coins.text = value.ToString();
	}
}
