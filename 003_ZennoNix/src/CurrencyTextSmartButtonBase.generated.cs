//
// Generated half of CurrencyTextSmartButtonBase: the components the button prefab scripts bind.
//
using iGUI;

public partial class CurrencyTextSmartButtonBase
{
	/// <summary>
	/// Hands Init the prefab's button, text label, amount label, currency icon and its size, and
	/// the optional container laid out around the amount. A button prefab script overrides this
	/// with its designer fields; by default they are the first button, the first two labels (text,
	/// then amount) and the first image among the smart object's elements, a medium icon and no
	/// layout container.
	/// </summary>
	protected virtual void BindComponents(out iGUIButton button, out iGUILabel textLabel, out iGUILabel amountLabel, out iGUIImage currencyImage, out CurrencyResourceSize imageSize, out iGUIContainer layoutContainer)
	{
		iGUILabel[] labels = GetComponentsInChildren<iGUILabel>();
		button = GetComponentInChildren<iGUIButton>();
		textLabel = labels.Length > 0 ? labels[0] : null;
		amountLabel = labels.Length > 1 ? labels[1] : null;
		currencyImage = GetComponentInChildren<iGUIImage>();
		imageSize = CurrencyResourceSize.Medium;
		layoutContainer = null;
	}
}
