//
// Generated half of SmartButtonBase: the components the button prefab scripts bind.
//
using iGUI;

public partial class SmartButtonBase
{
	/// <summary>
	/// Hands Init the prefab's button. A button prefab script overrides this with its designer
	/// field; by default it is the first button among the smart object's elements.
	/// </summary>
	protected virtual void BindComponents(out iGUIButton button)
	{
		button = GetComponentInChildren<iGUIButton>();
	}
}
