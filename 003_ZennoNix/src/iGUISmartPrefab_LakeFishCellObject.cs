/*
 * Holds references to a lake fish cell's elements: icons, the name, quantity and quantity-level
 * labels, and anchors for a reward, a remove button and a rise marker. Awake stores the object
 * statically, so getInstance returns the last one awakened; Start does nothing.
 */
using UnityEngine;

public class iGUISmartPrefab_LakeFishCellObject : MonoBehaviour 
{
	[HideInInspector]
	public iGUI.iGUIContainer lakeFishCell;

	[HideInInspector]
	public iGUI.iGUIImage fishIcon;
	[HideInInspector]
	public iGUI.iGUIImage fishSpecieIconImage;
	[HideInInspector]
	public iGUI.iGUILabel fishNameLabel;
	[HideInInspector]
	public iGUI.iGUILabel fishQuantityLabel;
	[HideInInspector]
	public iGUI.iGUILabel fishQuantityLevelLabel;
	[HideInInspector]
	public iGUI.iGUIContainer questCompleteRewardGizmo;
	[HideInInspector]
	public iGUI.iGUIContainer removeButtonGizmo;
	[HideInInspector]
	public iGUI.iGUIContainer riseGizmo;

	private static iGUISmartPrefab_LakeFishCellObject instance;

	public iGUISmartPrefab_LakeFishCellObject() {
	}

	void Awake() {
		instance = this;
	}

	public static iGUISmartPrefab_LakeFishCellObject getInstance() {
		return instance;
	}

	public void Start () {
	
	}
}
