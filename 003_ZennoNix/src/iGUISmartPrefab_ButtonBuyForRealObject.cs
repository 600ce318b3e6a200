using System;
using UnityEngine;
using iGUI;

/// <summary>
/// A product of the currency shop: the amount bought and its price (or, in the get-for-free style,
/// how to get it free), on a button that runs the product's action.
/// </summary>
public class iGUISmartPrefab_ButtonBuyForRealObject 
	: SmartObjectBase
{
	[HideInInspector] public iGUIContainer buttonBuyForRealContainer = null;
	[HideInInspector] public iGUIButton buyButton = null;
	[HideInInspector] public iGUILabel amountLabel = null;
	[HideInInspector] public iGUIImage currencyIcon = null;
	[HideInInspector] public iGUILabel priceLabel = null;
	[HideInInspector] public iGUIImage freeIcon = null;

	private Action m_clickAction;

	protected override void Init()
	{
		buyButton.clickCallback += buyButton_Click;
		// The paid style is the default; the free badge shows only after SetGetForFreeStyle.
		freeIcon.enabled = false;
	}

	/// <summary>
	/// The price text is shown as given, so a free product passes its message instead. A later
	/// call replaces the click action.
	/// </summary>
	public void SetData(int count, string price, Action clickAction)
	{
		amountLabel.label.text = count.ToString();
		priceLabel.label.text = price;
		m_clickAction = clickAction;
	}

	public void SetGetForFreeStyle()
	{
		freeIcon.enabled = true;
	}

	void buyButton_Click(iGUIElement caller)
	{
		GameObjectGameSingleton<AudioManager>.GetInstance().PlaySound(AudioManager.Effects.ButtonClick);
		if (m_clickAction != null)
		{
			m_clickAction();
		}
	}
}
