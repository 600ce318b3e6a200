/*
 * Wraps a single label so callers can set its text through IDisplaysLabel.
 */
using iGUI;

public class iGUISmartPrefab_Label : SmartObjectBase, IDisplaysLabel
{
	#region Сomponents
	[UnityEngine.HideInInspector]
	public iGUILabel
		label;

	#endregion

	public void SetLabel(string text)
	{
		label.label.text = text;
	}
}
