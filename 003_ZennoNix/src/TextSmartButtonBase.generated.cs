//
// Generated half of TextSmartButtonBase: the components the button prefab scripts bind.
//
using iGUI;

public partial class TextSmartButtonBase
{
	/// <summary>
	/// Hands Init the prefab's button and its text label. A button prefab script overrides this
	/// with its designer fields; by default they are the first button and label among the smart
	/// object's elements.
	/// </summary>
	protected virtual void BindComponents(out iGUIButton button, out iGUILabel textLabel)
	{
		button = GetComponentInChildren<iGUIButton>();
		textLabel = GetComponentInChildren<iGUILabel>();
	}
}
