//
// Generated half of CurrencySmartButtonBase: the components the button prefab scripts bind.
//
using iGUI;

public partial class CurrencySmartButtonBase
{
	/// <summary>
	/// Hands Init the prefab's button, amount label, currency icon and its size, and the optional
	/// container laid out around them. A button prefab script overrides this with its designer
	/// fields; by default they are the first button, label and image among the smart object's
	/// elements, a medium icon and no layout container.
	/// </summary>
	protected virtual void BindComponents(out iGUIButton button, out iGUILabel amountLabel, out iGUIImage currencyImage, out CurrencyResourceSize imageSize, out iGUIContainer layoutContainer)
	{
		button = GetComponentInChildren<iGUIButton>();
		amountLabel = GetComponentInChildren<iGUILabel>();
		currencyImage = GetComponentInChildren<iGUIImage>();
		imageSize = CurrencyResourceSize.Medium;
		layoutContainer = null;
	}
}
