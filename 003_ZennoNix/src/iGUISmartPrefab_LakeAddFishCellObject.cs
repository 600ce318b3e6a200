/*
 * Holds references to the parts of a lake add-fish cell: the icon, the name label, the species
 * icon and the remove-button anchor. It exposes the most recently awakened instance through a
 * static getInstance and has no behaviour of its own.
 */
using UnityEngine;

public class iGUISmartPrefab_LakeAddFishCellObject : MonoBehaviour 
{
	[HideInInspector]
	public iGUI.iGUIContainer lakeAddFishCell = null;
	
	[HideInInspector]
	public iGUI.iGUIImage fishIcon = null;
	[HideInInspector]
	public iGUI.iGUILabel fishNameLabel = null;
	[HideInInspector]
	public iGUI.iGUIImage fishSpecieIconImage = null;
	[HideInInspector]
	public iGUI.iGUIContainer removeButtonGizmo = null;

	private static iGUISmartPrefab_LakeAddFishCellObject instance;

	public iGUISmartPrefab_LakeAddFishCellObject() {
	}

	void Awake() {
		instance = this;
	}

	public static iGUISmartPrefab_LakeAddFishCellObject getInstance() {
		return instance;
	}
	
	public void Start () {
	
	}
}
