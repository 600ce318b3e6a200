/*
 * Holds references to the startup scene's iGUI elements, which are hidden from the inspector.
 * Awake stores the instance in a static field so that getInstance can return it.
 */
using UnityEngine;
using iGUI;

public class iGUICode_startup : MonoBehaviour
{
	// Get statics and init
	private void Awake()
	{
		iGUICode_startup.instance = this;
	}

	public static iGUICode_startup getInstance()
	{
		return iGUICode_startup.instance;
	}

	private static iGUICode_startup instance;

	[HideInInspector]
	public iGUISmartPrefab_ObjGoldPackObject iGUISmartPrefab_ObjGoldPackObject1;
	[HideInInspector]
	public iGUISmartPrefab_ItemPackObject iGUISmartPrefab_ItemPackObject1;
	[HideInInspector]
	public iGUIContainer container1;
	[HideInInspector]
	public iGUISmartPrefab_InGameWarningObject iGUISmartPrefab_InGameWarningObject1;
	[HideInInspector]
	public iGUIImage image1;
	[HideInInspector]
	public iGUIRoot root1;
}
