using UnityEngine;
using iGUI;

/// <summary>
/// Binds the very long green big button with a label, a price and a medium currency icon, laid out
/// inside moneyLayout, to the shared currency-and-text button base.
/// </summary>
public class iGUISmartPrefab_ButtonBigGreenVeryLongCurrencyObject 
	: CurrencyTextSmartButtonBase
{
	[HideInInspector] public iGUIContainer buttonBigGreenVeryLongCurrencyObjectContainer = null;
	[HideInInspector] public iGUIContainer moneyLayout = null;
	[HideInInspector] public iGUILabel ButtonMoneyLabel = null;
	[HideInInspector] public iGUIImage CurrencyIcon = null;
	[HideInInspector] public iGUIButton Button = null;
	[HideInInspector] public iGUILabel ButtonLabel = null;

	protected override void BindComponents(out iGUIButton button, out iGUILabel textLabel, out iGUILabel amountLabel, out iGUIImage currencyImage, out CurrencyResourceSize imageSize, out iGUIContainer layoutContainer)
	{
		button = Button;
		textLabel = ButtonLabel;
		amountLabel = ButtonMoneyLabel;
		currencyImage = CurrencyIcon;
		imageSize = CurrencyResourceSize.Medium;
		layoutContainer = moneyLayout;
	}
}
