/*
 * Low-energy popup that creates two item objects on its panel in Start and lays them out inside
 * the item gizmo. Its static getter returns the last instance whose Awake ran.
 */
using iGUI;
using UnityEngine;

public class iGUISmartPrefab_LowEnergyPopup : MonoBehaviour
{
	[HideInInspector] public iGUIPanel energyLowPopup;
	[HideInInspector] public iGUIContainer itemGizmo;
	[HideInInspector] public iGUIButton energyLowCrossButton;

    //singleton
    private static iGUISmartPrefab_LowEnergyPopup instance;

	void Awake()
	{
		instance = this;
	}

    public static iGUISmartPrefab_LowEnergyPopup getInstance()
    {
        return instance;
    }

	public void Start()
	{
		energyLowCrossButton.clickCallback += OnCrossButtonClick;

		var firstItem = SmartPrefab<iGUISmartPrefab_ItemObject>.Create(energyLowPopup);
		var secondItem = SmartPrefab<iGUISmartPrefab_ItemObject>.Create(energyLowPopup);

		// Asks for two slots inside the gizmo, one for each item, sized from the first item's
		// element.
		Rect[] positions = GUIHelper.GetPositionFromGizmo(itemGizmo, firstItem.GuiElement, 2, 10f, true);
		firstItem.GuiElement.setPositionAndSize(positions[0]);
		secondItem.GuiElement.setPositionAndSize(positions[1]);
	}

	public void OnCrossButtonClick(iGUIElement caller)
	{
	}
}
