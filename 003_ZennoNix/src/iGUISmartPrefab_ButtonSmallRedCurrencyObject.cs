/*
 * Maps a button, an amount label, a currency icon and a layout container onto the BindComponents
 * outputs of the base currency-button class, with no text label; the icon uses the small currency
 * resource size.
 */
using UnityEngine;
using iGUI;

public class iGUISmartPrefab_ButtonSmallRedCurrencyObject
	: CurrencySmartButtonBase
{
	[HideInInspector] public iGUIButton button = null;
	[HideInInspector] public iGUILabel ButtonMoneyLabel = null;
	[HideInInspector] public iGUIImage CurrencyIcon = null;
	[HideInInspector] public iGUIContainer layoutContainer = null;

	protected override void BindComponents(out iGUIButton button, out iGUILabel amountLabel, out iGUIImage currencyImage, out CurrencyResourceSize imageSize, out iGUIContainer layoutContainer)
	{
		button = this.button;
		amountLabel = ButtonMoneyLabel;
		currencyImage = CurrencyIcon;
		imageSize = CurrencyResourceSize.Small;
		layoutContainer = this.layoutContainer;
	}
}
