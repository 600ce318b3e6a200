/*
 * Binds a button, a text label, an amount label and a currency icon into the base currency-text
 * button class, with the icon at small size.
 */
using UnityEngine;
using iGUI;

public class iGUISmartPrefab_ButtonSmallLongGreenCurrencyObject 
	: CurrencyTextSmartButtonBase
{
	[HideInInspector] public iGUIContainer buttonSmallGreenCurrencyContainer = null;
	[HideInInspector] public iGUIButton button = null;
	[HideInInspector] public iGUILabel buttonLabel = null;
	[HideInInspector] public iGUILabel buttonMoneyLabel = null;
	[HideInInspector] public iGUIImage currencyIcon = null;

	protected override void BindComponents(out iGUIButton button, out iGUILabel textLabel, out iGUILabel amountLabel, out iGUIImage currencyImage, out CurrencyResourceSize imageSize, out iGUIContainer layoutContainer)
	{
		button = this.button;
		textLabel = buttonLabel;
		amountLabel = buttonMoneyLabel;
		currencyImage = currencyIcon;
		imageSize = CurrencyResourceSize.Small;
		// The base class receives null for the layout container; buttonSmallGreenCurrencyContainer
		// is not handed over.
		layoutContainer = null;
	}
}
