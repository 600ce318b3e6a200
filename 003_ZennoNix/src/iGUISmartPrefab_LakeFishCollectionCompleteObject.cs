/*
 * Holds references to a completed lake fish collection's container, name label, income icon anchor
 * and completion icon. Awake records the object in a static field that getInstance returns, so
 * only the last awakened one is reachable.
 */
using UnityEngine;

public class iGUISmartPrefab_LakeFishCollectionCompleteObject : MonoBehaviour 
{
	[HideInInspector]
	public iGUI.iGUIContainer lakeFishCollectionCompleteContainer;

	[HideInInspector]
	public iGUI.iGUILabel collectionNameLabel;
	[HideInInspector]
	public iGUI.iGUIContainer incomeIconGizmo;
	[HideInInspector]
	public iGUI.iGUIImage completeIconImage;

	private static iGUISmartPrefab_LakeFishCollectionCompleteObject instance;

	public iGUISmartPrefab_LakeFishCollectionCompleteObject() {
	}

	void Awake() {
		instance = this;
	}

	public static iGUISmartPrefab_LakeFishCollectionCompleteObject getInstance() {
		return instance;
	}

	public void Start () {
	
	}
}
